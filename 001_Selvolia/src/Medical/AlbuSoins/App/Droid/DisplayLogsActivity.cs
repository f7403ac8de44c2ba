/*
 * Activity for a list of error logs. It has a delete-all floating button, a loading bar, an empty
 * placeholder and a RecyclerView, all laid out by a_display_logs. The views are only located here;
 * no state is set on them in this class.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Google.Android.Material.FloatingActionButton;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Selvolia.Mobile.Common.Droid;
using ReactiveUI;
using System.Reactive.Linq;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
	[Android.App.Activity(
	ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize | Android.Content.PM.ConfigChanges.KeyboardHidden
	)]
	public class DisplayLogsActivity : NotMainActivity<DisplayLogsActivity, DisplayLogsViewModel>
	{
		public FloatingActionButton btDeleteAll;
		public ProgressBar pbLoading;
		public LinearLayout vEmptyPlaceHolder;
		public RecyclerView rvErrorLogs;

		protected override int LayoutRessourceId => Resource.Layout.a_display_logs;

		/// <summary>
		/// Each field is null before this runs, or if its id is absent from the layout.
		/// </summary>
		protected override void FindActivityViews()
		{
			btDeleteAll = FindViewById<FloatingActionButton>(Resource.Id.btDeleteAll);
			pbLoading = FindViewById<ProgressBar>(Resource.Id.pbLoading);
			vEmptyPlaceHolder = FindViewById<LinearLayout>(Resource.Id.vEmptyPlaceHolder);
			rvErrorLogs = FindViewById<RecyclerView>(Resource.Id.rvErrorLogs);
		}
	}
}
