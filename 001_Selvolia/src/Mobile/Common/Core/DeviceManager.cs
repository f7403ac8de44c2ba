using Plugin.Geolocator;
using Plugin.Geolocator.Abstractions;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Selvolia.Mobile.Common.Core
{
    /// <summary>
    /// Device manager provider
    /// </summary>
    /// <typeparam name="TFactory">Type of app factory</typeparam>
    /// <typeparam name="TViewKind">Type of enum containing all views of the app</typeparam>
    /// <typeparam name="TDatabaseManager">Type of database</typeparam>
    /// <typeparam name="TLogManager">Type of log manager</typeparam>
    /// <typeparam name="TId">Type of the id of the factory</typeparam>
    public abstract class DeviceManager<TFactory, TViewKind, TDatabaseManager, TLogManager, TId>
        : Provider<TFactory, TViewKind, TDatabaseManager, TLogManager, TId>
        where TFactory : Factory<TFactory, TViewKind, TDatabaseManager, TLogManager, TId>
        where TViewKind : struct, IConvertible, IComparable, IFormattable
        where TDatabaseManager : IDatabaseManager
        where TLogManager : ILogManager
    {
        /// <summary>
        /// Platform of the device
        /// </summary>
        public abstract eMobilePlatform Platform { get; }

        /// <summary>
        /// Start a process to take a picture with the device
        /// </summary>
        public abstract void TakePicture();

        /// <summary>
        /// Clear the cache of a picture
        /// </summary>
        /// <param name="_path">The path of the picture.</param>
        public abstract void ClearPictureCache(string _path);

        /// <summary>
        /// Load a picture from path
        /// </summary>
        /// <param name="_filePath">The path to the file</param>
        /// <param name="maxWidthOrHeight">Max width or height of the resized image. 0 if no resizing is required.</param>
        /// <returns>Bytes of the picture</returns>
        public abstract byte[] LoadPictureFromPath(string _filePath, int maxWidthOrHeight = 0);

        /// <summary>
        /// Get a boolean indicating if a loading animation should be shown when getting a picture at specified path.
        /// </summary>
        /// <param name="_filePath">The path of the picture.</param>
        /// <param name="maxWidthOrHeight">Max width or height of the resized image. 0 if no resizing is required.</param>
        /// <returns>True if animation should be shown, false otherwise.</returns>
        public abstract bool ShouldShowLoadingWhileLoadingPicture(string _filePath, int maxWidthOrHeight);

        /// <summary>
        /// Start a memo
        /// </summary>
        /// <param name="_key">Memo class key</param>
        /// <param name="onRecordingAllowed">Action to perform if permission were already enabled or the permissions popup is enabled and if the user allowed audio permissions.
        /// onRecordingAllowed is performed after that the user clicked on the "Yes" button in the audio permissions popup. When clicking on this button, this indicates that the user explicitly 
        /// allowed the application to record audio. onRecordingAllowed won't be performed if the permissions were already enabled.
        /// Hence, onRecordingAllowed will never be performed twice on the same time for the same user.</param>
        public abstract void StartRecordingMemo(TId _key, Action<TId> onRecordingAllowed);

        /// <summary>
        /// Get the memo file path given an id
        /// </summary>
        /// <param name="_key">The memo class key</param>
        /// <returns>The file path</returns>
        public abstract string GetMemoFilePath(TId _key);

        /// <summary>
        /// Check the path of the memo
        /// </summary>
        /// <param name="_path">The file path to check</param>
        /// <returns>True if the path if not empty</returns>
        protected abstract bool CheckMemo(string _path);

        /// <summary>
        /// Stop a memo
        /// </summary>
        /// <returns>The memo path</returns>
        protected abstract string StopRecordingMemoCore();

        /// <summary>
        /// Play memos
        /// </summary>
        /// <param name="_memoFilePaths">List of memo paths</param>
        /// <param name="_onFinishedPlaying">Action to perform when memos play is finished</param>
        public abstract void PlayMemos(string[] _memoFilePaths, Action _onFinishedPlaying);

        /// <summary>
        /// Play a memo
        /// </summary>
        /// <param name="_memoFilePath">The memo path</param>
        /// <param name="_onFinishedPlaying">Action to perform when memo play is finished</param>
        public abstract void PlayMemo(string _memoFilePath, Action _onFinishedPlaying);

        /// <summary>
        /// Stop the memo playing
        /// </summary>
        public abstract void StopMemo();

        /// <summary>
        /// Get the memo play length
        /// </summary>
        /// <returns>The time length of the memo</returns>
        public abstract TimeSpan GetPlayingMemoTimeLength();

        /// <summary>
        /// Get the current time played of the memo
        /// </summary>
        /// <returns>The time of the memo,</returns>
        public abstract TimeSpan GetPlayingMemoCurrentTime();

        /// <summary>
        /// Get address with coordinates
        /// </summary>
        /// <param name="_coordinates">GPS coordinates</param>
        /// <returns>Correspondent address</returns>
        public abstract GpsAddress GetAddressFromCoordinates(GpsCoordinates _coordinates);

        /// <summary>
        /// Get coordinates with an address
        /// </summary>
        /// <param name="_address">An address</param>
        /// <returns>Gps coordinates</returns>
        public abstract GpsCoordinates GetCoordinatesFromAddress(string _address);

        /// <summary>
        /// Does the user authorized the app to have permission to access device locations
        /// </summary>
        /// <returns>True if have permission</returns>
        public abstract bool HasLocationPermission();

        /// <summary>
        /// Request device for permission to access his locations.
        /// If the user has already refused to authorize the app to access his locations, nothing happens.
        /// </summary>
        /// <param name="onGranted">Action to perform when permission are granted</param>
        public abstract void RequestPermissionLocation(Action onGranted);

        /// <summary>
        /// Check if the device have a connection
        /// </summary>
        /// <returns>True if the connection is available</returns>
        public abstract bool CheckConnectionAvailable();

        /// <summary>
        /// Get the actual type of the network connection
        /// </summary>
        /// <returns>The type of conection</returns>
        public abstract eConnectionType GetConnectionType();

        /// <summary>
        /// Check if Sim is available on the device
        /// </summary>
        /// <returns>True if the device have an available sim</returns>
        public abstract bool CheckSimAvailable();

        /// <summary>
        /// Start a phone call with a phone number
        /// </summary>
        /// <param name="_phoneNb">The phone number</param>
        public abstract void StartPhoneCall(string _phoneNb);

        /// <summary>
        /// Display the map of the address
        /// </summary>
        /// <param name="_address">The address to show in the map</param>
        public abstract void DisplayMap(string _address);

        /// <summary>
        /// Share a QR Code
        /// </summary>
        /// <param name="message">Message related to QR Code</param>
        /// <param name="qrCode">QR Code path</param>
        public abstract void ShareQRCode(string message, string qrCode);

        /// <summary>
        /// Share files
        /// </summary>
        /// <param name="files">Fpath to file to be shared</param>
        public abstract void ShareFiles(string[] files);

        /// <summary>
        /// Share email
        /// </summary>
        /// <param name="address">Email adress</param>
        /// <param name="subject">Subject of email</param>
        /// <param name="message">Body of email</param>
        /// <param name="isHtml">Indicate if the message is an html content</param>
        public abstract void ShareEmail(string address, string subject, string message, bool isHtml = false);

        /// <summary>
        /// Get All images path off the device
        /// </summary>
        /// <param name="_action">Action to perform</param>
        public abstract void GetAllImagesPath(Action<List<string>> _action);

        /// <summary>
        /// Open an url on the device
        /// </summary>
        /// <param name="_url">The url of the page to open</param>
        public abstract void OpenUrl(string _url);

        /// <summary>
        /// Download a file in background
        /// </summary>
        /// <param name="_url">The url of the file to download</param>
        /// <param name="fileName">Name of the file to save</param>
        public abstract void DownloadFileInBackground(string _url, string fileName, string notificationName, string doneText);

        /// <summary>
        ///  Gets the full downloads Directory - If it does not exist, it is created.the android device, storage
        ///  directory path as described in method documentation.
        /// </summary>
        /// <returns>The full path to external storage public downloads directory, or `null`
        /// if `Environment.getExternalStoragePublicDirectory` returns `null`</returns>
        public abstract string GetExternalStorageDirectory();

        /// <summary>
        /// Get the app version code
        /// </summary>
        /// <returns>THe app version name</returns>
        public abstract string GetAppVersionCode();

        /// <summary>
        /// Get the app version name
        /// </summary>
        /// <returns>THe app version name</returns>
        public abstract string GetAppVersionName();

        /// <summary>
        /// Copy the string to the clip board so the user can paste that string somewhere
        /// </summary>
        /// <param name="_title">The title of the popup</param>
        /// <param name="_text">The text to paste to be copied in clip board</param>
        public abstract void CopyToClipboard(string _title, string _text);

        /// <summary>
        /// Get the actual Os version on the device
        /// </summary>
        /// <returns>The actual os version</returns>
        public abstract string GetSystemVersion();

        /// <summary>
        /// Get the actual system sdk version
        /// </summary>
        /// <returns>The actual system sdk version</returns>
        public abstract Version GetSystemSdkVersion();

        /// <summary>
        /// Get the actual device model
        /// </summary>
        /// <returns>The actual device model</returns>
        public abstract string GetDeviceModel();

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="_factory">Factory of the app</param>
        public DeviceManager(TFactory _factory)
            : base(_factory)
        {

        }

        /// <summary>
        /// Stop a memo
        /// </summary>
        /// <returns>The memo path or null if there's no memo recorded</returns>
        public string StopRecordingMemo()
        {
            // CheckMemo decides whether the stopped recording counts as a memo; when it does not,
            // null is returned instead of the path.
            var path = StopRecordingMemoCore();
            if (CheckMemo(path))
                return path;
            return null;
        }

        /// <summary>
        /// Locate the current position of the phone.
        /// </summary>
        /// <param name="onLocationFound"> The callback when the position has been found </param>
        /// <param name="onError"> The callback when the position has not been found </param>
        public async void LocateUser(Action<Position> onLocationFound, Action onError = null)
        {
            // async void means callers cannot await this method or observe its failures.
            // Everything inside the Task.Run is caught below, so no exception escapes.
            await Task.Run(async () =>
            {
                try
                {
                    // onLocationFound is invoked on the background thread of Task.Run. Only the
                    // catch path marshals its callback onto the UI thread.
                    IGeolocator locator = CrossGeolocator.Current;
                    // Geolocator accuracy is expressed in meters.
                    locator.DesiredAccuracy = 100;

                    // The cached position is used first, even though it may be stale, to avoid
                    // waiting for a new fix.
                    var position = await locator.GetLastKnownLocationAsync();

                    if (position != null)
                    {
                        onLocationFound(position);    // Get the last know position from the cache
                        return;
                    }

                    // A fix is awaited for at most 10 seconds; running out of time ends in the
                    // catch block rather than in a null result.
                    position = await locator.GetPositionAsync(TimeSpan.FromSeconds(10));                                // Else get the new position and timer 10s max
                    if (position != null)
                        onLocationFound(position);
                    else
                        onError?.Invoke();
                    locator = null;
                }
                catch (Exception ex)
                {
                    // Cancellations (timeouts) and geolocation errors such as denied permission
                    // are expected and not logged. Any other exception is logged. onError runs in
                    // both cases.
                    if (!(ex is TaskCanceledException) && !(ex is GeolocationException))
                    {
                        Factory.LogManager.AddError(ex);
                    }

                    Factory.UIHelper.RunOnUiThread(() =>
                    {
                        onError?.Invoke();
                    });
                }
            });
        }

        /// <summary>
        /// Check if the device have a connection showing a catchable message
        /// </summary>
        /// <param name="_message">Message to show</param>
        /// <returns>True if the connection is available</returns>
        public bool CheckConnectionAvailableWithMessage(string _message)
        {
            // The error message is shown only when the device has no connection.
            if (CheckConnectionAvailable())
                return true;
            Factory.UIHelper.ShowError(_message);
            return false;
        }

        /// <summary>
        /// Check if the device have a connection showing a catchable message if there is no connection
        /// </summary>
        /// <returns>True if the connection is available</returns>
        public bool CheckConnectionAvailableWithLoginMessage()
        {
            // This text is shown to the user as is; it is not run through I18N.
            return CheckConnectionAvailableWithMessage("Vous n'avez pas enregistré vos identifiants de connexion dans les paramètres, vous devez donc impérativement être connecté à internet pour accéder à l'application.");
        }

        /// <summary>
        /// Get the type of connection available
        /// </summary>
        /// <returns>A string containing the type of connection</returns>
        public string GetConnectionTypeStr()
        {
            // Any connection type not listed here returns null, so callers must handle a null
            // label.
            switch (GetConnectionType())
            {
                case eConnectionType.ConnectionTypeOff:
                    return "Désactivé";
                case eConnectionType.ConnectionType2G:
                    return "2G";
                case eConnectionType.ConnectionType3G:
                    return "3G";
                case eConnectionType.ConnectionType4G:
                    return "4G";
                case eConnectionType.ConnectionTypeWifi:
                    return "Wifi";
                default:
                    return null;
            }
        }

        /// <summary>
        /// Test if device have a good connection type
        /// </summary>
        /// <returns>True if have a 4G or wifi connection</returns>
        public bool HasGoodConnection()
        {
            // Only 4G and Wifi count as good; Off, 2G and 3G do not.
            eConnectionType connectionType = GetConnectionType();
            return connectionType == eConnectionType.ConnectionType4G || connectionType == eConnectionType.ConnectionTypeWifi;
        }

        /// <summary>
        /// Convert a version string into a Version object
        /// </summary>
        /// <param name="_version">Version string</param>
        /// <returns>A Version object from a version string</returns>
        public Version GetVersionFromString(string _version)
        {
            // Examples: "2.1" gives 2.1, "7" gives 7.0, and null or "" gives null. A non-numeric
            // string or a number above 32767 without a dot makes Convert.ToInt16 throw. A
            // malformed dotted string makes the Version constructor throw.
            if (string.IsNullOrEmpty(_version))
                return null;
            if (_version.Contains("."))
                return new Version(_version);
            else
                return new Version(Convert.ToInt16(_version), 0);
        }

        /// <summary>
        /// Retourne l'os du mobile ainsi que la version de l'os
        /// </summary>
        /// <returns>L'os suivi de sa version entre parenthèses</returns>
        public string GetPlatformAndSystemVersion()
        {
            // Format is "<Platform enum name> (<system version>)".
            return $"{Platform} ({GetSystemVersion()})";
        }

        /// <summary>
        /// Handle deeplink from a deeplink uri
        /// </summary>
        /// <param name="_uri">URI of the deeplink</param>
        /// <param name="_animate">Show animation ?</param>
        public virtual void HandleDeepLinking(string _uri, bool _animate = true)
        {

        }

        /// <summary>
        /// Handle deeplink from a sender
        /// </summary>
        /// <param name="_patientId">Patient ID in deeplink</param>
        /// <param name="_auteurId">Auteur ID in deeplink</param>
        /// <param name="_animate">Show animation ?</param>
        public virtual void HandleDeepLinking(Guid _patientId, Guid _auteurId, bool _animate = true)
        {

        }
    }
}
