/*
 * Common base for every non-launcher screen. It fixes IsRoot to false and seals it, so no subclass
 * can declare itself root.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    public abstract class NotMainActivity<TView, TViewModel> : ActivityBase<TView, TViewModel>
        where TView : ActivityBase<TView, TViewModel>
        where TViewModel : Selvolia.Mobile.Common.Core.ViewModel<Factory, eViewKind, DatabaseManager, LogManager, Guid>, new()
    {
        public override sealed bool IsRoot => false;
    }
}
