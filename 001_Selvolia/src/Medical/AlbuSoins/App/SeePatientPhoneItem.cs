/*
 * Phone row whose title is the phone type and whose detail text is the number. Clicking it starts
 * a call to that number when the device reports a SIM. Otherwise it shows a French dialog saying
 * that no call can be made.
 */
using Selvolia.Medical.AlbuSoinsV2.Objects;

namespace Selvolia.Medical.AlbuSoins.App
{
    public class SeePatientPhoneItem : SeePatientItem
    {
        public SeePatientPhoneItem(string _phoneType, string _phoneNb, string _sectionTitle) : base(_phoneType, _phoneNb, _sectionTitle)
        {
            IconPath = "ic_call";
        }

        public override void OnClick(SeePatientViewModel _vm)
        {
            if (Factory.Singleton.DeviceManager.CheckSimAvailable())
                Factory.Singleton.DeviceManager.StartPhoneCall(DetailText);
            else
                Factory.Singleton.UIHelper.ShowDialog("SIM absente", "Il n'est pas possible de passer un appel.", false);
        }
    }
}
