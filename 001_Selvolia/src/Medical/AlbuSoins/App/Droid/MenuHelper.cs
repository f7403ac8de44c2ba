/*
 * Adds a search action to an options menu and styles its SearchView for a dark bar, with white
 * icons, plate and text. The hint shows a search icon instead of words. The caller gets the
 * SearchView back to wire up itself.
 */
using Android.App;
using Android.Content;
using Android.Views;
using AndroidX.AppCompat.Widget;
using Android.Animation;
using Android.Graphics;
using AndroidX.Core.Content;
using AndroidX.Core.Content.Resources;
using Android.Text;
using Android.Text.Style;
using Android.Widget;
using Android.Graphics.Drawables;
using Selvolia.Mobile.Common.Droid;
using SearchView = AndroidX.AppCompat.Widget.SearchView;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
	public class MenuHelper
    {
		public static SearchView CreateSearchMenuItem(Activity activity, IMenu menu, int menuId)
        {
            // Uses group 0 and order 0. The title is the item's label, the action view takes its
            // place, and Always keeps it in the bar.
            IMenuItem searchItem = menu.Add(0, menuId, 0, "Rechercher");
            searchItem.SetShowAsAction(ShowAsAction.Always);
            SearchView searchView = new SearchView(activity);
            searchItem.SetActionView(searchView);

            // These ids name parts of AppCompat's own SearchView layout. The null-conditional
            // calls below skip any part that is missing or has no background or drawable.
            searchView.FindViewById<LinearLayout>(Resource.Id.search_bar).LayoutTransition = new LayoutTransition();

            searchView.FindViewById(Resource.Id.search_plate)?.Background?.SetColorFilter(Color.White, PorterDuff.Mode.SrcAtop);

            searchView.FindViewById<ImageView>(Resource.Id.search_close_btn)?.Drawable?.SetColorFilter(Color.White, PorterDuff.Mode.SrcAtop);

            searchView.FindViewById<ImageView>(Resource.Id.search_button)?.Drawable?.SetColorFilter(Color.White, PorterDuff.Mode.SrcAtop);

            EditText _etView = searchView.FindViewById<EditText>(Resource.Id.search_src_text);

            if (_etView != null) {
                _etView.SetTextColor(new Color(ContextCompat.GetColor(activity, Resource.Color.white)));
                // The hint is two spaces. The ImageSpan from index 1 to 2 replaces the second
                // space with the icon, and the first space stays as a gap before it.
                SpannableStringBuilder _etHintFormatted = new SpannableStringBuilder("  ");

                Drawable d = ResourcesCompat.GetDrawable(activity.Resources, Resource.Drawable.ic_search, null);

                // The icon is a square 1.25 times the text size, so 40 px text gives 50 px bounds.
                // Without SetBounds the ImageSpan would draw it at zero size.
                int size = (int)(_etView.TextSize * 1.25);
                d.SetBounds(0, 0, size, size);

                _etHintFormatted.SetSpan(new ImageSpan(d), 1, 2, SpanTypes.ExclusiveExclusive); // Use a space for text before Image

                _etView.HintFormatted = _etHintFormatted;
            }

            return searchView;
        }
    }
}
