/*
 * Activity base for report screens; it only constrains the view model to ReportViewModelBase and
 * returns false from IsRoot.
 */
using System;
using ReactiveUI;

namespace Selvolia.Mobile.Common.Core.Droid
{
    public abstract class ReportBaseActivity<TView, TViewModel, TFactory, TViewKind, TDatabaseManager, TLogManager, TId> : ActivityBase<TView, TViewModel, TFactory, TViewKind, TDatabaseManager, TLogManager, TId>
        where TView : ActivityBase<TView, TViewModel, TFactory, TViewKind, TDatabaseManager, TLogManager, TId>
        where TViewModel : ReportViewModelBase<TFactory, TViewKind, TDatabaseManager, TLogManager, TId>, new()
        where TFactory : Factory<TFactory, TViewKind, TDatabaseManager, TLogManager, TId>
        where TViewKind : struct, System.IConvertible, System.IComparable, System.IFormattable
        where TDatabaseManager : IDatabaseManager
        where TLogManager : ILogManager
    {
        public override bool IsRoot => false;
    }
}
