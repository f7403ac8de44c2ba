/*
 * Screen for NetworkVersionViewModel on the a_network_version layout; FindActivityViews stores its
 * one FrameLayout, btTryNetworkVersion, in a public field. The region around the using directives
 * only groups them for folding.
 */
#region


using Android;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using I18NPortable;

using ReactiveUI;

using Selvolia.Medical.AlbuSoins;
using Selvolia.Medical.AlbuSoins.App.Droid;

#endregion

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    using AndroidX.Core.Content;
    using Fragment = AndroidX.Fragment.App.Fragment;

    [Activity(ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.KeyboardHidden | ConfigChanges.ScreenSize)]
    public class NetworkVersionActivity : NotMainActivity<NetworkVersionActivity, NetworkVersionViewModel>
    {
        public FrameLayout btTryNetworkVersion;

        protected override int LayoutRessourceId => Resource.Layout.a_network_version;

        protected override void FindActivityViews()
        {
            btTryNetworkVersion = FindViewById<FrameLayout>(Resource.Id.btTryNetworkVersion);
        }
    }
}
