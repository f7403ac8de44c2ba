/*
 * Builds the list of element kinds a user can add for a patient and turns a tap on one into
 * navigation to that kind's screen. The list is built lazily on the first read of Items. Each
 * entry carries a closure from ButtonAction, and the Binder callback runs that closure when the
 * item is selected. PatientId is copied in by the TimelineViewModel initiator and, because JSON
 * serialization is opt-in, is the only serialized member.
 */
using I18NPortable;
using Newtonsoft.Json;
using ReactiveUI.Legacy;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Selvolia.Mobile.Common.Core;
using System;
using System.Collections.Generic;

namespace Selvolia.Medical.AlbuSoins.App
{
    [JsonObject(MemberSerialization.OptIn)]
    public class AddElementViewModel : ViewModel
    {
        public override string ScreenTitle { get { return "addElement".Translate(); } }

        public AddElementViewModel()
        {
            // Copies the patient id from a TimelineViewModel. The soin and constante pickers then
            // take PatientId from this view model through their own AddElementViewModel
            // initiators.
            this.AddInitiator<TimelineViewModel>(vm =>
            {
                this.PatientId = vm.PatientId;
            });
        }

        [JsonProperty]
        public Guid PatientId { get; set; }

        /// <summary>
        /// Six entries are always present, and the routine entry is appended as a seventh only when
        /// GlobalConsts.DisableSequence is false. Every ButtonAction call runs here, so a type
        /// without a case in ButtonAction makes building the list throw.
        /// </summary>
        private IEnumerable<AddElementItem> BuildItems()
        {
            var newItems = new List<AddElementItem>
            {
                new AddElementItem("note".Translate(), "ic_note", ButtonAction(eEvenementType.Note), true),
                new AddElementItem("vocalMemo".Translate(), "ic_memo", ButtonAction(eEvenementType.Vocal), true),
                new AddElementItem("constante".Translate(), "ic_constante", ButtonAction(eEvenementType.Constante), true),
                new AddElementItem("soin".Translate(), "ic_soin", ButtonAction(eEvenementType.Soin), true),
                new AddElementItem("photo".Translate(), "ic_photo_event", ButtonAction(eEvenementType.Photo), true),
                new AddElementItem("treatment".Translate(), "ic_traitement", ButtonAction(eEvenementType.Traitement), true),
            };

            if (!GlobalConsts.DisableSequence)
            {
                newItems.Add(new AddElementItem("routine".Translate(), "ic_sequence_event", ButtonAction(eEvenementType.Sequence), true));
            }

            return newItems;
        }

        /// <summary>
        /// Returns a closure instead of navigating, so nothing opens until the item is selected.
        /// Each handled type maps to one view kind; for example, Constante maps to
        /// SelectConstanteType. Any other value throws ArgumentException while the list is being
        /// built.
        /// </summary>
        private Action ButtonAction(eEvenementType actionType)
        {
            switch (actionType)
            {
                case eEvenementType.Vocal:
                    return () =>
                    {
                        this.Factory.Navigator.StartView(eViewKind.Memo);
                    };
                case eEvenementType.Photo:
                    return () =>
                    {
                        this.Factory.Navigator.StartView(eViewKind.PhotoPicker);
                    };
                case eEvenementType.Soin:
                    return () =>
                    {
                        this.Factory.Navigator.StartView(eViewKind.SelectSoinType);
                    };
                case eEvenementType.Note:
                    return () =>
                    {
                        this.Factory.Navigator.StartView(eViewKind.AddNote);
                    };
                case eEvenementType.Constante:
                    return () =>
                    {
                        this.Factory.Navigator.StartView(eViewKind.SelectConstanteType);
                    };
                case eEvenementType.Traitement:
                    return () =>
                    {
                        this.Factory.Navigator.StartView(eViewKind.SelectTreatment);
                    };
                case eEvenementType.Sequence:
                    return () =>
                    {
                        this.Factory.Navigator.StartView(eViewKind.SelectSequence);
                    };
                default:
                    throw new ArgumentException(string.Format("L'action de type ({0}) n'est pas géré.", actionType));
            }
        }

        ReactiveList<AddElementItem> items;
        AddElementItem selectedItem;
        [ListBinding(UIComponentName = "rvElements")]
        public ReactiveList<AddElementItem> Items
        {
            get
            {
                if (items == null)
                {
                    // Built once and cached in items, so later reads return the same list. The
                    // selection callback stores the item and then runs its action.
                    items = this.Factory.Binder.BuildReactiveList(BuildItems(), item =>
                    {
                        selectedItem = item;
                        selectedItem.CommandAction();
                    });
                }
                return items;
            }
        }
    }
}
