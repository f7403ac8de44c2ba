/*
 * Supplies the two tabs of the patients pager: recent patients first, all patients second. It uses
 * the fragment instances handed in by the caller rather than creating new ones. Page titles are
 * read from the titles array by position, so the array needs at least two entries in that order.
 */
using System;
using Android.Runtime;
using AndroidX.Fragment.App;
using AndroidX.ViewPager.Widget;
using Java.Lang;
using Selvolia.Mobile.Common.Core.Droid;
using ICharSequence = Java.Lang.ICharSequence;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    public class PatientsPageAdapter : BaseFragmentStatePagerAdapter
    {
        private readonly string[] titles;
        private AllPatientsFragment allPatientsFm;
        private RecentPatientsFragment recentPatientsFm;

        public PatientsPageAdapter(FragmentManager _fm, AllPatientsFragment _allPatientsFm, RecentPatientsFragment _recentPatientsFm, string[] _titles) : base(_fm)
        {
            this.allPatientsFm = _allPatientsFm;
            this.recentPatientsFm = _recentPatientsFm;
            this.titles = _titles;
        }

        public override ICharSequence GetPageTitleFormatted(int position)
        {
            return new Java.Lang.String(titles[position]);
        }

        public override int Count => 2;

        public override AndroidX.Fragment.App.Fragment GetItem(int position)
        {
            switch (position)
            {
                case 0:
                    return recentPatientsFm;
                case 1:
                    return allPatientsFm;
                default:
                    // Positions other than 0 and 1 return null; Count of 2 keeps the pager within
                    // that range.
                    return null;
            }
        }
    }
}
