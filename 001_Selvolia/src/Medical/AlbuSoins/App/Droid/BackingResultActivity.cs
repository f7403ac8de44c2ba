using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using I18NPortable;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    public abstract class BackingResultActivity<TView, TViewModel> : ManageReturnActivity<TView, TViewModel> where TView : ActivityBase<TView, TViewModel> where TViewModel : ViewModel, new()
    {
        protected abstract void SaveAction();

        /// <summary>
        /// Text filled into the unsaved-changes prompt shown on leaving.
        /// </summary>
        protected override string BackMessageDetails { get => "cet élément"; }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Id TO_HOME (the OK item) triggers the subclass save and consumes the event, so the
            // base never handles it.
            if(item.ItemId == (int)MenuItems.TO_HOME)
            {
                SaveAction();
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }
    }
}
