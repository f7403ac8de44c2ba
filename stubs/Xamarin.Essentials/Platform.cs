// Stand-in for the Android part of Xamarin.Essentials (its netstandard build lacks it): Init
// records the activity that the app gives it.
using Android.App;
using Android.OS;

namespace Xamarin.Essentials
{
    public static class Platform
    {
        public static Activity CurrentActivity { get; private set; }

        public static void Init(Activity activity, Bundle bundle) => CurrentActivity = activity;
    }
}
