/*
 * Checkable row for one patient, with Selected assigned through the base setter so the check icon
 * is set too. The patient must not be null, since its avatar is read in the constructor.
 */
using Selvolia.Medical.AlbuSoinsV2.Objects;

namespace Selvolia.Medical.AlbuSoins.App
{
	public class CheckablePatientListItem : CheckableItem
    {
        public CheckablePatientListItem(Patient _patient, bool _selected)
        {
            Patient = _patient;
            Selected = _selected;
            AvatarImgPath = Patient.GetAvatar(true);
        }

        public Patient Patient { get; set; }
        public string AvatarImgPath { get; set; }
     
    }
}
