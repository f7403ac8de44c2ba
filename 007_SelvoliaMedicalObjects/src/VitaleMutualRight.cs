/*
 * Stores one VitaleMutualRight row for SQLite: a rights period (RightsBegin, RightsEnd) tied to a
 * VitaleMutualId, plus its own id, timestamp bytes, user stamp and date columns. The
 * EvbeTecMobileObject base reaches those four columns through the overridden Id, TimeStampDatas,
 * UserStamp and TimeStamp properties. InitWith copies another instance into this one and reports
 * whether anything changed, and IsSame checks the same fields without writing. Merge combines
 * three versions of the data fields. Each override calls its base version first, so base-level
 * fields are handled before the ones declared here.
 */
using System;
using SQLite;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;
using Selvolia.Data.Entity;


namespace Selvolia.Medical.Objects
{
	[Table("VitaleMutualRight")]
	public class VitaleMutualRight : EvbeTecMobileObject<VitaleMutualRight>
	{
		/// <summary>
		/// Marked Ignore so SQLite maps no extra column; every read and write goes to
		/// VitaleMutualRightId.
		/// </summary>
		[Ignore]
		public override Guid Id
		{
			get { return VitaleMutualRightId; }
			set { VitaleMutualRightId = value; }
		}

		[Ignore]
		public override byte[] TimeStampDatas
		{
			get { return VitaleMutualRightTs; }
			set { VitaleMutualRightTs = value; }
		}

		[Ignore]
		public override DateTime TimeStamp
		{
			get { return VitaleMutualRightDt; }
			set { VitaleMutualRightDt = value; }
		}

		[Ignore]
		public override Guid UserStamp
		{
			get { return VitaleMutualRightUs; }
			set { VitaleMutualRightUs = value; }
		}

		[Ignore]
		public override eMedicalType MedicalType
		{
			get { return eMedicalType.VitaleMutualRight; }
		}

		/// <summary>
		/// Constant true, so every instance of this type is flagged as holding health data.
		/// </summary>
		[Ignore]
		public override bool ContainsHealthData
		{
			get { return true; }
		}


		#region Constructors

		public VitaleMutualRight()
		{
		}

		/// <summary>
		/// Copies the stored columns but not the VitaleMutual navigation object. After this() the
		/// timestamp is null, so the first branch assigns whenever _rhs has one, and both objects
		/// then share the same byte array rather than a copy.
		/// </summary>
		public VitaleMutualRight(VitaleMutualRight _rhs)
			: this()
		{
			VitaleMutualRightId = _rhs.VitaleMutualRightId;

			if (VitaleMutualRightTs == null && _rhs.VitaleMutualRightTs != null ||
			    VitaleMutualRightTs != null && _rhs.VitaleMutualRightTs == null)
			{
				VitaleMutualRightTs = _rhs.VitaleMutualRightTs;
			}
			else if (_rhs.VitaleMutualRightTs != null && VitaleMutualRightTs != null &&
			         !VitaleMutualRightTs.SequenceEqual(_rhs.VitaleMutualRightTs))
			{
				VitaleMutualRightTs = _rhs.VitaleMutualRightTs;
			}

			VitaleMutualRightUs = _rhs.VitaleMutualRightUs;
			VitaleMutualRightDt = _rhs.VitaleMutualRightDt;

			VitaleMutualId = _rhs.VitaleMutualId;
			RightsBegin = _rhs.RightsBegin;
			RightsEnd = _rhs.RightsEnd;
		}

		#endregion Constructors

		/// <summary>
		/// Returns true when any field was overwritten. Id, timestamp, user stamp and date move
		/// only with _includeMedicalProperties, and the three data fields always move. The
		/// navigation object moves only with _includeNavigationProperties, and then always forces
		/// true.
		/// </summary>
		protected override bool InitWith(VitaleMutualRight _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges)
		{
			var changed = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);

			if (_includeMedicalProperties)
			{
				if (VitaleMutualRightId != _rhs.VitaleMutualRightId)
				{
					VitaleMutualRightId = _rhs.VitaleMutualRightId;
					changed = true;
				}


				// Arrays are compared by content with SequenceEqual, so equal bytes in different
				// arrays are no change; a new timestamp counts toward the result only when
				// _includeTimeStampChanges is set.
				if (VitaleMutualRightTs == null && _rhs.VitaleMutualRightTs != null ||
				    VitaleMutualRightTs != null && _rhs.VitaleMutualRightTs == null)
				{
					VitaleMutualRightTs = _rhs.VitaleMutualRightTs;
					changed |= _includeTimeStampChanges;
				}
				else if (_rhs.VitaleMutualRightTs != null && VitaleMutualRightTs != null &&
				         !VitaleMutualRightTs.SequenceEqual(_rhs.VitaleMutualRightTs))
				{
					VitaleMutualRightTs = _rhs.VitaleMutualRightTs;
					changed |= _includeTimeStampChanges;
				}


				// An empty Guid on _rhs never overwrites the user stamp, so a source without a
				// user keeps this one.
				if (VitaleMutualRightUs != _rhs.VitaleMutualRightUs && _rhs.VitaleMutualRightUs != Guid.Empty)
				{
					VitaleMutualRightUs = _rhs.VitaleMutualRightUs;
					changed = true;
				}


				// Removing each side's millisecond component turns 10:00:00.250 and 10:00:00.900
				// into 10:00:00, so they count as equal and nothing is copied.
				if (VitaleMutualRightDt.AddMilliseconds(-VitaleMutualRightDt.Millisecond) != _rhs.VitaleMutualRightDt.AddMilliseconds(-_rhs.VitaleMutualRightDt.Millisecond))
				{
					VitaleMutualRightDt = _rhs.VitaleMutualRightDt;
					changed = true;
				}
			}


			if (VitaleMutualId != _rhs.VitaleMutualId)
			{
				VitaleMutualId = _rhs.VitaleMutualId;
				changed = true;
			}


			// Same millisecond-free comparison on nullable dates: two nulls are equal, and a null
			// against a value is a change.
			if ((RightsBegin.HasValue ? RightsBegin.Value.AddMilliseconds(-RightsBegin.Value.Millisecond) : (DateTime?)null) != (_rhs.RightsBegin.HasValue ? _rhs.RightsBegin.Value.AddMilliseconds(-_rhs.RightsBegin.Value.Millisecond) : (DateTime?)null))
			{
				RightsBegin = _rhs.RightsBegin;
				changed = true;
			}


			if ((RightsEnd.HasValue ? RightsEnd.Value.AddMilliseconds(-RightsEnd.Value.Millisecond) : (DateTime?)null) != (_rhs.RightsEnd.HasValue ? _rhs.RightsEnd.Value.AddMilliseconds(-_rhs.RightsEnd.Value.Millisecond) : (DateTime?)null))
			{
				RightsEnd = _rhs.RightsEnd;
				changed = true;
			}


			// Copied and reported as a change even when _rhs holds the same reference.
			if (_includeNavigationProperties)
			{
				changed = true;
				VitaleMutual = _rhs.VitaleMutual;
			}

			return changed;
		}

		/// <summary>
		/// Three-way merge per field: a local edit, where edited differs from historical, is kept
		/// only when the update left that field at its historical value; otherwise the updated
		/// value wins. Example: historical A, updated A, edited B gives B; historical A, updated C,
		/// edited B gives C; edited A gives the updated value.
		/// </summary>
		protected override void Merge(VitaleMutualRight _historycalEntity, VitaleMutualRight _updatedEntity, VitaleMutualRight _editedEntity)
		{
			base.Merge(_historycalEntity, _updatedEntity, _editedEntity);

			if(_historycalEntity.VitaleMutualId != _editedEntity.VitaleMutualId)
			{
				if(_historycalEntity.VitaleMutualId == _updatedEntity.VitaleMutualId)
					VitaleMutualId = _editedEntity.VitaleMutualId;
				else
					VitaleMutualId = _updatedEntity.VitaleMutualId;
			}
			else
				VitaleMutualId = _updatedEntity.VitaleMutualId;


			// Nullable dates are compared here with full precision, milliseconds included, unlike
			// in InitWith and IsSame.
			if(_historycalEntity.RightsBegin != _editedEntity.RightsBegin)
			{
				if(_historycalEntity.RightsBegin == _updatedEntity.RightsBegin)
					RightsBegin = _editedEntity.RightsBegin;
				else
					RightsBegin = _updatedEntity.RightsBegin;
			}
			else
				RightsBegin = _updatedEntity.RightsBegin;


			if(_historycalEntity.RightsEnd != _editedEntity.RightsEnd)
			{
				if(_historycalEntity.RightsEnd == _updatedEntity.RightsEnd)
					RightsEnd = _editedEntity.RightsEnd;
				else
					RightsEnd = _updatedEntity.RightsEnd;
			}
			else
				RightsEnd = _updatedEntity.RightsEnd;
		}

		/// <summary>
		/// Read-only counterpart of InitWith that returns false at the first differing field, with
		/// the same timestamp and millisecond-free date rules. Here, a differing user stamp fails
		/// even when _rhs holds Guid.Empty.
		/// </summary>
		public override bool IsSame(VitaleMutualRight _rhs, bool _includeMedicalProperties)
		{
			if (!base.IsSame(_rhs, _includeMedicalProperties))
				return false;

			if (_includeMedicalProperties)
			{
				if (VitaleMutualRightId != _rhs.VitaleMutualRightId) return false;

				if (VitaleMutualRightTs == null && _rhs.VitaleMutualRightTs != null ||
				    VitaleMutualRightTs != null && _rhs.VitaleMutualRightTs == null ||
				    VitaleMutualRightTs != null && _rhs.VitaleMutualRightTs != null &&
				    !VitaleMutualRightTs.SequenceEqual(_rhs.VitaleMutualRightTs))
					return false;

				if (VitaleMutualRightUs != _rhs.VitaleMutualRightUs) return false;

				if (VitaleMutualRightDt.AddMilliseconds(-VitaleMutualRightDt.Millisecond) != _rhs.VitaleMutualRightDt.AddMilliseconds(-_rhs.VitaleMutualRightDt.Millisecond))
					return false;
			}

			if (VitaleMutualId != _rhs.VitaleMutualId) return false;
			if ((RightsBegin.HasValue ? RightsBegin.Value.AddMilliseconds(-RightsBegin.Value.Millisecond) : (DateTime?) null) != (_rhs.RightsBegin.HasValue ? _rhs.RightsBegin.Value.AddMilliseconds(-_rhs.RightsBegin.Value.Millisecond) : (DateTime?)null)) return false;
			if ((RightsEnd.HasValue ? RightsEnd.Value.AddMilliseconds(-RightsEnd.Value.Millisecond) : (DateTime?) null) != (_rhs.RightsEnd.HasValue ? _rhs.RightsEnd.Value.AddMilliseconds(-_rhs.RightsEnd.Value.Millisecond) : (DateTime?)null)) return false;

			return true;
		}

		#region Properties

		public Guid VitaleMutualRightId
		{
			get;
			set;
		}
		
		public byte[] VitaleMutualRightTs
		{
			get;
			set;
		}
		
		public Guid VitaleMutualRightUs
		{
			get;
			set;
		}
		
		public DateTime VitaleMutualRightDt
		{
			get;
			set;
		}
		
		public Guid VitaleMutualId
		{
			get;
			set;
		}
		
		public DateTime? RightsBegin
		{
			get;
			set;
		}
		
		public DateTime? RightsEnd
		{
			get;
			set;
		}
		
		#endregion Properties

		#region Navigation Properties

		[Ignore]
		public VitaleMutual VitaleMutual
		{
			get;
			set;
		}

		#endregion Navigation Properties

		#region Navigation Utilities

		/// <summary>
		/// Empty: this type has no child collections to walk.
		/// </summary>
		protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections
		{
			get { return new IEnumerable<IStructuredEntity>[]{}; }
		}

		/// <summary>
		/// One entry whose delegates store a VitaleMutual, return it, and write a received id into
		/// VitaleMutualId.
		/// </summary>
		protected override IEnumerable<NavigationProperty> NavigationProperties
		{
			get
			{
				return new[]
				{
					new NavigationProperty(e => VitaleMutual = (VitaleMutual)e, () => VitaleMutual, id => VitaleMutualId = id),
				};
			}
		}

		#endregion Navigation Utilities
	}
}
