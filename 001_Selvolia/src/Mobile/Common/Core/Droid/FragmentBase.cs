/*
 * Abstract AndroidX fragment bases: a plain one, and a generic one whose subclasses must implement
 * RegisterBinding to attach bindings to a view model of the same generic family.
 */
using AndroidX.Fragment.App;
using System;

namespace Selvolia.Mobile.Common.Core.Droid
{
    public abstract class FragmentBase : Fragment
    {
    }

    public abstract class FragmentBase<TFactory, TViewKind, TDatabaseManager, TLogManager, TId> : FragmentBase
        where TFactory : Factory<TFactory, TViewKind, TDatabaseManager, TLogManager, TId>
        where TViewKind : struct, IConvertible, IComparable, IFormattable
        where TDatabaseManager : IDatabaseManager
        where TLogManager : ILogManager
    {
        public abstract void RegisterBinding(ViewModel<TFactory, TViewKind, TDatabaseManager, TLogManager, TId> _vm);
    }
}
