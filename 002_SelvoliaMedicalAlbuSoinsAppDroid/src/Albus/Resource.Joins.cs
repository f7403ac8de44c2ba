// The generated designer files put the app's one Resource class in
// Selvolia.Medical.AlbuSoins.App.Droid.Albus, while the app's Android layer (001 App/Droid, 002's
// LoginActivity) writes Resource.Id.x, Resource.Layout.x, ... from Selvolia.Medical.AlbuSoins.App.Droid,
// and DroidDeviceManager names Selvolia.Medical.AlbuSoins.App.Droid.Resource in full. This Resource
// derives from the generated one: nested classes are inherited, so those names resolve here with
// the app's values.
//
// The two other namespaces that write Resource unqualified, Selvolia.Mobile.Common.Droid (010) and
// Selvolia.Mobile.Common.Core.Droid (001 Core/Droid, built in 010's project, where its files import
// Selvolia.Mobile.Common.Droid), use 010's own library designer (010 src/Resource.designer.cs),
// whose values the app's are copied into at start, as Xamarin's ResourceIdManager does. A second
// class of that name here would only shadow it.

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    /// <summary>The app's resources for the app's Android layer (001 App/Droid, 002).</summary>
    public partial class Resource : global::Selvolia.Medical.AlbuSoins.App.Droid.Albus.Resource
    {
    }
}
