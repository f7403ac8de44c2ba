// Stand-in for the Android API: device services (Android.Media, Android.Net connectivity,
// Android.Telephony, Android.Locations, Android.Hardware camera, Android.Provider, Android.Database).
// There is no device here: the network is reported as one Wi-Fi connection, there is no SIM,
// the geocoder finds no address, media play nothing but keep their state, queries are empty.
using System;
using System.Collections.Generic;
using Android.Content;

namespace Android.Media
{
    public enum Mode { Normal = 0, Ringtone = 1, InCall = 2, InCommunication = 3 }
    public enum Stream { VoiceCall = 0, Music = 3 }
    public enum AudioSource { Default = 0, Mic = 1 }
    public enum OutputFormat { Default = 0, ThreeGpp = 1, Mpeg4 = 2 }
    public enum AudioEncoder { Default = 0, AmrNb = 1, Aac = 3 }

    public class AudioManager : Java.Lang.Object
    {
        public Mode Mode { get; set; }
        public bool SpeakerphoneOn { get; set; }
    }

    /// <summary>A player that plays nothing: it keeps its state and reports a zero duration.</summary>
    public class MediaPlayer : Java.Lang.Object
    {
        string source;
        public event EventHandler Completion;
        public bool IsPlaying { get; private set; }
        public int CurrentPosition => 0;
        public int Duration => 0;
        public static MediaPlayer Create(Context context, int resid) => new MediaPlayer { source = "res:" + resid };
        public void SetDataSource(string path)
        {
            if (!System.IO.File.Exists(path)) throw new Java.IO.IOException("No such file: " + path);
            source = path;
        }
        public void SetAudioStreamType(Stream streamtype) { }
        public void SetVolume(float left, float right) { }
        public void Prepare() { if (source == null) throw new Java.Lang.IllegalStateException("No data source"); }
        /// <summary>
        /// Completion is raised on the next turn of the UI queue, with no playing time, unlike
        /// Android, which raises it when the source has played to its end.
        /// </summary>
        public void Start() { IsPlaying = true; Android.App.AndroidHost.Post(() => { if (!IsPlaying) return; IsPlaying = false; Completion?.Invoke(this, EventArgs.Empty); }); }
        public void Pause() => IsPlaying = false;
        public void Stop() => IsPlaying = false;
        public void Reset() { IsPlaying = false; source = null; }
        public void Release() => Reset();
    }

    /// <summary>A recorder without a microphone: Stop writes an empty file at the output path.</summary>
    public class MediaRecorder : Java.Lang.Object
    {
        string output;
        bool recording;
        public void SetAudioSource(AudioSource source) { }
        public void SetOutputFormat(OutputFormat format) { }
        public void SetAudioEncoder(AudioEncoder encoder) { }
        public void SetAudioSamplingRate(int rate) { }
        public void SetOutputFile(string path) => output = path;
        public void Prepare() { if (output == null) throw new Java.Lang.IllegalStateException("No output file"); }
        public void Start() => recording = true;
        public void Stop()
        {
            if (!recording) throw new Java.Lang.RuntimeException("stop failed.");
            recording = false;
            var dir = System.IO.Path.GetDirectoryName(output);
            if (!string.IsNullOrEmpty(dir)) System.IO.Directory.CreateDirectory(dir);
            System.IO.File.WriteAllBytes(output, Array.Empty<byte>());
        }
        public void Reset() => recording = false;
        public void Release() => recording = false;
    }
}

namespace Android.Net
{
    public enum ConnectivityType { Mobile = 0, Wifi = 1 }
    public enum TransportType { Cellular = 0, Wifi = 1 }

    public class Network : Java.Lang.Object { }

    public class NetworkCapabilities : Java.Lang.Object
    {
        public bool HasTransport(TransportType transportType) => transportType == TransportType.Wifi;
        /// <summary>
        /// A fixed estimate, where Android reports the link's measured bandwidth.
        /// </summary>
        public int LinkDownstreamBandwidthKbps => 100000;
    }

    public class NetworkInfo : Java.Lang.Object
    {
        public bool IsConnected => true;
        public ConnectivityType Type => ConnectivityType.Wifi;
        public State GetState() => State.Connected;

        public sealed class State : Java.Lang.Object
        {
            State(string name) { Name = name; }
            public string Name { get; }
            public static State Connected { get; } = new State("CONNECTED");
            public static State Disconnected { get; } = new State("DISCONNECTED");
        }
    }

    /// <summary>Connectivity: one Wi-Fi network, connected.</summary>
    public class ConnectivityManager : Java.Lang.Object
    {
        static readonly Network wifi = new Network();
        public Network ActiveNetwork => wifi;
        public NetworkInfo ActiveNetworkInfo => new NetworkInfo();
        public Network[] GetAllNetworks() => new[] { wifi };
        public NetworkInfo GetNetworkInfo(Network network) => new NetworkInfo();
        public NetworkInfo[] GetAllNetworkInfo() => new[] { new NetworkInfo() };
        public NetworkCapabilities GetNetworkCapabilities(Network network) => new NetworkCapabilities();
    }
}

namespace Android.Net.Wifi
{
    /// <summary>The app imports this namespace; it uses no member of it.</summary>
    public class WifiManager : Java.Lang.Object { }
}

namespace Android.Telephony
{
    public enum NetworkType { Unknown = 0, Gprs = 1, Edge = 2, Umts = 3, Cdma = 4, Evdo0 = 5, EvdoA = 6, OneXrtt = 7, Hsdpa = 8, Hsupa = 9, Hspa = 10, Iden = 11, EvdoB = 12, Lte = 13, Ehrpd = 14, Hspap = 15 }
    public enum SimState { Unknown = 0, Absent = 1, Ready = 5 }

    public class TelephonyManager : Java.Lang.Object
    {
        public NetworkType NetworkType => NetworkType.Unknown;
        public SimState SimState => SimState.Absent;
    }
}

namespace Android.Locations
{
    public class Address : Java.Lang.Object
    {
        public string Thoroughfare { get; set; }
        public string SubThoroughfare { get; set; }
        public string PostalCode { get; set; }
        public string Locality { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }

    /// <summary>A geocoder without a service: it finds no address.</summary>
    public class Geocoder : Java.Lang.Object
    {
        public Geocoder(Context context) { }
        public IList<Address> GetFromLocation(double latitude, double longitude, int maxResults) => new List<Address>();
        public IList<Address> GetFromLocationName(string locationName, int maxResults) => new List<Address>();
        public static bool IsPresent => false;
    }
}

namespace Android.Hardware
{
    public class Camera : Java.Lang.Object
    {
        readonly Parameters parameters = new Parameters();
        public Parameters GetParameters() => parameters;
        /// <summary>
        /// The argument is ignored. GetParameters returns the one instance this camera holds, so
        /// changes made to that instance still show, but other Parameters objects are dropped,
        /// unlike Android, which applies the given parameters.
        /// </summary>
        public void SetParameters(Parameters p) { }

        public class Parameters : Java.Lang.Object
        {
            public int MaxZoom => 30;
            public int Zoom { get; set; }
        }
    }
}

namespace Android.Provider
{
    public class MediaStore : Java.Lang.Object
    {
        public const string ActionImageCapture = "android.media.action.IMAGE_CAPTURE";
        public const string ExtraOutput = "output";

        public class Images : Java.Lang.Object
        {
            public static class ImageColumns
            {
                public const string Data = "_data";
                public const string MimeType = "mime_type";
                public const string DateAdded = "date_added";
            }

            public class Media : Java.Lang.Object
            {
                public static Android.Net.Uri ExternalContentUri { get; } = Android.Net.Uri.Parse("content://media/external/images/media");
            }
        }
    }

    public class Settings : Java.Lang.Object
    {
        public const string ActionApplicationDetailsSettings = "android.settings.APPLICATION_DETAILS_SETTINGS";
    }

    public class UserDictionary : Java.Lang.Object { }
}

namespace Android.Database
{
    public interface ICursor : Android.Runtime.IJavaObject
    {
        int Count { get; }
        bool MoveToFirst();
        bool MoveToNext();
        int GetColumnIndex(string columnName);
        int GetColumnIndexOrThrow(string columnName);
        string GetString(int columnIndex);
        void Close();
    }

    /// <summary>A cursor over rows kept in memory, with named columns.</summary>
    public class MatrixCursor : Java.Lang.Object, ICursor
    {
        readonly string[] columns;
        readonly List<object[]> rows = new List<object[]>();
        int position = -1;
        public MatrixCursor(string[] columnNames) { columns = columnNames; }
        public void AddRow(object[] columnValues) => rows.Add(columnValues);
        public int Count => rows.Count;
        public bool MoveToFirst() { position = 0; return rows.Count > 0; }
        public bool MoveToNext() { if (position < rows.Count) position++; return position < rows.Count; }
        public int GetColumnIndex(string columnName) => Array.IndexOf(columns, columnName);
        public int GetColumnIndexOrThrow(string columnName)
        {
            int index = GetColumnIndex(columnName);
            return index >= 0 ? index : throw new ArgumentException("column '" + columnName + "' does not exist");
        }
        public string GetString(int columnIndex) => rows[position][columnIndex]?.ToString();
        public void Close() { }
    }

    /// <summary>A cursor over no row.</summary>
    public class EmptyCursor : Java.Lang.Object, ICursor
    {
        public int Count => 0;
        public bool MoveToFirst() => false;
        public bool MoveToNext() => false;
        public int GetColumnIndex(string columnName) => -1;
        public int GetColumnIndexOrThrow(string columnName) => throw new ArgumentException("column '" + columnName + "' does not exist");
        public string GetString(int columnIndex) => null;
        public void Close() { }
    }
}

namespace Android.Service.QuickSettings
{
    /// <summary>The app imports this namespace; it uses no member of it.</summary>
    public class TileService : Java.Lang.Object { }
}

namespace Android.Webkit
{
    public class MimeTypeMap : Java.Lang.Object
    {
        public static MimeTypeMap Singleton { get; } = new MimeTypeMap();
        /// <summary>
        /// Only these five extensions are known here; Android's map has many more types.
        /// </summary>
        public string GetMimeTypeFromExtension(string extension) => extension?.ToLowerInvariant() switch
        {
            "jpg" or "jpeg" => "image/jpeg", "png" => "image/png", "pdf" => "application/pdf", "txt" => "text/plain", _ => null,
        };
        /// <summary>
        /// Path.GetExtension reads the whole string, so a query or fragment stays in the result
        /// ("a.jpg?x=1" gives "jpg?x=1"), unlike Android, which drops them.
        /// </summary>
        public static string GetFileExtensionFromUrl(string url) => System.IO.Path.GetExtension(url ?? "").TrimStart('.');
    }
}
