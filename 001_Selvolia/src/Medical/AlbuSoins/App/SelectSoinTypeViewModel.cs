/*
 * Lists every soin type for a patient. Picking wound follow-up opens its own entry screen, while
 * picking any other soin records it at once as an event and returns to the timeline. Custom soins
 * come back from AddNewSoin through OnResult and are inserted in sorted position, and they can be
 * soft-deleted after confirmation. PatientId, copied from AddElementViewModel, is the serialized
 * state and the patient that each recorded event is attached to.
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
    public class SelectSoinTypeViewModel : EvenementViewModel, IDeletableViewModel
    {
        public override string ScreenTitle { get { return "selectSoin".Translate(); } }

        public SelectSoinTypeViewModel()
        {
            this.AddInitiator<AddElementViewModel>(vm =>
            {
                this.PatientId = vm.PatientId;
            });
        }

        [JsonProperty]
        public Guid PatientId { get; set; }

        private IEnumerable<AddElementSoinItem> BuildItems()
        {
            return ConvertSoins(SoinExtensions.GetSoins());
        }

        /// <summary>
        /// The enum value decides both the icon and the action. The accessory view is shown only
        /// for SuiviPlaies, the one type that opens another screen instead of saving directly.
        /// </summary>
        private IEnumerable<AddElementSoinItem> ConvertSoins(IEnumerable<Soin> soins)
        {
            var newItems = new List<AddElementSoinItem>();

            foreach (var s in soins)
            {
                var actionType = s.SoinId.GetEnumValue();
                var item = new AddElementSoinItem(
                    s.Nom,
                    actionType.GetIconPath(),
                    ButtonAction(actionType, s),
                    s, false);

                item.AccessoryViewVisible = actionType == eSoinType.SuiviPlaies;

                newItems.Add(item);
            }

            return newItems;
        }

        /// <summary>
        /// SuiviPlaies navigates without saving anything. Every other type, custom ones included,
        /// captures its own Soin, so tapping the item saves that soin.
        /// </summary>
        private Action ButtonAction(eSoinType actionType, Soin s)
        {
            if (actionType == eSoinType.SuiviPlaies)
            {
                return () =>
                {
                    this.Factory.Navigator.StartView(eViewKind.AddSuiviPlaies);
                };
            }

            return () =>
            {
                // The event is created before navigating, so the timeline shows it when it comes
                // back into view; an event that cannot be saved keeps the screen open.
                if (SaveSoin(s) == null)
                    return;

                this.Factory.Navigator.PopToView(eViewKind.Timeline);
            };
        }

        /// <summary>
        /// Creates a Soin event for PatientId with the soin's name and id, marked ToSend for sync,
        /// and passes null for the remaining arguments. A null return is what ButtonAction treats
        /// as failure.
        /// </summary>
        private Evenement SaveSoin(Soin s)
        {
            return CreateEvenement(
                    s.Nom,
                    null,
                    eEvenementType.Soin,
                    PatientId,
                    null,
                    s.SoinId,
                    null,
                    null,
                    eSyncStatus.ToSend);
        }

        ReactiveList<AddElementSoinItem> items;
        AddElementSoinItem selectedItem;
        [ListBinding(UIComponentName = "rvSelectSoinType")]
        public ReactiveList<AddElementSoinItem> Items
        {
            get
            {
                if (items == null)
                {
                    // Built once and cached. The selection callback keeps the item and runs the
                    // action made by ButtonAction.
                    items = this.Factory.Binder.BuildReactiveList(BuildItems(), item =>
                    {
                        selectedItem = item;
                        selectedItem.CommandAction();
                    });
                }
                return items;
            }
        }

        /// <summary>
        /// Items must already follow SoinItemComparer order. A BinarySearch miss such as -1 becomes
        /// ~(-1) = 0, which places the new soin first.
        /// </summary>
        public void OnSoinCreated(Guid createdSoinId)
        {
            var createdSoin = this.Factory.DatabaseManager.Find<Soin>(createdSoinId);
            var newItem = ConvertSoins(new Soin[] { createdSoin }).First();

            var index = 0;
            index = this.Items.BinarySearch(newItem, new SoinItemComparer());
            if (index < 0)
                index = ~index;
            this.Items.Insert(index, newItem);
        }

        /// <summary>
        /// Only Custom soins can be deleted, and not while ShowIsUsedInTimeline returns true.
        /// Confirming marks the row ToDelete and updates it. The list entry is removed even when
        /// the update failed and was only logged.
        /// </summary>
        public void OnDeleteItem(object _item)
        {
            AddElementSoinItem item = (AddElementSoinItem)_item;

            if (!item.Soin.SoinId.GetEnumValue().Equals(eSoinType.Custom))
            {
                ASUiHelper.ShowErrorDialog("Vous ne pouvez pas supprimer un soin par défaut.");
                return;
            }
            if (ASUiHelper.ShowIsUsedInTimeline(item.Soin.SoinId, eCustomElement.Soin))
                return;

            this.Factory.UIHelper.ShowConfirmDeleteDialog("ce soin", () =>
            {
                var soin = this.Factory.DatabaseManager.Find<Soin>(item.Soin.SoinId);
                soin.SyncStatus = eSyncStatus.ToDelete;
                try
                {
                    this.Factory.DatabaseManager.Update(soin);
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
                        this.Factory.Navigator.StartView(eViewKind.AddSoin);
                    });
                }
                return addElementViewCommand;
            }
        }

        /// <summary>
        /// Only a result from AddNewSoinViewModel adds an item, and only after the base handler has
        /// run.
        /// </summary>
        public override void OnResult(object _vm)
        {
            base.OnResult(_vm);

            if (_vm is AddNewSoinViewModel)
            {
                var vm = _vm as AddNewSoinViewModel;
                this.OnSoinCreated(vm.CreatedSoinId);
            }
        }

    }
}
