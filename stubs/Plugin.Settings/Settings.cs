// Stand-in for Plugin.Settings (Xam.Plugins.Settings, not served by any registry): the app's
// key/value preferences, kept in a JSON file instead of Android's shared preferences. The file is
// the one named by the environment variable ALBUSOINS_SETTINGS_FILE, else
// <LocalApplicationData>/AlbuSoins/settings.json. It is read on every call and rewritten on every
// change, so the value read is always the one last written, also by another process.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Plugin.Settings.Abstractions;

namespace Plugin.Settings.Abstractions
{
    /// <summary>
    /// The settings store. GetValueOrDefault answers the stored value, or <c>defaultValue</c> when
    /// the key is absent or holds a value of another type; AddOrUpdateValue stores the value (a
    /// null string removes the key) and answers whether the stored value changed.
    /// </summary>
    public interface ISettings
    {
        Guid GetValueOrDefault(string key, Guid defaultValue);
        bool GetValueOrDefault(string key, bool defaultValue);
        int GetValueOrDefault(string key, int defaultValue);
        long GetValueOrDefault(string key, long defaultValue);
        string GetValueOrDefault(string key, string defaultValue);
        DateTime GetValueOrDefault(string key, DateTime defaultValue);

        bool AddOrUpdateValue(string key, Guid value);
        bool AddOrUpdateValue(string key, bool value);
        bool AddOrUpdateValue(string key, int value);
        bool AddOrUpdateValue(string key, long value);
        bool AddOrUpdateValue(string key, string value);
        bool AddOrUpdateValue(string key, DateTime value);
    }
}

namespace Plugin.Settings
{
    /// <summary>Gives the settings store.</summary>
    public static class CrossSettings
    {
        static readonly ISettings current = new JsonFileSettings();

        public static ISettings Current => current;
    }

    /// <summary>The JSON file store behind <see cref="CrossSettings.Current"/>.</summary>
    sealed class JsonFileSettings : ISettings
    {
        /// <summary>Environment variable naming the settings file.</summary>
        const string FileVariable = "ALBUSOINS_SETTINGS_FILE";

        // One lock for the whole process: every call reads (and may rewrite) the whole file.
        static readonly object sync = new object();

        public Guid GetValueOrDefault(string key, Guid defaultValue) =>
            Get(key, defaultValue, t => t.Type == JTokenType.String && Guid.TryParse((string)t, out var g) ? g : (Guid?)null);

        public bool GetValueOrDefault(string key, bool defaultValue) =>
            Get(key, defaultValue, t => t.Type == JTokenType.Boolean ? (bool)t : (bool?)null);

        public int GetValueOrDefault(string key, int defaultValue) =>
            Get(key, defaultValue, t => t.Type == JTokenType.Integer && (long)t >= int.MinValue && (long)t <= int.MaxValue ? (int)t : (int?)null);

        public long GetValueOrDefault(string key, long defaultValue) =>
            Get(key, defaultValue, t => t.Type == JTokenType.Integer ? (long)t : (long?)null);

        public string GetValueOrDefault(string key, string defaultValue)
        {
            var token = Read(key);
            return token != null && token.Type == JTokenType.String ? (string)token : defaultValue;
        }

        public DateTime GetValueOrDefault(string key, DateTime defaultValue) =>
            Get(key, defaultValue, t => t.Type == JTokenType.String
                && DateTime.TryParseExact((string)t, "o", CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out var d) ? d : (DateTime?)null);

        public bool AddOrUpdateValue(string key, Guid value) => Write(key, new JValue(value.ToString("D")));

        public bool AddOrUpdateValue(string key, bool value) => Write(key, new JValue(value));

        public bool AddOrUpdateValue(string key, int value) => Write(key, new JValue((long)value));

        public bool AddOrUpdateValue(string key, long value) => Write(key, new JValue(value));

        public bool AddOrUpdateValue(string key, string value) => Write(key, value == null ? null : new JValue(value));

        public bool AddOrUpdateValue(string key, DateTime value) =>
            Write(key, new JValue(value.ToString("o", CultureInfo.InvariantCulture)));

        static T Get<T>(string key, T defaultValue, Func<JToken, T?> convert) where T : struct
        {
            var token = Read(key);
            return token == null ? defaultValue : convert(token) ?? defaultValue;
        }

        static JToken Read(string key)
        {
            CheckKey(key);
            lock (sync)
            {
                return Load(FilePath()).TryGetValue(key, out var token) ? token : null;
            }
        }

        // Stores the value (null removes the key); true when the stored value changed.
        static bool Write(string key, JToken value)
        {
            CheckKey(key);
            lock (sync)
            {
                string path = FilePath();
                var values = Load(path);
                values.TryGetValue(key, out var old);
                if (value == null)
                {
                    if (old == null)
                        return false;
                    values.Remove(key);
                }
                else
                {
                    if (old != null && JToken.DeepEquals(old, value))
                        return false;
                    values[key] = value;
                }
                Save(path, values);
                return true;
            }
        }

        static void CheckKey(string key)
        {
            if (string.IsNullOrEmpty(key))
                throw new ArgumentException("A settings key is required.", nameof(key));
        }

        static string FilePath()
        {
            string path = Environment.GetEnvironmentVariable(FileVariable);
            if (!string.IsNullOrWhiteSpace(path))
                return Path.GetFullPath(path);
            string root = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            if (string.IsNullOrEmpty(root))
                root = AppContext.BaseDirectory;
            return Path.Combine(root, "AlbuSoins", "settings.json");
        }

        // A missing or empty file holds no values; an unreadable one is an error, not a silent reset.
        static Dictionary<string, JToken> Load(string path)
        {
            var values = new Dictionary<string, JToken>(StringComparer.Ordinal);
            if (!File.Exists(path))
                return values;
            string text = File.ReadAllText(path);
            if (string.IsNullOrWhiteSpace(text))
                return values;
            JObject json;
            try
            {
                // Dates stay strings: the app stores them as "o" text and reads them back as text.
                using (var reader = new JsonTextReader(new StringReader(text)) { DateParseHandling = DateParseHandling.None })
                    json = JObject.Load(reader);
            }
            catch (JsonReaderException ex)
            {
                throw new InvalidDataException($"The settings file {path} is not a JSON object: {ex.Message}", ex);
            }
            foreach (var property in json.Properties())
                values[property.Name] = property.Value;
            return values;
        }

        // Written to a temporary file first and then moved over the old one, so a reader never sees
        // half a file.
        static void Save(string path, Dictionary<string, JToken> values)
        {
            string directory = Path.GetDirectoryName(path);
            if (!string.IsNullOrEmpty(directory))
                Directory.CreateDirectory(directory);
            var json = new JObject();
            foreach (var pair in values)
                json[pair.Key] = pair.Value;
            string temp = path + "." + Guid.NewGuid().ToString("N") + ".tmp";
            File.WriteAllText(temp, json.ToString(Formatting.Indented));
            File.Move(temp, path, overwrite: true);
        }
    }
}
