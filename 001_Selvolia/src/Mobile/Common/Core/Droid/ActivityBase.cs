/*
 * Generic base for Android activities that pairs each screen with a view model created in OnCreate
 * and kept on the ViewModel property. OnCreate sets up an AppCompat delegate, inflates the layout
 * and wires the toolbar. It then builds the view model and hands it, with any previous view model
 * read from the intent, to the factory's navigator before binding it. Every later lifecycle
 * callback is forwarded to that same delegate. Back and Up navigation go through CanLeave, which
 * may ask for confirmation before notifying the navigator. Child screens return view models as
 * JSON in the result intent; these reach the current view model's OnResult, and any failure is
 * reported on the next resume.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using ReactiveUI.AndroidSupport;
using AndroidX.AppCompat.Widget;
using AndroidX.AppCompat.App;
using AndroidX.Core.App;
using Android.App;
using Android.Content;
using Android.Media;
using Android.Net.Wifi;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Newtonsoft.Json;
using Xamarin.Essentials;
using ReactiveUI;
using I18NPortable;
using Selvolia.Mobile.Common.Droid;
using Plugin.Permissions;

namespace Selvolia.Mobile.Common.Core.Droid
{
    /// <summary>
    /// Subclasses pass themselves as TView; BindVM relies on that to cast this to TView for the
    /// binder.
    /// </summary>
    public abstract class ActivityBase<TView, TViewModel, TFactory, TViewKind, TDatabaseManager, TLogManager, TId> : ReactiveFragmentActivity, IViewForEx<TViewModel>, IViewForEx, IViewFor<TViewModel>, IViewFor, IActivatableView, IView<TFactory, TViewKind, TDatabaseManager, TLogManager, TId>, IAppCompatCallback
        where TView : ActivityBase<TView, TViewModel, TFactory, TViewKind, TDatabaseManager, TLogManager, TId>
        where TViewModel : ViewModel<TFactory, TViewKind, TDatabaseManager, TLogManager, TId>, new()
        where TFactory : Factory<TFactory, TViewKind, TDatabaseManager, TLogManager, TId>
        where TViewKind : struct, IConvertible, IComparable, IFormattable
        where TDatabaseManager : IDatabaseManager
        where TLogManager : ILogManager
    {

        /// <summary>
        /// Bundle key under which OnSaveInstanceState stores the view model's restoration string
        /// and OnCreate reads it back.
        /// </summary>
        protected const string RestorationKey = "restoration";

        protected abstract void FindActivityViews();
        protected abstract int LayoutRessourceId { get; }
        public abstract bool IsRoot { get; }
        protected abstract int ToolbarId { get; }
        protected abstract int SyncProgressBarId { get; }

        /// <summary>
        /// Subscriptions created by BuildBinding, disposed together in OnDestroy.
        /// </summary>
        List<IDisposable> bindings = new List<IDisposable>();
        /// <summary>
        /// Set by OnPause and cleared by OnResume, so it is true only when the activity resumes
        /// after a pause, never on the first resume after OnCreate.
        /// </summary>
        bool Paused = false;
        /// <summary>
        /// Null when the layout has no view with ToolbarId; each use checks for that.
        /// </summary>
        protected Toolbar Toolbar;
        /// <summary>
        /// Created at the start of OnCreate; the lifecycle overrides below use it without a null
        /// check, so they assume OnCreate reached that line.
        /// </summary>
        AppCompatDelegate appCompatDelegate;
        protected abstract TFactory Factory { get; }

		object IViewFor.ViewModel
		{
			get
			{
				return ViewModel;
			}

			set
			{
				// A value of any other type makes this cast throw InvalidCastException.
				ViewModel = (TViewModel)value;
			}
		}

		/// <summary>
		/// The layout resource id written as a decimal string.
		/// </summary>
		string IViewForEx.ResourceKey => LayoutRessourceId.ToString();

		public AppCompatDelegate AppCompat => appCompatDelegate;

		protected override void OnCreate(Bundle bundle)
		{
            try
            {
                // The view factory has to be installed before base.OnCreate so AppCompat can
                // substitute its own widgets when the layout is inflated.
                appCompatDelegate = AppCompatDelegate.Create(this, this);
                appCompatDelegate.InstallViewFactory();
                appCompatDelegate.OnCreate(bundle);

                base.OnCreate(bundle);
                appCompatDelegate.SetContentView(LayoutRessourceId);
                // These hooks run before the view model exists, so InflateRemainingViews and
                // FindActivityViews see a null ViewModel.
                InflateRemainingViews();
                FindActivityViews();

                Toolbar = FindViewById<Toolbar>(ToolbarId);

                if (Toolbar != null)
                {
                    appCompatDelegate.SetSupportActionBar(Toolbar);                
                }

                // A fresh view model is built on every creation; OnViewModelInstanciated lets
                // subclasses fill it from the bundle before the title is read and the navigator
                // sees it.
                ViewModel = new TViewModel();
                OnViewModelInstanciated(bundle);

                if (ViewModel.ScreenTitle != null)
                {
                    AppCompat.SetTitle(ViewModel.ScreenTitle);
                }

                // Returns null when the intent carries no view model and throws on a bad type
                // name; a throw lands in the catch below.
                var previousViewModel = GetIntentViewModel();
                Factory.Navigator.OnViewStarted(this, ViewModel, previousViewModel);

                ViewModel.OnViewStarted();
                BindVM();
                SetBackArrow();
                SetTitleMargin();

                Window.SetSoftInputMode(SoftInput.AdjustResize);

                // Below API 21 the sync progress bar's spinner is tinted white; the layout may
                // lack that bar, hence the null-conditional call.
                if ((int)Build.VERSION.SdkInt < 21)
                {
                    FindViewById<Android.Widget.ProgressBar>(SyncProgressBarId)?.IndeterminateDrawable.SetColorFilter(Android.Graphics.Color.White, Android.Graphics.PorterDuff.Mode.SrcIn);
                }

                if (KeepScreenOn)
                {
                    Window.AddFlags(WindowManagerFlags.KeepScreenOn);
                }

                // Restoration needs a saved bundle, a view model implementing IRestorable and a
                // string stored under RestorationKey; if any is missing the view model keeps its
                // fresh state.
                if (bundle != null)
                {
                    if (ViewModel is IRestorable restorable)
                    {
                        var restorationData = bundle.GetString(RestorationKey, null);
                        if (restorationData != null)
                        {
                            restorable.Restore(restorationData);
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                // The error is logged first, whichever branch follows.
                Factory.LogManager.AddError(ex);

                if(Factory.Navigator.GetCurrentView<Activity>() != null)
                {
                    //L'activité s'est déjà affichée donc pas besoin de faire crasher l'app
                    Factory.UIHelper.ShowError(ex.ToString());
                }
                else
                {
                    //L'activité ne s'est pas affichée donc doit faire crasher l'app
                    throw;
                }
            }
		}

        /// <summary>
        /// Empty by default; receives the same bundle as OnCreate, which is null on a first launch.
        /// </summary>
        protected virtual void OnViewModelInstanciated(Bundle bundle)
        {

        }

        /// <summary>
        /// Read once in OnCreate, so changing it later does not affect the window flag.
        /// </summary>
        protected virtual bool KeepScreenOn { get { return false; } }
        protected virtual void InflateRemainingViews()
		{

		}

		protected virtual void BindVM()
		{
            Factory.Binder.Bind<TView, TViewModel>((TView)(object)this, ViewModel);
		}

		protected virtual void SetBackArrow()
		{
			if (AppCompat.SupportActionBar != null)
			{
                AppCompat.SupportActionBar.SetHomeButtonEnabled(true);
                AppCompat.SupportActionBar.SetDisplayHomeAsUpEnabled(true);
			}
		}

		protected virtual void SetTitleMargin()
		{
            // Sets a 72 dp start inset for the title and keeps the current right inset.
            if(Toolbar!=null)
                Toolbar.SetContentInsetsAbsolute(DimensionHelper.DpToPx(72), Toolbar.ContentInsetRight);
		}

		public override bool OnOptionsItemSelected(IMenuItem item)
		{
            // Only the Home/Up item is intercepted, and the base handler still runs afterwards for
            // every item and gives the return value. Because CanLeave may open a dialog, the Up
            // navigation can happen after this method has returned.
            if (item.ItemId == Android.Resource.Id.Home)
            {
                CanLeave(() =>
                {
                    var upIntent = NavUtils.GetParentActivityIntent(this);
                    if (upIntent == null)
                    {
                        //If we got here, we're in the root Activity
                        Finish();
                        return;
                    }

                    // When the parent must be recreated in a new task, a back stack holding the
                    // parent is started first; in both cases this activity then finishes.
                    if (NavUtils.ShouldUpRecreateTask(this, upIntent))
                        Android.App.TaskStackBuilder.Create(this).AddNextIntentWithParentStack(upIntent).StartActivities();
                    Finish();
                });              
            }

            return base.OnOptionsItemSelected(item);
		}

		public override void OnBackPressed()
		{
            // The default back behaviour is passed as the leave action, so it runs only once
            // CanLeave allows it.
            CanLeave(base.OnBackPressed);
		}

        /// <summary>
        /// Wraps the caller's action so the navigator's OnBack always follows it. With
        /// NeedConfirmBeforeReturns set, a dialog shows PreventQuitMessage: its
        /// "common_preventQuitNo" button runs the leave action and its "common_preventQuitYes"
        /// button does nothing more; otherwise leave runs at once.
        /// </summary>
        public void CanLeave(Action _leave)
        {
            Action leave = () =>
            {
                _leave();
                Factory.Navigator.OnBack();
            };

            if (ViewModel.NeedConfirmBeforeReturns)
            {
                Factory.UIHelper.ShowDialog(null, PreventQuitMessage(),
                new DialogButton("common_preventQuitNo".Translate(), leave),
                null,
                new DialogButton("common_preventQuitYes".Translate(), () => { }),
                true);
            }
            else
            {
                leave();
            }
        }

		public override bool OnKeyDown(Keycode keyCode, KeyEvent e)
		{
            // Returning true consumes the Menu key so the default handling never sees it.
            if (keyCode == Keycode.Menu)
			{
				return true;
			}

			return base.OnKeyDown(keyCode, e);
		}

		/// <summary>
		/// Override to change the confirmation text shown by CanLeave.
		/// </summary>
		protected virtual string PreventQuitMessage()
		{
			return "common_preventQuitMessage".Translate();
		}

		protected override void OnResume()
		{
			// Fix Navigator.OnViewReappear() bad behaviour : recreated activities does not pass by OnCreate
			if (Paused)
				Factory.Navigator.OnViewReappear(this);
			Paused = false;

			base.OnResume();

            // OnActivityResult runs before OnResume when a child activity returns, so an error it
            // stored is shown here once the screen is back, then cleared so it appears once.
            if (!string.IsNullOrEmpty(ErrorToDisplayOnResume))
            {
                Factory.UIHelper.ShowError(ErrorToDisplayOnResume);
                ErrorToDisplayOnResume = null;
            }
        }

		protected override void OnPause()
		{
			base.OnPause();
			Paused = true;
		}

        TViewModel viewModel;

        public TViewModel ViewModel
        {
            get
            {
                return viewModel;
            }
            set
            {
                // ReactiveUI raises the change notification only when the new value differs from
                // the stored one.
                this.RaiseAndSetIfChanged(ref viewModel, value);
            }
        }

        /// <summary>
        /// Exposes the same instance through the non-generic view interface.
        /// </summary>
        ViewModel<TFactory, TViewKind, TDatabaseManager, TLogManager, TId> IView<TFactory, TViewKind, TDatabaseManager, TLogManager, TId>.ViewModel => ViewModel;

        /// <summary>
        /// Formats a bundle for log messages; a bundle with the single key "id" holding 5 gives
        /// "Bundle{ id =&gt; 5; }", and null gives null.
        /// </summary>
        private static string BundleToString(Bundle bundle)
        {
            if (bundle == null)
                return null;

            string str = "Bundle{";
            foreach (var key in bundle.KeySet())
                str += $" {key} => {bundle.Get(key)};";

            str += " }";
            return str;
        }

        /// <summary>
        /// Reads JSON from "back_result_vm" and a type name from "back_result_type", checks the
        /// type and deserializes. Any failure, such as missing extras, an unknown type or bad JSON,
        /// is shown to the user and logged. The log includes whatever values were read so far, and
        /// null is returned instead of throwing; OnActivityResult treats that null as a failure.
        /// </summary>
        public ViewModel<TFactory, TViewKind, TDatabaseManager, TLogManager, TId> GetBackResultViewModel(Intent data)
        {
            // Declared outside the try so the catch can report how far the reading got.
            Bundle res = null;
            string value = null;
            string typeName = null;
            Type type = null;

            try
            {
                res = data.Extras;
                value = res.GetString("back_result_vm");
                typeName = res.GetString("back_result_type");
                type = Type.GetType(typeName);
                EnsureViewModelType(type, typeName);

                return (ViewModel<TFactory, TViewKind, TDatabaseManager, TLogManager, TId>)JsonConvert.DeserializeObject(value, type);

            }
            catch (Exception e)
            {
                string msg = $"Une erreur s'est produite dans GetBackResultViewModel() : {e.ToString()}\n" +
                                $"res = {BundleToString(res)}\n" +
                                $"value = {value}\n" +
                                $"typeName = {typeName}\n" +
                                $"type = {type}";

                Factory.UIHelper.ShowError(msg);
                Factory.LogManager.AddError(msg, e.StackTrace);
                return default(ViewModel<TFactory, TViewKind, TDatabaseManager, TLogManager, TId>);
            }
        }

        /// <summary>
        /// Reads the view model passed by the opening screen from "previous_vm_type" and
        /// "previous_vm". Returns null when there are no extras or no type name; unlike
        /// GetBackResultViewModel it lets exceptions reach the caller.
        /// </summary>
        public ViewModel<TFactory, TViewKind, TDatabaseManager, TLogManager, TId> GetIntentViewModel()
        {
            var extras = Intent.Extras;
            if (extras == null) return null;

            var viewModelType = extras.GetString("previous_vm_type");
            if (string.IsNullOrEmpty(viewModelType)) return null;

            var viewModelValue = extras.GetString("previous_vm");

            var type = Type.GetType(viewModelType);
            EnsureViewModelType(type, viewModelType);

            return (ViewModel<TFactory, TViewKind, TDatabaseManager, TLogManager, TId>)JsonConvert.DeserializeObject(viewModelValue, type);
        }

        /// <summary>
        /// Rejects a name that does not resolve, since Type.GetType then returns null, and any type
        /// not derived from the view model base, so intent JSON is only deserialized into view
        /// model types.
        /// </summary>
        private static void EnsureViewModelType(Type type, string typeName)
        {
            if (type == null || !typeof(ViewModel<TFactory, TViewKind, TDatabaseManager, TLogManager, TId>).IsAssignableFrom(type))
                throw new InvalidCastException($"Type {typeName} is not a view model type.");
        }

        public void OnSupportActionModeFinished(AndroidX.AppCompat.View.ActionMode mode)
        {
        }

        public void OnSupportActionModeStarted(AndroidX.AppCompat.View.ActionMode mode)
        {
        }

        /// <summary>
        /// Returning null leaves the action mode to AppCompat instead of supplying one here.
        /// </summary>
        public AndroidX.AppCompat.View.ActionMode OnWindowStartingSupportActionMode(AndroidX.AppCompat.View.ActionMode.ICallback callback)
        {
            return null;
        }

        /// <summary>
        /// From here on, each lifecycle override calls the base first and then forwards the same
        /// call to the AppCompat delegate.
        /// </summary>
        protected override void OnPostCreate(Bundle savedInstanceState)
        {
            base.OnPostCreate(savedInstanceState);

            appCompatDelegate.OnPostCreate(savedInstanceState);
        }

        protected override void OnPostResume()
        {
            base.OnPostResume();

            appCompatDelegate.OnPostResume();
        }

        protected override void OnStop()
        {
            base.OnStop();

            appCompatDelegate.OnStop();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();

            appCompatDelegate.OnDestroy();

            // OnDestroyed runs only while the view model still reports IsAlive.
            if(ViewModel.IsAlive)
                ViewModel.OnDestroyed();

            // Dropping the reference and disposing the bindings stops updates; BuildBinding
            // callbacks also check IsDestroyed.
            ViewModel = default(TViewModel);
            BindingHelper.Dispose(bindings);
        }


        protected override void OnSaveInstanceState(Bundle outState)
        {
            // Counterpart of the restore step at the end of OnCreate.
            if (ViewModel is IRestorable restorable)
            {
                var str = restorable.SaveForRestoration();
                outState.PutString(RestorationKey, str);
            }

            base.OnSaveInstanceState(outState);

            appCompatDelegate.OnSaveInstanceState(outState);
        }

        public override void OnConfigurationChanged(Android.Content.Res.Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);

            appCompatDelegate.OnConfigurationChanged(newConfig);

            // After a configuration change the toolbar height is reset to the theme's
            // actionBarSize, unless ToolbarHasCustomViews is overridden to true.
            if (Toolbar != null && !ToolbarHasCustomViews)
            {
                TypedValue tv = new TypedValue();
                if (Theme.ResolveAttribute(Selvolia.Mobile.Common.Droid.Resource.Attribute.actionBarSize, tv, true))
                {
                    // Converts the attribute's complex dimension to pixels for the current display
                    // metrics.
                    int newHeight = TypedValue.ComplexToDimensionPixelSize(tv.Data, Resources.DisplayMetrics);

                    Toolbar.SetMinimumHeight(newHeight);

                    var lp = Toolbar.LayoutParameters;
                    lp.Height = newHeight;
                    Toolbar.LayoutParameters = lp;

                    ViewGroup vg = Toolbar.Parent as ViewGroup;
                    if (vg != null)
                    {
                        // Any MaterialSearchView sibling of the toolbar gets the same height.
                        for (int i = 0, cnt = vg.ChildCount; i < cnt; ++i)
                        {
                            var v = vg.GetChildAt(i);
                            if (v is Com.Miguelcatalan.Materialsearchview.MaterialSearchView)
                            {
                                v.SetMinimumHeight(newHeight);
                                var lp2 = v.LayoutParameters;
                                lp2.Height = newHeight;
                                v.LayoutParameters = lp2;
                            }                            
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Set by OnActivityResult; shown and cleared by OnResume.
        /// </summary>
        private string ErrorToDisplayOnResume;

        public virtual bool ToolbarHasCustomViews
        {
            get { return false; }
        }

        public override void SetTitle(int titleId)
        {
            base.SetTitle(titleId);

            // Also gives the resolved string to the AppCompat delegate, as OnCreate does with
            // ScreenTitle.
            AppCompat.SetTitle(GetString(titleId));
        }

		public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] global::Android.Content.PM.Permission[] grantResults)
		{
			// Clearing the flag means the resume after the permission dialog does not call
			// Navigator.OnViewReappear.
			Paused = false; // Garder la vue même après l'autorisation
			PermissionsImplementation.Current.OnRequestPermissionsResult(requestCode, permissions, grantResults);
			base.OnRequestPermissionsResult(requestCode, permissions, grantResults);

			DroidPermissionManager.Instance.OnRequestPermissionsResult(this, requestCode, permissions, grantResults);
		}

		protected override void OnActivityResult(int requestCode, Android.App.Result resultCode, Intent data)
		{
            base.OnActivityResult(requestCode, resultCode, data);

			// Only Ok results with an intent are handled; cancelled results and missing data are
			// ignored.
			if (resultCode == Android.App.Result.Ok && data != null)
			{
                bool onResultWillFail = false;
                var resViewModel = GetBackResultViewModel(data);
                if (resViewModel != null)
                {
                    try
                    {
                        //Vérifie bien que VM.OnResult() n'est pas appelée ssi il y a eu une erreur dans GetBackResultViewModel
                        ViewModel.OnResult(resViewModel);
                    }
                    catch (Exception ee)
                    {
                        onResultWillFail = true;
                        Factory.LogManager.AddError(ee);
                    }
                }
                else
                {
                    //GetBackResultViewModel() a échoué (il y a multiples raisons possibles)
                    onResultWillFail = true;
                }

                if (onResultWillFail)
                {
                    // The translated message waits for OnResume, while the log entry records the
                    // activity name, request code and extras.
                    ErrorToDisplayOnResume = "common_onResultFailed".Translate();
                    Factory.LogManager.AddError($"La méthode OnResult a lancé une exception ou le VM était null.\n\n Informations : \n- activity ={GetType().Name}\n- requestCode = {requestCode}\n- extras = {BundleToString(data.Extras)}", null);
                }
			}
		}

		/// <summary>
		/// Overload for actions that do not need the new value; it adapts them to the typed
		/// overload.
		/// </summary>
		protected void BuildBinding<T>(Expression<Func<TViewModel, T>> _expr, Action _action, Func<T, bool> _whereExpr = null)
		{
			BuildBinding(_expr, x => _action(), _whereExpr);
		}

		protected void BuildBinding<T>(Expression<Func<TViewModel, T>> _expr, Action<T> _action, Func<T, bool> _whereExpr = null)
		{
			// The action is skipped once the activity is destroyed, and the binding is kept so
			// OnDestroy disposes it; _whereExpr is passed on unchanged.
			var binding = BindingHelper.BuildBinding(Factory, ViewModel, _expr, a => { if (!IsDestroyed) _action(a); }, _whereExpr);
			bindings.Add(binding);
		}
    }
}
