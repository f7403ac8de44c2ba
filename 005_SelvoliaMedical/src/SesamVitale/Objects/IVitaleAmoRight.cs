/*
 * Declares a rights period with nullable begin and end dates plus a data-source tag.
 */
using System;

namespace Selvolia.Medical.SesamVitale.Objects
{
    public interface IVitaleAmoRight : IVitaleDataSource
    {
        DateTime? RightsBegin { get; set; }
        DateTime? RightsEnd { get; set; }
    }
}
