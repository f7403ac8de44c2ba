/*
 * Supplies the app's Android resource ids to the generic UI helper base: snackbar colours and
 * views, toast colours, dialog and date-picker themes, and the text-request layout and its
 * EditText. It also routes error display to ASUiHelper. The colour properties return color
 * resource ids, not ARGB values, so they must be resolved against resources before drawing.
 */
using System;
using Android.App;
using Selvolia.Mobile.Common.Core;
using Selvolia.Mobile.Common.Core.Droid;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    public class DroidUIHelperProvider : DroidUIHelperProvider<Factory, eViewKind, DatabaseManager, LogManager, System.Guid>
    {
        public DroidUIHelperProvider(Factory _factory) : base(_factory) {
        }

        protected override int SnackbarBackgroundColor {
			get {
				return Resource.Color.gray;
			}
		}

		protected override int SnackbarTextColor {
			get {
				return Resource.Color.white;
			}
		}

		protected override int SnackbarTextViewId {
			get {
				return Resource.Id.snackbar_text;
			}
		}

		protected override int SnackbarActionId {
			get {
				return Resource.Id.snackbar_action;
			}
		}

		protected override int CoordinatorLayoutId {
			get {
				return Resource.Id.clCoordinator;
			}
		}

		protected override int DateDialogTheme {
			get {
				return Resource.Style.DatePickerTheme;
			}
		}

		protected override int DialogTheme {
			get {
				return Resource.Style.AppDialogTheme;
			}
		}

		protected override int RequestTextLayoutId {
			get {
				return Resource.Layout.d_request_text;
			}
		}

		protected override int RequestTextEditTextId {
			get {
				return Resource.Id.etRequestText;
			}
		}

		protected override int ToastBackgroundColor {
			get {
				return Resource.Color.as_blue_dark;
			}
		}

		protected override int ToastTextColor {
			get {
				return Resource.Color.white;
			}
		}

		/// <summary>
		/// Errors skip the base implementation and go to ASUiHelper's error dialog.
		/// </summary>
		public override void ShowError(string error)
        {
            ASUiHelper.ShowErrorDialog(error);
        }
    }
}
