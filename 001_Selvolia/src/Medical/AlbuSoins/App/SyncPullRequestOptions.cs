/*
 * Pull options that add an optional patient filter to the shared options: PatientIds stays null
 * when no patient id is given, and the targets are stored as passed.
 */
using Selvolia.Medical.AlbuSoinsV2.Objects;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Selvolia.Medical.AlbuSoins.App
{
    public class SyncPullRequestOptions: Selvolia.Mobile.Common.Core.SyncPullRequestOptions<eSynchronizerType>
    {
        public List<Guid> PatientIds { get; set; }

        public SyncPullRequestOptions() 
        {
            PatientIds = null;
        }

        public SyncPullRequestOptions(Guid? _patientId, params eSynchronizerType[] _targets)
        {
            if (_patientId.HasValue)
            {
                PatientIds = new List<Guid>() { _patientId.Value };
            }
            Targets = _targets;
        }

        /// <summary>
        /// Copies the sequence into an array and delegates, so a null _targets throws here rather
        /// than leaving Targets null.
        /// </summary>
        public SyncPullRequestOptions(Guid? _patientId, IEnumerable<eSynchronizerType> _targets)
            : this(_patientId, _targets.ToArray())
        {
        }
    }
}
