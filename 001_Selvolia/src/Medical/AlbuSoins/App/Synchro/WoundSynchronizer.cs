/*
 * Synchronizes Wound entities, whose pushes join Evenement through EvenementComplementId and
 * filter by the joined event's patient.
 */
using Selvolia.Medical.AlbuSoins.App.Synchro;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Selvolia.Mobile.Common.Core;

namespace Selvolia.Medical.AlbuSoins.App.Synchro
{
    internal class WoundSynchronizer : NoTsPatientDataSynchronizer<Wound>
    {
        protected override PushQueryBuilder<TimelineSyncContext, Wound> PushQueryBuilder =>
            new JoinWithPatientIdPushQueryBuilder<TimelineSyncContext, Wound>("EvenementComplementId");
    }
}
