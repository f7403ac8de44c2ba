/*
 * Plain screen showing one text view, bound to TextDisplayViewModel, which locates its single view
 * in FindActivityViews.
 */
using Android.App;
using Android.Content.PM;
using AndroidX.AppCompat.Widget;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    [Activity(ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation | ConfigChanges.KeyboardHidden)]
    public class TextDisplayActivity : NotMainActivity<TextDisplayActivity, TextDisplayViewModel>
    {
        public AppCompatTextView tvwDisplayedText;

        protected override int LayoutRessourceId => Resource.Layout.a_text_display;

        protected override void FindActivityViews()
        {
            tvwDisplayedText = FindViewById<AppCompatTextView>(Resource.Id.tvwDisplayedText);
        }
    }
}
