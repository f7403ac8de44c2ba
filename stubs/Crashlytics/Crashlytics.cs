// Stand-in for Crashlytics and Fabric (Com.Crashlytics.Android, IO.Fabric.Sdk.Android), which no
// registry serves: nothing is sent anywhere; the keys, user id and log lines are recorded.
using System.Collections.Generic;
using Android.Content;

namespace IO.Fabric.Sdk.Android
{
    public abstract class Kit : Java.Lang.Object { }

    public class Fabric : Java.Lang.Object
    {
        public static List<Kit> Kits { get; } = new List<Kit>();
        public static bool IsInitialized => Kits.Count > 0;
        public static Fabric With(Context context, params Kit[] kits)
        {
            Kits.AddRange(kits);
            return new Fabric();
        }
    }
}

namespace Com.Crashlytics.Android
{
    public class Crashlytics : IO.Fabric.Sdk.Android.Kit
    {
        public static Dictionary<string, string> Keys { get; } = new Dictionary<string, string>();
        public static List<string> Logs { get; } = new List<string>();
        public static string UserIdentifier { get; private set; }

        public static void SetString(string key, string value) { lock (Keys) Keys[key] = value; }
        public static void SetUserIdentifier(string identifier) => UserIdentifier = identifier;
        public static void Log(string msg) { lock (Logs) Logs.Add(msg); }
    }
}
