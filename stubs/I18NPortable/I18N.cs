// Stand-in for I18NPortable (the I18N class): no package registry serves it. It loads one locale
// file (key = value text, embedded as "<anything>.<folder>.<locale><extension>" in an assembly)
// and answers the Translate calls of the app. Only the members the app calls are here.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using I18NPortable.Readers;

namespace I18NPortable
{
    /// <summary>Reads a locale file into key/value pairs.</summary>
    public interface ILocaleReader
    {
        Dictionary<string, string> Read(Stream stream);
    }

    /// <summary>
    /// The translation service. Configure it fluently, then call <see cref="Init"/>:
    /// <c>I18N.Current.SetFallbackLocale("fr").SetResourcesFolder("Locales").Init(assembly)</c>.
    /// </summary>
    public class I18N
    {
        static readonly Lazy<I18N> current = new Lazy<I18N>(() => new I18N());

        /// <summary>The single instance used by <see cref="Extensions.Translate"/>.</summary>
        public static I18N Current => current.Value;

        readonly object sync = new object();
        // Extension (with its leading dot, lower case) -> reader. ".txt" is read as key = value text.
        readonly Dictionary<string, ILocaleReader> readers = new Dictionary<string, ILocaleReader>(StringComparer.OrdinalIgnoreCase)
        {
            { ".txt", new TextKvpReader() }
        };
        string fallbackLocale;
        string resourcesFolder = "Locales";

        // Replaced as a whole, never changed in place, so readers on other threads see either the
        // old or the new table.
        volatile Dictionary<string, string> translations;
        volatile Dictionary<string, string> fallbackTranslations;
        bool initialized;
        int assembliesScanned = -1;

        I18N()
        {
        }

        /// <summary>The locale used when no file matches the current culture.</summary>
        public I18N SetFallbackLocale(string locale)
        {
            lock (sync)
                fallbackLocale = string.IsNullOrWhiteSpace(locale) ? null : locale.Trim();
            return this;
        }

        /// <summary>The folder (a segment of the embedded resource name) holding the locale files.</summary>
        public I18N SetResourcesFolder(string folderName)
        {
            lock (sync)
                resourcesFolder = string.IsNullOrWhiteSpace(folderName) ? "Locales" : folderName.Trim().Trim('.', '/', '\\').Replace('/', '.').Replace('\\', '.');
            return this;
        }

        /// <summary>
        /// Reads the locale files ending with <paramref name="extension"/> with <paramref name="reader"/>
        /// (replacing the reader registered for that extension, ".txt" by default).
        /// </summary>
        public I18N AddLocaleReader(ILocaleReader reader, string extension)
        {
            if (reader == null)
                throw new ArgumentNullException(nameof(reader));
            lock (sync)
                readers[NormalizeExtension(extension)] = reader;
            return this;
        }

        /// <summary>
        /// Finds the locale files embedded in <paramref name="hostAssembly"/> (or, when it holds
        /// none, in the assemblies it references and those already loaded) and loads the one for
        /// the current UI culture (full name, then language), else the fallback locale, else the
        /// first one found. Keys missing from it are then looked up in the fallback locale.
        /// With no locale file anywhere, Translate keeps answering the keys themselves.
        /// </summary>
        public I18N Init(Assembly hostAssembly)
        {
            if (hostAssembly == null)
                throw new ArgumentNullException(nameof(hostAssembly));
            lock (sync)
            {
                var files = FindLocaleFiles(new[] { hostAssembly });
                if (files.Count == 0)
                {
                    var others = new List<Assembly>();
                    foreach (var name in hostAssembly.GetReferencedAssemblies())
                    {
                        try { others.Add(Assembly.Load(name)); }
                        catch (Exception) { }
                    }
                    others.AddRange(AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic));
                    files = FindLocaleFiles(others.Distinct());
                }
                if (files.Count > 0)
                    Load(files);
            }
            return this;
        }

        /// <summary>Looks the key up and formats the text with the arguments; a missing key is returned as is.</summary>
        internal string Translate(string key, object[] args)
        {
            if (key == null)
                return null;
            EnsureLoaded();

            string value = null;
            var table = translations;
            if (table == null || !table.TryGetValue(key, out value))
            {
                var fallback = fallbackTranslations;
                if (fallback == null || !fallback.TryGetValue(key, out value))
                    return key;
            }

            if (args == null || args.Length == 0)
                return value;
            try
            {
                return string.Format(CultureInfo.CurrentCulture, value, args);
            }
            catch (FormatException)
            {
                // A text whose placeholders do not fit the arguments is shown unformatted.
                return value;
            }
        }

        // Translate may run before anybody called Init: the locale files are then looked for in the
        // assemblies already loaded (again only when more assemblies have been loaded since).
        void EnsureLoaded()
        {
            if (initialized)
                return;
            lock (sync)
            {
                if (initialized)
                    return;
                var assemblies = AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic).ToArray();
                if (assemblies.Length == assembliesScanned)
                    return;
                assembliesScanned = assemblies.Length;
                var files = FindLocaleFiles(assemblies);
                if (files.Count > 0)
                    Load(files);
            }
        }

        // Locale name -> (assembly, resource name, reader), for the resources named
        // "<anything>.<folder>.<locale><extension>" with a registered extension.
        Dictionary<string, (Assembly Assembly, string Resource, ILocaleReader Reader)> FindLocaleFiles(IEnumerable<Assembly> assemblies)
        {
            var files = new Dictionary<string, (Assembly, string, ILocaleReader)>(StringComparer.OrdinalIgnoreCase);
            string marker = "." + resourcesFolder + ".";
            foreach (var assembly in assemblies)
            {
                string[] names;
                try
                {
                    names = assembly.GetManifestResourceNames();
                }
                catch (Exception)
                {
                    continue;
                }
                foreach (var name in names)
                {
                    string rest;
                    int at = name.LastIndexOf(marker, StringComparison.OrdinalIgnoreCase);
                    if (at >= 0)
                        rest = name.Substring(at + marker.Length);
                    else if (name.StartsWith(resourcesFolder + ".", StringComparison.OrdinalIgnoreCase))
                        rest = name.Substring(resourcesFolder.Length + 1); // no root namespace
                    else
                        continue;
                    foreach (var reader in readers)
                    {
                        if (rest.Length > reader.Key.Length && rest.EndsWith(reader.Key, StringComparison.OrdinalIgnoreCase))
                        {
                            string locale = rest.Substring(0, rest.Length - reader.Key.Length);
                            if (!files.ContainsKey(locale))
                                files[locale] = (assembly, name, reader.Value);
                            break;
                        }
                    }
                }
            }
            return files;
        }

        void Load(Dictionary<string, (Assembly Assembly, string Resource, ILocaleReader Reader)> files)
        {
            var culture = CultureInfo.CurrentUICulture;
            string chosen = new[] { culture.Name, culture.TwoLetterISOLanguageName, fallbackLocale }
                .FirstOrDefault(l => !string.IsNullOrEmpty(l) && files.ContainsKey(l))
                ?? files.Keys.OrderBy(k => k, StringComparer.OrdinalIgnoreCase).First();

            var table = Read(files[chosen]);
            Dictionary<string, string> fallback = null;
            if (fallbackLocale != null && !string.Equals(fallbackLocale, chosen, StringComparison.OrdinalIgnoreCase) && files.ContainsKey(fallbackLocale))
                fallback = Read(files[fallbackLocale]);

            translations = table;
            fallbackTranslations = fallback;
            initialized = true;
        }

        static Dictionary<string, string> Read((Assembly Assembly, string Resource, ILocaleReader Reader) file)
        {
            using (var stream = file.Assembly.GetManifestResourceStream(file.Resource))
            {
                var read = file.Reader.Read(stream) ?? new Dictionary<string, string>();
                return new Dictionary<string, string>(read, StringComparer.Ordinal);
            }
        }

        static string NormalizeExtension(string extension)
        {
            if (string.IsNullOrWhiteSpace(extension))
                throw new ArgumentException("A locale file extension is required.", nameof(extension));
            extension = extension.Trim();
            return extension.StartsWith(".") ? extension : "." + extension;
        }
    }
}
