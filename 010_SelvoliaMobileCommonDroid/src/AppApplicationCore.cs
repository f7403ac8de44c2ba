/*
 * Sets up the Android application object at startup. OnCreate first checks that formatting a date
 * in the current culture works, switching to the French culture if a calendar error is thrown. It
 * then installs an empty StrictMode VM policy on API 24 and later, stores itself in the static
 * AppContext and initialises the current-activity plugin. AppContext stays null until OnCreate
 * runs. FixLinker builds a few widgets and reads and writes their properties without keeping any
 * result.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using AndroidX.AppCompat.Widget;
using AndroidX.SwipeRefreshLayout.Widget;

namespace Selvolia.Mobile.Common.Droid
{

    public class AppApplicationCore : Application
    {
        public static Context AppContext;
        public AppApplicationCore(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public void FixLinker()
        {
            var editText = new AppCompatEditText(this);
            var a = editText.Error;

            editText.Error = "";
            editText.FocusChange += delegate
            {
            };
            var b = editText.Enabled;

            editText.Enabled = true;
            var c = editText.Visibility;

            editText.Visibility = 0;
            var d = editText.Hint;

            editText.Hint = "";
            var layout = new LinearLayoutCompat(this);
            var f = layout.Enabled;

            layout.Enabled = true;
            var g = layout.Alpha;

            layout.Alpha = 2;
            var refreshLayout = new SwipeRefreshLayout(this);
            var h = refreshLayout.Enabled;

            refreshLayout.Enabled = true;
            var textView = new AppCompatTextView(this);
            var i = textView.Visibility;

            textView.Visibility = 0;
        }

        public override void OnCreate()
        {
            base.OnCreate();
            FixCultureInfoCrash();
            // SdkInt 24 is Android 7.0. A policy built from a bare builder turns on no VM checks,
            // and it replaces whatever VM policy was set before.
            if ((int)Build.VERSION.SdkInt >= 24)
            {
                var builder = new StrictMode.VmPolicy.Builder();
                StrictMode.SetVmPolicy(builder.Build());
            }
            AppContext = this;
            Plugin.CurrentActivity.CrossCurrentActivity.Current.Init(this);
        }

        void FixCultureInfoCrash()
        {
            try
            {
                var format = @"dd/MM/yyyy HH:mm";
                var test = DateTime.Today.ToString(format);
            }
            catch (Exception ex)
            {
                // Only an exception whose text contains this message changes the culture. Any
                // other exception is swallowed and the culture is left as it is. The change covers
                // only the calling thread.
                if (ex.ToString().Contains("Not a valid calendar for the given culture."))
                {
                    System.Threading.Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.CreateSpecificCulture("fr-FR");
                    System.Threading.Thread.CurrentThread.CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentCulture;
                }
            }
        }
    }
}
