using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Newtonsoft.Json;
using ReactiveUI;

namespace Selvolia.Mobile.Common.Core
{
    /// <summary>
    /// Base of the screens' view models. The screen that opens this one is told by the initiator
    /// registered for its type (AddInitiator), which Init runs with the previous view model.
    /// </summary>
    public abstract class ViewModel<TFactory, TViewKind, TDatabaseManager, TLogManager, TId>
        : BaseReactiveObject<TFactory, TViewKind, TDatabaseManager, TLogManager, TId>
        where TFactory : Factory<TFactory, TViewKind, TDatabaseManager, TLogManager, TId>
        where TViewKind : struct, IConvertible, IComparable, IFormattable
        where TDatabaseManager : IDatabaseManager
        where TLogManager : ILogManager
    {
        readonly Dictionary<Type, Action<object>> initiators = new Dictionary<Type, Action<object>>();
        readonly List<IDisposable> bindings = new List<IDisposable>();

        protected ViewModel(TFactory _factory)
            : base(_factory)
        {
            IsAlive = true;
        }

        /// <summary>
        /// Title shown on the screen.
        /// </summary>
        public virtual string ScreenTitle => null;

        /// <summary>
        /// The factory as its own type, for the members the app adds to it.
        /// </summary>
        public TFactory CurrentFactory => Factory;

        /// <summary>
        /// Set when the user changed something that leaving the screen would lose.
        /// </summary>
        public bool NeedConfirmBeforeReturns { get; set; }

        /// <summary>
        /// False once the screen is destroyed.
        /// </summary>
        [JsonIgnore]
        public bool IsAlive { get; private set; }

        /// <summary>
        /// Registers what to do when this screen is opened from a screen of type TPrevious; a null
        /// action accepts that screen with nothing to copy.
        /// </summary>
        protected void AddInitiator<TPrevious>(Action<TPrevious> _init = null)
        {
            initiators[typeof(TPrevious)] = previous => _init?.Invoke((TPrevious)previous);
        }

        /// <summary>
        /// Runs the initiator registered for the previous screen's type, or for the nearest of its
        /// base types.
        /// </summary>
        internal void Init(ViewModel<TFactory, TViewKind, TDatabaseManager, TLogManager, TId> _previous)
        {
            if (_previous == null)
                return;
            for (Type type = _previous.GetType(); type != null; type = type.BaseType)
            {
                if (initiators.TryGetValue(type, out Action<object> init))
                {
                    init(_previous);
                    return;
                }
            }
        }

        /// <summary>
        /// True when a field still holds its empty value, so setting it loads the screen rather
        /// than records a change.
        /// </summary>
        protected bool IsValueInitialisation<T>(T _currentValue)
        {
            return _currentValue == null || (_currentValue is string s && s.Length == 0);
        }

        /// <summary>
        /// Calls _action with each new value of the property, for as long as the screen lives.
        /// </summary>
        protected void BuildBinding<TViewModel, TRet>(Expression<Func<TViewModel, TRet>> _expr, Action<TRet> _action, Func<TRet, bool> _whereExpr = null)
            where TViewModel : ViewModel<TFactory, TViewKind, TDatabaseManager, TLogManager, TId>
        {
            IDisposable binding = BindingHelper.BuildBinding<TFactory, TViewKind, TDatabaseManager, TLogManager, TId, TViewModel, TRet>(Factory, (TViewModel)this, _expr, _action, _whereExpr);
            if (binding != null)
                bindings.Add(binding);
        }

        protected void BuildBinding<TViewModel, TRet>(Expression<Func<TViewModel, TRet>> _expr, Action _action, Func<TRet, bool> _whereExpr = null)
            where TViewModel : ViewModel<TFactory, TViewKind, TDatabaseManager, TLogManager, TId>
        {
            BuildBinding(_expr, (TRet _) => _action(), _whereExpr);
        }

        /// <summary>
        /// Called when the screen shows again after the one above it closed.
        /// </summary>
        internal virtual void OnReload()
        {
        }

        /// <summary>
        /// Receives the view model of a screen that closed with a result.
        /// </summary>
        public virtual void OnResult(object _result)
        {
        }

        /// <summary>
        /// Called once the screen is displayed and bound.
        /// </summary>
        internal virtual void OnViewStarted()
        {
        }

        /// <summary>
        /// Called when the screen goes away: its bindings stop.
        /// </summary>
        public virtual void OnDestroyed()
        {
            IsAlive = false;
            BindingHelper.Dispose(bindings);
            bindings.Clear();
        }
    }

    /// <summary>
    /// A screen as the navigation sees it.
    /// </summary>
    public interface IView<TFactory, TViewKind, TDatabaseManager, TLogManager, TId>
        where TFactory : Factory<TFactory, TViewKind, TDatabaseManager, TLogManager, TId>
        where TViewKind : struct, IConvertible, IComparable, IFormattable
        where TDatabaseManager : IDatabaseManager
        where TLogManager : ILogManager
    {
        ViewModel<TFactory, TViewKind, TDatabaseManager, TLogManager, TId> ViewModel { get; }

        /// <summary>
        /// A root screen is opened from no other screen.
        /// </summary>
        bool IsRoot { get; }
    }

    /// <summary>
    /// A screen made of pages, each with its own view model.
    /// </summary>
    public interface IFragmentedViewModel<TFactory, TViewKind, TDatabaseManager, TLogManager, TId>
        where TFactory : Factory<TFactory, TViewKind, TDatabaseManager, TLogManager, TId>
        where TViewKind : struct, IConvertible, IComparable, IFormattable
        where TDatabaseManager : IDatabaseManager
        where TLogManager : ILogManager
    {
        ViewModel<TFactory, TViewKind, TDatabaseManager, TLogManager, TId> GetFragmentViewModel(int _position);
    }

    /// <summary>
    /// A view the binder can bind, known by its resource key.
    /// </summary>
    public interface IViewForEx
    {
        string ResourceKey { get; }
    }

    public interface IViewForEx<TViewModel> : IViewForEx, IViewFor<TViewModel>
        where TViewModel : class
    {
    }
}
