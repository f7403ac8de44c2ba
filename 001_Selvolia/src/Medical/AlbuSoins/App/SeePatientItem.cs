/*
 * Base row of the patient sheet, holding a title, an optional detail and the name of its section.
 * Subclasses set IconPath and IsSection and override OnClick, which does nothing here. The
 * three-argument constructor leaves the icon null.
 */
using Selvolia.Medical.AlbuSoinsV2.Objects;

namespace Selvolia.Medical.AlbuSoins.App
{
    public class SeePatientItem
    {
        public SeePatientItem(string _cellTitle, string _detailText, string _sectionTitle)
        {
            CellTitle = _cellTitle;
            DetailText = _detailText;
            // Whitespace-only detail counts as absent, so a detail of " " hides the detail line
            // just as null or "" does.
            ShowDetails = !string.IsNullOrWhiteSpace(_detailText);
            SectionTitle = _sectionTitle;
        }

        public SeePatientItem(string _cellTitle, string _detailText, string _icone, string _sectionTitle) : this(_cellTitle, _detailText, _sectionTitle)
        {
            IconPath = _icone;
        }

        public virtual void OnClick(SeePatientViewModel _vm)
        {
        }

        public bool IsSection { get; protected set; }
        public string CellTitle { get; private set; }
        public string SectionTitle { get; private set; }
        public string IconPath { get; protected set; }
        public string DetailText { get; private set; }
        public bool ShowDetails { get; protected set; }
    }
}
