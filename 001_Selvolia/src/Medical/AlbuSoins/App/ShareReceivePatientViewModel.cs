/*
 * Menu screen offering two entries, one to share patients and one to receive them. Each entry's
 * action comes from SharePatientHelper.ShowSharePatientsActivity with the matching eDataSource.
 * Items is built lazily once, and tapping an entry stores it in SelectedItem and runs its action.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using I18NPortable;
using ReactiveUI.Legacy;
using Selvolia.Mobile.Common.Core;

namespace Selvolia.Medical.AlbuSoins.App
{
    public class ShareReceivePatientViewModel : ViewModel
    {
        private ReactiveList<AddElementItem> items;

        public override string ScreenTitle
        {
            get { return "shareReceivePatient".Translate(); }
        }

        public ShareReceivePatientViewModel()
        {
			// Registered as initiated from HomeViewModel, with no callback of its own.
			this.AddInitiator<HomeViewModel>();
        }

        private IEnumerable<AddElementItem> BuildItems()
        {
            // Both actions are created here while the list is built and are run later, only when
            // an entry is tapped.
            return new List<AddElementItem>
            {
                new AddElementItem("shareSomePatients".Translate(), "ic_send_patient", SharePatientHelper.ShowSharePatientsActivity(eDataSource.SharePatient)),
                new AddElementItem("receiveSomePatients".Translate(), "ic_receive_patient", SharePatientHelper.ShowSharePatientsActivity(eDataSource.ReceivePatient))
            };
        }

        public AddElementItem SelectedItem { get; set; }

        [ListBinding(UIComponentName = "rvDataSource")]
        public ReactiveList<AddElementItem> Items
        {
            get
            {
                // Built on first access and cached, so BuildItems runs once for each view model
                // instance.
                return items ?? (items = Factory.Singleton.Binder.BuildReactiveList(BuildItems(), item =>
                {
                    this.SelectedItem = item;
                    this.SelectedItem.CommandAction();
                }));
            }
        }
    }
}
