/*
 * Adds an optional patient id to the sync context. Only the copy constructor taking a
 * WithPatientSyncContext copies it; copying a plain SyncContext leaves it null.
 */
using System;

namespace Selvolia.Medical.AlbuSoins.App.Synchro
{
    class WithPatientSyncContext : SyncContext
    {
        public WithPatientSyncContext() { }

        public WithPatientSyncContext(SyncContext _rhs)
            : base(_rhs)
        { }

        public WithPatientSyncContext(WithPatientSyncContext _rhs)
            : base(_rhs)
            => PatientId = _rhs.PatientId;

        public Guid? PatientId { get; set; }
    }
}
