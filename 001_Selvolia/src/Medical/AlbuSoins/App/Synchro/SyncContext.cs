/*
 * Carries the author and device ids shared by sync operations. It also carries Pull and Push
 * flags, which default to true, are copied by the copy constructor, and are left out of JSON
 * serialization.
 */
using System;
using Newtonsoft.Json;

namespace Selvolia.Medical.AlbuSoins.App.Synchro
{
    class SyncContext
    {
        public SyncContext() => Pull = Push = true;

        public SyncContext(SyncContext _rhs)
        {
            AuthorId = _rhs.AuthorId;
            DeviceId = _rhs.DeviceId;

            Pull = _rhs.Pull;
            Push = _rhs.Push;
        }

        public Guid AuthorId { get; set; }

        public Guid DeviceId { get; set; }

        [JsonIgnore]
        public bool Pull { get; set; }

        [JsonIgnore]
        public bool Push { get; set; }
    }
}
