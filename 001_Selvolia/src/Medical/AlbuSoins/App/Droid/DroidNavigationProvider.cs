/*
 * Android navigation settings for the app: it maps each view kind to the Activity that shows it,
 * lists the runtime permissions a view needs and the texts that explain them, and starts the login
 * screen in its own way. The generic base calls these overrides. GetRequiredPermissions and the
 * two text methods must stay in step, because the text methods throw for any view they do not
 * know. Request codes come straight from the enum value, and disconnection is handed to
 * ASUiHelper.
 */
using System;
using Android.Content;
using Android.Runtime;
using I18NPortable;
using Selvolia.Mobile.Common.Core.Droid;
using Selvolia.Mobile.Common.Droid;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
	public class DroidNavigationProvider : DroidNavigationProvider<Factory, eViewKind, DatabaseManager, LogManager, System.Guid> {
		public DroidNavigationProvider(Factory _factory) : base(_factory) {
		}

		/// <summary>
		/// Only the QR scanner needs a runtime permission, the camera. Every other view gets an
		/// empty array rather than null.
		/// </summary>
		protected override string[] GetRequiredPermissions(eViewKind _view)
		{
			switch (_view)
			{
				case eViewKind.ScanQRCode:
					return new string[] { Android.Manifest.Permission.Camera };
			}

			return new string[] { };
		}

		/// <summary>
		/// Returns the title, explanation and button texts for the permission rationale, each a
		/// translation key resolved by Translate. Only ScanQRCode has texts here, so any other view
		/// that starts needing a permission must be added here too, or this throws an
		/// ArgumentException naming the view.
		/// </summary>
		protected override PermissionRationaleText GetPermissionsRationaleTexts(eViewKind _view)
		{
			if (_view == eViewKind.ScanQRCode) {
				return new PermissionRationaleText(
					"getPatient".Translate(),
					"getPatientRationale".Translate(),
					"gotIt".Translate()
				);
			}

			throw new ArgumentException(String.Format("Aucun texte de permission défini pour la vue (${0}).", _view));
		}

		/// <summary>
		/// Same shape as the rationale texts, but for the fallback case, and its button text is
		/// 'settings' rather than 'gotIt'. The same single-view rule and ArgumentException apply.
		/// </summary>
		protected override PermissionRationaleText GetPermissionsFallbackTexts(eViewKind _view)
		{
			if (_view == eViewKind.ScanQRCode) {
				return new PermissionRationaleText(
					"getPatient".Translate(),
					"getPatientFallback".Translate(),
					"settings".Translate()
				);
			}

			throw new ArgumentException(String.Format("Aucun texte de permission défini pour la vue (${0}).", _view));
		}

        /// <summary>
        /// Login is started from the application context. NewTask is needed to start an Activity
        /// from a non-Activity context, and ClearTask removes every Activity already in the task,
        /// so Back cannot return to earlier screens. It returns true without calling the base, and
        /// all other views fall through to the base.
        /// </summary>
        protected override bool StartSpecificView(eViewKind _view)
        {
			if (_view == eViewKind.Login)  {
				Intent _intent = new Intent(AppApplicationCore.AppContext, BuildView(_view));
				_intent.AddFlags(ActivityFlags.NewTask | ActivityFlags.ClearTask);
				AppApplicationCore.AppContext.StartActivity(_intent);
				return true;
			}
			return base.StartSpecificView(_view);
        }

        /// <summary>
        /// Every view kind needs a case here, because a kind with no case reaches default and
        /// throws InvalidEnumException when the view is built. Some targets are named differently
        /// from their kind: Login maps to LoginActivityBase, and AddSoin maps to
        /// AddNewSoinActivity.
        /// </summary>
        protected override Type BuildView(eViewKind _view) {
			switch (_view) {
				case eViewKind.Login:
					return typeof(LoginActivityBase);
				case eViewKind.Home:
					return typeof(HomeActivity);
				case eViewKind.PatientsList:
					return typeof(PatientsListActivity);
                case eViewKind.Settings:
					return typeof(SettingsActivity);
				case eViewKind.Timeline:
					return typeof(TimelineActivity);
				case eViewKind.PatientForm:
					return typeof(PatientFormActivity);
				case eViewKind.AddElement:
					return typeof(AddElement);
				case eViewKind.Memo:
					return typeof(MemoActivity);
				case eViewKind.AddPhoto:
					return typeof(AddPhotoActivity);
				case eViewKind.PhotoPicker:
					return typeof(PhotoPickerActivity);
				case eViewKind.SeePatient:
					return typeof(SeePatientActivity);
				case eViewKind.TextDisplay:
					return typeof(TextDisplayActivity);
				case eViewKind.DisplayQRCode:
					return typeof(DisplayQRCodeActivity);
				case eViewKind.ScanQRCode:
					return typeof(QrCodeScannerActivity);
				case eViewKind.NetworkVersion:
					return typeof(NetworkVersionActivity);
				
				case eViewKind.SelectSoinType:
					return typeof(SelectSoinTypeActivity);
				case eViewKind.AddNote:
					return typeof(AddNoteActivity);


				case eViewKind.AddSuiviPlaies:
					return typeof(AddSuiviPlaiesActivity);
				case eViewKind.SuiviPlaiesBandage:
					return typeof(SelectBandageActivity);
				case eViewKind.SuiviPlaiesCleaning:
					return typeof(SelectCleaningActivity);
				case eViewKind.SuiviPlaiesLocation:
					return typeof(SelectLocalisationActivity);
				

				case eViewKind.SelectConstanteType:
					return typeof(SelectConstanteTypeActivity);
				case eViewKind.SuiviPlaiesStage:
					return typeof(SelectStageActivity);
				
				case eViewKind.AddConstante:
					return typeof(AddConstanteActivity);
				case eViewKind.AddNewConstante:
					return typeof(AddNewConstanteActivity);
				case eViewKind.SuiviPlaiesState:
					return typeof(SelectStateActivity);
				case eViewKind.AddSoin:
					return typeof(AddNewSoinActivity);
				
				case eViewKind.ShareReceivePatient:
					return typeof(ShareReceivePatientActivity);
				case eViewKind.ReceivePatientIllustration:
					return typeof(ReceivePatientIllustrationActivity);
				case eViewKind.SharePatient:
					return typeof(SharePatientActivity);

				case eViewKind.ConstanteChart:
					return typeof(ConstanteChartActivity);

				case eViewKind.DateTimePicker:
					return typeof(DateTimePickerActivity);

				case eViewKind.SelectTreatment:
					return typeof(SelectTreatmentActivity);
				case eViewKind.SeeTreatment:
					return typeof(SeeTreatmentActivity);

				case eViewKind.DisplayPicture:
					return typeof(DisplayPictureActivity);
					
				case eViewKind.DisplayLogs:
					return typeof(DisplayLogsActivity);

				case eViewKind.DisplayLog:
					return typeof(DisplayLogActivity);

				case eViewKind.NewTreatment:
					return typeof(NewTreatmentActivity);

				case eViewKind.ImportPatient:
					return typeof(ImportPatientActivity);

				case eViewKind.ImportSharedPatient:
					return typeof(ImportSharePatientActivity);

				case eViewKind.ExportTimelineInfo:
					return typeof(ExportTimelineInfoActivity);

				case eViewKind.ExportTimelineDate:
					return typeof(ExportTimelineDateActivity);

				case eViewKind.ExportTimelineSelection:
					return typeof(ExportTimelineSelectionActivity);

				case eViewKind.InscrClientType:
					return typeof(InscrClientTypeActivity);

				case eViewKind.InscrCoordinates:
					return typeof(InscrCoordinatesActivity);

				case eViewKind.InscrInfCount:
					return typeof(InscrInfCountActivity);

				case eViewKind.InscrPassword:
					return typeof(InscrPasswordActivity);

				case eViewKind.Report:
					return typeof(ReportActivity);

				case eViewKind.Signature:
					return typeof(SignatureActivity);

				case eViewKind.AddNewSequence:
					return typeof(AddNewSequenceActivity);

				case eViewKind.SelectSequence:
					return typeof(SelectSequenceActivity);

				case eViewKind.SequenceRecap:
					return typeof(SequenceRecapActivity);
				case eViewKind.SelectCabinet:
					return typeof(SelectCabinetActivity);
				default:
					throw new InvalidEnumException<eViewKind>(_view);
			}
		}

		/// <summary>
		/// Disconnection goes entirely to ASUiHelper, and the base implementation is not called.
		/// </summary>
		public override void Disconnect()
        {
            ASUiHelper.Disconnect();
        }

		/// <summary>
		/// Converts the identifer of the view into its integer value.
		/// </summary>
		/// <returns>The request code.</returns>
		/// <param name="_view">The view id.</param>
        protected override int GetRequestCode(eViewKind _view) {
			// The code is the enum's underlying value, so casting a returned code back to
			// eViewKind recovers the view. Two kinds share a code only if they share an enum
			// value.
			return (int)_view;
		}
	}
}
