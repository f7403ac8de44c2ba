/*
 * Generic fragment base that inflates a layout, holds a typed view model and binds the two through
 * the factory's Binder. Binding needs both a view model and a created view. RegisterBinding sets
 * the view model and OnViewCreated sets the flag, each then calls BindVM. Whichever of the two
 * runs second does the actual bind. The class raises its own property-change events so ReactiveUI
 * can observe the ViewModel property. BuildBinding lets subclasses run actions when a view model
 * property changes.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using Android.OS;
using Android.Runtime;
using Android.Views;
using AndroidX.Fragment.App;
using ReactiveUI;
using Splat;

namespace Selvolia.Mobile.Common.Core.Droid
{
    public abstract class FragmentBase<TView, TViewModel, TFactory, TViewKind, TDatabaseManager, TLogManager, TId> : FragmentBase<TFactory, TViewKind, TDatabaseManager, TLogManager, TId>, IViewForEx<TViewModel>, IView<TFactory, TViewKind, TDatabaseManager, TLogManager, TId>, IReactiveObject
        where TView : FragmentBase<TView, TViewModel, TFactory, TViewKind, TDatabaseManager, TLogManager, TId>
        where TViewModel : ViewModel<TFactory, TViewKind, TDatabaseManager, TLogManager, TId>, new()
        where TFactory : Factory<TFactory, TViewKind, TDatabaseManager, TLogManager, TId>
        where TViewKind : struct, IConvertible, IComparable, IFormattable
        where TDatabaseManager : IDatabaseManager
        where TLogManager : ILogManager
    {
        TViewModel viewModel;

        /// <summary>
        /// The untyped setter casts, so a value of another type throws InvalidCastException.
        /// </summary>
        object IViewFor.ViewModel { get { return ViewModel; } set { ViewModel = (TViewModel)value; } }
        
        protected abstract int LayoutRessourceId { get; }
        /// <summary>
        /// The layout resource id, written as a decimal string, serves as the resource key.
        /// </summary>
        string IViewForEx.ResourceKey => LayoutRessourceId.ToString();

        public TViewModel ViewModel
        {
            get { return viewModel; }
            // RaiseAndSetIfChanged raises PropertyChanging and PropertyChanged through the two
            // methods below only when the value changes.
            set { this.RaiseAndSetIfChanged(ref viewModel, value); }
        }

        /// <summary>
        /// Set in OnViewCreated; BindVM refuses to bind until it is true.
        /// </summary>
        bool ActivityCreated;

        public override void RegisterBinding(ViewModel<TFactory, TViewKind, TDatabaseManager, TLogManager, TId> _vm)
        {
            this.ViewModel = (TViewModel)_vm;
            BindVM();
        }

        ViewModel<TFactory, TViewKind, TDatabaseManager, TLogManager, TId> IView<TFactory, TViewKind, TDatabaseManager, TLogManager, TId>.ViewModel => this.ViewModel;

        public bool IsRoot => false;

        public event PropertyChangingEventHandler PropertyChanging;
        public event PropertyChangedEventHandler PropertyChanged;

        public void RaisePropertyChanging(PropertyChangingEventArgs args)
        {
            this.PropertyChanging?.Invoke(this, args);
        }

        public void RaisePropertyChanged(PropertyChangedEventArgs args)
        {
            this.PropertyChanged?.Invoke(this, args);
        }

        /// <summary>
        /// Runs in OnViewCreated before the first possible bind, so view fields are set when the
        /// binder uses them.
        /// </summary>
        protected abstract void FindFragmentViews();

        public abstract TFactory Factory
        {
            get;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // attachToRoot is false because the fragment manager adds the returned view to the
            // container.
            return inflater.Inflate(LayoutRessourceId, container, false);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            FindFragmentViews();
           
            // Set only after FindFragmentViews has run.
            ActivityCreated = true;
            BindVM();
        }

        private void BindVM()
        {
            if(this.ViewModel != null && ActivityCreated)
            {
                Factory.Binder.Bind<TView, TViewModel>((TView)this, this.ViewModel);
            }
        }

        protected void BuildBinding<T>(Expression<Func<TViewModel, T>> _expr, Action _action, Func<T, bool> _whereExpr = null)
        {
            // Overload for actions that do not need the new value; it wraps the action and
            // discards the argument.
            BuildBinding<T>(_expr, _ => _action(), _whereExpr);
        }

        protected void BuildBinding<T>(Expression<Func<TViewModel, T>> _expr, Action<T> _action, Func<T, bool> _whereExpr = null)
        { 
            // Uses this.ViewModel as it is at call time.
            BindingHelper.BuildBinding<TFactory, TViewKind, TDatabaseManager, TLogManager, TId, TViewModel, T>(this.Factory, this.ViewModel, _expr, _action, _whereExpr);
        }

       
    }
}
