/*
 * Provides base classes for synchronizers that run on a patients context and discharge items by id
 * and timestamp. The two-parameter base turns entities into TSDischarge records. The one-parameter
 * base fixes the pull payload to a plain sequence of entities and seals how it is saved, tested
 * and discharged.
 */
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Selvolia.Medical.AlbuSoinsV2.Synchro;
using System.Linq;
using System.Threading.Tasks;

namespace Selvolia.Medical.AlbuSoins.App.Synchro
{
	abstract class PersonSynchronizer<TEntity, TPullInfo> : Synchronizer<PatientsSyncContext, TEntity, TPullInfo, TSDischarge> where TEntity : class, IEntitySync, ITSDischarge, new() where TPullInfo : class
	{
		protected TSDischarge[] GetTSDischargeItems(System.Collections.Generic.IEnumerable<TEntity> _data)
		{
			// Each entity yields one record holding only its Id and TS, in input order.
			return _data.Select(d => new TSDischarge() { Id = d.Id, TS = d.TS }).ToArray();
		}
	}

	abstract class PersonSynchronizer<TEntity> : PersonSynchronizer<TEntity, System.Collections.Generic.IEnumerable<TEntity>> where TEntity : class, IEntitySync, ITSDischarge, new()
	{
		protected sealed override async Task SaveToSynchronize(PatientsSyncContext _context, System.Collections.Generic.IEnumerable<TEntity> _data)
		{
			await SaveEntities(_context, _data).ConfigureAwait(false);
		}

		/// <summary>
		/// A null payload counts as not empty, while an empty sequence counts as empty.
		/// </summary>
		protected sealed override bool IsPullDataEmpty(System.Collections.Generic.IEnumerable<TEntity> _data)
		{
			if (_data == null)
			{
				return false;
			}
			return _data.Count() == 0;
		}

		protected sealed override TSDischarge[] GetDischargeItems(System.Collections.Generic.IEnumerable<TEntity> _data)
		{
			return GetTSDischargeItems(_data);
		}

		/// <summary>
		/// Always false, so a payload is never treated as leaving more data to pull.
		/// </summary>
		protected sealed override bool IsPullDataRemaining(System.Collections.Generic.IEnumerable<TEntity> _data)
		{
			return false;
		}
	}
}
