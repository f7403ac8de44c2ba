/*
 * Summary text row whose title also serves as its section name. The description is kept both as
 * the base detail text and in a separately settable TextDescription. Clicking the row opens the
 * text display view.
 */
using Selvolia.Medical.AlbuSoinsV2.Objects;

namespace Selvolia.Medical.AlbuSoins.App
{
    public class SeePatientSummaryItem : SeePatientItem
    {
        public SeePatientSummaryItem(string _title, string _textDescription) : base(_title, _textDescription, _title)
        {
            IconPath = "ic_text";
            TextDescription = _textDescription;
        }

        public string TextDescription { get; set; }

        public override void OnClick(SeePatientViewModel _vm)
        {
            Factory.Singleton.Navigator.StartView(eViewKind.TextDisplay, false, false, true, true);
        }
    }
}
