/*
 * Pairs a patient id with a Max date in one result object.
 */
using Selvolia.Data.Entity;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using System;

namespace Selvolia.Medical.AlbuSoins.App
{
    public class PatientQueryResult
    {
        public Guid PatientId { get; set; }
        public DateTime Max { get; set; }

    }
}
