/*
 * Rows of the SuiviPlaies list, which share a text, a target and a filled flag. Only rows built
 * through SuiviPlaiesItemRow, the detail row included, set IsContent to true, so sections keep it
 * false. A detail row always targets eSuiviPlaiesRowTarget.Detail and adds a title. A section
 * calls the base without a filled value, leaving it false, and then takes its filled state from
 * the caller.
 */
namespace Selvolia.Medical.AlbuSoins.App
{
	public class SuiviPlaiesItem
	{
        public SuiviPlaiesItem(string _cellTitle, eSuiviPlaiesRowTarget _target, bool _isFilled = false)
        {
            Text = _cellTitle;
            Target = _target;
            IsFilled = _isFilled;
        }

        public eSuiviPlaiesRowTarget Target { get; set; }
        public bool IsContent { get; set; }
		public bool IsFilled { get; set; }
		public string Text { get; set; }
    }

    public class SuiviPlaiesItemDetail : SuiviPlaiesItemRow
    {
        public SuiviPlaiesItemDetail(string _cellText, string _cellTitle) : base(_cellText, eSuiviPlaiesRowTarget.Detail)
        {
            Title = _cellTitle;
        }

        public string Title { get; set; }
    }

    public class SuiviPlaiesItemRow : SuiviPlaiesItem
    {
        public SuiviPlaiesItemRow(string _cellText, eSuiviPlaiesRowTarget _target, bool _isFilled = false) : base(_cellText, _target, _isFilled)
        {
            IsContent = true;
        }
    }

    public class SuiviPlaiesItemSection : SuiviPlaiesItem
    {
        public SuiviPlaiesItemSection(string _sectionTitle, eSuiviPlaiesRowTarget _target, bool _filled) : base(_sectionTitle, _target)
        {
            IsFilled = _filled;
        }
    }
}
