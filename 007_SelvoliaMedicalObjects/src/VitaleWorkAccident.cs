/*
 * Stores one VitaleWorkAccident row for SQLite: nine string columns in three groups (AmoCode,
 * BgdhCode, Identifier, then the same with suffixes 1 and 2) plus its own id, timestamp bytes,
 * user stamp and date. The EvbeTecMobileObject base reaches those four through the overridden Id,
 * TimeStampDatas, UserStamp and TimeStamp. The constructor starts every string empty, and the copy
 * constructor copies the stored columns. InitWith copies another instance in and reports whether
 * anything changed, IsSame compares without writing, and Merge combines three versions field by
 * field. Each override calls its base first.
 */
using System;
using SQLite;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;
using Selvolia.Data.Entity;
using System.ComponentModel.DataAnnotations;


namespace Selvolia.Medical.Objects
{
	[Table("VitaleWorkAccident")]
	public class VitaleWorkAccident : EvbeTecMobileObject<VitaleWorkAccident>
	{
		/// <summary>
		/// Marked Ignore so SQLite maps no extra column; every read and write goes to
		/// VitaleWorkAccidentId.
		/// </summary>
		[Ignore]
		public override Guid Id
		{
			get { return VitaleWorkAccidentId; }
			set { VitaleWorkAccidentId = value; }
		}

		[Ignore]
		public override byte[] TimeStampDatas
		{
			get { return VitaleWorkAccidentTs; }
			set { VitaleWorkAccidentTs = value; }
		}

		[Ignore]
		public override DateTime TimeStamp
		{
			get { return VitaleWorkAccidentDt; }
			set { VitaleWorkAccidentDt = value; }
		}

		[Ignore]
		public override Guid UserStamp
		{
			get { return VitaleWorkAccidentUs; }
			set { VitaleWorkAccidentUs = value; }
		}

		[Ignore]
		public override eMedicalType MedicalType
		{
			get { return eMedicalType.VitaleWorkAccident; }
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

		/// <summary>
		/// Starting each string as empty rather than null means two new objects compare equal on
		/// these fields, and the string checks below see text rather than null unless a caller
		/// assigns null.
		/// </summary>
		public VitaleWorkAccident()
		{
			AmoCode = "";
			BgdhCode = "";
			Identifier = "";
			AmoCode1 = "";
			BgdhCode1 = "";
			Identifier1 = "";
			AmoCode2 = "";
			BgdhCode2 = "";
			Identifier2 = "";
		}

		/// <summary>
		/// Copies every stored column but not the Vitale navigation object. Because this() leaves
		/// the timestamp null, the first branch assigns whenever _rhs has one, and the byte array
		/// is shared rather than cloned.
		/// </summary>
		public VitaleWorkAccident(VitaleWorkAccident _rhs)
			: this()
		{
			VitaleWorkAccidentId = _rhs.VitaleWorkAccidentId;

			if (VitaleWorkAccidentTs == null && _rhs.VitaleWorkAccidentTs != null ||
			    VitaleWorkAccidentTs != null && _rhs.VitaleWorkAccidentTs == null)
			{
				VitaleWorkAccidentTs = _rhs.VitaleWorkAccidentTs;
			}
			else if (_rhs.VitaleWorkAccidentTs != null && VitaleWorkAccidentTs != null &&
			         !VitaleWorkAccidentTs.SequenceEqual(_rhs.VitaleWorkAccidentTs))
			{
				VitaleWorkAccidentTs = _rhs.VitaleWorkAccidentTs;
			}

			VitaleWorkAccidentUs = _rhs.VitaleWorkAccidentUs;
			VitaleWorkAccidentDt = _rhs.VitaleWorkAccidentDt;

			AmoCode = _rhs.AmoCode;
			BgdhCode = _rhs.BgdhCode;
			Identifier = _rhs.Identifier;
			AmoCode1 = _rhs.AmoCode1;
			BgdhCode1 = _rhs.BgdhCode1;
			Identifier1 = _rhs.Identifier1;
			AmoCode2 = _rhs.AmoCode2;
			BgdhCode2 = _rhs.BgdhCode2;
			Identifier2 = _rhs.Identifier2;
		}

		#endregion Constructors

		/// <summary>
		/// Returns true when any field was overwritten. Identity, timestamp, user stamp and date
		/// move only with _includeMedicalProperties, while the nine strings always move. Vitale
		/// moves only with _includeNavigationProperties, and then always forces true.
		/// </summary>
		protected override bool InitWith(VitaleWorkAccident _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges)
		{
			var changed = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);

			if (_includeMedicalProperties)
			{
				if (VitaleWorkAccidentId != _rhs.VitaleWorkAccidentId)
				{
					VitaleWorkAccidentId = _rhs.VitaleWorkAccidentId;
					changed = true;
				}


				// Compared by content with SequenceEqual, so equal bytes in distinct arrays are no
				// change; a new timestamp affects the result only when _includeTimeStampChanges is
				// set.
				if (VitaleWorkAccidentTs == null && _rhs.VitaleWorkAccidentTs != null ||
				    VitaleWorkAccidentTs != null && _rhs.VitaleWorkAccidentTs == null)
				{
					VitaleWorkAccidentTs = _rhs.VitaleWorkAccidentTs;
					changed |= _includeTimeStampChanges;
				}
				else if (_rhs.VitaleWorkAccidentTs != null && VitaleWorkAccidentTs != null &&
				         !VitaleWorkAccidentTs.SequenceEqual(_rhs.VitaleWorkAccidentTs))
				{
					VitaleWorkAccidentTs = _rhs.VitaleWorkAccidentTs;
					changed |= _includeTimeStampChanges;
				}


				// A Guid.Empty user stamp on _rhs is never copied, so this object keeps its own
				// user.
				if (VitaleWorkAccidentUs != _rhs.VitaleWorkAccidentUs && _rhs.VitaleWorkAccidentUs != Guid.Empty)
				{
					VitaleWorkAccidentUs = _rhs.VitaleWorkAccidentUs;
					changed = true;
				}


				// Removing each side's millisecond component makes 08:15:30.004 and 08:15:30.999
				// both 08:15:30, so the two dates match and nothing is copied.
				if (VitaleWorkAccidentDt.AddMilliseconds(-VitaleWorkAccidentDt.Millisecond) != _rhs.VitaleWorkAccidentDt.AddMilliseconds(-_rhs.VitaleWorkAccidentDt.Millisecond))
				{
					VitaleWorkAccidentDt = _rhs.VitaleWorkAccidentDt;
					changed = true;
				}
			}


			// String != compares exact ordinal text, so "ab" against "AB" is a change, and ""
			// against null is also a change.
			if (AmoCode != _rhs.AmoCode)
			{
				AmoCode = _rhs.AmoCode;
				changed = true;
			}


			if (BgdhCode != _rhs.BgdhCode)
			{
				BgdhCode = _rhs.BgdhCode;
				changed = true;
			}


			if (Identifier != _rhs.Identifier)
			{
				Identifier = _rhs.Identifier;
				changed = true;
			}


			if (AmoCode1 != _rhs.AmoCode1)
			{
				AmoCode1 = _rhs.AmoCode1;
				changed = true;
			}


			if (BgdhCode1 != _rhs.BgdhCode1)
			{
				BgdhCode1 = _rhs.BgdhCode1;
				changed = true;
			}


			if (Identifier1 != _rhs.Identifier1)
			{
				Identifier1 = _rhs.Identifier1;
				changed = true;
			}


			if (AmoCode2 != _rhs.AmoCode2)
			{
				AmoCode2 = _rhs.AmoCode2;
				changed = true;
			}


			if (BgdhCode2 != _rhs.BgdhCode2)
			{
				BgdhCode2 = _rhs.BgdhCode2;
				changed = true;
			}


			if (Identifier2 != _rhs.Identifier2)
			{
				Identifier2 = _rhs.Identifier2;
				changed = true;
			}


			// Copied and reported as a change even when _rhs holds the same reference.
			if (_includeNavigationProperties)
			{
				changed = true;
				Vitale = _rhs.Vitale;
			}

			return changed;
		}

		/// <summary>
		/// Three-way merge per string field: a local edit, where edited differs from historical,
		/// survives only when updated still equals historical; otherwise updated wins. Example:
		/// historical "X", updated "X", edited "Z" gives "Z"; historical "X", updated "Y", edited
		/// "Z" gives "Y"; edited "X" gives the updated value.
		/// </summary>
		protected override void Merge(VitaleWorkAccident _historycalEntity, VitaleWorkAccident _updatedEntity, VitaleWorkAccident _editedEntity)
		{
			base.Merge(_historycalEntity, _updatedEntity, _editedEntity);

			if(_historycalEntity.AmoCode != _editedEntity.AmoCode)
			{
				if(_historycalEntity.AmoCode == _updatedEntity.AmoCode)
					AmoCode = _editedEntity.AmoCode;
				else
					AmoCode = _updatedEntity.AmoCode;
			}
			else
				AmoCode = _updatedEntity.AmoCode;


			if(_historycalEntity.BgdhCode != _editedEntity.BgdhCode)
			{
				if(_historycalEntity.BgdhCode == _updatedEntity.BgdhCode)
					BgdhCode = _editedEntity.BgdhCode;
				else
					BgdhCode = _updatedEntity.BgdhCode;
			}
			else
				BgdhCode = _updatedEntity.BgdhCode;


			if(_historycalEntity.Identifier != _editedEntity.Identifier)
			{
				if(_historycalEntity.Identifier == _updatedEntity.Identifier)
					Identifier = _editedEntity.Identifier;
				else
					Identifier = _updatedEntity.Identifier;
			}
			else
				Identifier = _updatedEntity.Identifier;


			if(_historycalEntity.AmoCode1 != _editedEntity.AmoCode1)
			{
				if(_historycalEntity.AmoCode1 == _updatedEntity.AmoCode1)
					AmoCode1 = _editedEntity.AmoCode1;
				else
					AmoCode1 = _updatedEntity.AmoCode1;
			}
			else
				AmoCode1 = _updatedEntity.AmoCode1;


			if(_historycalEntity.BgdhCode1 != _editedEntity.BgdhCode1)
			{
				if(_historycalEntity.BgdhCode1 == _updatedEntity.BgdhCode1)
					BgdhCode1 = _editedEntity.BgdhCode1;
				else
					BgdhCode1 = _updatedEntity.BgdhCode1;
			}
			else
				BgdhCode1 = _updatedEntity.BgdhCode1;


			if(_historycalEntity.Identifier1 != _editedEntity.Identifier1)
			{
				if(_historycalEntity.Identifier1 == _updatedEntity.Identifier1)
					Identifier1 = _editedEntity.Identifier1;
				else
					Identifier1 = _updatedEntity.Identifier1;
			}
			else
				Identifier1 = _updatedEntity.Identifier1;


			if(_historycalEntity.AmoCode2 != _editedEntity.AmoCode2)
			{
				if(_historycalEntity.AmoCode2 == _updatedEntity.AmoCode2)
					AmoCode2 = _editedEntity.AmoCode2;
				else
					AmoCode2 = _updatedEntity.AmoCode2;
			}
			else
				AmoCode2 = _updatedEntity.AmoCode2;


			if(_historycalEntity.BgdhCode2 != _editedEntity.BgdhCode2)
			{
				if(_historycalEntity.BgdhCode2 == _updatedEntity.BgdhCode2)
					BgdhCode2 = _editedEntity.BgdhCode2;
				else
					BgdhCode2 = _updatedEntity.BgdhCode2;
			}
			else
				BgdhCode2 = _updatedEntity.BgdhCode2;


			if(_historycalEntity.Identifier2 != _editedEntity.Identifier2)
			{
				if(_historycalEntity.Identifier2 == _updatedEntity.Identifier2)
					Identifier2 = _editedEntity.Identifier2;
				else
					Identifier2 = _updatedEntity.Identifier2;
			}
			else
				Identifier2 = _updatedEntity.Identifier2;
		}

		/// <summary>
		/// Read-only counterpart of InitWith that returns false at the first differing field, after
		/// the base check. Here, a differing user stamp fails even when _rhs holds Guid.Empty.
		/// </summary>
		public override bool IsSame(VitaleWorkAccident _rhs, bool _includeMedicalProperties)
		{
			if (!base.IsSame(_rhs, _includeMedicalProperties))
				return false;

			if (_includeMedicalProperties)
			{
				if (VitaleWorkAccidentId != _rhs.VitaleWorkAccidentId) return false;

				if (VitaleWorkAccidentTs == null && _rhs.VitaleWorkAccidentTs != null ||
				    VitaleWorkAccidentTs != null && _rhs.VitaleWorkAccidentTs == null ||
				    VitaleWorkAccidentTs != null && _rhs.VitaleWorkAccidentTs != null &&
				    !VitaleWorkAccidentTs.SequenceEqual(_rhs.VitaleWorkAccidentTs))
					return false;

				if (VitaleWorkAccidentUs != _rhs.VitaleWorkAccidentUs) return false;

				if (VitaleWorkAccidentDt.AddMilliseconds(-VitaleWorkAccidentDt.Millisecond) != _rhs.VitaleWorkAccidentDt.AddMilliseconds(-_rhs.VitaleWorkAccidentDt.Millisecond))
					return false;
			}

			// The nine strings are checked in declaration order with the same exact comparison as
			// InitWith, so null on one side and "" on the other fails.
			if (AmoCode != _rhs.AmoCode) return false;
			if (BgdhCode != _rhs.BgdhCode) return false;
			if (Identifier != _rhs.Identifier) return false;
			if (AmoCode1 != _rhs.AmoCode1) return false;
			if (BgdhCode1 != _rhs.BgdhCode1) return false;
			if (Identifier1 != _rhs.Identifier1) return false;
			if (AmoCode2 != _rhs.AmoCode2) return false;
			if (BgdhCode2 != _rhs.BgdhCode2) return false;
			if (Identifier2 != _rhs.Identifier2) return false;

			return true;
		}

		#region Properties

		public Guid VitaleWorkAccidentId
		{
			get;
			set;
		}
		
		public byte[] VitaleWorkAccidentTs
		{
			get;
			set;
		}
		
		public Guid VitaleWorkAccidentUs
		{
			get;
			set;
		}
		
		public DateTime VitaleWorkAccidentDt
		{
			get;
			set;
		}
		
		/// <summary>
		/// ConvertEmptyStringToNull = false tells consumers that read DisplayFormat to keep an
		/// empty string as empty instead of turning it into null. This matches the constructor's ""
		/// defaults, and the same attribute repeats on each string below.
		/// </summary>
		[DisplayFormat(ConvertEmptyStringToNull = false)]
		public string AmoCode
		{
			get;
			set;
		}
		
		[DisplayFormat(ConvertEmptyStringToNull = false)]
		public string BgdhCode
		{
			get;
			set;
		}
		
		[DisplayFormat(ConvertEmptyStringToNull = false)]
		public string Identifier
		{
			get;
			set;
		}
		
		[DisplayFormat(ConvertEmptyStringToNull = false)]
		public string AmoCode1
		{
			get;
			set;
		}
		
		[DisplayFormat(ConvertEmptyStringToNull = false)]
		public string BgdhCode1
		{
			get;
			set;
		}
		
		[DisplayFormat(ConvertEmptyStringToNull = false)]
		public string Identifier1
		{
			get;
			set;
		}
		
		[DisplayFormat(ConvertEmptyStringToNull = false)]
		public string AmoCode2
		{
			get;
			set;
		}
		
		[DisplayFormat(ConvertEmptyStringToNull = false)]
		public string BgdhCode2
		{
			get;
			set;
		}
		
		[DisplayFormat(ConvertEmptyStringToNull = false)]
		public string Identifier2
		{
			get;
			set;
		}
		
		#endregion Properties

		#region Navigation Properties

		/// <summary>
		/// Marked Ignore so it stays out of the table; it is set only through InitWith or the
		/// NavigationProperties delegates.
		/// </summary>
		[Ignore]
		public Vitale Vitale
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
		/// One entry whose delegates store a Vitale, return it, and write a received id into
		/// VitaleWorkAccidentId.
		/// </summary>
		protected override IEnumerable<NavigationProperty> NavigationProperties
		{
			get
			{
				return new[]
				{
					new NavigationProperty(e => Vitale = (Vitale)e, () => Vitale, id => VitaleWorkAccidentId = id),
				};
			}
		}

		#endregion Navigation Utilities
	}
}
