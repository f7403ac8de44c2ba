/*
 * Declares one coverage entry with a short code, an int context code, an optional period and a
 * data-source tag.
 */
using System;

namespace Selvolia.Medical.SesamVitale.Objects
{
	public interface IVitaleCoverage : IVitaleDataSource
    {
        short AldCode { get; set; }

        int ContextCode { get; set; }

        DateTime? CoverageBegin { get; set; }
        DateTime? CoverageEnd { get; set; }
    }
}
