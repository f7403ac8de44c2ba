/*
 * Sync types for timeline data. TimelineSyncContext adds to the patient sync context a map from
 * each event to its sync action, and every constructor starts that map empty. ErrorSynchronizer
 * pushes this namespace's Error records through ErrorPushQueryBuilder.
 */
using I18NPortable;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using System;
using System.Collections.Generic;

namespace Selvolia.Medical.AlbuSoins.App.Synchro
{
    class TimelineSyncContext : WithPatientSyncContext
    {
        public TimelineSyncContext()
        {
            Items = new Dictionary<Evenement, eSyncAction>();
        }
        public TimelineSyncContext(SyncContext _rhs) : base(_rhs)
        {
            Items = new Dictionary<Evenement, eSyncAction>();
        }
        public TimelineSyncContext(WithPatientSyncContext _rhs) : base(_rhs)
        {
            Items = new Dictionary<Evenement, eSyncAction>();
        }

        public Dictionary<Evenement, eSyncAction> Items { get; }
    }
    class ErrorSynchronizer : NoTsPatientDataSynchronizer<Error>
    {
        protected override PushQueryBuilder<TimelineSyncContext, Error> PushQueryBuilder => new ErrorPushQueryBuilder();
    }
    class Error : Selvolia.Medical.AlbuSoinsV2.Objects.Error
    {
        /// <summary>
        /// Adds the device id to the shared Error object; it is read from settings on each access.
        /// </summary>
        public Guid DeviceId => SettingsHelper.DeviceId;
    }
    class ErrorPushQueryBuilder : WithoutEventJoinPushQueryBuilder<TimelineSyncContext, Error>
    {
    }
}
