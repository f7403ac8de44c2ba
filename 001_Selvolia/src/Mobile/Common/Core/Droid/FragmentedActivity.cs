/*
 * Activity base whose view model also serves a set of fragments, one fragment view model per
 * index.
 */
using System.Collections.Generic;

namespace Selvolia.Mobile.Common.Core.Droid
{
    public abstract class FragmentedActivity<TView, TViewModel, TFactory, TViewKind, TDatabaseManager, TLogManager, TId> : ActivityBase<TView, TViewModel, TFactory, TViewKind, TDatabaseManager, TLogManager, TId>
        where TView : ActivityBase<TView, TViewModel, TFactory, TViewKind, TDatabaseManager, TLogManager, TId>
        where TViewModel : ViewModel<TFactory, TViewKind, TDatabaseManager, TLogManager, TId>, IFragmentedViewModel<TFactory, TViewKind, TDatabaseManager, TLogManager, TId>, new()
        where TFactory : Factory<TFactory, TViewKind, TDatabaseManager, TLogManager, TId>
        where TViewKind : struct, System.IConvertible, System.IComparable, System.IFormattable
        where TDatabaseManager : IDatabaseManager
        where TLogManager : ILogManager
    {
        public abstract IEnumerable<FragmentBase<TFactory, TViewKind, TDatabaseManager, TLogManager, TId>> Fragments { get; }

        protected override void BindVM()
        {
            // The activity's own binding runs before any fragment is registered.
            base.BindVM();
            // The index counts fragments in enumeration order. The first fragment gets
            // GetFragmentViewModel(0), the second gets 1, and so on, so Fragments must list them
            // in the order the view model expects.
            int i = 0;
            foreach (var fragment in this.Fragments)
            {
                fragment.RegisterBinding(this.ViewModel.GetFragmentViewModel(i));
                i++;
            }
        }
    }
}
