/*
 * Builds the app-specific part of a diagnostic report and wires database dump transfers to the
 * remote service. When opened from SettingsViewModel, the base Init receives GetSpecificItems.
 * GetSpecificItems adds account type, phone, device identifier and version entries. It also adds a
 * section that counts unsynchronized records per entity, with deleted ones shown separately. The
 * connected author is read once when the object is created and feeds both UserName and the phone
 * entry. The dump password, send and restore members return deferred delegates, so each remote
 * call runs only when the base class invokes it.
 */
using Selvolia.Medical.AlbuSoins.App.Synchro;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Selvolia.Mobile.Common.Core;
using I18NPortable;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Selvolia.Data.Entity;

namespace Selvolia.Medical.AlbuSoins.App
{
    public class ReportViewModel : ReportViewModelBase<Factory, eViewKind, DatabaseManager, LogManager, Guid>
    {
        public override string ScreenTitle { get => "report".Translate(); }

        /// <summary>
        /// Fetched once at construction, so a later change of connected author is not reflected in
        /// this report.
        /// </summary>
        readonly Auteur User = Factory.Singleton.DatabaseManager.GetConnectedAuthor();
        /// <summary>
        /// The first placeholder takes the total count and the second the deleted subset; for
        /// example, 12 and 3 give "12 (dont 3 supprimés)".
        /// </summary>
        string format = "{0} (dont {1} supprimés)";

        protected override string UserName => User.FullName;

        protected override Guid UserId => SettingsHelper.UserId;

        protected override string UserLogin => SettingsHelper.Login;

        protected override string SoftwareName => GlobalConsts.SoftwareName;

        protected override eViewKind LogsView => eViewKind.DisplayLogs;

        public ReportViewModel() : base(Factory.Singleton)
        {
            // Only navigation from SettingsViewModel initializes the report with these specific
            // items.
            AddInitiator<SettingsViewModel>((vm) => Init(GetSpecificItems(), true));
        }

        /// <summary>
        /// Counts the whole list, then the entries whose SyncStatus is LocallyDeleted or
        /// ToBeDeleted. Five items with two of them deleted give "5 (dont 2 supprimés)", and an
        /// empty list gives "0 (dont 0 supprimés)".
        /// </summary>
        string PrintItems<TEntity>(List<TEntity> _items) where TEntity : IEntitySync
        {
            return string.Format(format, _items.Count(), _items.Where(i => i.SyncStatus == eSyncStatus.LocallyDeleted || i.SyncStatus == eSyncStatus.ToBeDeleted).Count());
        }

        /// <summary>
        /// For V2 entities, the counts come from a freshly created synchronizer rather than from a
        /// list. For that reason, LoadPushEntitites runs before PushDataCount and
        /// ToDeletePushDataCount are read.
        /// </summary>
        string PrintItemsV2<TEntity, TSync>() where TEntity : IEntitySyncV2, new()
                                              where TSync : TableSynchronizer<TEntity>, new()
        {
            TSync synchronizer = new TSync();
            synchronizer.LoadPushEntitites();
            return string.Format(format, synchronizer.PushDataCount, synchronizer.ToDeletePushDataCount);
        }


        List<ReportItem> GetSpecificItems()
        {
            // Account type and phone use positions 2.5 and 2.6 under ORDER_IDENTITY so they sit
            // next to each other, with the device identifier at 4.
            TextReportItem userType = new TextReportItem(GetOrder(ORDER_IDENTITY, 2.5), sectionIdentity, "accountType".Translate(), SettingsHelper.LoginType.ToString());
            TextReportItem userPhone = null;

            // The phone entry exists only when the author has a non-blank telephone number.
            if (!string.IsNullOrWhiteSpace(User.Telephone))
                userPhone = new TextReportItem(GetOrder(ORDER_IDENTITY, 2.6), sectionIdentity, "phone".Translate(), User.Telephone);

            TextReportItem deviceId = new TextReportItem(GetOrder(ORDER_IDENTITY, 4), sectionIdentity, "deviceIdentifier".Translate(), SettingsHelper.DeviceId.ToString());

            // Both translation keys are formatted with the software name; HasNetworkVersion picks
            // which one is used.
            string version = SettingsHelper.HasNetworkVersion
                ? "albuSoinsReseau".Translate(GlobalConsts.SoftwareName)
                : "albuSoinsLocal".Translate(GlobalConsts.SoftwareName);
            TextReportItem synchronizerLog = new TextReportItem(GetOrder(ORDER_GENERAL, 3), sectionGeneral, "version".Translate(), version);

            string unsynchro = "notSynchronizedElements".Translate();

            // The unsynchronized section sits ten positions before ORDER_ACTIONS. Its title uses
            // that order and every count row uses the next order, so with ORDER_ACTIONS at 100 the
            // title would be at 90 and the rows at 91.
            int unsynchroOrder = ORDER_ACTIONS - 10;

            // Each context is built once and shared: the timeline context serves errors, care,
            // media, constants, wounds, treatments and events, and the patients context serves
            // authors and patients.
            TimelineSyncContext timelineSyncContext = ASSynchronizerManager.BuildTimelineSyncContext(false, true, null);
            PatientsSyncContext patientSyncContext = ASSynchronizerManager.BuildPatientsSyncContext(false, true);


            SectionReportItem unsynchroTitle = new SectionReportItem(unsynchroOrder, unsynchro);
            TextReportItem error = new TextReportItem(unsynchroOrder + 1, unsynchro, "errors".Translate(), PrintItems(new ErrorSynchronizer().GetItemsToPush(timelineSyncContext)));
            TextReportItem auteur = new TextReportItem(unsynchroOrder + 1, unsynchro, "authors".Translate(), PrintItems(new AuteurSynchronizer().GetItemsToPush(patientSyncContext)));
            TextReportItem patient = new TextReportItem(unsynchroOrder + 1, unsynchro, "patients".Translate(), PrintItems(new PatientSynchronizer().GetItemsToPush(patientSyncContext)));
            TextReportItem soin = new TextReportItem(unsynchroOrder + 1, unsynchro, "soins".Translate(), PrintItems(new SoinSynchronizer().GetItemsToPush(timelineSyncContext)));
            TextReportItem media = new TextReportItem(unsynchroOrder + 1, unsynchro, "medias".Translate(), PrintItems(new MediaSynchronizer().GetItemsToPush(timelineSyncContext)));
            TextReportItem constante = new TextReportItem(unsynchroOrder + 1, unsynchro, "constantes".Translate(), PrintItems(new ConstanteSynchronizer().GetItemsToPush(timelineSyncContext)));
            TextReportItem plaie = new TextReportItem(unsynchroOrder + 1, unsynchro, "plaies".Translate(), PrintItems(new WoundSynchronizer().GetItemsToPush(timelineSyncContext)));
            TextReportItem treatment = new TextReportItem(unsynchroOrder + 1, unsynchro, "treatments".Translate(), PrintItems(new TraitementSynchronizer().GetItemsToPush(timelineSyncContext)));
            TextReportItem evenement = new TextReportItem(unsynchroOrder + 1, unsynchro, "events".Translate(), PrintItems(new EvenementSynchronizer().GetItemsToPush(timelineSyncContext)));
            // Sequence and CabinetPatient go through PrintItemsV2 because their synchronizers
            // expose counts instead of item lists.
            TextReportItem routine = new TextReportItem(unsynchroOrder + 1, unsynchro, "routines".Translate(), PrintItemsV2<Sequence, SequenceSynchronizer>());
            TextReportItem cabinetPatient = new TextReportItem(unsynchroOrder + 1, unsynchro, "cabinetPatients".Translate(), PrintItemsV2<CabinetPatient, CabinetPatientSynchronizer>());

            List<ReportItem> ret = new List<ReportItem>
            {
                userType,
                deviceId,
                synchronizerLog,
                unsynchroTitle,
                error,
                auteur,
                patient,
                soin,
                media,
                constante,
                plaie,
                treatment,
                evenement,
                routine,
                cabinetPatient
            };

            // The phone entry is appended after the others, so only its order value places it in
            // the identity section.
            if (userPhone != null)
                ret.Add(userPhone);

            return ret;

        }

        protected override string DbDirectory => PathHelper.GetUserDocumentsPath();

        protected override Func<Task<string>> GetDumpPassword => () => Factory.RemoteManager.AlbuSoins.GetDumpPassword();

        protected override Func<Task<string>> GetRestoreDumpPassword => () => Factory.RemoteManager.AlbuSoins.GetRestoreDumpPassword();

        /// <summary>
        /// Sends the given dump files tagged with the current user identifier; restoring uses both
        /// the user and the device identifiers.
        /// </summary>
        protected override Func<Task<ResultBase>> SendDumpFunc(string[] _files)
        {
            return () => Factory.RemoteManager.AlbuSoins.SendDump(_files, SettingsHelper.UserId);
        }

        protected override Func<Task<ResultBase>> RestoreDumpFunc => () => Factory.RemoteManager.AlbuSoins.GetDump(SettingsHelper.UserId, SettingsHelper.DeviceId);
    }
}
