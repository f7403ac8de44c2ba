/*
 * Lists every constante type for a patient and opens the value-entry screen for the one picked,
 * recording its id first. Custom constantes added through AddNewConstante come back via OnResult
 * and are inserted in sorted position. Custom constantes can also be soft-deleted after
 * confirmation. PatientId and SelectedConstanteId form the serialized state.
 */
using I18NPortable;
using Newtonsoft.Json;
using ReactiveUI.Legacy;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Selvolia.Mobile.Common.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace Selvolia.Medical.AlbuSoins.App
{
    [JsonObject(MemberSerialization.OptIn)]
    public class SelectConstanteTypeViewModel : ViewModel, IDeletableViewModel
    {
        public override string ScreenTitle { get { return "selectConstante".Translate(); } }

        public SelectConstanteTypeViewModel()
        {
            this.AddInitiator<AddElementViewModel>(vm =>
            {
                this.PatientId = vm.PatientId;
            });
        }

        [JsonProperty]
        public Guid PatientId { get; set; }

        private IEnumerable<AddElementConstanteItem> BuildItems()
        {
            return ConvertConstantes(ConstanteExtensions.GetConstantes());
        }

        /// <summary>
        /// Every item gets the same action, which opens AddConstante. Which constante was picked
        /// travels through SelectedConstanteId, not through the action.
        /// </summary>
        private IEnumerable<AddElementConstanteItem> ConvertConstantes(IEnumerable<Constante> constantes)
        {
            var newItems = new List<AddElementConstanteItem>();

            foreach (var c in constantes)
            {
                newItems.Add(new AddElementConstanteItem(c.Nom, ConstanteHelper.GetIconPath(ConstanteHelper.GetEnumValue(c.ConstanteId), false), ShowEnterValueActivity(), c));
            }

            return newItems;
        }

        private Action ShowEnterValueActivity()
        {
            return () =>
            {
                this.Factory.Navigator.StartView(eViewKind.AddConstante);
            };
        }

        [JsonProperty]
        public Guid? SelectedConstanteId { get; set; }

        ReactiveList<AddElementConstanteItem> items;
        [ListBinding(UIComponentName = "rvConstante")]
        public ReactiveList<AddElementConstanteItem> Items
        {
            get
            {
                if (items == null)
                {
                    // SelectedConstanteId is set before the action runs, so it is already in place
                    // when AddConstante is started.
                    items = this.Factory.Binder.BuildReactiveList(BuildItems(), item =>
                    {
                        this.SelectedConstanteId = item.Constante.ConstanteId;
                        item.CommandAction();
                    });
                }
                return items;
            }
        }

        /// <summary>
        /// Relies on Items already being in ConstanteItemComparer order. When BinarySearch finds no
        /// match, it returns the bitwise complement of the insertion point. A result of -3 gives
        /// ~(-3) = 2, so the item goes at index 2. When an equal item is found, its index is used
        /// and the new item goes before it.
        /// </summary>
        private void OnConstanteCreated(Guid createdConstanteId)
        {
            var createdConstante = this.Factory.DatabaseManager.Find<Constante>(createdConstanteId);
            var newItem = ConvertConstantes(new Constante[] { createdConstante }).First();

            var index = 0;
            index = this.Items.BinarySearch(newItem, new ConstanteItemComparer());
            if (index < 0)
                index = ~index;
            this.Items.Insert(index, newItem);
        }

        /// <summary>
        /// Only Custom constantes can be deleted, and not while ShowIsUsedInTimeline returns true.
        /// On confirmation the row is marked ToDelete and updated rather than removed. The list
        /// entry is removed even if the update failed and was only logged.
        /// </summary>
        public void OnDeleteItem(object _item)
        {
            AddElementConstanteItem item = (AddElementConstanteItem)_item;

            if (ConstanteHelper.GetEnumValue(item.Constante.ConstanteId) != eConstanteType.Custom)
            {
                ASUiHelper.ShowErrorDialog("Vous ne pouvez pas supprimer une constante par défaut.");
                return;
            }
            if (ASUiHelper.ShowIsUsedInTimeline(item.Constante.ConstanteId, eCustomElement.Constante))
                return;


            this.Factory.UIHelper.ShowConfirmDeleteDialog("cette constante", () =>
            {
                var constante = this.Factory.DatabaseManager.Find<Constante>(item.Constante.ConstanteId);

                constante.SyncStatus = eSyncStatus.ToDelete;
                try
                {
                    this.Factory.DatabaseManager.Update(constante);
                }
                catch (Exception ex)
                {
                    this.Factory.LogManager.AddError(ex);
                }

                Items.Remove(item);
            });
        }

        ICommand addElementViewCommand;
        [CommandBinding(Platform = eBindingPlatform.Android, UIComponentName = "btAddElement")]
        public ICommand AddElementViewCommand
        {
            get
            {
                if (addElementViewCommand == null)
                {
                    addElementViewCommand = BuildCommand(() =>
                    {
                        this.Factory.Navigator.StartView(eViewKind.AddNewConstante);
                    });
                }
                return addElementViewCommand;
            }
        }

        /// <summary>
        /// Only a result from AddNewConstanteViewModel adds an item; every result goes to the base
        /// handler first.
        /// </summary>
        public override void OnResult(object _vm)
        {
            base.OnResult(_vm);

            if (_vm is AddNewConstanteViewModel)
            {
                var vm = _vm as AddNewConstanteViewModel;
                this.OnConstanteCreated(vm.CreatedConstanteId);
            }
        }
    }
}
