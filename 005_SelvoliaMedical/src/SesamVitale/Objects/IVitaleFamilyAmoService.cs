/*
 * Declares a family service code with an optional period and a data-source tag.
 */
using System;

namespace Selvolia.Medical.SesamVitale.Objects
{
	public interface IVitaleFamilyAmoService : IVitaleDataSource
    {
        short ServiceCode { get; set; }
        DateTime? ServiceBegin { get; set; }
        DateTime? ServiceEnd { get; set; }
    }
}
