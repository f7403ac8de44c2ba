/*
 * Handles the purchase of the network-version subscription through Plugin.InAppBilling's
 * CrossInAppBilling.Current. Subclasses decide whether the subscription is owned and acknowledge
 * purchases, and they may also verify purchases or fetch receipts. ConnectBillingService must
 * succeed first: on a background task it connects, loads the product matching InAppProductName,
 * caches the user's subscription purchases and then runs its callback. BuyNetworkVersion and
 * UpdatePurchase depend on that state. UpdatePurchase refetches the purchases, takes the newest
 * one for the product and branches on its state. Results reach the user through the UIHelper's
 * dialogs and waiting overlay, and LogInfo traces each step when IAP logging is enabled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using I18NPortable;
using Selvolia.Mobile.Common.Core;
using Plugin.InAppBilling;

namespace Selvolia.Medical.AlbuSoins.App
{
    public abstract class InAppPurchaseManager : Provider<Factory, eViewKind, DatabaseManager, LogManager, Guid>
    {
        /// <summary>
        /// Store identifier of the subscription. GetInventory requests only this id, and
        /// GetLastPurchase filters purchases by it.
        /// </summary>
        public abstract string InAppProductName { get; }

        UIHelperProvider<Factory, eViewKind, DatabaseManager, LogManager, Guid> UIHelper => Factory.UIHelper;

        /// <summary>
        /// Set by GetInventory and left unchanged when the store returns no product;
        /// BuyNetworkVersion reads its ProductId.
        /// </summary>
        private InAppBillingProduct networkVersionProduct = null;
        /// <summary>
        /// Snapshot of the user's subscription purchases, replaced on each FetchPurchases call and
        /// null until the first fetch.
        /// </summary>
        private IEnumerable<InAppBillingPurchase> purchases;
        /// <summary>
        /// True only after ConnectAsync reported success. BuyNetworkVersion and UpdatePurchase
        /// refuse to work without it, and DisconnectBillingService resets it.
        /// </summary>
        private bool serviceConnected = false;

        private const string TryAgainLaterMessage = " Réessayez dans un instant.";
        private const string PurchaseErrorMessage = "Une erreur s'est produite lors de l'achat de la version réseau.";
        private const string ConnectionErrorMessage = "Une erreur s'est produite lors de la connexion au service d'achats in-app.";
        private const string GetInventoryErrorMessage = "La récupération des produits disponibles a échoué.";
        private const string GetPurchasesErrorMessage = "La récupération des produits potentiellement déjà achetés a échoué.";

        /// <summary>
        /// Starts true and is cleared after an AlreadyOwned error, so the next PurchaseAsync call
        /// is made without a verifier. Nothing in this class sets it back to true.
        /// </summary>
        private bool verifyPurchase = true;

        /// <summary>
        /// Adapts a delegate to the plugin's IInAppBillingVerifyPurchase. It logs all four
        /// arguments but forwards only signedData and signature to the delegate.
        /// </summary>
        public class InAppBillingVerifyPurchase : IInAppBillingVerifyPurchase
        {
            private readonly Func<string, string, Task<bool>> onVerifyPurchase;

            public InAppBillingVerifyPurchase(Func<string, string, Task<bool>> _onVerifyPurchase)
            {
                onVerifyPurchase = _onVerifyPurchase;
            }

            public Task<bool> VerifyPurchase(string signedData, string signature, string productId = null, string transactionId = null)
            {
                LogInfo("InAppBillingVerifyPurchase.ConnectBillingService()", "Start.");
                LogInfo("InAppBillingVerifyPurchase()", $"signedData = {signedData}");
                LogInfo("InAppBillingVerifyPurchase()", $"signature = {signature}");
                LogInfo("InAppBillingVerifyPurchase()", $"productId = {productId}");
                LogInfo("InAppBillingVerifyPurchase()", $"transactionId = {transactionId}");
                return onVerifyPurchase(signedData, signature);
            }
        }

        public InAppPurchaseManager(Factory _factory) : base(_factory)
        {

        }

        public void ConnectBillingService(Action _onConnected)
        {
            LogInfo("ConnectBillingService()", $"Start.");

#pragma warning disable CS4014
            // The task is not awaited, so this method returns before the connection finishes.
            // Inside the task, ConnectAsync is waited on through Result. Order matters:
            // GetInventory fills networkVersionProduct and FetchPurchases fills purchases before
            // _onConnected runs. If the connection fails, _onConnected is never invoked.
            Task.Run(async () =>
            {
                serviceConnected = CrossInAppBilling.Current.ConnectAsync(true).Result;

                if (serviceConnected)
                {
                    await GetInventory();
                    FetchPurchases();
                    GetReceipt();
                    _onConnected?.Invoke();
                }
            });
#pragma warning restore CS4014
        }

        /// <summary>
        /// These instance methods forward to the static ASUiHelper methods of the same name.
        /// </summary>
        public bool ShowAlbuSoinsReseauPopupIfNeeded() => ASUiHelper.ShowAlbuSoinsReseauPopupIfNeeded();

        public void ShowAlbuSoinsReseauPopup() => ASUiHelper.ShowAlbuSoinsReseauPopup();

        public void ShowAlbuSoinsReseauPopup(string _message) => ASUiHelper.ShowAlbuSoinsReseauPopup(_message);

        /// <summary>
        /// Requires an earlier successful ConnectBillingService. The purchase runs inside the
        /// waiting overlay's callback, and that callback's own catch handles store errors. The
        /// outer catches cover failures raised while starting the overlay. A non-null result is
        /// passed to UpdatePurchase, which checks the purchase state.
        /// </summary>
        public void BuyNetworkVersion(Action _onPurchased)
        {
            LogInfo("BuyNetworkVersion()", $"Start.");

            try
            {
                if (serviceConnected)
                {
                    UIHelper.WaitingManager.Show("Achat en cours...", () =>
                    {
                        try
                        {
                            LogInfo("BuyNetworkVersion()", $"Achat en cours... {networkVersionProduct.ProductId}");
                            LogInfo("BuyNetworkVersion()", $"verifyPurchase = {verifyPurchase}");

                            InAppBillingVerifyPurchase onVerifyPurchase =
                                new InAppBillingVerifyPurchase((string signedData, string signature) =>
                                {
                                    return VerifyPurchase(signedData, signature);
                                });

                            // Waiting through Result wraps plugin errors in an AggregateException,
                            // which is why the catch below also inspects InnerException.
                            InAppBillingPurchase product = CrossInAppBilling.Current.PurchaseAsync(networkVersionProduct.ProductId,
                                ItemType.Subscription,
                                verifyPurchase ? onVerifyPurchase : null).Result;

                            LogInfo("BuyNetworkVersion()", $"product = {JsonConvert.SerializeObject(product)}");

                            if (product == null)
                            {
                                UIHelper.ShowError(PurchaseErrorMessage);
                                LogInfo("BuyNetworkVersion()", "Erreur lors de l'achat de la version réseau : product est null.");
                            }
                            else
                            {
                                UpdatePurchase(_onPurchased);
                            }
                        }
                        catch (Exception ex_internal)
                        {
                            // An AlreadyOwned error, whether thrown directly or wrapped, turns off
                            // verification for the next attempt and asks the user to retry. Other
                            // purchase errors are only logged, and any other exception is shown
                            // with its full text.
                            if ((ex_internal is InAppBillingPurchaseException) || (ex_internal.InnerException is InAppBillingPurchaseException))
                            {
                                if (((ex_internal is InAppBillingPurchaseException)
                                    && (ex_internal as InAppBillingPurchaseException).PurchaseError == PurchaseError.AlreadyOwned)
                                    ||
                                    ((ex_internal.InnerException is InAppBillingPurchaseException)
                                    && (ex_internal.InnerException as InAppBillingPurchaseException).PurchaseError == PurchaseError.AlreadyOwned))
                                {
                                    verifyPurchase = false;
                                    UIHelper.ShowError("Vous avez déjà procédé à l'achat. Essayez à nouveau.");
                                }
                                else
                                {
                                    LogInfo("BuyNetworkVersion()", $"Exception : {ex_internal.ToString()}");
                                }
                            }
                            else
                            {
                                UIHelper.ShowError($"L'erreur suivante est survenue : {ex_internal.ToString()}");
                            }
                        }
                        finally
                        {
                            // Closes the overlay whatever the outcome, including after
                            // UpdatePurchase has run.
                            UIHelper.WaitingManager.Close();
                        }
                    });
                }
                else
                {
                    UIHelper.ShowError(ConnectionErrorMessage);
                }
            }
            catch (InAppBillingPurchaseException ex_purchase)
            {
                string message = null;
                // Only four error kinds get a specific message, shown with the error name
                // appended. Any other PurchaseError falls back to the generic purchase message.
                switch (ex_purchase.PurchaseError)
                {
                    case PurchaseError.AppStoreUnavailable:
                        message = "L'AppStore semble actuellement indisponible.";
                        break;

                    case PurchaseError.BillingUnavailable:
                        message = "La facturation semble indisponible.";
                        break;

                    case PurchaseError.PaymentInvalid:
                        message = "Le paiement semble invalide.";
                        break;

                    case PurchaseError.PaymentNotAllowed:
                        message = "Le paiement n'a pas été autorisé.";
                        break;
                }

                if (message != null)
                {
                    ShowDetailedError(message, ex_purchase);
                }
                else
                {
                    UIHelper.ShowError(PurchaseErrorMessage);
                }

                LogInfo("BuyNetworkVersion()", ex_purchase.ToString());
                UIHelper.WaitingManager.Close();
            }
            catch (Exception ex)
            {
                UIHelper.ShowError(PurchaseErrorMessage);
                LogInfo("BuyNetworkVersion()", ex.ToString());
                UIHelper.WaitingManager.Close();
            }
        }

        /// <summary>
        /// Refetches the purchases and looks at the newest one for InAppProductName. For Purchased,
        /// onSuccess runs only when NetworkVersionPurchased and AcknowledgePurchase both return
        /// true; if NetworkVersionPurchased is false, nothing is shown. PaymentPending shows the
        /// pending popup and saves the purchase token in settings. Any other state, or no matching
        /// purchase, closes the overlay and shows an error. Throws when the service is not
        /// connected.
        /// </summary>
        public void UpdatePurchase(Action onSuccess = null)
        {
            LogInfo("UpdatePurchase()", $"Start.");

            if (serviceConnected)
            {
                FetchPurchases();
                InAppBillingPurchase purchase = GetLastPurchase();
                LogInfo("UpdatePurchase()", $"purchase = {JsonConvert.SerializeObject(purchase)}");

                var purchaseState = purchase?.State;
                if (purchaseState != null)
                {
                    switch (purchaseState.Value)
                    {
                        case PurchaseState.Purchased:
                            if (NetworkVersionPurchased())
                            {
                                if (AcknowledgePurchase(purchase))
                                {
                                    onSuccess?.Invoke();
                                }
                                else
                                {
                                    UIHelper.WaitingManager.Close();
                                    UIHelper.ShowError("L'achat a échoué à l'étape de validation ou d'acquittement. Essayez à nouveau de procéder à l'achat.");
                                }
                            }
                            break;

                        case PurchaseState.PaymentPending:
                            OnPurchasePending();
                            SettingsHelper.PendingPurchaseToken = purchase.PurchaseToken;
                            break;

                        default:
                            UIHelper.WaitingManager.Close();
                            UIHelper.ShowError("L'achat a échoué car le statut est différent de \"Payé\". Essayez à nouveau de procéder à l'achat.");
                            break;
                    }
                }
                else
                {
                    UIHelper.WaitingManager.Close();
                    UIHelper.ShowError("L'achat a échoué car le statut est différent de \"Payé\". Essayez à nouveau de procéder à l'achat.");
                }
            }
            else
            {
                throw new Exception("In-App Service not connected");
            }
        }

        /// <summary>
        /// DisconnectAsync is started without awaiting it, and the flag is cleared at once, so
        /// later calls see the service as disconnected.
        /// </summary>
        public void DisconnectBillingService()
        {
            LogInfo("DisconnectBillingService()", $"Start.");
            CrossInAppBilling.Current.DisconnectAsync();
            serviceConnected = false;
        }

        /// <summary>
        /// Reconnects, which also reloads the inventory and purchases, then asks the subclass
        /// whether the network version is owned. On failure, the message adds the clamped date of
        /// the latest matching purchase in the "g" format (short date and short time).
        /// </summary>
        public void RestoreNetworkVersion(Action _onRestored)
        {
            LogInfo("RestoreNetworkVersion()", $"Start.");

            UIHelper.WaitingManager.Show("Restauration en cours...", () =>
            {
                ConnectBillingService(() =>
                {
                    if (NetworkVersionPurchased())
                    {
                        _onRestored?.Invoke();
                    }
                    else
                    {
                        UIHelper.WaitingManager.Close();
                        string message = "La restauration a échoué.";
                        DateTime? lastPurchaseDate = GetLastPurchaseDate();
                        if (lastPurchaseDate != null)
                        {
                            message += $"\nLe dernier renouvellement de l'abonnement date du {lastPurchaseDate.Value.ToString("g")}";
                        }
                        UIHelper.ShowError(message);
                    }

                    UIHelper.WaitingManager.Close();
                });
            });
        }

        /// <summary>
        /// Subclass hooks. If AcknowledgePurchase returns false, UpdatePurchase reports that
        /// validation or acknowledgement failed.
        /// </summary>
        public abstract bool NetworkVersionPurchased();
        protected abstract bool ValidateReceipt();
        protected abstract bool AcknowledgePurchase(InAppBillingPurchase purchase);

        /// <summary>
        /// Uses the singleton's InAppManager rather than this instance. It disconnects first; then,
        /// if the subclass reports ownership, it records HasNetworkVersion and shows a dialog whose
        /// OK button pops the current view. Otherwise nothing is shown.
        /// </summary>
        public void OnPurchaseSuccess(string _successMessage)
        {
            LogInfo("OnPurchaseSuccess()", $"Start.");
            Factory.Singleton.InAppManager.DisconnectBillingService();
            if (Factory.Singleton.InAppManager.NetworkVersionPurchased())
            {
                SettingsHelper.HasNetworkVersion = true;
                UIHelper.ShowDialog("congratulations".Translate(), _successMessage, null,
                new DialogButton("ok".Translate(), () =>
                {
                    Factory.Singleton.Navigator.PopCurrentView(false);
                }), null, false);
            }
        }

        private void OnPurchasePending()
        {
            LogInfo("OnPurchasePending()", $"Start.");
            DisplayOnPurchasePendingPopup(true);
        }

        /// <summary>
        /// When _withPop is true, the OK button also pops the current view; OnPurchasePending
        /// always passes true.
        /// </summary>
        protected void DisplayOnPurchasePendingPopup(bool _withPop = false)
        {
            UIHelper.ShowDialog("forYourInfo".Translate(), "Merci de votre confiance. Vous accéderez aux fonctionnalités de la version réseau lorsque vous aurez finalisé votre achat.", null,
            new DialogButton("ok".Translate(), () =>
            {
                if (_withPop)
                {
                    Factory.Singleton.Navigator.PopCurrentView(false);
                }
            }), null, false);
        }

        /// <summary>
        /// Hooks with default behaviour: GetReceipt does nothing and VerifyPurchase accepts every
        /// purchase, so verification has an effect only when a subclass overrides it.
        /// </summary>
        protected virtual void GetReceipt()
        {

        }

        protected virtual Task<bool> VerifyPurchase(string signedData, string signature)
        {
            return Task.FromResult(true);
        }

        /// <summary>
        /// Queries the store for the single subscription id and keeps the first product returned.
        /// Errors are shown and logged but not rethrown, so ConnectBillingService still goes on to
        /// FetchPurchases.
        /// </summary>
        private async Task GetInventory()
        {
            LogInfo("GetInventory()", $"Start.");

            try
            {
                IEnumerable<InAppBillingProduct> products = await CrossInAppBilling.Current.GetProductInfoAsync(ItemType.Subscription, new string[] { InAppProductName });
                LogInfo("GetInventory()", $"products = {JsonConvert.SerializeObject(products)}");
                if (products != null && products.Any())
                {
                    networkVersionProduct = products.First();
                }
            }
            catch (InAppBillingPurchaseException ex_purchase)
            {
                ShowDetailedError(GetInventoryErrorMessage, ex_purchase);
                LogInfo("GetInventory()", ex_purchase.ToString());
            }
            catch (Exception ex)
            {
                UIHelper.ShowError(GetInventoryErrorMessage);

                Factory.Singleton.LogManager.AddError(ex);
            }
        }

        /// <summary>
        /// Waits on GetPurchasesAsync through Result. Unlike GetInventory it has no catch, so any
        /// error reaches its caller.
        /// </summary>
        private void FetchPurchases()
        {
            LogInfo("FetchPurchases()", $"Start.");
            // Check for previous purchases.
            purchases = CrossInAppBilling.Current.GetPurchasesAsync(ItemType.Subscription).Result;
            LogInfo("FetchPurchases()", $"purchases = {JsonConvert.SerializeObject(purchases)}");
        }

        private void ShowDetailedError(string _baseErrorMsg, InAppBillingPurchaseException _exception)
        {
            // For example, GetInventoryErrorMessage with BillingUnavailable yields the base text,
            // then the retry sentence, then "(erreur BillingUnavailable)".
            UIHelper.ShowError($"{_baseErrorMsg}{TryAgainLaterMessage} (erreur {_exception.PurchaseError})");
        }

        /// <summary>
        /// Returns null when purchases were never fetched or when none matches the product. A
        /// transaction time later than the local clock is clamped to now: a store time of 10:05 on
        /// a device that reads 10:00 gives 10:00.
        /// </summary>
        protected DateTime? GetLastPurchaseDate()
        {
            LogInfo("GetLastPurchaseDate()", $"Start.");

            if (purchases != null)
            {
                InAppBillingPurchase purchase = GetLastPurchase();

                if (purchase != null)
                {
                    DateTime lastPurchaseDate = purchase.TransactionDateUtc.ToLocalTime();

                    if (lastPurchaseDate > DateTime.Now.ToLocalTime())
                    {
                        lastPurchaseDate = DateTime.Now.ToLocalTime();
                    }

                    return lastPurchaseDate;
                }
            }

            return null;
        }

        /// <summary>
        /// Requires purchases to have been fetched. Picks the newest purchase of InAppProductName
        /// by TransactionDateUtc, or null when none matches.
        /// </summary>
        protected InAppBillingPurchase GetLastPurchase()
        {
            LogInfo("GetLastPurchase()", $"Start.");
            LogInfo("GetLastPurchase()", $"purchases = {JsonConvert.SerializeObject(purchases)}");
            var purchase = purchases.Where(p => p.ProductId == InAppProductName).OrderByDescending(p => p.TransactionDateUtc).FirstOrDefault();
            LogInfo("GetLastPurchase()", $"purchase = {JsonConvert.SerializeObject(purchase)}");
            return purchase;
        }

        /// <summary>
        /// Applies the same clamping as the parameterless overload to a purchase the caller already
        /// holds; a null purchase returns null.
        /// </summary>
        protected DateTime? GetLastPurchaseDate(InAppBillingPurchase _lastPurchase)
        {
            LogInfo("GetLastPurchaseDate()", $"Start.");

            if (_lastPurchase == null)
            {
                return null;
            }

            DateTime lastPurchaseDate = _lastPurchase.TransactionDateUtc.ToLocalTime();

            if (lastPurchaseDate > DateTime.Now.ToLocalTime())
            {
                lastPurchaseDate = DateTime.Now.ToLocalTime();
            }

            LogInfo("GetLastPurchaseDate()", $"lastPurchaseDate = {lastPurchaseDate.ToString()}");
            return lastPurchaseDate;
        }

        /// <summary>
        /// Static so that the nested verifier class can call it. Logs only when
        /// SettingsHelper.EnableIAPLogs is set, writing to the log manager's error log with an
        /// "IAPLogs" prefix and to the console.
        /// </summary>
        protected static void LogInfo(string _methodName, string _error)
        {
            if (SettingsHelper.EnableIAPLogs)
            {
                string message = $"IAPLogs - {_methodName} - {_error}";
                Factory.Singleton.LogManager.AddError(message, "");
                Console.WriteLine(message);
            }
        }
    }
}
