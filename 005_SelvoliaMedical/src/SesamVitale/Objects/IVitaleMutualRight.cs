/*
 * Declares a mutual rights period with nullable dates plus a data-source tag.
 */
using System;

namespace Selvolia.Medical.SesamVitale.Objects
{
	public interface IVitaleMutualRight : IVitaleDataSource
    {
        DateTime? RightsBegin { get; set; }
        DateTime? RightsEnd { get; set; }
    }
}
