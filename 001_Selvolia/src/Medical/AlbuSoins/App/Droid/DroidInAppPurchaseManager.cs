/*
 * Android side of in-app purchases. It names the store product for the current software mark and
 * decides from the last purchase whether the network version is owned. It acknowledges purchases
 * through CrossInAppBilling and checks purchase signatures with a public key built for each mark.
 * NetworkVersionPurchased matches the last purchase against SettingsHelper.PendingPurchaseToken
 * and clears that token once acknowledgement succeeds.
 */
using Newtonsoft.Json;
using Plugin.InAppBilling;
using Plugin.InAppBilling.InAppBillingImplementation;
using Selvolia.Mobile.Common.Core;
using System.Threading.Tasks;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    public class DroidInAppPurchaseManager : InAppPurchaseManager
    {
        /// <summary>
        /// Each of the three software marks has its own product id; any other mark throws
        /// InvalidEnumException.
        /// </summary>
        public override string InAppProductName
        {
            get
            {
                switch (Factory.Singleton.SoftwareMark)
                {
                    case Selvolia.Medical.AlbuSoinsV2.Objects.eSoftwareMark.SoftwareMark1: //ALBUSOINS
                        return "selvolia.albusoins.vreseau";
                    case Selvolia.Medical.AlbuSoinsV2.Objects.eSoftwareMark.SoftwareMark2://TELDERIASOINS
                        return "selvolia.telderiasoins.vreseau";
                    case Selvolia.Medical.AlbuSoinsV2.Objects.eSoftwareMark.SoftwareMark3://TOPSOINS
                        return "com.topaze.mobile.topsoins.vreseau";
                }
                throw new InvalidEnumException<Selvolia.Medical.AlbuSoinsV2.Objects.eSoftwareMark>(Factory.Singleton.SoftwareMark);
            }
        }

        public DroidInAppPurchaseManager(Factory _factory) : base(_factory)
        {
        }

        protected override bool ValidateReceipt()
        {
            return false;
        }

        /// <summary>
        /// A Purchased state returns true whether or not acknowledgement is tried or succeeds,
        /// since developerPayloadValid stays true. PaymentPending shows the pending popup and
        /// returns false; any other state, or no purchase, also returns false.
        /// </summary>
        public override bool NetworkVersionPurchased()
        {
            var lastPurchase = GetLastPurchase();

            LogInfo(nameof(NetworkVersionPurchased) + "()", $"{nameof(lastPurchase)} = {JsonConvert.SerializeObject(lastPurchase)}");

            // A null lastPurchase makes State null, which matches no case and ends at the final
            // return false.
            switch (lastPurchase?.State)
            {
                case (Plugin.InAppBilling.PurchaseState.Purchased):
                    var developerPayloadValid = true;

                    LogInfo(nameof(NetworkVersionPurchased) + "()", $"{nameof(lastPurchase)}.{nameof(lastPurchase.PurchaseToken)} = {lastPurchase.PurchaseToken}");

                    LogInfo(nameof(NetworkVersionPurchased) + "()", $"{nameof(SettingsHelper)}.{nameof(SettingsHelper.PendingPurchaseToken)} = {SettingsHelper.PendingPurchaseToken}");

                    // Acknowledgement is tried only when the token matches the pending one and the
                    // purchase is not yet acknowledged; otherwise the code skips to the return
                    // below.
                    if (developerPayloadValid && lastPurchase.PurchaseToken == SettingsHelper.PendingPurchaseToken && lastPurchase?.IsAcknowledged == false)
                    {
                        // Waits on the async billing call through .Result, so this method returns
                        // synchronously.
                        var isAcked = CrossInAppBilling.Current.AcknowledgePurchaseAsync(lastPurchase.PurchaseToken).Result;

                        LogInfo(nameof(NetworkVersionPurchased) + "()", $"{nameof(isAcked)} = {isAcked}");

                        if (isAcked)
                        {
                            // Clearing the pending token means a later call with the same purchase
                            // will not try to acknowledge it again.
                            SettingsHelper.PendingPurchaseToken = "";
                            return developerPayloadValid;
                        }
                        else
                        {
                            // After a failed acknowledgement the user sees an error, but the
                            // pending token is kept and the method still returns true below.
                            Factory.Singleton.UIHelper.ShowError("L'acquittement de votre achat a échoué. Redémarrez l'application.");
                        }
                    }

                    return developerPayloadValid;
                case Plugin.InAppBilling.PurchaseState.PaymentPending:
                    DisplayOnPurchasePendingPopup(false);
                    return false;
            }

            return false;
        }

        /// <summary>
        /// A null purchase or an already acknowledged one counts as acknowledged and returns true;
        /// only an unacknowledged purchase triggers the billing call.
        /// </summary>
        protected override bool AcknowledgePurchase(Plugin.InAppBilling.InAppBillingPurchase purchase)
        {
            LogInfo(nameof(AcknowledgePurchase) + "()", "Start.");

            if (purchase?.IsAcknowledged == false)
            {
                return CrossInAppBilling.Current.AcknowledgePurchaseAsync(purchase.PurchaseToken).Result;
            }

            return true;
        }

        /// <summary>
        /// The key is picked by software mark; for any other mark publicKey stays null and is still
        /// passed on. Verification runs synchronously, and its result is wrapped in a completed
        /// task.
        /// </summary>
        protected override Task<bool> VerifyPurchase(string signedData, string signature)
        {
            LogInfo(nameof(VerifyPurchase) + "()", "Start.");
            string publicKey = null;
            if (Factory.Singleton.SoftwareMark == Selvolia.Medical.AlbuSoinsV2.Objects.eSoftwareMark.SoftwareMark1)//ALBUSOINS
                publicKey = GetObsfuscatedKey("LHHCHk@OCfjpijhF8v1C@PDG@@NB@P9@LHHCBfJB@PD@f1QLU9V[mK`xkx0lLMhr5FsHHKiYylSR9Istbc6JHPUkMW8EKJ[3Ky[d69nIVE4Wq[UL0JuBWf.*co8Cs7OgUylLBsNxQ18", "-lCDhzaeQHesl)kA7s-go6Xjx1XA3dV@Xvd:pJAXRLEgaW5;QL{Qj:V{OaSRGK5woXJnOlfXSXEja`)o{lV64Tarv:ld@TuAxNDxltsjGg@TTLff;KAVNMjtu7:0QmwC@37Ptxu1QxD[UXmrsJ0eDaMgP{RvZt6;udoCjXv1Dlp:N@QP", "wi`o`(QHu6i{KF7@7vbM2Te,e`seZ:@OfLKTzE0E3f24EW30VI,@FRFkU7A1E@Wld3OF:ptJGBRBA");
            else if (Factory.Singleton.SoftwareMark == Selvolia.Medical.AlbuSoinsV2.Objects.eSoftwareMark.SoftwareMark2)//TELDERIASOINS
                publicKey = GetObsfuscatedKey("LHHCHk@OCfjpijhF8v1C@PDG@@NB@P9@LHHCBfJB@PD@ud8", "-See0rokroC7mZa;M7AF1;GsDONHNL2`s1o5V{)2kXJFo@-U2EPzj{0l)FiDg3I4a0P:Ud[L1@1`XWD;XFaxErrWhmJDfejpKxeRa`k`pAw{Q:jTCxVmedGqtS", "zd,vRArJgyzGEAJr[WDNPRlbBE6FuRmwh:wpJe6Be2:0PVN1ut3OQoIjROU5PNyEg[B2EzJMlF0n`LH0dqg{r4{q(epBrIYORTZ,INOj4kZuf@F57yOGnt3h1Es;z1G{R0@IKNRVOrsO;3AL`I{2jDUAga12Qw6k34WYueZ[,u@nLmRk;zsv5zReQp(rWbgp2zZvvgeB0IoJhU6Dh{41YLIoRJGBRBA");
            else if (Factory.Singleton.SoftwareMark == Selvolia.Medical.AlbuSoinsV2.Objects.eSoftwareMark.SoftwareMark3)//TOPSOINS
                publicKey = GetObsfuscatedKey("LHHCHk@OCfjpijhF8v1C@PDG@@NB@P9@LHHCBfJB@PD@wBtEHSGEUowYc1jBhBm6m7QwMeWVRFm[xhgcDWl@fXuIEC@8L{UtK22RO`S*kPqKVKSM.lGB6o3QPetKLFqc4cnv.kB5fNx{e81WtF.{*9hed.IX9j7GIOW.DhvkKFIrcEN72q@I2u`L0WLeEoUpFHf2x", "xI0R4E`IWHQvV07g-aA54LE3RW5zcv5:O`7rpZFTOhdG;1ZleWPagqtcx5hWvwWhIDjZtCmCsvcZul6T`lRHhnWp5{56:w0:tHN0Jx1k)MDT)spmK6)qtPmlqlfnK1OHw4GNGk2v[-lxFH6hM[eMC1QgItwRvXGuffEQeJ1Pjvc;6", "1E;gjAG4JE6LE46RJGBRBA");

            LogInfo(nameof(VerifyPurchase) + "()", $"{nameof(publicKey)} = {publicKey}");
            LogInfo(nameof(VerifyPurchase) + "()", $"{nameof(signedData)} = {signedData}");
            LogInfo(nameof(VerifyPurchase) + "()", $"{nameof(signature)} = {signature}");

            return Task.FromResult(InAppBillingSecurity.VerifyPurchase(publicKey, signedData, signature));
        }

        /// <summary>
        /// Runs each part through InAppBillingSecurity.TransformString with its index 1, 2 or 3,
        /// then joins the three results in that order.
        /// </summary>
        string GetObsfuscatedKey(string part1, string part2, string part3)
        {
            var first = InAppBillingSecurity.TransformString(part1, 1);
            var second = InAppBillingSecurity.TransformString(part2, 2);
            var third = InAppBillingSecurity.TransformString(part3, 3);
            return (first + second + third);
        }
    }
}
