/*
 * Base view model for screens that share patients. SharePatients needs at least one patient id and
 * otherwise shows an error dialog. It stores the ids and asks SharePatientHelper to share them,
 * with the timeline push as an option. When the helper returns a QR code string, the string is
 * stored and the QR code display view is started.
 */
using I18NPortable;
using Newtonsoft.Json;
using Selvolia.Mobile.Common.Core;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Selvolia.Medical.AlbuSoins.App
{
    [JsonObject(MemberSerialization = MemberSerialization.OptIn)]
    public abstract class ShareablePatientViewModel : ViewModel
    {
        const string BtCheckAll = "btCheckAll";

        public ShareablePatientViewModel() { }

        [JsonProperty]
        public IEnumerable<Guid> PatientsToShare { get; set; }
        [JsonProperty]
        public string ShareQRCodeString { get; set; }

        public void SharePatients(IEnumerable<Guid> _toShare, bool _mustPushTimeline)
        {
            // Count() goes through the whole sequence. An empty selection creates no share and
            // leaves the previous PatientsToShare unchanged.
            if (_toShare.Count() > 0)
            {
                PatientsToShare = _toShare;
                SharePatientHelper.SharePatients(_toShare, (shareQRCodeString) => {
                    ShareQRCodeString = shareQRCodeString;
                    Factory.Singleton.Navigator.StartView(eViewKind.DisplayQRCode);
                }, _mustPushTimeline);
            }
            else
                ASUiHelper.ShowErrorDialog("selectAtLeastOnePatientError".Translate());
        }
    }
}
