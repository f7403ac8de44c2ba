/*
 * Stands in for a real synchronizer: every operation waits five seconds on the thread pool, then
 * reports a default-constructed result of the callback's type. Cancelling before the delay ends
 * suppresses that result and sends a Canceled result instead. No data is read or written.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Threading.Tasks;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Selvolia.Medical.AlbuSoinsV2.Synchro;
using Patient = Selvolia.Medical.AlbuSoinsV2.Objects.Patient;
using Auteur = Selvolia.Medical.AlbuSoinsV2.Objects.Auteur;
using Selvolia.Mobile.Common.Core;

namespace Selvolia.Medical.AlbuSoins.App.Synchro
{
	class EmptySynchronizerManager : SynchronizerManager
	{
		/// <summary>
		/// The sleep holds a pool thread for the full five seconds even after cancellation.
		/// Cancellation only changes which result the callback receives.
		/// </summary>
		private CancellationTokenSource Do<T>(Action<T> _callback) where T : SyncResult, new()
		{
			CancellationTokenSource cts = new CancellationTokenSource();

			Task t = Task.Run(() =>
			{
				System.Threading.Thread.Sleep(5 * 1000);
				if (!cts.IsCancellationRequested)
				{
					_callback(new T());
				}
			});

			cts.Token.Register(() =>
			{
				if (!t.IsCompleted)
				{
					Task.Run(() =>
					{
						_callback(SyncResult.Canceled<T>());
					});
				}
			});

			return cts;
		}
		/// <inheritdoc />
		public override CancellationTokenSource DownloadMemoVocal(Guid _id, Action<SyncResult> _callback)
		{
			// T is inferred from the callback's parameter type, so each override reports a new
			// instance of its own result type.
			return Do(_callback);
		}
		/// <inheritdoc />
		public override CancellationTokenSource DownloadPhoto(Guid _id, Size? _size, Action<SyncResult> _callback)
		{
			return Do(_callback);
		}
		public override CancellationTokenSource GlobalPush(Action<SyncResult> _callback, SyncBehaviorOptions _behaviourOptions = null)
		{
			return Do(_callback);
		}
		public override CancellationTokenSource PatientsPull(Action<PullResult<Patient>> _callback)
		{
			return Do(_callback);
		}
		public override CancellationTokenSource TimelinePull(Guid _patientId, Action<PullResult<Evenement>> _callback, byte[] _lastSyncDateData, bool _forceTreatments = false)
		{
			return Do(_callback);
		}
		public override CancellationTokenSource PatientPush(Guid? _patientId, Action<SyncResult> _callback)
		{
			return Do(_callback);
		}
		public override CancellationTokenSource AuthorPush(Action<SyncResult> _callback)
		{
			return Do(_callback);
		}
		public override CancellationTokenSource TimelinePush(Guid _patientId, Action<SyncResult> _callback, SyncBehaviorOptions _behaviourOptions = null)
		{
			return Do(_callback);
		}
		public override CancellationTokenSource FirstConnexionPull(Action<PullResult<Auteur>> _callback)
		{
			return Do(_callback);
		}
	}
}
