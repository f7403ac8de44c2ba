/*
 * Lists every patient stored on the device with checkboxes, using the checkable list of the base
 * class, and shares the checked ones when the floating button is pressed. The command is created
 * once, and it passes the live SelectedPatients list and false to SharePatients.
 */
using System;
using System.Collections.Generic;
using Selvolia.Medical.AlbuSoinsV2;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Selvolia.Mobile.Common.Core;
using I18NPortable;
using System.Windows.Input;
using Newtonsoft.Json;

namespace Selvolia.Medical.AlbuSoins.App
{
    [JsonObject(MemberSerialization.OptIn)]
    public class SharePatientListViewModel : CheckPatientListViewModel
    {
        private ICommand fabCommand;

        public override string ScreenTitle
        {
            get { return "sharePatient".Translate(); }
        }

        protected override string EmptyMessage
        {
            get { return "Aucun patient à partager"; }
        }

        [ImageBinding(Platform = eBindingPlatform.Android, Type = eImageSourceType.Resource, UIComponentName = "fab")]
        public string FabIcon { get; set; } = "float_upload";

        public SharePatientListViewModel()
        {
        }

        protected override IEnumerable<Patient> LoadPatients()
        {
            // Local patients only, with no remote call, so a failure here reaches the catch in the
            // base LoadAsync.
            return Factory.Singleton.DatabaseManager.GetPatients();
        }

        [CommandBinding(Platform = eBindingPlatform.Android, UIComponentName = "fab")]
        public ICommand FabCommand
        {

            get
            {
                // The command is created on first access and reused after that; it reads
                // SelectedPatients when it runs, so the current selection is used, including
                // patients hidden by a search.
                return fabCommand ?? (fabCommand = BuildCommand(() =>
                {
                    SharePatients(SelectedPatients, false);
                }));
            }
        }
    }
}
