/*
 * Edits a wound's state: one exudate level, whether it smells, whether it bleeds, and free-text
 * details. When opened from AddSuiviPlaiesViewModel, it copies those values and builds a bound
 * list. The list has a section header, one checkbox per exudate value, a second header, then two
 * switches. OnItemClick maps taps back to the properties using positions in that list, so the
 * order in BuildItems and the order from GetExudateValues must stay aligned.
 */
using System.Collections.Generic;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Selvolia.Mobile.Common.Core;
using I18NPortable;
using ReactiveUI.Legacy;
using Newtonsoft.Json;
using System.Linq;
using System;

namespace Selvolia.Medical.AlbuSoins.App
{
    [JsonObject(MemberSerialization.OptIn)]
    public class SuiviPlaiesStateViewModel : ViewModel
    {
        [JsonProperty]
        public eWoundExudate Exudate { get; set; }
        [JsonProperty]
        public bool Smelling { get; set; }
        [JsonProperty]
        public bool Bleeding { get; set; }

        [JsonProperty]
        [TWPropertyBinding(UIComponentName = "etDetail")]
        public string Details { get; set; }

        public override string ScreenTitle
        {
            get { return "selectState".Translate(); }
        }
        public SuiviPlaiesStateViewModel()
        {
            AddInitiator<AddSuiviPlaiesViewModel>(vm =>
            {
                Exudate = vm.Wound.Exudate;
                Details = vm.Wound.StateDetails;
                Bleeding = vm.Wound.Bleeding;
                Smelling = vm.Wound.Smell;
                // The list is built after the properties are copied, because BuildItems reads them
                // to set each row's initial selection.
                Items = Factory<Factory, eViewKind, DatabaseManager, LogManager, Guid>.Singleton.Binder.BuildReactiveList(BuildItems(), OnItemClick);
            });
        }

        [ListBinding(UIComponentName = "rvState")]
        public ReactiveList<SuiviPlaiesStateItem> Items { get; set; }

        protected IEnumerable<SuiviPlaiesStateItem> BuildItems()
        {
            var list = new List<SuiviPlaiesStateItem>();
            var exudateTitle = "exudat".Translate();
            list.Add(new SuiviPlaiesStateItemSection(exudateTitle));
            // One checkbox row per exudate value except None, in enum order, checked only when it
            // equals the current Exudate.
            foreach (var exudat in GetExudateValues())
            {
                list.Add(new SuiviPlaiesStateItem(eSuiviPlaiesStateRowType.Checkbox, eWoundExudateHelper.ToText(exudat), exudateTitle, exudat == Exudate));
            }
            var complementTitle = "complement".Translate();
            list.Add(new SuiviPlaiesStateItemSection(complementTitle));
            // Order matters: OnItemClick treats the first switch as Smelling and the second as
            // Bleeding.
            list.Add(new SuiviPlaiesStateItem(eSuiviPlaiesStateRowType.Switch, "Odeur", complementTitle, Smelling));
            list.Add(new SuiviPlaiesStateItem(eSuiviPlaiesStateRowType.Switch, "Saignements", complementTitle, Bleeding));
            return list;
        }
        void OnItemClick(SuiviPlaiesStateItem item)
        {
            if (item.RowType == eSuiviPlaiesStateRowType.Switch)
            {
                item.Selected = !item.Selected;
                Items.Refresh(item);
                // Position among switch rows only: index 0 is the first switch and sets Smelling;
                // any other switch sets Bleeding.
                if (Items.Where(r => r.RowType == eSuiviPlaiesStateRowType.Switch).ToList().IndexOf(item) == 0)
                {
                    Smelling = item.Selected;
                }
                else
                {
                    Bleeding = item.Selected;
                }
            }
            else if (item.RowType == eSuiviPlaiesStateRowType.Checkbox)
            {
                // Index in the full list, header included, taken before the toggle for the value
                // lookup below.
                var index = Items.IndexOf(item);
                item.Selected = !item.Selected;
                Items[index] = item;
                if (item.Selected)
                {
                    // Selecting one checkbox unchecks the previous one, so at most one other row
                    // can be selected and SingleOrDefault finds it.
                    var other = Items.SingleOrDefault(r => r.Selected && r.RowType == eSuiviPlaiesStateRowType.Checkbox && r != item);
                    if (other != null)
                    {
                        other.Selected = false;
                        Items.Refresh(other);
                    }
                    var values = GetExudateValues();
                    // The header occupies index 0, so checkbox rows start at 1; for example,
                    // Items[1] maps to values[0], the first non-None exudate.
                    Exudate = values[index - 1];
                }
                else
                {
                    // Unchecking the only selected checkbox leaves no exudate, stored as None.
                    Exudate = eWoundExudate.None;
                }
            }
        }
        eWoundExudate[] GetExudateValues()
        {
            return ((eWoundExudate[])Enum.GetValues(typeof(eWoundExudate))).Where(e => e != eWoundExudate.None).ToArray();
        }

        /// <summary>
        /// Only closes the screen; the chosen values are already in the properties.
        /// </summary>
        public void Save()
        {
            Factory.Navigator.PopCurrentView(true);
        }
    }
}
