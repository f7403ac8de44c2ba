/*
 * Row with a signature icon. Clicking it asks the patient view model to show the signature screen.
 */
using Selvolia.Medical.AlbuSoinsV2.Objects;

namespace Selvolia.Medical.AlbuSoins.App
{
    public class SeePatientSignItem : SeePatientItem
    {
        public SeePatientSignItem(string _text, string _textDescription, string _sectionTitle) : base(_text, _textDescription, _sectionTitle)
        {
            IconPath = "ic_sign";
        }

        public override void OnClick(SeePatientViewModel _vm)
        {
            _vm.ShowSignatureScreen();
        }
    }
}
