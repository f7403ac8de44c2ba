// Stand-in for the Android API: LayoutInflater. It builds the view tree from the app's layout
// XML (Resources/layout/NAME.xml, the folder given to AndroidHost.UseResources): each element
// creates a view of the class it names (short Android names, Java names such as
// androidx.recyclerview.widget.RecyclerView, or the app's own full class names), with its
// (Context, IAttributeSet) constructor; android:id="@+id/name" is resolved by name against the
// app's Resource.Id. As AppCompat's inflater does, TextView, EditText, Button, ImageView,
// CheckBox and Spinner become their AppCompat classes. <include>, <merge> and <fragment> work.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Util;

namespace Android.Views
{
    public class LayoutInflater : Java.Lang.Object
    {
        static readonly XNamespace AndroidNs = "http://schemas.android.com/apk/res/android";
        static readonly ConcurrentDictionary<string, Type> typeCache = new ConcurrentDictionary<string, Type>();
        static readonly Dictionary<string, string> appCompat = new Dictionary<string, string>
        {
            ["TextView"] = "AndroidX.AppCompat.Widget.AppCompatTextView",
            ["EditText"] = "AndroidX.AppCompat.Widget.AppCompatEditText",
            ["Button"] = "AndroidX.AppCompat.Widget.AppCompatButton",
            ["ImageView"] = "AndroidX.AppCompat.Widget.AppCompatImageView",
            ["ImageButton"] = "AndroidX.AppCompat.Widget.AppCompatImageButton",
            ["CheckBox"] = "AndroidX.AppCompat.Widget.AppCompatCheckBox",
            ["RadioButton"] = "AndroidX.AppCompat.Widget.AppCompatRadioButton",
            ["Spinner"] = "AndroidX.AppCompat.Widget.AppCompatSpinner",
        };

        LayoutInflater(Context context) { Context = context; }

        public Context Context { get; }

        public static LayoutInflater From(Context context) => new LayoutInflater(context);

        public View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);

        /// <summary>Inflates a layout; attached to <paramref name="root"/> (and returning it) when <paramref name="attachToRoot"/>.</summary>
        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            var file = ResourceTable.LayoutFile(resource);
            XElement element;
            try { element = XDocument.Load(file).Root; }
            catch (Exception e) { throw new InflateException($"Layout {file} is not valid XML: {e.Message}", e); }
            try { return Inflate(element, root, attachToRoot); }
            catch (InflateException) { throw; }
            catch (TargetInvocationException e) { throw new InflateException($"Layout {file}: {e.InnerException?.Message}", e.InnerException); }
            catch (Exception e) { throw new InflateException($"Layout {file}: {e.Message}", e); }
        }

        View Inflate(XElement element, ViewGroup root, bool attachToRoot)
        {
            if (element.Name.LocalName == "merge")
            {
                if (root == null || !attachToRoot) throw new InflateException("<merge /> can be used only with a root and attachToRoot=true");
                AddChildren(element, root);
                return root;
            }
            var view = CreateView(element);
            if (view is ViewGroup group) AddChildren(element, group);
            view.FinishInflate();
            if (root != null && attachToRoot)
            {
                root.AddView(view, root.GenerateLayoutParams(new XmlAttributeSet(element)));
                return root;
            }
            // When a root is given but attachToRoot is false, the view is returned here with no
            // layout params taken from that root, unlike Android, which gives it
            // root.GenerateLayoutParams of its attributes.
            return view;
        }

        void AddChildren(XElement parent, ViewGroup group)
        {
            foreach (var child in parent.Elements())
            {
                switch (child.Name.LocalName)
                {
                    case "include":
                        var layout = (string)child.Attribute("layout") ?? throw new InflateException("<include> needs a layout attribute");
                        var included = Inflate(ResourceTable.IdOf("layout", layout.Substring(layout.IndexOf('/') + 1), create: false), group, false);
                        if (included == group) break;
                        var id = (string)child.Attribute(AndroidNs + "id");
                        if (id != null) included.Id = ResourceTable.IdOf("id", id.Substring(id.IndexOf('/') + 1));
                        // Of the include tag's own attributes only android:id and visibility
                        // "gone" are applied here; Android also applies "visible", "invisible" and
                        // the include's layout_width and layout_height.
                        var visibility = (string)child.Attribute(AndroidNs + "visibility");
                        if (visibility == "gone") included.Visibility = ViewStates.Gone;
                        group.AddView(included);
                        break;
                    case "requestFocus":
                        group.RequestFocus();
                        break;
                    default:
                        Inflate(child, group, true);
                        break;
                }
            }
        }

        View CreateView(XElement element)
        {
            var name = element.Name.LocalName;
            if (name == "view") name = (string)element.Attribute("class") ?? "View";
            // A fragment element becomes an empty FrameLayout here, unlike Android, where the
            // named Fragment class is instantiated and its view is placed there.
            if (name == "fragment") name = "FrameLayout";
            var type = ResolveViewType(name) ?? throw new InflateException($"No view class '{name}' is known to the Android stand-in or the loaded assemblies.");
            var attrs = new XmlAttributeSet(element);
            var ctor = type.GetConstructor(new[] { typeof(Context), typeof(IAttributeSet) });
            if (ctor != null) return (View)ctor.Invoke(new object[] { Context, attrs });
            ctor = type.GetConstructor(new[] { typeof(Context), typeof(IAttributeSet), typeof(int) });
            if (ctor != null) return (View)ctor.Invoke(new object[] { Context, attrs, 0 });
            ctor = type.GetConstructor(new[] { typeof(Context) }) ?? throw new InflateException($"{type.FullName} has no (Context, IAttributeSet) constructor.");
            return (View)ctor.Invoke(new object[] { Context });
        }

        /// <summary>The view class an XML element names.</summary>
        public static Type ResolveViewType(string name) => typeCache.GetOrAdd(name, FindType);

        static Type FindType(string name)
        {
            var views = AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic)
                .SelectMany(Android.App.AndroidHost.SafeTypes)
                .Where(t => typeof(View).IsAssignableFrom(t) && !t.IsAbstract && !t.ContainsGenericParameters).ToList();
            if (!name.Contains('.'))
            {
                var candidates = new List<string>();
                if (appCompat.TryGetValue(name, out var compat)) candidates.Add(compat);
                candidates.AddRange(new[] { "Android.Widget." + name, "Android.Views." + name, "Android.Webkit." + name });
                foreach (var c in candidates)
                {
                    var t = views.FirstOrDefault(v => v.FullName == c);
                    if (t != null) return t;
                }
                return null;
            }
            var clr = name.Replace('$', '+');
            var exact = views.FirstOrDefault(v => v.FullName == clr) ?? views.FirstOrDefault(v => string.Equals(v.FullName, clr, StringComparison.OrdinalIgnoreCase));
            if (exact != null) return exact;
            // Java package names: drop leading segments (com., com.github.) until a class matches.
            var parts = clr.Split('.');
            for (int skip = 1; skip < parts.Length - 1; skip++)
            {
                var tail = string.Join(".", parts.Skip(skip));
                var t = views.FirstOrDefault(v => string.Equals(v.FullName, tail, StringComparison.OrdinalIgnoreCase));
                if (t != null) return t;
            }
            var simple = views.Where(v => v.Name == parts[parts.Length - 1]).ToList();
            return simple.Count == 1 ? simple[0] : null;
        }
    }

    /// <summary>The attributes of one layout element, by prefix and name.</summary>
    internal sealed class XmlAttributeSet : Java.Lang.Object, IAttributeSet
    {
        static readonly XNamespace AndroidNs = "http://schemas.android.com/apk/res/android";
        readonly List<XAttribute> attributes;

        public XmlAttributeSet(XElement element)
        {
            attributes = element.Attributes().Where(a => !a.IsNamespaceDeclaration).ToList();
        }

        public int AttributeCount => attributes.Count;
        public string GetAttributeName(int index) => attributes[index].Name.LocalName;
        public string GetAttributeValue(int index) => attributes[index].Value;

        public string GetValue(string prefix, string name)
        {
            foreach (var a in attributes)
            {
                if (a.Name.LocalName != name) continue;
                var isAndroid = a.Name.Namespace == AndroidNs;
                if (prefix == "android" ? isAndroid : !isAndroid) return a.Value;
            }
            return null;
        }
    }
}
