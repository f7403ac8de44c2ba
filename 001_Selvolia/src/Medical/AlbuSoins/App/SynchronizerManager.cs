namespace Selvolia.Medical.AlbuSoins.App
{
    using Selvolia.Medical.AlbuSoins.App.Synchro;
    using Selvolia.Medical.AlbuSoinsV2.Objects;
    using System;
    using System.Drawing;
    using System.Threading;

    /// <summary>Represents a synchronization manager.</summary>
    abstract class SynchronizerManager
    {
        /// <summary>Downloads a voice record.</summary>
        /// <param name="_id">The attachment Id.</param>
        /// <param name="_callback">The callback.</param>
        /// <returns>The cancelation token's source.</returns>
        public abstract CancellationTokenSource DownloadMemoVocal(Guid _id, Action<SyncResult> _callback);

        /// <summary>Downloads a photo.</summary>
        /// <param name="_id">The attachment Id.</param>
        /// <param name="_size">The size of the photo.</param>
        /// <param name="_callback">The callback.</param>
        /// <returns>The cancelation token's source.</returns>
        public abstract CancellationTokenSource DownloadPhoto(Guid _id, Size? _size, Action<SyncResult> _callback);

        /// <summary>Performs the patients' pull.</summary>
        /// <param name="_callback">The callback.</param>
        /// <returns>The cancelation token's source.</returns>
        public abstract CancellationTokenSource PatientsPull(Action<PullResult<Patient>> _callback);

        /// <summary>Performs the timeline's pull.</summary>
        /// <param name="_patientId">The patient Id.</param>
        /// <param name="_callback">The callback.</param>
        /// <param name="_lastSyncDateData">The last sync date data.</param>
        /// <param name="_forceTreatments">true to force the treatments return; otherwise, false.</param>
        /// <returns>The cancelation token's source.</returns>
        public abstract CancellationTokenSource TimelinePull(Guid _patientId, Action<PullResult<Evenement>> _callback, byte[] _lastSyncDateData, bool _forceTreatments = false);

        /// <summary>Performs the first connexion pull.</summary>
        /// <param name="_callback">The callback.</param>
        /// <returns>The cancelation token's source.</returns>
        public abstract CancellationTokenSource FirstConnexionPull(Action<PullResult<Auteur>> _callback);

        /// <summary>Performs the patient push.</summary>
        /// <param name="_patientId">The patient Id.</param>
        /// <param name="_callback">The callback.</param>
        /// <returns>The cancelation token's source.</returns>
        public abstract CancellationTokenSource PatientPush(Guid? _patientId, Action<SyncResult> _callback);

        /// <summary>Performs the author push.</summary>
        /// <param name="_callback">The callback.</param>
        /// <returns>The cancelation token's source.</returns>
        public abstract CancellationTokenSource AuthorPush(Action<SyncResult> _callback);

        /// <summary>Performs the timeline's push.</summary>
        /// <param name="_patientId">The patient Id.</param>
        /// <param name="_callback">The callback.</param>
        /// <param name="_behaviourOptions">The behaviour options.</param>
        /// <returns>The cancelation token's source.</returns>
        public abstract CancellationTokenSource TimelinePush(Guid _patientId, Action<SyncResult> _callback, Selvolia.Mobile.Common.Core.SyncBehaviorOptions _behaviourOptions = null);

        /// <summary>Performs a global push.</summary>
        /// <param name="_callback">The callback.</param>
        /// <param name="_behaviourOptions">The behaviour options.</param>
        /// <returns>The cancelation token's source.</returns>
        public abstract CancellationTokenSource GlobalPush(Action<SyncResult> _callback, Selvolia.Mobile.Common.Core.SyncBehaviorOptions _behaviourOptions = null);

        /// <summary>Returns a new implementation of the manager.</summary>
        /// <returns>An instance.</returns>
        public static SynchronizerManager New() => new ASSynchronizerManager();
    }
}
