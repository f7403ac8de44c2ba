/*
 * Activity where the user picks a period to export for a patient. OnCreate binds the patient to an
 * HTML intro text, wires focus on the two custom date fields to view-model commands, and ties a
 * "next" menu item to ShowCustomDates. Choosing that item calls OnPeriodPicked. The menu can be
 * built before or after the bindings fire, so visibility is set in both places.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Selvolia.Mobile.Common.Droid;
using ReactiveUI;
using System.Reactive.Linq;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
	[Android.App.Activity(
	ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize | Android.Content.PM.ConfigChanges.KeyboardHidden
	)]
	public class ExportTimelineDateActivity : NotMainActivity<ExportTimelineDateActivity, ExportTimelineDateViewModel>
	{
		/// <summary>
		/// Item id used both to add the "next" menu item and to recognise it in
		/// OnOptionsItemSelected.
		/// </summary>
		const int MENU_NEXT = 3;

		TextView TvDateInfo;
		/// <summary>
		/// Null until OnCreateOptionsMenu has run.
		/// </summary>
		IMenuItem MenuNext;

		public FrameLayout flDateStart, flDateSinceExport, flDateWeek, flDateMonth, flDateYear, flDateCustom;
		public LinearLayout llCustomDates;
		public AppEditText etPeriodStart, etPeriodEnd;

		protected override int LayoutRessourceId => Resource.Layout.a_export_timeline_date;

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);

			TvDateInfo = FindViewById<TextView>(Resource.Id.tvExportDateInfo);
			// The intro text is rebuilt whenever Patient changes. While Patient is null it is left
			// untouched.
			this.BuildBinding(vm => vm.Patient, () =>
			{
				if (this.ViewModel.Patient != null)
				{
					var msg = $"{I18NPortable.Extensions.Translate("weWillExportFileOf")} <b>{ViewModel.Patient.GetFullName()}</b>.<br /> {I18NPortable.Extensions.Translate("selectThePeriod")} :";
					// Above SDK level 24 the FromHtml overload with ModeLegacy is used. Level 24
					// and below use the single-argument form.
					if ((int)Android.OS.Build.VERSION.SdkInt > 24)
						TvDateInfo.TextFormatted = Android.Text.Html.FromHtml(msg, Android.Text.FromHtmlOptions.ModeLegacy);
					else
						TvDateInfo.TextFormatted = Android.Text.Html.FromHtml(msg);
				}
			});

			// Focusing either custom date field runs its view-model command with a null argument.
			Selvolia.Mobile.Common.Droid.BindingHelper.BindFocusEvent(Resource.Id.etPeriodStart, this, 
				() => this.ViewModel.PeriodStartCommandClick.Execute(null));
			Selvolia.Mobile.Common.Droid.BindingHelper.BindFocusEvent(Resource.Id.etPeriodEnd, this,
				() => this.ViewModel.PeriodEndCommandClick.Execute(null));

			// The binding may fire before the menu exists, hence the null check.
			// OnCreateOptionsMenu then applies the current value itself.
			this.BuildBinding(vm => vm.ShowCustomDates, () =>
			{
				if(MenuNext != null)
					MenuNext.SetVisible(ViewModel.ShowCustomDates);
			});
		}

		public override bool OnCreateOptionsMenu(IMenu menu)
		{
			MenuNext = menu.Add(0, MENU_NEXT, 0, I18NPortable.Extensions.Translate("next"));
			MenuNext.SetShowAsActionFlags(ShowAsAction.Always);
			MenuNext.SetVisible(ViewModel.ShowCustomDates);
			return base.OnCreateOptionsMenu(menu);
		}

		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			// Returning true consumes the tap. Any other item falls through to the base handler.
			if(item.ItemId == MENU_NEXT)
			{
				ViewModel.OnPeriodPicked();
				return true;
			}
			return base.OnOptionsItemSelected(item);
		}

		protected override void FindActivityViews()
		{
			flDateStart = FindViewById<FrameLayout>(Resource.Id.flDateStart);
			flDateSinceExport = FindViewById<FrameLayout>(Resource.Id.flDateSinceExport);
			flDateWeek = FindViewById<FrameLayout>(Resource.Id.flDateWeek);
			flDateMonth = FindViewById<FrameLayout>(Resource.Id.flDateMonth);
			flDateYear = FindViewById<FrameLayout>(Resource.Id.flDateYear);
			flDateCustom = FindViewById<FrameLayout>(Resource.Id.flDateCustom);
			llCustomDates = FindViewById<LinearLayout>(Resource.Id.llCustomDates);
			etPeriodStart = FindViewById<AppEditText>(Resource.Id.etPeriodStart);
			etPeriodEnd = FindViewById<AppEditText>(Resource.Id.etPeriodEnd);
		}
	}
}
