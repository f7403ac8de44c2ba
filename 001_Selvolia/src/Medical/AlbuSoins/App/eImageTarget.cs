/*
 * String keys for image targets: one common target and three patient avatar sizes.
 */
namespace Selvolia.Medical.AlbuSoins.App
{
    public class eImageTarget
    {
        public const string Common = "Common";
        public const string PatientAvatarSmall = "PatientAvatarSmall";
        public const string PatientAvatarMedium = "PatientAvatarMedium";
        public const string PatientAvatarBig="PatientAvatarBig";
	}
}
