/*
 * Turns view kinds into Android activity launches, first asking for any runtime permissions the
 * subclass says a view needs. The previous view model travels to the new activity as JSON plus its
 * assembly-qualified type name in intent extras, and results going back use the same pair of
 * extras. PopToView spans several activity lifecycles: it records a target and a view to open,
 * then finishes the current activity. Each screen that reappears either pops itself or ends the
 * pop, and ReloadViewCore then opens the pending view. Subclasses supply the permissions, dialog
 * texts, activity types and request codes for each view kind.
 */
using System;
using System.Collections.Generic;
using Selvolia.Mobile.Common.Core;
using Android.Content;
using Selvolia.Mobile.Common.Core.Droid;
using Selvolia.Data.Entity;
using ReactiveUI;
using Android.App;
using Newtonsoft.Json;
using I18NPortable;
using Java.Util;

namespace Selvolia.Mobile.Common.Core.Droid
{
	public abstract class DroidNavigationProvider<TFactory, TViewKind, TDatabaseManager, TLogManager, TId> : NavigationProvider<TFactory, TViewKind, TDatabaseManager, TLogManager, TId>
		where TFactory : Factory<TFactory, TViewKind, TDatabaseManager, TLogManager, TId>
		where TViewKind : struct, IComparable, IFormattable, IConvertible
		where TDatabaseManager : IDatabaseManager
		where TLogManager : ILogManager
	{
		/// <summary>
		/// Menu item ids kept out of the range of ordinary ids so handlers can tell submit and edit
		/// apart.
		/// </summary>
		public const int MENU_SUBMIT = 601;
		public const int MENU_EDIT = 602;

		/// <summary>
		/// Intent extra keys; each view model is sent as a type-name key paired with a JSON key, so
		/// both must be read together.
		/// </summary>
		public const string BACK_RESULT_TYPE = "back_result_type";
		public const string BACK_RESULT_VM = "back_result_vm";

		public const string PREVIOUS_VM_TYPE = "previous_vm_type";
		public const string PREVIOUS_VM = "previous_vm";

		public DroidNavigationProvider(TFactory _factory) : base(_factory)
		{
		}

		/// <summary>
		/// The default TViewKind value means no pop is in progress. A view kind equal to the
		/// default can therefore never be a pop target or a view to open at the end.
		/// </summary>
		TViewKind PopToViewTarget;
		TViewKind PopToViewOpenAtEnd;
		/// <summary>
		/// The view model of the screen where PopToView began, handed to the view opened at the
		/// end.
		/// </summary>
		ViewModel<TFactory, TViewKind, TDatabaseManager, TLogManager, TId> PopToViewPreviousViewModel;
		protected abstract string[] GetRequiredPermissions(TViewKind _view);
		protected abstract PermissionRationaleText GetPermissionsRationaleTexts(TViewKind _view);
		protected abstract PermissionRationaleText GetPermissionsFallbackTexts(TViewKind _view);
		protected abstract Type BuildView(TViewKind _view);
		protected virtual bool StartSpecificView(TViewKind _view) { return false; }
		protected abstract int GetRequestCode(TViewKind _view);
		protected virtual string PermissionCancelText => "cancel".Translate();

		/// <summary>
		/// Reorders the arguments for the private overload and drops _clearLeftButton; a null
		/// previous view model means the current activity's own view model is sent.
		/// </summary>
		public override void StartView(TViewKind _view, bool _withPop = false, bool _clearStack = false, bool _animate = true, bool _clearLeftButton = true)
		{
			StartView(_view, null, _clearStack, _animate, _withPop);
		}

		void StartView(TViewKind _view, ViewModel<TFactory, TViewKind, TDatabaseManager, TLogManager, TId> _previousVm, bool _clearStack = false, bool _animate = true, bool _withPop = false)
		{
			// An empty permission list starts the view at once. Otherwise the grant callback
			// starts it, the rationale dialog's button continues the request, and the denial
			// dialog offers the system settings.
			var permissions = GetRequiredPermissions(_view);
			if (permissions.Length == 0)
			{
				StartViewCore(_view, _previousVm, _clearStack, _animate);
				// Popping after the launch lets the new activity start from the current one before
				// that one finishes.
				if (_withPop)
					PopCurrentView();
			}
			else
				DroidPermissionManager.Instance.RequestPermissions(Factory.Navigator.GetCurrentView<Activity>(), permissions,
																   (perms) =>
																   {
																	   StartViewCore(_view, _previousVm, _clearStack, _animate);
																	   if (_withPop)
																		   PopCurrentView();
																   },
																   null,
																   (perms, callback) =>
																   {
																	   var titles = GetPermissionsRationaleTexts(_view);
																	   Factory.UIHelper.ShowDialog(titles.Title, titles.Message,
																								   new DialogButton(PermissionCancelText, null),
																								   null,
																								   new DialogButton(titles.Button, callback));
																   },
																   (perms) =>
																   {
																	   var act = GetCurrentView<Activity>();
																	   var titles = GetPermissionsFallbackTexts(_view);
																	   Factory.UIHelper.ShowDialog(titles.Title, titles.Message,
																								   null,
																								   new DialogButton(PermissionCancelText, null),
																								   new DialogButton(titles.Button, () => DroidPermissionManager.Instance.ShowSettings(act)));
																   }
																  );
		}
		void StartViewCore(TViewKind _view, ViewModel<TFactory, TViewKind, TDatabaseManager, TLogManager, TId> _previousVm, bool _clearStack = false, bool _animate = false)
		{
			// A true return means the subclass opened the view itself, so no intent is built.
			if (!StartSpecificView(_view))
			{
				var type = BuildView(_view);
				var act = GetCurrentView<Activity>();
				var intent = new Intent(act, type);
				// Extras and flags are only set when the current activity is an IView. Any other
				// activity launches the view bare, ignoring _clearStack and _animate.
				if (act is IView<TFactory, TViewKind, TDatabaseManager, TLogManager, TId>)
				{
					// An explicit previous view model wins; ReloadViewCore uses this to pass the
					// model saved when a pop began.
					var vm = _previousVm ?? ((IView<TFactory, TViewKind, TDatabaseManager, TLogManager, TId>)act)?.ViewModel;
					intent.PutExtra(PREVIOUS_VM_TYPE, vm.GetType().AssemblyQualifiedName);
					JsonConvert.SerializeObject(vm);
					intent.PutExtra(PREVIOUS_VM, JsonConvert.SerializeObject(vm));
					if (_clearStack)
						intent.AddFlags(ActivityFlags.ClearTask | ActivityFlags.NewTask);
					if (!_animate)
						intent.AddFlags(ActivityFlags.NoAnimation);
				}
				act.StartActivityForResult(intent, GetRequestCode(_view));
			}
		}

		public override void PopCurrentView(bool _withResult = false)
		{
			var act = GetCurrentView<Activity>();
			// A result is set only when the activity's view model is of the framework's ViewModel
			// type.
			if (_withResult && act is IViewFor obj && obj.ViewModel is ViewModel<TFactory, TViewKind, TDatabaseManager, TLogManager, TId> vm)
				SetResult(vm);

			act.Finish();

			OnBack();
		}

		public override void SetResult(ViewModel<TFactory, TViewKind, TDatabaseManager, TLogManager, TId> _vm)
		{
			var act = GetCurrentView<Activity>();
			var result = (IViewFor)act;
			// Only the view model currently shown may be returned; any other instance is ignored
			// silently.
			if (result != null && result.ViewModel != null && result.ViewModel == _vm)
			{
				var intent = new Intent();
				intent.PutExtra(BACK_RESULT_TYPE, result.ViewModel.GetType().AssemblyQualifiedName);
				intent.PutExtra(BACK_RESULT_VM, JsonConvert.SerializeObject(result.ViewModel));
				act.SetResult(Result.Ok, intent);
			}
		}

		public override bool PopToView(TViewKind _targetView, TViewKind _viewToOpen, bool _animate = true, bool _withPop = false)
		{
			// If already on the target, nothing is popped and only the view to open, if any, is
			// started.
			if (CurrentView.GetType() == BuildView(_targetView))
			{
				if (!_viewToOpen.Equals(default(TViewKind)))
					StartView(_viewToOpen, _withPop, false, _animate, true);
				return true;
			}
			else
			{
				// Saved so the view opened at the end receives the model of the screen the pop
				// began from.
				PopToViewPreviousViewModel = CurrentView.ViewModel;
				PopToViewTarget = _targetView;
				PopToViewOpenAtEnd = _viewToOpen;
				PopCurrentView();
				return true;
			}
		}

		public override void OnViewReappear(IView<TFactory, TViewKind, TDatabaseManager, TLogManager, TId> currentView)
		{
			if (!EqualityComparer<TViewKind>.Default.Equals(PopToViewTarget, default(TViewKind)))
			{
				// Each screen that reappears during a pop checks whether it is the target. Any
				// other screen pops itself, which chains back one screen at a time. The first
				// screen of the task ends the pop when the target is not in the history, so the
				// view to open starts from there.
				var target = currentView.GetType() == BuildView(PopToViewTarget) || ((Activity)currentView).IsTaskRoot;
				// ReloadViewCore only acts once the target is back to default, so clearing it here
				// is what lets the pending view open.
				if (target)
					PopToViewTarget = default;
				base.OnViewReappear(currentView);
				if (!target)
					PopCurrentView();
			}
			else
				base.OnViewReappear(currentView);
		}

		protected override void ReloadViewCore()
		{
			// While a pop is in progress, intermediate screens skip reloading and do not open the
			// pending view.
			if (EqualityComparer<TViewKind>.Default.Equals(PopToViewTarget, default(TViewKind)))
			{
				base.ReloadViewCore();
				if (!EqualityComparer<TViewKind>.Default.Equals(PopToViewOpenAtEnd, default(TViewKind)))
				{
					// Opens without clearing the stack and with animation, then resets both fields
					// so the view opens only once.
					StartView(PopToViewOpenAtEnd, PopToViewPreviousViewModel, false, true);
					PopToViewOpenAtEnd = default;
					PopToViewPreviousViewModel = null;
				}
			}
		}

		/// <summary>
		/// Title, message and confirm-button text for the permission rationale and fallback
		/// dialogs.
		/// </summary>
		protected class PermissionRationaleText
		{
			public PermissionRationaleText(string title, string message, string button)
			{
				Title = title;
				Message = message;
				Button = button;
			}
			public string Title { get; set; }
			public string Message { get; set; }
			public string Button { get; set; }
		}
	}
}
