/*
 * Base for SQLite-stored mobile entities keyed by MobileId and tied to a cabinet, carrying
 * CabinetId through copies and merges.
 */
using System;

using Selvolia.Medical.Objects;

using SQLite;

using Newtonsoft.Json;

namespace Selvolia.Medical.Objects
{
	public abstract class EvbeTecMobileObject<T> : MedicalObject<T>, IEvbeTecMobileObject
		where T : EvbeTecMobileObject<T>
	{
		private AppFullIdentifier _fullIdentifier;



		[PrimaryKey]
		public Guid MobileId { get; set; }
		public Guid CabinetId { get; set; }



		/// <summary>
		/// Rebuilt whenever the cache no longer matches Id or CabinetId; the setter writes both
		/// back. Not stored in SQLite or JSON.
		/// </summary>
		[Ignore, JsonIgnore]
		public AppFullIdentifier FullIdentifier
		{
			get
			{
				if(_fullIdentifier == null || _fullIdentifier.EntityId != Id || _fullIdentifier.CabinetId != CabinetId)
					_fullIdentifier = new AppFullIdentifier(Id, CabinetId);
				return _fullIdentifier;
			}
			set
			{
				Id = value.EntityId;
				CabinetId = value.CabinetId;
				_fullIdentifier = value;
			}
		}



		/// <summary>
		/// Reports a change if the base copy changed anything or CabinetId differed.
		/// </summary>
		protected override bool InitWith(T _entity, bool _includeNavigation, bool _includeMedicalProperties, bool _includeTimeStampChanges)
		{
			bool rValue = base.InitWith(_entity, _includeNavigation, _includeMedicalProperties, _includeTimeStampChanges);

			if(CabinetId != _entity.CabinetId)
			{
				CabinetId = _entity.CabinetId;
				rValue = true;
			}

			return rValue;
		}



		/// <summary>
		/// CabinetId is always taken from the historical entity.
		/// </summary>
		protected override void Merge(T _historycalEntity, T _updatedEntity, T _editedEntity)
		{
			base.Merge(_historycalEntity, _updatedEntity, _editedEntity);
			CabinetId = _historycalEntity.CabinetId;
		}
	}
}
