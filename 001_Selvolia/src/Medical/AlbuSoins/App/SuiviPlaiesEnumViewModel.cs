/*
 * Provides selection screens for a wound's bandage, cleaning or stage, each listing the values of
 * one enum. When started from an AddSuiviPlaiesViewModel, the generic base lets the subclass copy
 * the wound's current value into CurrentValue, then builds one row per visible enum value, marked
 * selected through the subclass's IsSelected. Clicking a row updates CurrentValue: the stage
 * screen combines several values as flags, while the others keep at most one. Save then closes the
 * screen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using I18NPortable;
using Newtonsoft.Json;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Selvolia.Mobile.Common.Core;

namespace Selvolia.Medical.AlbuSoins.App
{
    /// <summary>
    /// Single-choice bandage selection; it also carries the wound's bandage details text, bound to
    /// the etDetail field.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class SuiviPlaiesBandageViewModel : SuiviPlaiesEnumViewModel<eWoundBandage>
    {
        [JsonProperty]
        [TWPropertyBinding(UIComponentName = "etDetail")]
        public string CurrentDetailText { get; set; }

        public override string ScreenTitle => "selectBandage".Translate();

        protected override void InitWithVm(AddSuiviPlaiesViewModel vm)
        {
            CurrentValue = vm.Wound.Bandage;
            CurrentDetailText = vm.Wound.BandageDetails;
        }

        protected override bool IsSelected(eWoundBandage currentValue, eWoundBandage value)
        {
            return currentValue == value;
        }

        /// <summary>
        /// The NonRenseigne value is never offered as a row.
        /// </summary>
        protected override bool IsValueVisible(eWoundBandage value)
        {
            return value != eWoundBandage.NonRenseigne;
        }

        protected override string ToText(eWoundBandage value)
        {
            return eWoundBandageHelper.ToText(value);
        }
    }

    [JsonObject(MemberSerialization.OptIn)]
    public class SuiviPlaiesCleaningViewModel : SuiviPlaiesEnumViewModel<eWoundCleaning>
    {
        public override string ScreenTitle => "selectCleaning".Translate();

        [JsonProperty]
        [TWPropertyBinding(UIComponentName = "etDetail")]
        public string CurrentDetailText { get; set; }

        protected override void InitWithVm(AddSuiviPlaiesViewModel vm)
        {
            CurrentValue = vm.Wound.Cleaning;
            CurrentDetailText = vm.Wound.CleaningDetails;
        }

        protected override bool IsSelected(eWoundCleaning currentValue, eWoundCleaning value)
        {
            return currentValue == value;
        }

        protected override bool IsValueVisible(eWoundCleaning value)
        {
            return value != eWoundCleaning.NonRenseigne;
        }

        protected override string ToText(eWoundCleaning value)
        {
            return eWoundCleaningHelper.ToText(value);
        }
    }

    /// <summary>
    /// Stage is the only screen here that allows multiple values, so the wound's stage is treated
    /// as a combination of flags.
    /// </summary>
    public class SuiviPlaiesStageViewModel : SuiviPlaiesEnumViewModel<eWoundStage>
    {
        public override string ScreenTitle => "selectStage".Translate();

        public SuiviPlaiesStageViewModel()
            : base()
        {
            MultipleValuesAuthorized = true;
        }

        protected override void InitWithVm(AddSuiviPlaiesViewModel vm)
        {
            CurrentValue = vm.Wound.Stage;
        }

        protected override bool IsSelected(eWoundStage currentValue, eWoundStage value)
        {
            // A stage row is selected when its flag is contained in the current combined value;
            // for example, a combined value of 5 selects the rows whose values are 1 and 4.
            return currentValue.HasFlag(value);
        }

        protected override bool IsValueVisible(eWoundStage value)
        {
            return value != eWoundStage.NonRenseigne;
        }

        protected override string ToText(eWoundStage value)
        {
            return value.ToText();
        }
    }

    public abstract class SuiviPlaiesEnumViewModel<TEnum> : ViewModel
        where TEnum : struct, IConvertible, IComparable, IFormattable // ugly hack to ensure enums only (https://stackoverflow.com/questions/1117728/why-converting-to-an-enum-of-a-constrained-type-not-allowed-c-sharp)
    {
        [JsonProperty]
        public TEnum CurrentValue { get; set; }
        /// <summary>
        /// Chooses how clicks are handled: true toggles rows independently, false keeps at most one
        /// selected.
        /// </summary>
        protected bool MultipleValuesAuthorized { get; set; }

        protected abstract bool IsValueVisible(TEnum value);
        protected abstract bool IsSelected(TEnum currentValue, TEnum value);
        protected abstract string ToText(TEnum value);

        protected abstract void InitWithVm(AddSuiviPlaiesViewModel vm);

        public SuiviPlaiesEnumViewModel()
            : base()
        {
            // The generic constraints still accept non-enum structs such as int, so the enum
            // requirement is checked at construction time.
            if (!typeof(TEnum).IsEnum)
            {
                throw new ArgumentException("TEnum must be an enumerated type");
            }

            AddInitiator<AddSuiviPlaiesViewModel>((vm) =>
            {
                InitWithVm(vm);
                Items = Factory.Singleton.Binder.BuildReactiveList(BuildItems(), (item) =>
                {
                    if (MultipleValuesAuthorized)
                    {
                        item.Selected = !item.Selected;
                        Items.Refresh(item);
                        // Recomputes the combined value from every selected row by summing their
                        // integer values; selecting rows worth 1 and 4 gives 5, and deselecting
                        // all gives 0.
                        CurrentValue = (TEnum)(object)Items.Where(i => i.Selected).Sum(i => (int)i.Value);
                    }
                    else
                    {
                        // Walks every row: the clicked one toggles and every other row is
                        // deselected, so at most one stays selected, and CurrentValue takes the
                        // value of that row.
                        foreach (var currentItem in Items)
                        {
                            if (currentItem == item)
                            {
                                if (item.Selected)
                                {
                                    item.Selected = false;
                                    // Clicking the selected row again clears the choice and resets
                                    // CurrentValue to the enum's default.
                                    CurrentValue = default(TEnum);
                                }
                                else
                                {
                                    item.Selected = true;
                                }
                            }
                            else
                            {
                                currentItem.Selected = false;
                            }

                            if (currentItem.Selected)
                            {
                                CurrentValue = (TEnum)currentItem.Value;
                            }
                        }
                        // Refreshes every row, since clicking one row can also deselect another.
                        Items.UpdateAllItemsData();
                    }
                });

            });
        }

        [ListBinding(UIComponentName = "rvEnums")]
        public AppReactiveList<SuiviPlaiesEnumItem> Items { get; set; }

        protected IEnumerable<SuiviPlaiesEnumItem> BuildItems()
        {
            var ret = new List<SuiviPlaiesEnumItem>();
            // Rows follow the order of Enum.GetValues, which is the enum's underlying value order,
            // and only values the subclass marks visible are kept.
            foreach (var value in Enum.GetValues(typeof(TEnum)))
            {
                if (IsValueVisible((TEnum)value))
                {
                    var selected = IsSelected(CurrentValue, (TEnum)value);
                    ret.Add(new SuiviPlaiesEnumItem(value, ToText((TEnum)value), selected));
                }
            }
            return ret;
        }

        public void Save()
        {
            // Closes this screen, passing true to the navigator.
            Factory.Navigator.PopCurrentView(true);
        }
    }
}
