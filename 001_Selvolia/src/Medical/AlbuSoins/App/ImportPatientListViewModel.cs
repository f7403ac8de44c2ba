/*
 * Lists patients that can be imported from the remote service and imports the checked ones, using
 * the checkable list, search and selection from the base class. LoadPatients drops patients
 * already stored on the device. ImportPatients hands the selection to ImportPatientHelper, and its
 * callback records the imported ids and closes the screen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Selvolia.Mobile.Common.Core;
using I18NPortable;
using Newtonsoft.Json;

namespace Selvolia.Medical.AlbuSoins.App
{
    [JsonObject(MemberSerialization.OptIn)]
    public class ImportPatientListViewModel : CheckPatientListViewModel
    {
        public override string ScreenTitle
        {
            get { return "importPatient".Translate(); }
        }

        [ImageBinding(Platform = eBindingPlatform.Android, Type = eImageSourceType.Resource, UIComponentName = "fab")]
        public string FabIcon { get; set; } = "float_import";

        public ImportPatientListViewModel()
        {
        }

        /// <summary>
        /// Marked for serialization under opt-in; it is set only when the import callback runs.
        /// </summary>
        [JsonProperty]
        public List<Guid> ImportedPatientIds { get; set; }

        protected override string EmptyMessage
        {
            get { return "Aucun patient à importer"; }
        }

        public void ImportPatients()
        {
            if (AllPatients == null)
            {
                return;
            }

            // Selection is read from SelectedPatients, so selected patients hidden by the current
            // search are imported too.
            List<Patient> selectedPatients = AllPatients.Where(p => SelectedPatients.Contains(p.PatientId)).ToList();
            // Importing with nothing selected shows an error and leaves the screen open.
            if (selectedPatients.Count == 0)
            {
                ASUiHelper.ShowErrorDialog("selectAtLeastOnePatientError".Translate());
                return;
            }

            ImportPatientHelper.ImportPatients(ePatientSource.Import, selectedPatients, importedPatientIds =>
            {
                // The callback stores the ids that the helper reports, then pops the view with
                // true.
                ImportedPatientIds = importedPatientIds;
                Factory.Navigator.PopCurrentView(true);
            });
        }

        protected override IEnumerable<Patient> LoadPatients()
        {
            // ToDictionary runs outside the try, so two local patients with the same id make it
            // throw; that exception reaches the catch in the base LoadAsync.
            Dictionary<Guid, Patient> existingIds = Factory.Singleton.DatabaseManager.GetPatients().ToDictionary(p => p.PatientId, p => p);
            try
            {
                // .Result blocks this background thread until the remote call ends; a failure is
                // logged, shown, and turned into an empty list, which brings up the empty
                // placeholder.
                IEnumerable<Patient> items = Factory.Singleton.RemoteManager.AlbuSoins.GetPatientsToImport().Result.Where(p => !existingIds.ContainsKey(p.PatientId));
                return items;
            }
            catch (Exception e)
            {
                Factory.Singleton.LogManager.AddError(e);
                ASUiHelper.ShowErrorDialog("Une erreur s'est produite sur le serveur lors du chargement de la liste des patients");
                return new List<Patient>();
            }
        }
    }
}
