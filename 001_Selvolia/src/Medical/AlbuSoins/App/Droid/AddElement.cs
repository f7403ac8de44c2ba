/*
 * Screen for AddElementViewModel on the a_add_element layout; its only view reference, the
 * RecyclerView rvElements, is looked up in FindActivityViews.
 */
using Android.App;
using Android.Content.PM;
using Android.Runtime;
using AndroidX.RecyclerView.Widget;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{

    [Activity(ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.KeyboardHidden | ConfigChanges.ScreenSize)]
    public class AddElement : NotMainActivity<AddElement, AddElementViewModel>
    {
        public RecyclerView rvElements;

        protected override int LayoutRessourceId => Resource.Layout.a_add_element;

        protected override void FindActivityViews()
        {
            rvElements = FindViewById<RecyclerView>(Resource.Id.rvElements);
        }
    }
}
