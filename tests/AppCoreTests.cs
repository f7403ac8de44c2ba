// The rules the app's jobs rest on, through the app's own classes as the Factory joins them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using I18NPortable;
using Selvolia.Medical.AlbuSoins.App;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Selvolia.Mobile.Common.Core;
using Xunit;
using DbVersion = Selvolia.Medical.AlbuSoinsV2.Objects.Version;

namespace Selvolia.Tests
{
    [Collection(AppCollection.Name)]
    public class DatabaseManagerTests : AppTestBase
    {
        /// <summary>
        /// Set to four days before today once, when the class is first used. The events below are
        /// placed at given hours of that day, so they fall on a past day and not on today.
        /// </summary>
        static readonly DateTime Day = DateTime.Today.AddDays(-4);

        [Fact]
        public void CreatingTheDatabaseSeedsTheDefaultTypesAndTheVersion()
        {
            // The seeded constant types are compared as sorted id sequences, so the table's row
            // order does not matter. The seeded set must hold exactly these nine ids, no more and
            // no fewer.
            var constantes = Db.Table<Constante>();
            Assert.Equal(new[] { GlobalConsts.AvkId, GlobalConsts.DiureseId, GlobalConsts.DouleursId, GlobalConsts.FrequenceRespiratoireId, GlobalConsts.GlycemieId, GlobalConsts.PoulsId, GlobalConsts.Saturation02Id, GlobalConsts.TemperatureId, GlobalConsts.TensionArterielleId }.OrderBy(g => g),
                constantes.Select(c => c.ConstanteId).OrderBy(g => g));
            // Every seeded constant type must carry the UpToDate status.
            Assert.All(constantes, c => Assert.Equal(eSyncStatus.UpToDate, c.SyncStatus));
            Assert.Equal("AVK (INR)", constantes.Single(c => c.ConstanteId == GlobalConsts.AvkId).Nom);
            // GetSoins must return exactly the six default care types, again compared in sorted
            // order.
            Assert.Equal(new[] { GlobalConsts.BainPiedId, GlobalConsts.ChangeId, GlobalConsts.PreventionEscarreId, GlobalConsts.ShampoingId, GlobalConsts.SuiviPlaiesId, GlobalConsts.ToiletteId }.OrderBy(g => g),
                Db.GetSoins().Select(s => s.SoinId).OrderBy(g => g));

            // Running CreateTablesAndUpdates a second time on the database that already exists:
            // the update callback answers false through done.
            bool completed = false;
            Db.CreateTablesAndUpdates((version, done) => done(false), () => completed = true);
            // The check comes straight after the call with no waiting, so the completion callback
            // must already have run when the call returns.
            Assert.True(completed);
            // Single throws unless there is exactly one version row. The second run must leave
            // that one row, holding 2, and add no other.
            Assert.Equal(2, Db.Table<DbVersion>().Single().VersionNumber);
        }

        [Fact]
        public void RedatingASyncedEventMakesALinkedCopyAndANeverSyncedOneChangesInPlace()
        {
            Guid patientId = AddPatient("Martin").PatientId;
            var synced = AddEvent(patientId, Day.AddHours(9), eSyncStatus.Synced, true);
            var local = AddEvent(patientId, Day.AddHours(10), eSyncStatus.NeedInsert);
            // The new date is 08:00 on the day before Day, earlier than both events.
            DateTime newDate = Day.AddDays(-1).AddHours(8);

            // For an event already synced, UpdateEvenement returns the id of a different row. The
            // result is nullable, hence .Value, and that row is then fetched.
            var copy = Db.Find<Evenement>(Db.UpdateEvenement(synced.EvenementId, newDate).Value);
            Assert.NotEqual(synced.EvenementId, copy.EvenementId);
            // The copy points back to the original through EvenementPreviousId and carries the new
            // date. It waits for insertion as NeedInsert, is marked edited and holds the pin.
            Assert.Equal((synced.EvenementId, newDate, eSyncStatus.NeedInsert, true, true), (copy.EvenementPreviousId.Value, copy.DateCreation, copy.SyncStatus, copy.IsEdited, copy.IsPinned));
            var old = Db.Find<Evenement>(synced.EvenementId);
            // The original row stays in the table, marked DeletedToUpdate and no longer pinned.
            Assert.Equal((eSyncStatus.DeletedToUpdate, false), (old.SyncStatus, old.IsPinned));

            // An event that was never synced is changed in place: the returned id is its own.
            Assert.Equal(local.EvenementId, Db.UpdateEvenement(local.EvenementId, newDate));
            var moved = Db.Find<Evenement>(local.EvenementId);
            // It keeps NeedInsert and is marked edited.
            Assert.Equal((newDate, true, eSyncStatus.NeedInsert), (moved.DateCreation, moved.IsEdited, moved.SyncStatus));
            // Redating it to the date it already holds returns null.
            Assert.Null(Db.UpdateEvenement(local.EvenementId, newDate));
            // Three rows in all: the two added events plus the one copy. Neither the in-place
            // change nor the repeated call added a row.
            Assert.Equal(3, Db.Table<Evenement>().Count);
        }
    }

    [Collection(AppCollection.Name)]
    public class LogManagerTests : AppTestBase
    {
        [Fact]
        public void ErrorsAreStoredListedNewestFirstReadAndDeleted()
        {
            Guid patientId = Guid.NewGuid();
            // The 5 ms pause keeps the two errors' times apart, so the newest-first order checked
            // below cannot come down to a tie.
            F.LogManager.AddError("first", "stack");
            System.Threading.Thread.Sleep(5);
            // The exception overload takes a patient id, and the exception's message ends up in
            // ErrorMsg.
            F.LogManager.AddError(new InvalidOperationException("second"), patientId);

            var logs = F.LogManager.GetLogs();
            Assert.Equal(2, logs.Count);
            Assert.Contains("second", logs[0].ErrorMsg);
            // The newest error carries the patient id given, the current user as author and the
            // Added status.
            Assert.Equal((patientId, SettingsHelper.UserId, eSyncStatus.Added), (logs[0].PatientId.Value, logs[0].AuteurId, logs[0].SyncStatus));
            // The string overload keeps its two arguments as message and stack trace. GetLog reads
            // them back by error id.
            Assert.Equal(("first", "stack"), (F.LogManager.GetLog(logs[1].ErrorId).ErrorMsg, F.LogManager.GetLog(logs[1].ErrorId).StackTrace));

            // Deleting one id removes only that row, and the first error remains.
            F.LogManager.DeleteLog(logs[0].ErrorId);
            Assert.Equal(logs[1].ErrorId, Assert.Single(F.LogManager.GetLogs()).ErrorId);
            F.LogManager.AddError("third");
            // DeleteLogs empties the table, including an error added just before it.
            F.LogManager.DeleteLogs();
            Assert.Empty(F.LogManager.GetLogs());
            // None of these inserts went down the failure path.
            Assert.Empty(F.InsertFailures);
        }

        [Fact]
        public void AnErrorTheDatabaseCannotTakeGoesToOnInsertErrorFailed()
        {
            // With the Error table dropped, the next insert of an error fails.
            Db.DropTable<Error>();

            // AddError does not throw here, since the test goes on past this call.
            F.LogManager.AddError("lost", "trace");

            // Exactly one failure is handed over, with the message given. StartsWith lets the
            // recorded stack trace hold more text after the one passed in.
            var failure = Assert.Single(F.InsertFailures);
            Assert.Equal("lost", failure.Message);
            Assert.StartsWith("trace", failure.StackTrace);
        }
    }

    [Collection(AppCollection.Name)]
    public class SyncBookkeepingTests : AppTestBase
    {
        /// <summary>
        /// Inserts a Sequence with a fresh id, a fresh patient id and the current time, in the sync
        /// state given, and returns it.
        /// </summary>
        Sequence AddSequence(eSyncState _state)
        {
            var sequence = new Sequence { SequenceId = Guid.NewGuid(), Nom = "Pansement", PatientId = Guid.NewGuid(), SequenceDt = DateTime.Now, SyncState = _state };
            Db.Insert(sequence);
            return sequence;
        }

        [Fact]
        public void PushSendsWaitingRowsInBatchesAndMarksTheSavedOnesSynchronized()
        {
            // One row is new, one is to be deleted, and one is already synced.
            AddSequence(eSyncState.New);
            AddSequence(eSyncState.Delete);
            AddSequence(eSyncState.Sync);
            var synchronizer = new SequenceSynchronizer();

            // Two rows wait to be pushed, one of them a deletion. The Sync row is not counted.
            synchronizer.LoadPushEntitites();
            Assert.Equal((2, 1), (synchronizer.PushDataCount, synchronizer.ToDeletePushDataCount));

            var batch = new PushParameters();
            // With room for one, a single entity goes into the batch and 1 comes back.
            Assert.Equal(1, synchronizer.AddPushEntities(batch, 1));
            // With room for zero, -1 comes back and the batch keeps its one sequence.
            Assert.Equal(-1, synchronizer.AddPushEntities(batch, 0));
            var sent = Assert.Single(batch.Data.Sequences);
            // Moving the row into the batch dropped the pending count from 2 to 1.
            Assert.Equal(1, synchronizer.PushDataCount);

            var result = new PushResult();
            // The server's answer lists the sent id as saved, and TreatPushedEntities applies that
            // answer to the batch.
            result.Sequence.SavedIds.Add(sent.SequenceId);
            synchronizer.TreatPushedEntities(batch, result);

            // The saved row is now in the Sync state.
            Assert.Equal(eSyncState.Sync, Db.Find<Sequence>(sent.SequenceId).SyncState);
            // After reloading, exactly one row still waits to be pushed, and it is not the saved
            // one.
            synchronizer.LoadPushEntitites();
            Assert.NotEqual(sent.SequenceId, Assert.Single(Db.LoadObjectsToPush<Sequence>()).SequenceId);
        }

        [Fact]
        public void PullStoresIncomingRowsAsSynchronizedAndRemovesDeletedOnes()
        {
            // A synced local row that the server reports as deleted.
            var gone = AddSequence(eSyncState.Sync);
            // The incoming row arrives marked New, yet it must be stored as Sync.
            var incoming = new Sequence { SequenceId = Guid.NewGuid(), Nom = "Toilette", PatientId = Guid.NewGuid(), SyncState = eSyncState.New };
            var server = new SyncResultV2();
            server.Sequence.Items.Add(incoming);
            server.Sequence.DeletedIds.Add(gone.SequenceId);
            var callback = new PullCallbackResult().Success();
            var synchronizer = new SequenceSynchronizer();

            // Deletions are treated first, then updates. TreatUpdateEntities is given null as its
            // first argument.
            synchronizer.TreatDeleteEntities(server, callback);
            synchronizer.TreatUpdateEntities(null, server, callback);

            Assert.Null(Db.Find<Sequence>(gone.SequenceId));
            Assert.Equal(eSyncState.Sync, Db.Find<Sequence>(incoming.SequenceId).SyncState);
            // The callback records what was applied: the one deleted id and the one stored row.
            Assert.Equal((gone.SequenceId, incoming.SequenceId), (Assert.Single(callback.Sequence.DeletedIds), Assert.Single(callback.Sequence.Items).SequenceId));
            // AssertDataSaved must return true for this server answer once both steps have run.
            Assert.True(synchronizer.AssertDataSaved(server));
            // Nothing that was pulled is left waiting to be pushed.
            Assert.Empty(Db.LoadObjectsToPush<Sequence>());
        }

        [Fact]
        public void SetAsNullConsequenceClearsTheForeignKeyOfRowsPointingToDeletedIds()
        {
            Guid patientId = AddPatient("Martin").PatientId;
            Guid deletedId = Guid.NewGuid(), keptId = Guid.NewGuid();
            // Two events get detail ids, one pointing at the id about to be deleted and one at an
            // id that stays. UpdateAll writes both.
            var pointing = AddEvent(patientId, DateTime.Today.AddHours(-30));
            var other = AddEvent(patientId, DateTime.Today.AddHours(-29));
            pointing.EvenementDetailId = deletedId;
            other.EvenementDetailId = keptId;
            Db.UpdateAll(new[] { pointing, other });

            // The consequence is built for the EvenementDetailId column and run with a list
            // holding only the deleted id.
            new SyncDeleteConsequence<Evenement>(eSyncDeleteConsequenceAction.SetAsNull, nameof(Evenement.EvenementDetailId)).Run(new List<Guid> { deletedId });

            // Only the row that pointed at the deleted id has its key cleared to null. The other
            // keeps its id.
            Assert.Null(Db.Find<Evenement>(pointing.EvenementId).EvenementDetailId);
            Assert.Equal(keptId, Db.Find<Evenement>(other.EvenementId).EvenementDetailId);
        }
    }

    [Collection(AppCollection.Name)]
    public class SynchronizerManagerTests : AppTestBase
    {
        /// <summary>A synchronizer whose pull ends when the test says how, and whose push succeeds at once.</summary>
        public class GatedSynchronizer : SynchronizerV2
        {
            /// <summary>
            /// The test sets this: a null result lets a pull finish, and an exception makes it
            /// fail. Because the field is static, every GatedSynchronizer waits on the same source,
            /// and the test constructor replaces it before each test.
            /// </summary>
            public static TaskCompletionSource<Exception> PullEnd;
            /// <summary>
            /// Counts pushes across all instances. Interlocked makes each increment atomic, so
            /// concurrent pushes are each counted.
            /// </summary>
            public static int Pushes;

            /// <summary>
            /// The pull awaits the test's verdict, then calls exactly one of its two callbacks.
            /// </summary>
            public override async Task Pull(SyncPullRequestOptions _syncOptions, PullCallbackResult _pullCallbackResult, CancellationToken _token, Action _onFinished, Action<Exception> _onError)
            {
                Exception failure = await PullEnd.Task;
                if (failure == null) _onFinished(); else _onError(failure);
            }

            /// <summary>
            /// The push counts itself and reports success before it returns an already completed
            /// task.
            /// </summary>
            public override Task Push(CancellationToken _token, Action _onFinished, Action<Exception> _onError, SyncPullRequestOptions _syncOptions = null)
            {
                Interlocked.Increment(ref Pushes);
                _onFinished();
                return Task.CompletedTask;
            }
        }

        /// <summary>
        /// Closes the generic manager over the app's types, with GatedSynchronizer in the
        /// synchronizer slot.
        /// </summary>
        class GatedSynchronizerManager : SynchronizerManager<Factory, eViewKind, DatabaseManager, LogManager, Guid, PullCallbackResult,
            GatedSynchronizer, SyncPullRequestOptions, eSynchronizerType, SyncParameters, SyncResultV2, Result> { }

        /// <summary>
        /// xUnit builds a new class instance for each test, so each test gets its own manager.
        /// </summary>
        readonly GatedSynchronizerManager manager = new GatedSynchronizerManager();

        public SynchronizerManagerTests()
        {
            // RunContinuationsAsynchronously keeps SetResult from running the waiting pull's
            // continuation inline on the test thread. Pushes is reset for the same reason of a
            // fresh start.
            GatedSynchronizer.PullEnd = new TaskCompletionSource<Exception>(TaskCreationOptions.RunContinuationsAsynchronously);
            GatedSynchronizer.Pushes = 0;
        }

        [Fact]
        public void PushOnlyRequestDuringAPull_KeepsTheSyncBusyUntilThePullEnds()
        {
            int finished = 0;
            PushCallbackResult pushed = null;
            // A pull starts and blocks on the gate, and the push-only request arrives while the
            // manager is busy.
            manager.Request(SyncBehaviorOptions.PullOnly, new SyncPullRequestOptions(), _finishedCallback: () => finished++);
            manager.Request(SyncBehaviorOptions.PushOnly, new SyncPullRequestOptions(), _pushCallback: r => pushed = r);

            // The push callback comes back without waiting for the pull to end.
            WaitFor(() => pushed != null);
            SpinWait.SpinUntil(() => !manager.Busy, TimeSpan.FromMilliseconds(500)); // the push's end has no other sign
            // The manager must still be busy and the finished callback not yet called, because the
            // pull is still running.
            Assert.Equal((true, 0), (manager.Busy, finished));

            // Ending the pull successfully calls finished exactly once and frees the manager.
            GatedSynchronizer.PullEnd.SetResult(null);
            WaitFor(() => finished == 1);
            Assert.False(manager.Busy);
        }

        [Fact]
        public void PushCallbackMergedIntoAPullWithoutPush_IsPushedAfterIt_OrToldOfItsFailure()
        {
            PushCallbackResult pushed = null;
            // A PullThenPush request arrives while a PullOnly is running, and its push callback
            // joins that sync.
            manager.Request(SyncBehaviorOptions.PullOnly, new SyncPullRequestOptions());
            manager.Request(SyncBehaviorOptions.PullThenPush, new SyncPullRequestOptions(), _pushCallback: r => pushed = r);
            GatedSynchronizer.PullEnd.SetResult(null);
            WaitFor(() => pushed != null);
            // After the successful pull a single push ran, and the callback reports success.
            Assert.Equal((true, 1), (pushed.IsSuccess, GatedSynchronizer.Pushes));

            // Waits for the first sync to end, clears the callback and gives the next pull a new
            // gate. Pushes is not reset, so the 1 below means no further push ran.
            WaitFor(() => !manager.Busy);
            pushed = null;
            GatedSynchronizer.PullEnd = new TaskCompletionSource<Exception>(TaskCreationOptions.RunContinuationsAsynchronously);
            manager.Request(SyncBehaviorOptions.PullOnly, new SyncPullRequestOptions());
            manager.Request(SyncBehaviorOptions.PullThenPush, new SyncPullRequestOptions(), _pushCallback: r => pushed = r);
            // The pull fails this time, so the callback reports an error and the push count stays
            // at 1.
            GatedSynchronizer.PullEnd.SetResult(new Exception("serveur injoignable"));
            WaitFor(() => pushed != null);
            Assert.Equal((true, 1), (pushed.IsError, GatedSynchronizer.Pushes));
        }

        [Fact]
        public void PullFailureWhoseCallbackThrows_StillFreesTheManager()
        {
            int finished = 0;
            // The pull callback throws on purpose when it is told of the failure.
            manager.Request(SyncBehaviorOptions.PullOnly, new SyncPullRequestOptions(),
                _pullCallback: r => throw new InvalidOperationException("écran fermé"), _finishedCallback: () => finished++);
            GatedSynchronizer.PullEnd.SetResult(new Exception("serveur injoignable"));

            // Even so, finished is called once and the manager is no longer busy.
            WaitFor(() => finished == 1);
            Assert.False(manager.Busy);
        }
    }

    [Collection(AppCollection.Name)]
    public class ViewModelTests : AppTestBase
    {
        [Fact]
        public void AddNoteRefusesAnEmptyNoteAndSavesAWrittenOne()
        {
            Guid patientId = AddPatient("Martin").PatientId;
            // Open gets the note view model and an AddElementViewModel carrying the patient id.
            var note = Open(new AddNoteViewModel(), new AddElementViewModel { PatientId = patientId });

            // Saving with no text sets the error message, writes no event and makes no navigation
            // call.
            note.SaveNote();
            Assert.Equal("Le texte de la note n'est pas renseigné.", note.NoteError);
            Assert.Empty(Db.Table<Evenement>());
            Assert.Empty(F.Nav.Calls);

            // Once text is written, the error clears and exactly one event is saved.
            note.Note = "Pansement refait";
            note.SaveNote();
            Assert.Null(note.NoteError);
            var saved = Assert.Single(Db.Table<Evenement>());
            // The event is a Note, written by the current user, for the patient given, in the
            // LocalOnly state.
            Assert.Equal(("Pansement refait", eEvenementType.Note, patientId, SettingsHelper.UserId, eSyncStatus.LocalOnly), (saved.Description, saved.Type, saved.PatientId, saved.AuteurId, saved.SyncStatus));
            // The only navigation call pops back to the timeline.
            Assert.Equal(new[] { "PopTo Timeline" }, F.Nav.Calls);

            note.OnDestroyed(); // outside a sequence too, the screen's teardown runs
            Assert.False(note.IsAlive);
        }
    }
}
