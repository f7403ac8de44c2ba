using System;

namespace Selvolia.Medical.Server
{
	/// <summary>
	/// Synchronization parameters for the client's own synchronizer target enumeration, with pull
	/// date, cabinets, agenda options and the future download switch.
	/// </summary>
	public class SyncParameters : SyncParametersBase<eSynchronizerType>
	{
		#region Properties

		/// <summary>
		/// The date time of the last pull for these parameters.
		/// </summary>
		public DateTime? LastPull { get; set; }

		/// <summary>
		/// Indicate if this current synchronization parameter support waiting future downloading (in opposition to the offline pull which returns immediatly, and reschedule the rest of the downloading). This implies to handle downloading exhaustively with multiple service calls.
		/// </summary>
		public bool SupportFutureDownload { get; set; }

		/// <summary>
		/// The cabinets to pull datas from.
		/// </summary>
		public Guid[] CabinetIds { get; set; }

		/// <summary>
		/// The agenda parameters (for agenda download).
		/// </summary>
		public AgendaParameters AgendaParams { get; set; }

		/// <summary>
		/// Indicate if the todo prescription tasks must be returned (only applicable for medecins).
		/// </summary>
		public bool IncludeTodoPrescriptionTasks { get; set; }

		#endregion

		#region Methods

		/// <summary>
		/// Indicate if future download properties are applicable.
		/// </summary>
		/// <param name="_entitiesCountGetter">Entities count predicate.</param>
		/// <returns>True if the future download properties is applicable.</returns>
		public bool IsFutureDownloadApplicable(Func<int> _entitiesCountGetter)
		{
			// Future download only applies to a single target, and only when the count exceeds
			// that target's item limit; the count getter is never called when either earlier
			// condition fails, because && short-circuits.
			return SupportFutureDownload && Targets.Length == 1 && _entitiesCountGetter() > Result.ItemsCountLimit(Targets[0]);
		}

		/// <summary>
		/// Shortcut for callers that already know the entity count.
		/// </summary>
		public bool IsFutureDownloadApplicable(int _entitiesCount)
		{
			return IsFutureDownloadApplicable(() => _entitiesCount);
		}
		#endregion
	}
}
