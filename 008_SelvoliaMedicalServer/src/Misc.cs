/*
 * Declares read-only views of AMC data for a data matrix: codes, adherent number and conventions,
 * each convention reporting whether a speciality code is supported.
 */
using System;
using System.Collections.Generic;

namespace Selvolia.Medical.Server
{
    public interface IAmcDataMatrixData
    {
        String AmcCode { get; }
        String SecondaryCriterion { get; }
        String AdherentNumber { get; }

        IEnumerable<IAmcDataMatrixConvention> Conventions { get; }
    }

    public interface IAmcDataMatrixConvention
    {
        String ConventionType { get; }

        Boolean IsSpecialitySupported(Selvolia.Medical.Objects.eSpecialityCode _code);
    }
}
