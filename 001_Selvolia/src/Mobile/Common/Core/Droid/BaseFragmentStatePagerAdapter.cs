/*
 * Base pager adapter whose SaveState returns null, so the pager's saved state carries no adapter
 * or fragment state, and derived adapters inherit this.
 */
using AndroidX.Fragment.App;

namespace Selvolia.Mobile.Common.Core.Droid
{
    public abstract class BaseFragmentStatePagerAdapter : FragmentStatePagerAdapter
    {
		public BaseFragmentStatePagerAdapter(FragmentManager fm) : base(fm) {}

		/// <summary>
		/// Fix for Android error after OnPause
		/// https://forums.xamarin.com/discussion/18839/getting-transactiontoolargeexception-when-trying-to-show-large-data-amount-dialog
		/// </summary>
        public override Android.OS.IParcelable SaveState()
        {
			return null;
        }
    }
}
