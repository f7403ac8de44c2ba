/*
 * Lets the user pick a cabinet from a list loaded from the database, starting from the ids handed
 * over by PatientsListViewModel or PatientFormViewModel. Init copies those ids, builds the bound
 * list with a tap handler, and then starts loading the items. The items are built on a background
 * task and added on the UI thread, while Loading drives the progress indicator. After each tap,
 * SelectedCabinetIds holds at most one id. Validate refuses to close the screen while no cabinet
 * is selected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ReactiveUI;
using Selvolia.Medical.AlbuSoins.App;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Selvolia.Mobile.Common.Core;
using I18NPortable;
using Newtonsoft.Json;

namespace Selvolia.Medical.AlbuSoins.App
{
    public class SelectCabinetViewModel : ViewModel
    {
        [ListBinding(UIComponentName = "rvCabinets")]
        public AppReactiveList<CabinetListItem> Items { get; set; }

        AppReactiveList<CabinetListItem> items;

        bool loading;

        [OWPropertyBinding(PropertyNameLogic = ePropertyNameLogic.Visible, UIComponentName = "pbLoading")]
        public bool Loading
        {
            get { return loading; }
            set { this.RaiseAndSetIfChanged(ref loading, value); }
        }

        public override string ScreenTitle => "translate:selectCabinet".Translate();

        [JsonProperty]
        public List<Guid> SelectedCabinetIds { get; set; }


        public SelectCabinetViewModel()
        {
            AddInitiator<PatientsListViewModel>(vm => Init(vm.SelectedCabinetIds));
            AddInitiator<PatientFormViewModel>(vm => Init(vm.SelectedCabinetIds));
        }

        private void Init(List<Guid> _selectedCabinetIds)
        {
            // Copies the incoming list, so taps here never change the caller's list; a null list
            // gives an empty one.
            SelectedCabinetIds = _selectedCabinetIds != null ? new List<Guid>(_selectedCabinetIds) : new List<Guid>();
            Items = Factory.Binder.BuildReactiveList(new List<CabinetListItem>(), item =>
            {
                SelectedCabinetIds.Clear();
                // Example: with A selected, tapping B clears the ids, unselects A and selects B,
                // leaving only B's id; tapping B again leaves no id.
                foreach (var i in Items)
                {
                    if(i == item)
                    {
                        if (item.Selected)
                        {
                            item.Selected = false;
                        }
                        else
                        {
                            SelectedCabinetIds.Add(item.CabinetId);
                            item.Selected = true;
                        }
                    }
                    else
                    {
                        i.Selected = false;
                    }
                }
                // Called once after the loop, because a tap can change Selected on rows other than
                // the tapped one.
                Items.UpdateAllItemsData();
            });
            LoadItems();
        }

        /// <summary>
        /// Because this is async void, Init returns before the items arrive, and callers cannot
        /// await the load.
        /// </summary>
        private async void LoadItems()
        {
            this.Loading = true;
            // The continuation runs even if BuildItems threw; reading t.Result then rethrows
            // inside the try, so the error is logged and shown and Loading is still reset.
            await Task.Run(() => BuildItems()).ContinueWith(t =>
            {
                // The continuation may run on a pool thread, so the list change and the Loading
                // reset are moved to the UI thread.
                Factory.Singleton.UIHelper.RunOnUiThread(() =>
                {
                    try
                    {
                        Items.AddRange(t.Result);
                    }
                    catch (Exception ex)
                    {
                        Factory.Singleton.LogManager.AddError(ex);
                        ASUiHelper.ShowErrorDialog(ex.ToString());
                    }
                    finally
                    {
                        this.Loading = false;
                    }
                });
            });
        }

        CabinetListItem[] BuildItems()
        {
            return Factory.Singleton.DatabaseManager.GetCabinets()
                                                    .Select(c => new CabinetListItem(c, SelectedCabinetIds))
                                                    .ToArray();
        }

        public void Validate()
        {
            // With nothing selected, the screen stays open and shows a notice; otherwise the view
            // is popped.
            if(SelectedCabinetIds.Count == 0)
            {
                Factory.Singleton.UIHelper.ShowInfoNotModal("translate:selectCabinet_required".Translate());
                return;
            }
            this.Factory.Navigator.PopCurrentView(true);
        }


    }
}
