/*
 * Implements the Android side of the shared device contract: recording and playing audio memos,
 * taking and loading pictures, geocoding and location permission, connectivity checks, and
 * launching system activities for calls, maps, sharing, email, URLs and downloads. Recording and
 * playback share instance fields, so StartRecordingMemoCore must run before StopRecordingMemoCore,
 * and PlayMemo sets the player that StopMemo and the two time getters read. Most user-facing
 * actions look up the current Activity through Factory.Navigator at call time. Subclasses supply
 * the application Context, resource-name lookups and the toolbar color.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using Android;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Database;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Locations;
using Android.Media;
using Android.Net;
using Android.OS;
using Android.Provider;
using Android.Telephony;
using Android.Text;
using Android.Views;
using Java.IO;
using Selvolia.Mobile.Common.Droid;
using AndroidX.Browser.CustomTabs;
using AndroidX.Core.Content;
using AndroidX.Core.Content.Resources;
using I18NPortable;
using Com.Nostra13.Universalimageloader.Core;
using Com.Nostra13.Universalimageloader.Core.Assist;
using Com.Nostra13.Universalimageloader.Utils;
using Newtonsoft.Json;
using Selvolia.Medical.AlbuSoins.App.Droid;

namespace Selvolia.Mobile.Common.Core.Droid
{
	/// <summary>
	/// Abstract base for Android device services. The constructor already calls the abstract
	/// GetAppContext, so overrides must not depend on state that is set in the subclass constructor
	/// body, which runs after this one.
	/// </summary>
	public abstract class DroidDeviceManager<TFactory, TViewKind, TDatabaseManager, TLogManager, TId> 
        : DeviceManager<TFactory, TViewKind, TDatabaseManager, TLogManager, TId>
        where TFactory : Factory<TFactory, TViewKind, TDatabaseManager, TLogManager, TId> 
        where TViewKind : struct, IConvertible, IComparable, IFormattable
        where TDatabaseManager : IDatabaseManager 
        where TLogManager : ILogManager
    {
        /// <summary>
        /// The AudioManager is fetched once and kept; PlayMemo and StopMemo switch its mode and
        /// speakerphone on this instance.
        /// </summary>
        public DroidDeviceManager(TFactory _factory) : base (_factory)
        {
            audioManager = (AudioManager)GetAppContext().GetSystemService(Context.AudioService);
        }

        /// <summary>
        /// Request code passed with the camera intent, so the activity's result handler can tell
        /// the capture result apart from other requests.
        /// </summary>
        public const int RqcTakePicture = 1550;
        public override eMobilePlatform Platform => eMobilePlatform.Android;

        AudioManager audioManager;
        /// <summary>
        /// Recorder for the memo in progress; only one recording is tracked at a time, because each
        /// start replaces this reference.
        /// </summary>
        MediaRecorder recorder;
        /// <summary>
        /// Player for the memo being played; replaced on every PlayMemo call and set to null by
        /// StopMemo only when it was still playing.
        /// </summary>
        MediaPlayer player;
        /// <summary>
        /// Output path of the current recording, set at start and returned when the recording
        /// stops.
        /// </summary>
        string memoFilePath;

        /// <summary>
        /// Records microphone audio for the given memo into the path that GetMemoFilePath derives
        /// from its id.
        /// </summary>
        protected void StartRecordingMemoCore(TId memoId)
        {
            memoFilePath = GetMemoFilePath(memoId);

            recorder = new MediaRecorder();
            // MediaRecorder requires this call order: source, then output format, then encoder and
            // output file, then Prepare, then Start. Reordering these calls makes the recorder
            // throw an IllegalStateException.
            recorder.SetAudioSource(AudioSource.Mic);
            recorder.SetOutputFormat(OutputFormat.Mpeg4);
            recorder.SetAudioEncoder(AudioEncoder.Aac);
            // 16000 Hz sampling keeps voice memos small, and AAC in an MPEG-4 container is what
            // PlayMemo later reads back through MediaPlayer.
            recorder.SetAudioSamplingRate(16000);
            recorder.SetOutputFile(memoFilePath);

            recorder.Prepare();
            recorder.Start();
        }

        /// <summary>
        /// Treats a file as a valid memo only if a MediaPlayer can open, prepare and briefly start
        /// it. A null path, or any exception along the way, yields false.
        /// </summary>
        protected override bool CheckMemo(string _path)
        {
            if (_path == null)
                return false;

            try
            {
                using (MediaPlayer p = new MediaPlayer())
                {
                    // This opens _path, the file being checked.
                    p.SetDataSource(_path);
                    p.SetAudioStreamType(Android.Media.Stream.Music);
                    p.Prepare();
                    // Volume is zeroed before Start so that the probe makes no sound.
                    p.SetVolume(0, 0);
                    p.Start();
                    p.Stop();
                }
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Stops and frees the recorder. Any exception, including the one raised when no recording
        /// was started, is swallowed, so the caller still receives memoFilePath.
        /// </summary>
        protected override string StopRecordingMemoCore()
        {
            try
            {
                recorder.Stop();
                // After Release the recorder cannot be reused, which is why StartRecordingMemoCore
                // creates a new one each time.
                recorder.Reset();
                recorder.Release();
                recorder.Dispose();
            }
            catch (Exception)
            {
            }
            return memoFilePath;
        }

        /// <summary>
        /// Returns zero when there is no player, when it is not playing, or when it throws.
        /// CurrentPosition is in milliseconds, so 2500 becomes 2.5 seconds.
        /// </summary>
        public override TimeSpan GetPlayingMemoCurrentTime()
        {
            try
            {
                if (player != null && player.IsPlaying)
                {
                    return TimeSpan.FromMilliseconds(player.CurrentPosition);
                }
            }
            catch (Exception)
            {
            }

            return TimeSpan.FromHours(0);
        }

        /// <summary>
        /// Unlike the position getter, this one does not require the player to be playing. Duration
        /// is read from any existing player, and zero is returned when there is none or it throws.
        /// </summary>
        public override TimeSpan GetPlayingMemoTimeLength()
        {
            try
            {
                if (player != null)
                {
                    return TimeSpan.FromMilliseconds(player.Duration);
                }
            }
            catch (Exception)
            {
            }

            return TimeSpan.FromHours(0);
        }

        /// <summary>
        /// Plays the paths one after another by chaining completion callbacks. For [a, b, c], a
        /// plays with a callback that plays [b, c]; b's callback plays [c]; only c's completion
        /// calls the caller's _onFinishedPlaying. Index 0 is read unconditionally, so the array
        /// needs at least one element.
        /// </summary>
        public override void PlayMemos(string[] _memoFilePaths, Action _onFinishedPlaying)
        {
            var currentMemo = _memoFilePaths[0];

            var otherPaths = _memoFilePaths.Skip(1).ToArray();
            Action onFinishedPlaying;
            if (otherPaths.Any())
                onFinishedPlaying = () => PlayMemos(otherPaths, _onFinishedPlaying);
            else
                onFinishedPlaying = _onFinishedPlaying;

            PlayMemo(currentMemo, onFinishedPlaying);
        }

        /// <summary>
        /// Routes audio to in-call mode on the speakerphone, then plays one memo.
        /// </summary>
        public override void PlayMemo(string _memoFilePath, Action _onFinishedPlaying)
        {
            try
            {
                audioManager.Mode = Mode.InCall;
                audioManager.SpeakerphoneOn = true;

                // A leading slash marks an absolute file path. Anything else is treated as a raw
                // resource name, which the subclass resolves to an id and which is created against
                // the current Activity.
                if (_memoFilePath.StartsWith("/"))
                {
                    player = new MediaPlayer();
                    player.SetDataSource(_memoFilePath);
                    player.SetAudioStreamType(Android.Media.Stream.Music);
                    player.Prepare();
                }
                else
                {
                    player = MediaPlayer.Create(Factory.Navigator.GetCurrentView<Activity>(),
                        GetRawResourceId(_memoFilePath));
                }

                player.Start();
                // Completion fires when playback reaches the end, which drives the PlayMemos
                // chain.
                player.Completion += (s, e) => _onFinishedPlaying();
            }
            catch (System.Exception ex)
            {
                // On failure the error is logged and shown. The callback still runs, so a
                // PlayMemos chain moves on instead of stalling on a bad file.
                Factory.LogManager.AddError(ex);
                Factory.UIHelper.ShowError(ex.ToString());
                _onFinishedPlaying();
            }
        }

        /// <summary>
        /// Audio mode and speakerphone are always reset when an AudioManager exists. The player is
        /// paused, reset and released only while it is playing; a finished or paused player stays
        /// assigned.
        /// </summary>
        public override void StopMemo()
        {
            if (this.audioManager != null)
            {
                audioManager.Mode = Mode.Normal;
                audioManager.SpeakerphoneOn = false;

                if (player != null && player.IsPlaying)
                {
                    player.Pause();
                    player.Reset();
                    player.Release();
                    player = null;
                }
            }
        }

        /// <summary>
        /// Deletes any earlier temp picture so the camera writes a fresh file, then launches the
        /// system camera with a FileProvider content Uri for that file. The result reaches the
        /// current Activity tagged with RqcTakePicture.
        /// </summary>
        protected void TakePictureCore()
        {
            BeforeTakePicture();

            var folder = new Java.IO.File(PathHelper.GetTempPictureFolder<TFactory, TViewKind, TDatabaseManager, TLogManager, TId>(Factory));

            var f = new Java.IO.File(PathHelper.GetTempPicturePath<TFactory, TViewKind, TDatabaseManager, TLogManager, TId>(Factory));
            if (f.Exists())
                f.Delete();

            var currentActivity = Factory.Navigator.GetCurrentView<Activity>();

            var intent = new Intent(MediaStore.ActionImageCapture);
            // The FileProvider authority comes from a string resource. The camera app writes
            // through this content Uri rather than a raw file path.
            intent.PutExtra(MediaStore.ExtraOutput, FileProvider.GetUriForFile((Context)currentActivity, currentActivity.GetString(Selvolia.Medical.AlbuSoins.App.Droid.Resource.String.authorities), f));
            currentActivity.StartActivityForResult(intent, RqcTakePicture);
        }

        /// <summary>
        /// Runs before the camera is launched. It empties the image loader's memory cache and
        /// forces a collection to free memory for the capture. Overrides that skip the base call
        /// lose these steps.
        /// </summary>
        protected virtual void BeforeTakePicture()
        {
            ImageLoader.Instance.ClearMemoryCache();
            
            GC.Collect();

            // Release Camera incase it is in use.
            CameraPreview.Release();
        }

        /// <summary>
        /// Paths that DroidPathHelper routes to the image loader go through the rotation-aware
        /// ImageHelper; any other value is treated as a drawable resource name.
        /// </summary>
        public override byte[] LoadPictureFromPath(string _filePath, int maxHeightOrWidth = 0)
        {
            if (DroidPathHelper.RequiresUIL(_filePath))
                return LoadPictureFromUILPath(_filePath, maxHeightOrWidth);

            return LoadPictureFromResource(_filePath, maxHeightOrWidth);
        }

        protected virtual byte[] LoadPictureFromUILPath(string _filePath, int maxHeightOrWidth = 0) 
            => ImageHelper.GetRotatedImage(_filePath, maxHeightOrWidth);
            
        private byte[] LoadPictureFromResource(string resourceName, int maxHeightOrWidth = 0)
        {
            Bitmap bitmap = null;
            if (maxHeightOrWidth > 0)
            {
                string uri = "drawable://" + GetDrawableResourceId(resourceName);
                var options = new DisplayImageOptions.Builder()
                    .ImageScaleType(ImageScaleType.Exactly)
                    .ConsiderExifParams(true)
                    .CacheInMemory(false)
                    .CacheOnDisk(false)
                    .Build();

                bitmap = ImageLoader.Instance.LoadImageSync(DroidPathHelper.GetImageUri(uri), new ImageSize(maxHeightOrWidth, maxHeightOrWidth), options);
            }
            else
            {
                bitmap = ((BitmapDrawable)ResourcesCompat.GetDrawable(GetAppContext().Resources,
                    GetDrawableResourceId(resourceName), null)).Bitmap;
            }

            var stream = new MemoryStream();
            // Both branches are encoded as JPEG at quality 100, so the returned bytes are always
            // JPEG, whatever the source format.
            bitmap.Compress(Bitmap.CompressFormat.Jpeg, 100, stream);
            return stream.ToArray();
        }

        /// <summary>
        /// A loading indicator is suggested when resizing was requested or the image needs
        /// rotating. A maxWidthOrHeight of 0 with an upright image gives false.
        /// </summary>
        public override bool ShouldShowLoadingWhileLoadingPicture(string _filePath, int maxWidthOrHeight)
        {
            return maxWidthOrHeight > 0 || ImageHelper.ShouldRotateImage(_filePath);
        }

        /// <summary>
        /// Returns null when location permission is missing or no coordinates are given. The
        /// permission is checked first.
        /// </summary>
        public override GpsAddress GetAddressFromCoordinates(GpsCoordinates _coordinates)
        {
            if (HasLocationPermission())
            {
                if (_coordinates == null)
                    return null;

                var geocoder = new Geocoder(Factory.Navigator.GetCurrentView<Activity>());
                try
                {
                    // Asks for a single result. An empty list makes index 0 throw; that exception,
                    // like any geocoder service error, is logged and turned into null.
                    Address address = geocoder.GetFromLocation(_coordinates.Latitude, _coordinates.Longitude, 1)[0];
                    return new GpsAddress(address.Thoroughfare, address.SubThoroughfare, address.PostalCode, address.Locality);
                }
                catch (Exception ex)
                {
                    Factory.LogManager.AddError(ex);
                    return null;
                }
            }
            else
                return null;
        }

        /// <summary>
        /// Forward geocoding limited to one match. It returns null when permission is missing, when
        /// nothing matches or on any exception, and unlike the reverse lookup it logs nothing.
        /// </summary>
        public override GpsCoordinates GetCoordinatesFromAddress(string _address)
        {
            if (HasLocationPermission())
            {
                var currentActivity = Factory.Navigator.GetCurrentView<Activity>();

                IList<Address> list = null;
                var geocoder = new Geocoder(currentActivity);
                try
                {
                    list = geocoder.GetFromLocationName(_address, 1);

                    if (list.Count > 0)
                        return new GpsCoordinates(list[0].Latitude, list[0].Longitude);
                    else
                        return null;
                }
                catch (Exception)
                {
                    return null;
                }
            }
            else
                return null;
        }

        /// <summary>
        /// Only the fine location permission is checked, so a device that granted coarse location
        /// alone reports false.
        /// </summary>
        public override bool HasLocationPermission()
        {
            var currentActivity = Factory.Navigator.GetCurrentView<Activity>();

            return DroidPermissionManager.Instance.HasPermissions(currentActivity, Manifest.Permission.AccessFineLocation);
        }

        public override void RequestPermissionLocation(Action onGranted)
        {
            // onGranted runs only through the first callback. The last callback shows a translated
            // fallback dialog whose settings button opens the app's system settings.
            DroidPermissionManager.Instance.RequestPermissions(Factory.Navigator.GetCurrentView<Activity>(), new[] { Manifest.Permission.AccessFineLocation }, (perms) => {
                onGranted();
            }, null, null, (perms) => {
                var currentActivity = Factory.Navigator.GetCurrentView<Activity>();
                Factory.UIHelper.ShowDialog("common_requestLocation".Translate(), "common_requestLocationFallback".Translate(), null, new DialogButton("common_cancel".Translate()), new DialogButton("common_settings".Translate(), () => DroidPermissionManager.Instance.ShowSettings(currentActivity)));
            });
        }

        /// <summary>
        /// Reports true as soon as any network is in the Connected state. API 21 and later
        /// enumerate Network objects; older versions use GetAllNetworkInfo. A missing
        /// ConnectivityManager gives false.
        /// </summary>
        public override bool CheckConnectionAvailable()
        {
            var manager = (ConnectivityManager)GetAppContext().GetSystemService(Context.ConnectivityService);
            if (manager != null)
            {
                if ((int)Build.VERSION.SdkInt >= 21)
                {
                    var networks = manager.GetAllNetworks();
                    foreach (var network in networks)
                    {
                        var networkInfo = manager.GetNetworkInfo(network);
                        var state = networkInfo.GetState();
                        if (state == NetworkInfo.State.Connected)
                            return true;
                    }
                }
                else
                {
                    var netInfos = manager.GetAllNetworkInfo();
                    if (netInfos != null)
                        foreach (var ni in netInfos)
                            if (ni.GetState() == NetworkInfo.State.Connected)
                                return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Classifies the current link into the app's connection types, with two code paths split
        /// by API level.
        /// </summary>
        public override eConnectionType GetConnectionType()
        {
            var connManager = (ConnectivityManager)GetAppContext().GetSystemService(Context.ConnectivityService);
            // ActiveNetwork and GetNetworkCapabilities need API 23. No active network, or no
            // capabilities for it, counts as off.
            if ((int)Build.VERSION.SdkInt >= 23)
            {
                if (connManager.ActiveNetwork != null)
                {
                    var capabilities = connManager.GetNetworkCapabilities(connManager.ActiveNetwork);
                    if (capabilities == null)
                    {
                        return eConnectionType.ConnectionTypeOff;
                    }

                    // Wi-Fi takes precedence over cellular. Transports that are neither, such as
                    // Ethernet, are reported as 4G.
                    if (capabilities.HasTransport(TransportType.Wifi))
                        return eConnectionType.ConnectionTypeWifi;
                    else if (capabilities.HasTransport(TransportType.Cellular))
                    {
                        // Buckets cellular links by estimated downstream bandwidth: 63 kbps gives
                        // 2G, 64 and 1999 give 3G, and 2000 or more gives 4G.
                        var kbps = capabilities.LinkDownstreamBandwidthKbps;
                        if (kbps < 64)
                            return eConnectionType.ConnectionType2G;
                        else if (kbps < 2000)
                            return eConnectionType.ConnectionType3G;
                        else
                            return eConnectionType.ConnectionType4G;
                    }
                    else
                    {
                        return eConnectionType.ConnectionType4G;
                    }
                }
                else
                {
                    return eConnectionType.ConnectionTypeOff;
                }
            }
            else
            { 
                // Before API 23 the active NetworkInfo decides. A missing or disconnected one
                // counts as off.
                var activeConnection = connManager.ActiveNetworkInfo;
                if (activeConnection == null || !activeConnection.IsConnected)
                    return eConnectionType.ConnectionTypeOff;

                if (activeConnection.Type == ConnectivityType.Wifi)
                    return eConnectionType.ConnectionTypeWifi;
                else if (activeConnection.Type == ConnectivityType.Mobile)
                {
                    var mobileMode = (TelephonyManager)GetAppContext().GetSystemService(Context.TelephonyService);

                    // Radio technologies are mapped by hand. Types not listed here fall to the
                    // default and report off even though the link is connected.
                    switch (mobileMode.NetworkType)
                    {
                        case NetworkType.OneXrtt:
                        case NetworkType.Cdma:
                        case NetworkType.Edge:
                        case NetworkType.Gprs:
                        case NetworkType.Iden:
                            return eConnectionType.ConnectionType2G;
                        case NetworkType.Ehrpd:
                        case NetworkType.Evdo0:
                        case NetworkType.EvdoA:
                        case NetworkType.EvdoB:
                        case NetworkType.Hsdpa:
                        case NetworkType.Hspa:
                        case NetworkType.Hspap:
                        case NetworkType.Hsupa:
                        case NetworkType.Umts:
                            return eConnectionType.ConnectionType3G;
                        case NetworkType.Lte:
                            return eConnectionType.ConnectionType4G;
                        default:
                            return eConnectionType.ConnectionTypeOff;
                    }
                }
                else
                {
                    return eConnectionType.ConnectionTypeOff;
                }
            }
        }

        /// <summary>
        /// Any SIM state other than Absent counts as available, so unknown or locked states also
        /// return true.
        /// </summary>
        public override bool CheckSimAvailable()
        {
            var currentActivity = Factory.Navigator.GetCurrentView<Activity>();

            var mTelephonyMgr = (TelephonyManager)currentActivity.GetSystemService(Context.TelephonyService);
            return mTelephonyMgr.SimState != Android.Telephony.SimState.Absent;
        }

        /// <summary>
        /// ActionDial only opens the dialer with the number filled in; the user still places the
        /// call. Nothing happens if no app can handle the intent.
        /// </summary>
        public override void StartPhoneCall(string _phoneNb)
        {
            var call = new Intent(Intent.ActionDial, Android.Net.Uri.Parse(string.Format("tel:{0}", _phoneNb)));

            var currentActivity = Factory.Navigator.GetCurrentView<Activity>();
            if (HasIntentHandler(call, currentActivity))
                currentActivity.StartActivity(call);
        }

        public override void DisplayMap(string _address)
        {
            // The geo:0,0?q= form makes a maps app search for the address text. The text is
            // inserted without URI encoding.
            var geoUri = Android.Net.Uri.Parse(String.Format("geo:0,0?q={0}", _address));
            var mapIntent = new Intent(Intent.ActionView, geoUri);

            var currentActivity = Factory.Navigator.GetCurrentView<Activity>();
            if (HasIntentHandler(mapIntent, currentActivity))
                currentActivity.StartActivity(mapIntent);
        }

        /// <summary>
        /// ResolveActivity returns null when no installed activity matches, which lets callers skip
        /// StartActivity instead of hitting ActivityNotFoundException.
        /// </summary>
        private bool HasIntentHandler(Intent _intent, Context _context)
        {
            return _context.PackageManager.ResolveActivity(_intent, 0) != null;
        }

        /// <summary>
        /// Renders the QR code to a bitmap and writes it to qrcode.jpg in the app's external files
        /// directory. It then offers it with the message through a share chooser, granting read
        /// access to the FileProvider Uri.
        /// </summary>
        public override void ShareQRCode(string message, string qrCode)
        {
            var currentActivity = Factory.Navigator.GetCurrentView<Activity>();

            Bitmap bmp = ImageHelper.GenerateQRCode(qrCode);

            Java.IO.File file = new Java.IO.File(System.IO.Path.Combine(Factory.DeviceManager.GetExternalStorageDirectory(), "qrcode.jpg"));
            FileOutputStream fos = null;
            try
            {
                // CreateNewFile leaves an existing file in place, and the FileOutputStream then
                // overwrites its contents, so every share reuses the same file.
                file.CreateNewFile();

                fos = new FileOutputStream(file);
                fos.Write(ImageHelper.BitmapToByteArray(bmp));
                var share = new Intent(Intent.ActionSend);
                share.SetType("image/*");
                share.PutExtra(Intent.ExtraText, message);
                share.PutExtra(Intent.ExtraStream, FileProvider.GetUriForFile((Context)currentActivity, currentActivity.GetString(Selvolia.Medical.AlbuSoins.App.Droid.Resource.String.authorities), file));
                share.AddFlags(ActivityFlags.GrantReadUriPermission);
                currentActivity.StartActivity(Intent.CreateChooser(share, ("Partager des patients...")));
            }
            catch (Java.IO.IOException ex)
            {
                // I/O errors are logged and rethrown, and the finally block still closes the
                // stream when one was opened.
                Factory.LogManager.AddError(ex);
                throw ex;
            }
            finally
            {
                fos?.Close();
            }
        }

        public override void ShareEmail(string address, string subject, string message, bool isHtml = false)
        {
            var currentActivity = Factory.Navigator.GetCurrentView<Activity>();

            // SetType below clears the mailto data set here, so the recipient reaches the mail app
            // through ExtraEmail only.
            var email = new Intent(Intent.ActionSend, Android.Net.Uri.Parse("mailto:" + address));
            email.PutExtra(Intent.ExtraEmail, new[] { address });
            email.PutExtra(Intent.ExtraSubject, subject);
            
            // The body always goes through HtmlHelper.Format and is sent as plain text from its
            // string form.
            email.PutExtra(Intent.ExtraText, HtmlHelper.Format(message).ToString());
            email.SetType("message/rfc822");
            currentActivity.StartActivity(Intent.CreateChooser(email, ("Email")));
        }

        /// <summary>
        /// Wraps each path in a FileProvider Uri and sends them all in one ActionSendMultiple
        /// chooser typed as images, with read permission granted to the receiver.
        /// </summary>
        public override void ShareFiles(string[] files)
        {
            var currentActivity = Factory.Navigator.GetCurrentView<Activity>();

            var shareIntent = new Intent(Intent.ActionSendMultiple);

            shareIntent.SetType("image/*");
            shareIntent.PutExtra(Intent.ExtraText, "Voici des fichiers");
            var uris = files.Select(f => FileProvider.GetUriForFile((Context)currentActivity, currentActivity.GetString(Selvolia.Medical.AlbuSoins.App.Droid.Resource.String.authorities), new Java.IO.File(f))).ToArray();

            shareIntent.PutParcelableArrayListExtra(Intent.ExtraStream, uris);
            shareIntent.AddFlags(ActivityFlags.GrantReadUriPermission);
            currentActivity.StartActivity(Intent.CreateChooser(shareIntent, ("Fichiers")));
        }

        /// <summary>
        /// Queries the shared image store newest first by DateAdded and keeps only JPEG and PNG
        /// entries. It passes their file paths to the callback synchronously, on the calling
        /// thread.
        /// </summary>
        public override void GetAllImagesPath(Action<List<string>> _action)
        {
            var activity = Factory.Navigator.GetCurrentView<Activity>();
            var picturesPaths = new List<string>();
            var cursor = activity.ContentResolver.Query(MediaStore.Images.Media.ExternalContentUri,
                new[] { MediaStore.Images.ImageColumns.Data, MediaStore.Images.ImageColumns.MimeType }, null, null, $"{MediaStore.Images.ImageColumns.DateAdded} DESC");

            int dataColumnIndex = cursor.GetColumnIndexOrThrow(MediaStore.Images.ImageColumns.Data);
            int mimeTypeColumnIndex = cursor.GetColumnIndexOrThrow(MediaStore.Images.ImageColumns.MimeType);
            while (cursor.MoveToNext())
            {
                string mimeType = cursor.GetString(mimeTypeColumnIndex);
                if (mimeType == "image/jpeg" || mimeType == "image/png")
                    picturesPaths.Add(cursor.GetString(dataColumnIndex));
            }

            _action(picturesPaths);
        }

        /// <summary>
        /// Blank or null URLs throw. Valid ones open in a Custom Tab whose toolbar color comes from
        /// the subclass's color resource.
        /// </summary>
        public override void OpenUrl(string _url)
        {
            if (string.IsNullOrWhiteSpace(_url))
                throw new ArgumentNullException(nameof(_url) + " ne peut être null");

            var currentActivity = Factory.Navigator.GetCurrentView<Activity>();
            var builder = new CustomTabsIntent.Builder();
            builder.SetToolbarColor(new Android.Graphics.Color(ContextCompat.GetColor(currentActivity, GetTabbedNavigatorColor())));
            var customTabsIntent = builder.Build();
            customTabsIntent.LaunchUrl(currentActivity, Android.Net.Uri.Parse(_url));
        }

        /// <summary>
        /// Hands the download to the system DownloadManager, which saves it in the public Downloads
        /// folder and shows a notification on completion. A broadcast receiver then offers to open
        /// the file.
        /// </summary>
        public override void DownloadFileInBackground(string _url, string fileName, string notificationName, string doneText)
        {
            Android.Net.Uri uri = Android.Net.Uri.Parse(_url);
            DownloadManager downloadManager = (DownloadManager)GetAppContext().GetSystemService(Context.DownloadService);
        
            var request = new DownloadManager.Request(uri);
            request.SetTitle(notificationName);
            request.SetDestinationInExternalPublicDir(Android.OS.Environment.DirectoryDownloads, fileName);
            request.SetNotificationVisibility(DownloadVisibility.VisibleNotifyCompleted);
            request.SetAllowedOverRoaming(true);
            request.SetAllowedOverMetered(true);

            // SetRequiresCharging exists only from API 24, hence the strict greater-than-23 check.
            if ((int)global::Android.OS.Build.VERSION.SdkInt > 23)
                request.SetRequiresCharging(false);

            downloadManager.Enqueue(request);

            //to notify when download is complete
            BroadcastReceiverAction broadcastReceiver = null;
            // The variable is declared as null first so that the lambda can refer to the receiver
            // and unregister it.
            broadcastReceiver = new BroadcastReceiverAction((context, intent) =>
            {
                if (intent.Action != DownloadManager.ActionDownloadComplete)
                    return;

                // The first completion broadcast unregisters the receiver, whichever download it
                // belongs to. The id carried in that broadcast, defaulting to 0, selects the row
                // queried below.
                GetAppContext().UnregisterReceiver(broadcastReceiver);

                var downloadId = intent.GetLongExtra(DownloadManager.ExtraDownloadId, 0);
                DownloadManager.Query query = new DownloadManager.Query();
                query.SetFilterById(new long[] { downloadId });
                ICursor c = downloadManager.InvokeQuery(query);
                if (c.MoveToFirst())
                {
                    var downloadLocalUri = c.GetString(c.GetColumnIndex(DownloadManager.ColumnLocalUri));
                    var downloadMimeType = c.GetString(c.GetColumnIndex(DownloadManager.ColumnMediaType));
                    c.Close();

                    // When a local Uri exists, the notice offers an action that views the file
                    // with its recorded MIME type. An empty Uri shows nothing, and a missing row
                    // shows the done text without an action.
                    if (!string.IsNullOrEmpty(downloadLocalUri))
                    {
                        Factory.UIHelper.ShowInfoNotModal(doneText, "Ouvrir", () =>
                        {
                            var currentActivity = Factory.Navigator.GetCurrentView<Activity>();

                            var shareIntent = new Intent(Intent.ActionView);
                            shareIntent.SetDataAndType(Android.Net.Uri.Parse(downloadLocalUri), downloadMimeType);
                            shareIntent.SetFlags(ActivityFlags.GrantReadUriPermission);

                            if (HasIntentHandler(shareIntent, currentActivity))
                                currentActivity.StartActivity(shareIntent);
                            else
                                Factory.UIHelper.ShowInfoNotModal("Aucune application installée capable de lire un PDF.", false);
                        });
                    }
                }
                else
                    Factory.UIHelper.ShowInfoNotModal(doneText, false);
            });

            GetAppContext().RegisterReceiver(broadcastReceiver, new IntentFilter(DownloadManager.ActionDownloadComplete));
        }

        public override string GetExternalStorageDirectory()
        {
            // The empty type argument gives the root of the app-specific external files directory.
            return Application.Context.GetExternalFilesDir("").AbsolutePath;
        }

        public override void TakePicture()
        {
            DroidPermissionManager.Instance.RequestPermissions(Factory.Navigator.GetCurrentView<Activity>(), new[] { Manifest.Permission.Camera }, (perms) => {
                TakePictureCore();
            },
            null, null,
            (perms) => {
                var currentActivity = Factory.Navigator.GetCurrentView<Activity>();
                Factory.UIHelper.ShowDialog("common_takePhoto".Translate(), "common_takePhotoFallback".Translate(), null, new DialogButton("common_cancel".Translate()), new DialogButton("common_settings".Translate(), () => DroidPermissionManager.Instance.ShowSettings(currentActivity)));
            });
        }

        /// <summary>
        /// Drops this image's entries from both the disk and memory caches of the image loader, so
        /// the next load rereads the file. Callers need this after overwriting a picture at the
        /// same path.
        /// </summary>
        public override void ClearPictureCache(string _path)
        {
            var uri = DroidPathHelper.GetImageUri(_path);

            DiskCacheUtils.RemoveFromCache(uri, ImageLoader.Instance.DiskCache);
            MemoryCacheUtils.RemoveFromCache(uri, ImageLoader.Instance.MemoryCache);
        }

        PackageInfo GetPackageInfo()
        {
            // Uses the application context rather than the current Activity, so it also works when
            // no screen is shown.
            var currentActivity = Selvolia.Mobile.Common.Droid.AppApplicationCore.AppContext;
            return currentActivity.PackageManager.GetPackageInfo(currentActivity.PackageName, 0);
        }

        public override string GetAppVersionCode() => GetPackageInfo().VersionCode.ToString() ?? "";

        public override string GetAppVersionName() => GetPackageInfo().VersionName;

        public override void CopyToClipboard(string _title, string _text)
        {
            // The service name is the value of Context.ClipboardService.
            var clipboardManager = (Android.Content.ClipboardManager)Selvolia.Mobile.Common.Droid.AppApplicationCore.AppContext.GetSystemService("clipboard");
            var clipData = ClipData.NewPlainText(_title, _text);
            // Setting PrimaryClip replaces whatever the system clipboard held before.
            clipboardManager.PrimaryClip = clipData;
        }

        public override string GetSystemVersion() => Build.VERSION.Release;

        /// <summary>
        /// The major part is the API level and the minor part is 0; API 33 gives 33.0.
        /// </summary>
        public override Version GetSystemSdkVersion() => new Version((int)Build.VERSION.SdkInt, 0);

        public override string GetDeviceModel() => Build.Model;

        /// <summary>
        /// Subclasses map resource names to generated resource ids. PlayMemo relies on the raw
        /// lookup, and picture loading on the drawable lookup.
        /// </summary>
        public abstract int GetRawResourceId(string resourceName);
        public abstract int GetDrawableResourceId(string resourceName);
        public abstract int GetIdResourceId(string resourceName);
        /// <summary>
        /// Called from the constructor, so it must be usable before the subclass constructor body
        /// runs.
        /// </summary>
        public abstract Context GetAppContext();
        
        /// <summary>
        /// Must return a color resource id, not a color value, because OpenUrl resolves it through
        /// ContextCompat.GetColor.
        /// </summary>
        public abstract int GetTabbedNavigatorColor();
    }
}
