/*
 * Wraps a page of pulled items together with a count of items still remaining after it. The
 * patient variant also carries media. HasData tells whether there is anything in the page, in the
 * remaining count or, for patients, in the media.
 */
using System.Collections.Generic;
using System.Linq;
using Selvolia.Medical.AlbuSoinsV2.Objects;

namespace Selvolia.Medical.AlbuSoinsV2.Synchro
{
    /// <summary>
    /// Paged Items with Remaining Info
    /// </summary>
    /// <typeparam name="TItem"></typeparam>
    public class PagedPullInfo<TItem> : IRemainingInfo
    {
        public PagedPullInfo()
        {
        }

        public PagedPullInfo(IEnumerable<TItem> _items)
        {
            Items = _items;
        }

        public IEnumerable<TItem> Items
        {
            get;
            set;
        }

        public int RemainingAfter
        {
            get; set;
        }

        public virtual bool HasData
        {
            // True if Items has at least one element or RemainingAfter is positive; for example,
            // null Items with RemainingAfter 3 still gives true.
            get { return (Items != null && Items.Count() > 0) || RemainingAfter > 0; }
        }
    }

    /// <summary>
    /// Patient Pull Info with Paged Items with Remaining Info and Medium
    /// </summary>
    public class PatientPullInfo : PagedPullInfo<Patient>
    {
        public IEnumerable<Media> Medium
        {
            get;
            set;
        }

        public override bool HasData
        {
            // && binds tighter than ||, so this is base.HasData or a non-empty Medium, and a null
            // Medium counts as no media.
            get { return base.HasData || Medium != null && Medium.Count() > 0; }
        }


    }
}
