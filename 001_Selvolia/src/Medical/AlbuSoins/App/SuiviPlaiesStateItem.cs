/*
 * Rows of a state list, each with a row type, a text, the name of its section and a selection
 * flag. A section row uses its text as its own section name, is typed Section and starts
 * unselected. Other rows start unselected unless the caller passes true.
 */
namespace Selvolia.Medical.AlbuSoins.App
{
    public class SuiviPlaiesStateItemSection : SuiviPlaiesStateItem
    {
        public SuiviPlaiesStateItemSection(string _sectionText) : base(eSuiviPlaiesStateRowType.Section, _sectionText, _sectionText)
        {
        }
    }

    public class SuiviPlaiesStateItem
    {
        public SuiviPlaiesStateItem(eSuiviPlaiesStateRowType _rowType, string _text, string _sectionText, bool _selected = false)
        {
            RowType = _rowType;
            Text = _text;
            SectionText = _sectionText;
            Selected = _selected;
        }

        public eSuiviPlaiesStateRowType RowType { get; set; }
        public string Text { get; private set; }
        public string SectionText { get; private set; }
        public bool Selected { get; set; }
    }
}
