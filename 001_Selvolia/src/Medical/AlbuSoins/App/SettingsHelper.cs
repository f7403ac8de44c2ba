/*
 * A static wrapper over the Plugin.Settings key-value store that persists login, device, tutorial,
 * promotion, deep-link and sync state between app runs. Each property reads and writes one named
 * entry through CrossSettings.Current and supplies its own default when the entry is missing.
 * Values the store does not hold directly are encoded first: dates become round-trip "o" strings,
 * dictionaries become JSON, the enum becomes an int, and the password goes through CryptoHelper.
 * No property caches anything, so every get reflects the latest stored value and every set takes
 * effect immediately.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Newtonsoft.Json;
using Plugin.Settings;
using Plugin.Settings.Abstractions;
using Selvolia.Medical.Mobile.WebApi;

namespace Selvolia.Medical.AlbuSoins.App
{
	public static class SettingsHelper
	{
		/// <summary>
		/// The storage key strings. Renaming any of them leaves existing stored values unreachable,
		/// so reads fall back to their defaults.
		/// </summary>
		const string SessionIdKey = "userid";
		const string PasswordSavedDateKey = "passwordsaveddatekey3";
		const string LoginKey = "loginkey";
		const string PasswordKey = "passwordkey2";
		const string DeviceIdKey = "deviceId";
		const string DisclaimerShownKey = "disclaimershown";
		const string TreatmentTodayWarningShownKey = "treatmenttodaywarningshown";
		const string SampleDataCreatedKey = "sampledatacreatedauthors";
		const string PatientSelectedTabIndexKey = "patientselectedtabindex";
		const string TutoTimelineAddKey = "tutotimelineaddkey";
		const string TutoTimelinePatientKey = "tutotimelinepatientkey";
		const string TutoPatientsAddKey = "tutopatientsaddkey";
		const string LoginTypeKey	= "loginTypeKey";
		const string HasNetworkVersionKey = "hasnetworkversionkey";
		const string IsNetworkVersionGiftedKey = "isnetworkversiongiftedkey";
		const string LaunchAppCountKey = "launchAppCountKey";
		const string NetworkPromShowedKey = "networkPromShowedKey";
		const string ExportPromShowedKey = "exportpromshowedkey";
		const string TutoExportClickKey = "tutoexportclickkey";
		const string TutoExportMenuKey = "tutoexportmenukey";
		const string ExportsKey = "exportskey";
		const string LatestLocationDateTimeKey = "latestlocationdatetimekey";
		const string DbFieldLengthFixedKey = "dbfieldlengthfixedkey2";
		const string DatabaseUpdatedKey = "databaseupdatedkey";
		const string DeepLinkPatientIdKey = "deeplinkpatientidkey";
		const string DeepLinkAuteurIdKey = "deeplinkauteuridkey";
		const string TutoPatientsKey = "tutopatientskey";
		const string TutoPatientsRecentsKey = "tutopatientsrecentskey";
		const string TutoPatientsAllKey = "tutopatientsallkey";
		const string SequencesPromShownKey = "sequencespromshownkey";
		const string LastPullHasTimedOutKey = "lastpullhastimedoutkey";
		const string AppAvailabilityDateKey = "appavailabilitydatekey";
		const string NewVersionAvailableShowDateKey = "newversionavailableshowdatekey";
		const string PendingPurchaseTokenKey = "pendingpurchasetoken";
		const string EnableIAPLogsKey = "enableiaplogskey";

		/// <summary>
		/// Resolved on every access rather than held in a field, so no static initialisation order
		/// matters here.
		/// </summary>
		static ISettings AppSettings
		{
			get
			{
				return CrossSettings.Current;
			}
		}

		/// <summary>
		/// A missing entry yields Guid.Empty, which callers can test to tell that no user is
		/// stored.
		/// </summary>
		public static Guid UserId
		{
			get
			{
				return AppSettings.GetValueOrDefault(SessionIdKey, Guid.Empty);
			}

			set
			{
				AppSettings.AddOrUpdateValue(SessionIdKey, value);
			}
		}

		/// <summary>
		/// The date is stored as a round-trip "o" string, so the value and its DateTimeKind survive
		/// a store-and-read unchanged. When nothing is stored, the default is DateTime.MinValue
		/// formatted the same way, so ParseExact gives back DateTime.MinValue. ParseExact throws
		/// FormatException if the stored text is not in that exact format.
		/// </summary>
		public static DateTime PasswordSavedDate
		{
			get
			{
				return DateTime.ParseExact(AppSettings.GetValueOrDefault(PasswordSavedDateKey, DateTime.MinValue.ToString("o")), "o", CultureInfo.InvariantCulture);
			}

			set
			{
				AppSettings.AddOrUpdateValue(PasswordSavedDateKey, value.ToString("o"));
			}
		}

		public static string Login
		{
			get
			{
				return AppSettings.GetValueOrDefault(LoginKey, (string)null);
			}

			set
			{
				AppSettings.AddOrUpdateValue(LoginKey, value);
			}
		}

		/// <summary>
		/// Only the encrypted form is stored, with PasswordKey passed as the second argument to
		/// both Encrypt and Decrypt. Because of the null check, a missing entry returns null
		/// without calling Decrypt.
		/// </summary>
		public static string Password
		{
			get
			{
				string encryptedPassword = AppSettings.GetValueOrDefault(PasswordKey, (string)null);

				if (encryptedPassword == null)
				{
					return null;
				}

				return Selvolia.Mobile.Common.Core.CryptoHelper.Decrypt(encryptedPassword, PasswordKey);
			}

			set
			{
				AppSettings.AddOrUpdateValue(PasswordKey, Selvolia.Mobile.Common.Core.CryptoHelper.Encrypt(value, PasswordKey));
			}
		}

		public static Guid DeviceId
		{
			get
			{
				return AppSettings.GetValueOrDefault(DeviceIdKey, Guid.Empty);
			}

			set
			{
				AppSettings.AddOrUpdateValue(DeviceIdKey, value);
			}
		}

		/// <summary>
		/// The value of DeviceManager.GetAppVersionCode() is appended to this prefix, so each
		/// version code gets its own entry. With a version code of 57, for example, the key becomes
		/// "rememberuserkey57". After the code changes, the old entry is no longer read and the
		/// getter returns false until the flag is set again.
		/// </summary>
		static string RememberUserKey = "rememberuserkey";
		public static bool RememberUser
		{
			get
			{
				return AppSettings.GetValueOrDefault(RememberUserKey + Factory.Singleton.DeviceManager.GetAppVersionCode(), false);
			}

			set
			{
				AppSettings.AddOrUpdateValue(RememberUserKey + Factory.Singleton.DeviceManager.GetAppVersionCode(), value);
			}
		}

		public static bool DisclaimerShown
		{
			get
			{
				return AppSettings.GetValueOrDefault(DisclaimerShownKey, false);
			}

			set
			{
				AppSettings.AddOrUpdateValue(DisclaimerShownKey, value);
			}
		}

		public static bool TreatmentTodayWarningShown
		{
			get
			{
				return AppSettings.GetValueOrDefault(TreatmentTodayWarningShownKey, false);
			}

			set
			{
				AppSettings.AddOrUpdateValue(TreatmentTodayWarningShownKey, value);
			}
		}

		public static string SampleDataCreated
		{
			get
			{
				// A missing entry gives an empty string, not null.
				return AppSettings.GetValueOrDefault(SampleDataCreatedKey, "");
			}

			set
			{
				AppSettings.AddOrUpdateValue(SampleDataCreatedKey, value);
			}
		}

		/// <summary>
		/// A missing entry gives 0.
		/// </summary>
		public static int PatientSelectedTabIndex
		{
			get
			{
				return AppSettings.GetValueOrDefault(PatientSelectedTabIndexKey, 0);
			}
			
			set
			{
				AppSettings.AddOrUpdateValue(PatientSelectedTabIndexKey, value);
			}
		}

		public static bool TutoTimelineAdd
		{
			get
			{
				return AppSettings.GetValueOrDefault(TutoTimelineAddKey, false);
			}

			set
			{
				AppSettings.AddOrUpdateValue(TutoTimelineAddKey, value);
			}
		}

		public static bool TutoTimelinePatient
		{
			get
			{
				return AppSettings.GetValueOrDefault(TutoTimelinePatientKey, false);
			}

			set
			{
				AppSettings.AddOrUpdateValue(TutoTimelinePatientKey, value);
			}
		}

		public static bool TutoPatientsAdd
		{
			get
			{
				return AppSettings.GetValueOrDefault(TutoPatientsAddKey, false);
			}

			set
			{
				AppSettings.AddOrUpdateValue(TutoPatientsAddKey, value);
			}
		}

		/// <summary>
		/// Stored as the enum's underlying int. A missing entry yields the enum member whose value
		/// is 4.
		/// </summary>
		public static eAppCompteType LoginType
		{
			get
			{
				return (eAppCompteType)AppSettings.GetValueOrDefault(LoginTypeKey, 4);
			}
			set
			{
				AppSettings.AddOrUpdateValue(LoginTypeKey, (int)value);
			}
		}

		public static bool HasNetworkVersion
		{
			get
			{
				return AppSettings.GetValueOrDefault(HasNetworkVersionKey, false);
			}

			set
			{
				AppSettings.AddOrUpdateValue(HasNetworkVersionKey, value);
			}
		}

		public static bool IsNetworkVersionGifted
		{
			get
			{
				return AppSettings.GetValueOrDefault(IsNetworkVersionGiftedKey, false);
			}

			set
			{
				AppSettings.AddOrUpdateValue(IsNetworkVersionGiftedKey, value);
			}
		}

		/// <summary>
		/// Holds a plain int; nothing here increments it, so callers must read, add and write it
		/// back themselves.
		/// </summary>
		public static int LaunchAppCount
		{
			get
			{
				return AppSettings.GetValueOrDefault(LaunchAppCountKey, 0);
			}

			set
			{
				AppSettings.AddOrUpdateValue(LaunchAppCountKey, value);
			}
		}

		public static bool NetworkPromShown
		{
			get
			{
				return AppSettings.GetValueOrDefault(NetworkPromShowedKey, false);
			}

			set
			{
				AppSettings.AddOrUpdateValue(NetworkPromShowedKey, value);
			}
		}

		public static bool ExportPromShowed
		{
			get
			{
				return AppSettings.GetValueOrDefault(ExportPromShowedKey, false);
			}

			set
			{
				AppSettings.AddOrUpdateValue(ExportPromShowedKey, value);
			}
		}

		public static bool TutoExportClick
		{
			get
			{
				return AppSettings.GetValueOrDefault(TutoExportClickKey, false);
			}

			set
			{
				AppSettings.AddOrUpdateValue(TutoExportClickKey, value);
			}
		}

		public static bool TutoExportMenu
		{
			get
			{
				return AppSettings.GetValueOrDefault(TutoExportMenuKey, false);
			}

			set
			{
				AppSettings.AddOrUpdateValue(TutoExportMenuKey, value);
			}
		}

		/// <summary>
		/// Stored as one JSON string. An absent or empty entry yields a new empty dictionary. Each
		/// get deserializes a fresh instance, so adding to the returned dictionary changes nothing
		/// in storage until the whole dictionary is assigned back through the setter.
		/// </summary>
		public static Dictionary<Guid, DateTime> Exports
		{
			get
			{
				string exportsValue = AppSettings.GetValueOrDefault(ExportsKey, (string)null);

				if (string.IsNullOrEmpty(exportsValue))
				{
					return new Dictionary<Guid, DateTime>();
				}
				else
				{
					return JsonConvert.DeserializeObject<Dictionary<Guid, DateTime>>(exportsValue);
				}
			}

			set
			{
				AppSettings.AddOrUpdateValue(ExportsKey, JsonConvert.SerializeObject(value));
			}
		}

		public static DateTime LatestLocationDateTime
		{
			get
			{
				return DateTime.ParseExact(AppSettings.GetValueOrDefault(LatestLocationDateTimeKey, DateTime.MinValue.ToString("o")), "o", CultureInfo.InvariantCulture);
			}

			set
			{
				AppSettings.AddOrUpdateValue(LatestLocationDateTimeKey, value.ToString("o"));
			}
		}

		/// <summary>
		/// Uses the same JSON round trip as Exports, so updates must also be written back by
		/// assigning the full dictionary.
		/// </summary>
		public static Dictionary<Guid, bool> DbFieldLengthFixed
		{
			get
			{
				string exportsValue = AppSettings.GetValueOrDefault(DbFieldLengthFixedKey, (string)null);

				if (string.IsNullOrEmpty(exportsValue))
				{
					return new Dictionary<Guid, bool>();
				}
				else
				{
					return JsonConvert.DeserializeObject<Dictionary<Guid, bool>>(exportsValue);
				}
			}

			set
			{
				AppSettings.AddOrUpdateValue(DbFieldLengthFixedKey, JsonConvert.SerializeObject(value));
			}
		}

		public static bool DatabaseUpdated
		{
			get
			{
				return AppSettings.GetValueOrDefault(DatabaseUpdatedKey, false);
			}

			set
			{
				AppSettings.AddOrUpdateValue(DatabaseUpdatedKey, value);
			}
		}

		/// <summary>
		/// Guid.Empty when no deep-link patient is stored; the same applies to DeepLinkAuteurId
		/// below.
		/// </summary>
		public static Guid DeepLinkPatientId
		{
			get
			{
				return AppSettings.GetValueOrDefault(DeepLinkPatientIdKey, Guid.Empty);
			}

			set
			{
				AppSettings.AddOrUpdateValue(DeepLinkPatientIdKey, value);
			}
		}

		public static Guid DeepLinkAuteurId
		{
			get
			{
				return AppSettings.GetValueOrDefault(DeepLinkAuteurIdKey, Guid.Empty);
			}

			set
			{
				AppSettings.AddOrUpdateValue(DeepLinkAuteurIdKey, value);
			}
		}

		public static bool TutoPatients
		{
			get
			{
				return AppSettings.GetValueOrDefault(TutoPatientsKey, false);
			}

			set
			{
				AppSettings.AddOrUpdateValue(TutoPatientsKey, value);
			}
		}

		public static bool TutoPatientsRecents
		{
			get
			{
				return AppSettings.GetValueOrDefault(TutoPatientsRecentsKey, false);
			}

			set
			{
				AppSettings.AddOrUpdateValue(TutoPatientsRecentsKey, value);
			}
		}

		public static bool TutoPatientsAll
		{
			get
			{
				return AppSettings.GetValueOrDefault(TutoPatientsAllKey, false);
			}

			set
			{
				AppSettings.AddOrUpdateValue(TutoPatientsAllKey, value);
			}
		}

		public static bool SequencesPromShown
		{
			get
			{
				return AppSettings.GetValueOrDefault(SequencesPromShownKey, false);
			}

			set
			{
				AppSettings.AddOrUpdateValue(SequencesPromShownKey, value);
			}
		}

		public static bool LastPullHasTimedOut
		{
			get
			{
				return AppSettings.GetValueOrDefault(LastPullHasTimedOutKey, false);
			}

			set
			{
				AppSettings.AddOrUpdateValue(LastPullHasTimedOutKey, value);
			}
		}

		/// <summary>
		/// Uses the same "o" string encoding as PasswordSavedDate: DateTime.MinValue when unset,
		/// and a FormatException on malformed text.
		/// </summary>
		public static DateTime AppAvailabilityDate
		{
			get
			{
				return DateTime.ParseExact(AppSettings.GetValueOrDefault(AppAvailabilityDateKey, DateTime.MinValue.ToString("o")), "o", CultureInfo.InvariantCulture);
			}

			set
			{
				AppSettings.AddOrUpdateValue(AppAvailabilityDateKey, value.ToString("o"));
			}
		}

		public static DateTime NewVersionAvailableShowDate
		{
			get
			{
				return DateTime.ParseExact(AppSettings.GetValueOrDefault(NewVersionAvailableShowDateKey, DateTime.MinValue.ToString("o")), "o", CultureInfo.InvariantCulture);
			}

			set
			{
				AppSettings.AddOrUpdateValue(NewVersionAvailableShowDateKey, value.ToString("o"));
			}
		}

		/// <summary>
		/// A missing entry gives an empty string rather than null.
		/// </summary>
		public static string PendingPurchaseToken
		{
			get
			{
				return AppSettings.GetValueOrDefault(PendingPurchaseTokenKey, "");
			}

			set
			{
				AppSettings.AddOrUpdateValue(PendingPurchaseTokenKey, value);
			}
		}

		public static bool EnableIAPLogs
		{
			get
			{
				return AppSettings.GetValueOrDefault(EnableIAPLogsKey, false);
			}

			set
			{
				AppSettings.AddOrUpdateValue(EnableIAPLogsKey, value);
			}
		}
	}
}
