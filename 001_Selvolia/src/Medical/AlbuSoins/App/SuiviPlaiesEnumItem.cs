/*
 * Checkable choice that holds an arbitrary value and its label. Setting Selected in the
 * constructor also sets the check icon through the base setter.
 */
using Selvolia.Medical.AlbuSoinsV2.Objects;

namespace Selvolia.Medical.AlbuSoins.App
{
    public class SuiviPlaiesEnumItem : CheckableItem
    {
        public SuiviPlaiesEnumItem(object _value, string _cellTitle, bool _selected)
        {
            CellTitle = _cellTitle;
            Value = _value;
            Selected = _selected;
        }

        public object Value { get; private set; }
        public string CellTitle { get; private set; }
    }
}
