using System;
using I18NPortable;
using Selvolia.Medical.AlbuSoins.App;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Selvolia.Medical.AlbuSoinsV2.Synchro;
using Selvolia.Mobile.Common.Core;
using Version = System.Version;

namespace Selvolia.Medical.AlbuSoins.App
{
	/// <summary>
	/// Checks the app and OS versions against the server limits at login; the bool tells whether
	/// login may go on without waiting for a dialog.
	/// </summary>
	public static class LoginHelper
	{
		static Factory Manager => Factory.Singleton;

		/// <summary>
		/// The practices the login returned replace the ones kept on the device.
		/// </summary>
		public static void HandleCabinets(LoginItem _lr)
		{
			var db = Manager.DatabaseManager;
			db.DeleteAll(db.Table<Cabinet>());
			if (_lr.Cabinets != null)
				db.InsertOrReplaceAll(_lr.Cabinets);
		}

		private static Version GetVersion(string _v)
		{
			return Manager.DeviceManager.GetVersionFromString(_v);
		}

		/// <summary>
		/// Returns true when _onSuccess has been invoked or handed to a button, false when a
		/// blocking dialog is shown (or suppressed by _showDialog) and login must stop.
		/// </summary>
		public static bool HandleAppVersion(LoginItem _lr, Action _onSuccess, bool _showDialog = true)
		{
			// No version rules from the server means no check at all.
			if (_lr.AppVersion == null)
			{
				_onSuccess?.Invoke();
				return true;
			}

			Version osVersion = Manager.DeviceManager.GetSystemSdkVersion();

			Version minVersionOs = GetVersion(_lr.AppVersion.OsMinVersion);
			Version currentAppVersion = GetVersion(Manager.DeviceManager.GetAppVersionCode());
			Version lastAppVersion = GetVersion(_lr.AppVersion.LastVersion);
			Version minVersionApp = GetVersion(_lr.AppVersion.MinVersion);

			// Any version string that cannot be parsed skips the check rather than blocking the
			// user.
			if (osVersion == null || minVersionOs == null || currentAppVersion == null || lastAppVersion == null || minVersionApp == null)
			{
				_onSuccess?.Invoke();
				return true;
			}

			DialogButton positiveButton = new DialogButton("versionControlOkButton".Translate(), () =>
			{
				Manager.DeviceManager.OpenUrl(_lr.AppVersion.StoreUrl); // ouvre la page sur le App / Play Store
			});
			DialogButton negativeButton = null;

			// os version bellow minimum level
			if (osVersion.CompareTo(minVersionOs) < 0)
			{
				positiveButton = new DialogButton("closeApp".Translate(GlobalConsts.SoftwareName), () =>
				{
					System.Diagnostics.Process.GetCurrentProcess().Kill();
				}); 
				// Not cancelable and no "later" button, so the only way out is killing the
				// process.
				return DisplayMessage("versionControlOsTooOld".Translate(), _showDialog, negativeButton, null, positiveButton, false);
			}
			// current app version is up to date
			else if (currentAppVersion.CompareTo(lastAppVersion) >= 0)
			{
				// reinitialisation de la date 
				SettingsHelper.AppAvailabilityDate = DateTime.MinValue;

				_onSuccess?.Invoke();
				return true;
			}
			else
			{
				// current app version is bellow the latest version but only a new release
				if (currentAppVersion.CompareTo(minVersionApp) >= 0)
				{
					// on bypass le blocage
					SettingsHelper.AppAvailabilityDate = DateTime.MinValue;

					string message = "versionControlNewVersionAvailable".Translate();
					negativeButton = new DialogButton("later".Translate(), _onSuccess);
					// Optional update: the dialog is shown at most once per calendar day; on other
					// logins _onSuccess runs directly.
					if (SettingsHelper.NewVersionAvailableShowDate.Date != DateTime.Now.Date)
					{
						SettingsHelper.NewVersionAvailableShowDate = DateTime.Now;
						DisplayMessage(message, true, negativeButton, null, positiveButton, false);
					}
					else
						_onSuccess?.Invoke();
					// Returns true even while the dialog is open, because "later" calls
					// _onSuccess.
					return true;
				}
				// current app version is bellow the latest version but not up to date
				else
				{
					string message = string.Format("{0} {1}", "versionControlNewVersionAvailable".Translate(), "versionControlYouShouldUpdate".Translate());
					// safe period not started yet or already over
					if (DateTime.Now > SettingsHelper.AppAvailabilityDate)
					{
						// SettingsHelper.AppAvailabilityDate is not initializing yet
						if (SettingsHelper.AppAvailabilityDate.Ticks <= 0 && _lr.AppVersion.SafePeriod > 0)
						{
							TimeSpan timespan = TimeSpan.FromSeconds(_lr.AppVersion.SafePeriod);
							// Only hours or minutes are shown: 5400 s gives "1h", 600 s gives
							// "10min", and days are dropped, so 90000 s shows "1h".
							string readableSafePeriod = timespan.Hours > 0 ? timespan.Hours + "h" : timespan.Minutes + "min";
							message += "\n\n" + "versionControlAppWillBeBlocked".Translate(readableSafePeriod);
							negativeButton = new DialogButton("versionControlUseSafePeriod".Translate(readableSafePeriod), () => {
								_onSuccess?.Invoke();
								// The deadline is stored only after the user picks the safe
								// period.
								SettingsHelper.AppAvailabilityDate = DateTime.Now.AddSeconds(_lr.AppVersion.SafePeriod);
							});
							return DisplayMessage(message, _showDialog, negativeButton, null, positiveButton, false);
						}
					}
					// locale time is within the safe period
					else
					{
						_onSuccess?.Invoke();
						return true;
					}

					// Blocking dialog with only the store button, reached when the safe period
					// expired or the server gives none.
					return DisplayMessage(message, _showDialog, negativeButton, null, positiveButton, false);
				}
			}
		}

		/// <summary>
		/// Always returns false so callers can return it as "login blocked".
		/// </summary>
		private static bool DisplayMessage(string message, bool showDialog, DialogButton negativeButton, DialogButton neutralButton, DialogButton positiveButton, bool cancelable)
		{
			if (showDialog)
				Manager.UIHelper.ShowDialog("versionControlNewVersion".Translate(), message, negativeButton, neutralButton, positiveButton, cancelable);
			return false;
		}
	}
}
