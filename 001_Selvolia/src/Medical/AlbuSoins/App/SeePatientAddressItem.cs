/*
 * Patient-sheet row for an address, with the complement as its detail text and a location icon.
 * Clicking it passes the address text to the device's map display.
 */
using Selvolia.Medical.AlbuSoinsV2.Objects;

namespace Selvolia.Medical.AlbuSoins.App
{
    public class SeePatientAddressItem : SeePatientItem
    {
        public SeePatientAddressItem(string _address, string _complement, string _sectionTitle) : base (_address, _complement, _sectionTitle)
        {
            IconPath = "ic_location";
        }

        public override void OnClick(SeePatientViewModel _vm)
        {
            Factory.Singleton.DeviceManager.DisplayMap(CellTitle);
        }
    }
}
