/*
 * Activity that shows one log entry: its date, device, id, patient, message and stack trace. It is
 * laid out by a_display_log and exposes each text view as a public field, filled in by
 * FindActivityViews. No view is written to in this class.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Selvolia.Mobile.Common.Droid;
using ReactiveUI;
using System.Reactive.Linq;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
	[Android.App.Activity(
	ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize | Android.Content.PM.ConfigChanges.KeyboardHidden
	)]
	public class DisplayLogActivity : NotMainActivity<DisplayLogActivity, DisplayLogViewModel>
	{
		/// <summary>
		/// Public and null until FindActivityViews has run.
		/// </summary>
		public AppCompatTextView tvwLogDate;
		public AppCompatTextView tvwLogDevice;
		public AppCompatTextView tvwLogId;
		public AppCompatTextView tvwLogPatient;
		public AppCompatTextView tvwLogMessage;
		public AppCompatTextView tvwLogStackTrace;

		protected override int LayoutRessourceId => Resource.Layout.a_display_log;

		/// <summary>
		/// Each lookup is by id in a_display_log. An id missing from that layout leaves its field
		/// null.
		/// </summary>
		protected override void FindActivityViews()
		{
			tvwLogDate = FindViewById<AppCompatTextView>(Resource.Id.tvwLogDate);
			tvwLogDevice = FindViewById<AppCompatTextView>(Resource.Id.tvwLogDevice);
			tvwLogId = FindViewById<AppCompatTextView>(Resource.Id.tvwLogId);
			tvwLogPatient = FindViewById<AppCompatTextView>(Resource.Id.tvwLogPatient);
			tvwLogMessage = FindViewById<AppCompatTextView>(Resource.Id.tvwLogMessage);
			tvwLogStackTrace = FindViewById<AppCompatTextView>(Resource.Id.tvwLogStackTrace);
		}
	}
}
