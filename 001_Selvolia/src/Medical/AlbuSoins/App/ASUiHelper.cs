/*
 * Static helpers that show the app's standard dialogs through Factory.Singleton.UIHelper, each
 * with a translated title that depends on the kind of message (error, info, warning), plus a
 * non-modal notice that offers a refresh. They also gate features behind the network version: a
 * check reads SettingsHelper.HasNetworkVersion and, when it is false, shows a popup that can open
 * the NetworkVersion view. Another helper blocks the deletion of a care item or a constant while
 * patients' timelines still use it, and lists those patients in a French sentence. Disconnect
 * clears the remembered-user setting and returns to the login view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using I18NPortable;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Selvolia.Mobile.Common.Core;

namespace Selvolia.Medical.AlbuSoins.App
{
    /// <summary>
    /// Every member is static and the instance holds no state, so callers use the type name
    /// directly.
    /// </summary>
    public class ASUiHelper
    {
        #region Contructor(s)

        public ASUiHelper()
        {
        }

        #endregion

        #region Public method(s)

        public static void Disconnect()
        {
            // Clears the saved remember-user choice before switching to the login view; the
            // remaining StartView flags are passed through unchanged.
            SettingsHelper.RememberUser = false;

            Factory.Singleton.Navigator.StartView(eViewKind.Login, false, true, true, true);
        }

        public static void ShowErrorDialog(string _text)
        {
            Factory.Singleton.UIHelper.ShowDialog(
                "oups".Translate(),
                _text, false);
        }

        /// <summary>
        /// Same as the one-argument overload, but hands _callback on to UIHelper.ShowDialog.
        /// </summary>
        public static void ShowErrorDialog(string _text, Action _callback)
        {
            Factory.Singleton.UIHelper.ShowDialog(
                "oups".Translate(),
                _text, _callback, false);
        }

        public static void ShowInfoDialog(string _text)
        {
            Factory.Singleton.UIHelper.ShowDialog(
                "forYourInfo".Translate(),
                _text, false);
        }

        public static void ShowWarningDialog(string _text)
        {
            Factory.Singleton.UIHelper.ShowDialog(
                "beCareful".Translate(),
                _text, false);
        }

        /// <summary>
        /// Shows a non-modal notice with a translated refresh button and passes onBtnClicked to the
        /// UI helper as that button's action.
        /// </summary>
        public static void ShowRefreshSnackBar(Action onBtnClicked)
        {
            Factory.Singleton.UIHelper.ShowInfoNotModal(
                "mightNeedRefresh".Translate(),
                "refresh".Translate(),
                onBtnClicked, false);
        }

        /// <summary>
        /// Returns true and shows an error when at least one patient's timeline uses
        /// _evenementDetailId, so the caller should cancel the deletion. Returns false and shows
        /// nothing otherwise.
        /// </summary>
        public static bool ShowIsUsedInTimeline(Guid _evenementDetailId, eCustomElement _type)
        {
            List<Patient> patients = Factory.Singleton.DatabaseManager.GetPatientsWithEventInTimeline(_evenementDetailId);
            int patientsCount = patients.Count;
            if (patientsCount > 0)
            {
                string patientsStr;
                if (patientsCount == 1)
                {
                    patientsStr = patients[0].GetFullName();
                }
                else
                {
                    List<string> fullNames = new List<string>();
                    // fullNames holds every name except the last one, which is added after "et"
                    // below.
                    patients.Take(patientsCount - 1).ForEach((Patient p) =>
                    {
                        fullNames.Add(p.GetFullName());
                    });

                    // With 2 patients the text is "A et B", and with 3 patients it is "A, B et C".
                    if (patientsCount < 4)
                    {
                        patientsStr = $"{string.Join(", ", fullNames)} et {patients.LastOrDefault().GetFullName()}";
                    }
                    else
                    {
                        // From 4 patients on, only the first three names are listed and the rest
                        // are counted. For example, 4 patients give "A, B, C et 1 autre patient"
                        // and 6 give "A, B, C et 3 autres patients".
                        string otherPatientStr = patientsCount - 3 == 1 ? "autre patient" : "autres patients";
                        patientsStr = $"{string.Join(", ", fullNames.Take(3))} et {patientsCount - 3} {otherPatientStr}";
                    }
                }

                string itemStr;
                switch (_type)
                {
                    case eCustomElement.Constante:
                        itemStr = "cette constante car elle est utilisée";
                        break;

                    case eCustomElement.Soin:
                        itemStr = "ce soin car il est utilisé";
                        break;

                    // Only Constante and Soin have wording. Any other value throws, but only when
                    // patients were found, because the switch sits inside the count check.
                    default:
                        throw new InvalidEnumException<eCustomElement>(_type);
                }

                ShowErrorDialog($"Vous ne pouvez pas supprimer {itemStr} dans le dossier de soins de {patientsStr}.");
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns true when the network version is present so the caller can continue. Otherwise
        /// it shows the discovery popup and returns false.
        /// </summary>
        public static bool ShowAlbuSoinsReseauPopupIfNeeded()
        {
            if (SettingsHelper.HasNetworkVersion)
            {
                return true;
            }
            else
            {
                ShowAlbuSoinsReseauPopup();
                return false;
            }
        }

        public static void ShowAlbuSoinsReseauPopup()
        {
            ShowAlbuSoinsReseauPopup("discoverNetworkVersionFeatureNotAvailable".Translate(GlobalConsts.SoftwareName));
        }

        /// <summary>
        /// The dialog has two buttons: the return button has no action, and the other one starts
        /// the NetworkVersion view.
        /// </summary>
        public static void ShowAlbuSoinsReseauPopup(string _message)
        {
            Factory.Singleton.UIHelper.ShowDialog(
                "forYourInfo".Translate(),
                _message,
                null,
                new DialogButton("return".Translate(), null),
                new DialogButton("discoverNetworkVersion".Translate(), () =>
                {
                    Factory.Singleton.Navigator.StartView(eViewKind.NetworkVersion, false, false, true, true);
                }), false);
        }

        #endregion
    }
}
