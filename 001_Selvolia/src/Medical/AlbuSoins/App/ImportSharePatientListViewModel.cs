/*
 * Lists the patients shared under a scanned QR code and imports the checked ones. The
 * QRCodeScannerViewModel initiator copies ShareId and only then calls Init, so ShareId is set
 * before LoadPatients fetches the shared patients for the current user. LoadFinished handles an
 * empty result, and the floating button runs ImportPatients.
 */
using System;
using System.Linq;
using Newtonsoft.Json;
using System.Windows.Input;
using Selvolia.Mobile.Common.Core;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using System.Collections.Generic;
using ReactiveUI.Legacy;
using I18NPortable;

namespace Selvolia.Medical.AlbuSoins.App
{
    [JsonObject(MemberSerialization.OptIn)]
    public class ImportSharePatientListViewModel : CheckPatientListViewModel
    {
        public Guid ShareId { get; set; }
        public override string ScreenTitle => "importSharePatient".Translate();

        public ImportSharePatientListViewModel()
        {
            this.AddInitiator<QRCodeScannerViewModel>(vm =>
            {
                ShareId = vm.ShareId;
                Init();
            });
        }

        [ImageBinding(Platform = eBindingPlatform.Android, Type = eImageSourceType.Resource, UIComponentName = "fab")]
        public string FabIcon { get; set; } = "float_import";

        private ICommand fabCommand;
        [CommandBinding(Platform = eBindingPlatform.Android, UIComponentName = "fab")]
        public ICommand FabCommand => fabCommand ?? (fabCommand = BuildCommand(() => ImportPatients()));

        protected override string EmptyMessage => "Aucun patient à importer";

        public void ImportPatients()
        {
            // Keeps the patients of AllPatients whose id is among SelectedPatients, in AllPatients
            // order.
            List<Patient> patientsToSave = AllPatients.Where(p => SelectedPatients.Contains(p.PatientId)).ToList();
            // An empty selection stops here with an error dialog, and nothing is imported.
            if (patientsToSave.Count == 0)
            {
                ASUiHelper.ShowErrorDialog(I18NPortable.Extensions.Translate("selectAtLeastOnePatientError"));
                return;
            }
            // Once the import reports its ids, the navigator pops back to Home and PatientsList;
            // the ids themselves are not used here.
            ImportPatientHelper.ImportPatients(ePatientSource.Share, patientsToSave, importedPatientIds =>
            {
                Factory.Navigator.PopToView(eViewKind.Home, eViewKind.PatientsList);
            });
        }

        /// <summary>
        /// Blocks on the remote call's Result until the shared patients arrive.
        /// </summary>
        protected override IEnumerable<Patient> LoadPatients() => Factory.RemoteManager.AlbuSoins.GetSharedPatients(SettingsHelper.UserId, ShareId).Result;

        protected override void LoadFinished()
        {
            // With no patients left, a dialog says that every patient in this QR code is already
            // imported, and its action closes the current view.
            if (!AllPatients.Any())
            {
                Factory.UIHelper.ShowDialog("Importation", "Vous avez déjà importé tous les patients contenus dans ce QRCode.", () => Factory.Navigator.PopCurrentView(), false);
            }
        }
    }
}
