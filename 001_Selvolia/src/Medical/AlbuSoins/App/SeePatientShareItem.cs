/*
 * Row with a share icon. Clicking it hands the work to the patient view model's SharePatient.
 */
using Selvolia.Medical.AlbuSoinsV2.Objects;

namespace Selvolia.Medical.AlbuSoins.App
{
    public class SeePatientShareItem : SeePatientItem
    {
        public SeePatientShareItem(string _text, string _textDescription, string _sectionTitle) : base(_text, _textDescription, _sectionTitle)
        {
            IconPath = "ic_share";
        }

        public override void OnClick(SeePatientViewModel _vm)
        {
            _vm.SharePatient();
        }
    }
}
