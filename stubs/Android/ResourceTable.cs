// Stand-in for the Android API: the resource table Android builds from an app's resources. Here
// ids come from the app's generated Resource classes (given by the host), read by reflection, and
// layouts and strings from the app's Resources folder (layout/NAME.xml, values/strings.xml).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace Android.Content.Res
{
    internal static class ResourceTable
    {
        static readonly object sync = new object();
        static readonly List<Type> classes = new List<Type>();
        static readonly Dictionary<string, int> generatedIds = new Dictionary<string, int>();
        static Dictionary<string, string> strings;
        static int nextGeneratedId = 0x7e000001;

        public static string ResourcesFolder { get; private set; }

        public static void Use(string resourcesFolder, Type[] resourceClasses)
        {
            lock (sync)
            {
                ResourcesFolder = resourcesFolder;
                strings = null;
                foreach (var t in resourceClasses ?? Array.Empty<Type>())
                    if (t != null && !classes.Contains(t)) classes.Insert(0, t);
                foreach (var library in LibraryDesigners())
                    CopyValues(library);
            }
        }

        /// <summary>Resource classes to search: the host's first, then any other loaded class named Resource.</summary>
        static IEnumerable<Type> AllClasses()
        {
            foreach (var t in classes) yield return t;
            foreach (var t in LibraryDesigners()) yield return t;
        }

        static List<Type> libraryCache;
        static int libraryAssemblyCount;

        static List<Type> LibraryDesigners()
        {
            var assemblies = AppDomain.CurrentDomain.GetAssemblies();
            if (libraryCache == null || assemblies.Length != libraryAssemblyCount)
            {
                libraryAssemblyCount = assemblies.Length;
                libraryCache = assemblies
                    .Where(a => !a.IsDynamic && !a.FullName.StartsWith("System") && !a.FullName.StartsWith("Microsoft"))
                    .SelectMany(Android.App.AndroidHost.SafeTypes)
                    .Where(t => t.Name == "Resource" && t.IsClass && !classes.Contains(t) && t.GetNestedTypes().Length > 0)
                    .ToList();
            }
            return libraryCache;
        }

        /// <summary>Gives a library designer's settable fields the host classes' values of the same name.</summary>
        static void CopyValues(Type library)
        {
            if (classes.Count == 0) return;
            foreach (var nested in library.GetNestedTypes())
                foreach (var field in nested.GetFields(BindingFlags.Public | BindingFlags.Static))
                {
                    if (field.IsLiteral || field.IsInitOnly || field.FieldType != typeof(int)) continue;
                    var value = Lookup(classes, nested.Name, field.Name);
                    if (value != null) field.SetValue(null, value.Value);
                }
        }

        static int? Lookup(IEnumerable<Type> types, string kind, string name)
        {
            foreach (var t in types)
            {
                var nested = FindNested(t, kind);
                var field = nested?.GetField(name, BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy);
                if (field != null && field.FieldType == typeof(int))
                    return (int)field.GetValue(null);
            }
            return null;
        }

        static Type FindNested(Type t, string kind)
        {
            for (var c = t; c != null; c = c.BaseType)
            {
                var n = c.GetNestedTypes().FirstOrDefault(x => string.Equals(x.Name, kind, StringComparison.OrdinalIgnoreCase)
                    || (kind.Equals("attr", StringComparison.OrdinalIgnoreCase) && x.Name == "Attribute"));
                if (n != null) return n;
            }
            return null;
        }

        /// <summary>The id of resource <paramref name="name"/> of <paramref name="kind"/> ("id", "layout", "string"...); for ids an unknown name gets a new id when <paramref name="create"/>.</summary>
        public static int IdOf(string kind, string name, bool create = true)
        {
            lock (sync)
            {
                var value = Lookup(AllClasses(), kind, name);
                if (value != null) return value.Value;
                // An unknown id name falls through to a number made up at run time, unlike
                // Android, where every id is fixed when the app is built.
                if (kind == "id" && name == "content") return Android.Resource.Id.Content;
                var key = kind + "/" + name;
                if (generatedIds.TryGetValue(key, out var id)) return id;
                // With create false, a name found nowhere gives 0, as Resources.GetIdentifier does
                // on Android.
                if (!create) return 0;
                generatedIds[key] = id = nextGeneratedId++;
                return id;
            }
        }

        /// <summary>The name of the resource of this kind with this id, or null.</summary>
        public static string NameOf(string kind, int id)
        {
            lock (sync)
            {
                foreach (var t in AllClasses())
                {
                    var nested = FindNested(t, kind);
                    var field = nested?.GetFields(BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy)
                        .FirstOrDefault(f => f.FieldType == typeof(int) && (int)f.GetValue(null) == id);
                    if (field != null) return field.Name;
                }
                return generatedIds.FirstOrDefault(p => p.Value == id && p.Key.StartsWith(kind + "/")).Key?.Substring(kind.Length + 1);
            }
        }

        /// <summary>The value of a "@kind/name" reference, or the text itself.</summary>
        public static string ResolveText(string value)
        {
            if (value != null && value.StartsWith("@string/"))
                return GetString(value.Substring(8)) ?? value.Substring(8);
            return value;
        }

        public static string GetString(string name)
        {
            lock (sync)
            {
                if (strings == null)
                {
                    strings = new Dictionary<string, string>();
                    var file = ResourcesFolder == null ? null : Path.Combine(ResourcesFolder, "values", "strings.xml");
                    if (file != null && File.Exists(file))
                        foreach (var e in XDocument.Load(file).Root.Elements("string"))
                            strings[(string)e.Attribute("name")] = e.Value;
                }
                return strings.TryGetValue(name, out var s) ? s : null;
            }
        }

        /// <summary>The layout file for a layout id.</summary>
        public static string LayoutFile(int layoutId)
        {
            var name = NameOf("layout", layoutId)
                ?? throw new Android.Views.InflateException($"No layout has the id 0x{layoutId:x8} in the app's Resource classes (AndroidHost.UseResources).");
            if (ResourcesFolder == null)
                throw new Android.Views.InflateException($"Layout '{name}': no Resources folder was given (AndroidHost.UseResources).");
            var file = Path.Combine(ResourcesFolder, "layout", name + ".xml");
            if (!File.Exists(file))
                throw new Android.Views.InflateException($"Layout '{name}' not found: {file}");
            return file;
        }

        /// <summary>
        /// For a styleable array (Resource.Styleable.X), the attribute name of each index: the
        /// constants X_name give the index of attribute "name" ("android_hint" is android:hint).
        /// </summary>
        public static Dictionary<int, string> StyleableAttributes(int[] styleable)
        {
            lock (sync)
                foreach (var t in AllClasses())
                {
                    var nested = FindNested(t, "Styleable");
                    if (nested == null) continue;
                    var fields = nested.GetFields(BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy);
                    var array = fields.FirstOrDefault(f => f.FieldType == typeof(int[]) && ReferenceEquals(f.GetValue(null), styleable));
                    if (array == null) continue;
                    var prefix = array.Name + "_";
                    return fields.Where(f => f.FieldType == typeof(int) && f.Name.StartsWith(prefix))
                        .GroupBy(f => (int)f.GetValue(null))
                        .ToDictionary(g => g.Key, g => g.First().Name.Substring(prefix.Length));
                }
            return new Dictionary<int, string>();
        }
    }
}
