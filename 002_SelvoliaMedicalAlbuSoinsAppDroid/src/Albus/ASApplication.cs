/*
 * Android application class for the ALBUS build: it sets the software and sub-software marks, then
 * runs the shared base startup.
 */
using Android.App;
using Android.Runtime;
using Selvolia.Medical.AlbuSoinsV2.Objects;

namespace Selvolia.Medical.AlbuSoins.App.Droid.Albus
{
	[Application(LargeHeap = true, Icon = "@mipmap/ic_launcher", Label = "@string/appName", Theme = "@style/AppTheme")]
	public class ASApplication : Selvolia.Medical.AlbuSoins.App.Droid.ASApplication
	{
		public ASApplication(System.IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{

		}

		public override void OnCreate()
		{
            // Set before base.OnCreate so the base startup already sees these marks.
            SoftwareMark = eSoftwareMark.ALBUSOINS;
            SubSoftwareMark = eSubSoftwareMark.ALBUS;
			base.OnCreate();
        }
	}
}
