/*
 * Holds one BalSvHp row, which links a BalSv (through BalSvId) to an Hp (through HpId) and carries
 * a Deactivated flag. It follows the same copy, InitWith, Merge and IsSame pattern as BalSv over
 * these three fields and its own key and stamps. It owns no child collections. Its two references
 * are described to the base class through NavigationProperties, and each one pairs an entity
 * object with its foreign-key Guid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.DataAnnotations;
using System.ServiceModel;
using Selvolia.Data.Entity;
using Selvolia.Web;
using Selvolia.Medical;



namespace Selvolia.Medical.Objects
{
	[SQLite.TableAttribute("BalSvHp")]
	public class BalSvHp :  EvbeTecMobileObject<BalSvHp>
	{
		public BalSvHp()
		{
		}
		/// <summary>
		/// Copies the key, the stamps, both foreign keys and the flag, but not the BalSv or Hp
		/// objects, so the copy refers to them only by Guid.
		/// </summary>
		public BalSvHp(BalSvHp _rhs) : this()
		{
			BalSvHpId = _rhs.BalSvHpId;

			if( BalSvHpTs != null || _rhs.BalSvHpTs != null )
			{
				// TimeStampDatas are tricky because EF can set them back
				// to null after a SaveChanges, so if both are not null
				// then compare them element-by-element to be really sure
				// they are the same, and only copy if not.

				if( BalSvHpTs == null && _rhs.BalSvHpTs != null ||
				    BalSvHpTs != null && _rhs.BalSvHpTs == null )
				{
					BalSvHpTs = _rhs.BalSvHpTs;
				}
				else if( _rhs.BalSvHpTs != null && BalSvHpTs != null && !BalSvHpTs.SequenceEqual(_rhs.BalSvHpTs) )
				{
					BalSvHpTs = _rhs.BalSvHpTs;
				}
			}

			BalSvHpUs = _rhs.BalSvHpUs;

			BalSvHpDt = _rhs.BalSvHpDt;

			BalSvId = _rhs.BalSvId;

			HpId = _rhs.HpId;

			Deactivated = _rhs.Deactivated;

		}

		protected override bool InitWith(BalSvHp _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges)
		{
			var notEquals = base.InitWith( _rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges );

			if( _includeMedicalProperties )
			{
				if (BalSvHpId != _rhs.BalSvHpId)
				{
					BalSvHpId = _rhs.BalSvHpId;
					notEquals = true;
				}

				if( BalSvHpTs != null || _rhs.BalSvHpTs != null )
				{
					// TimeStampDatas are tricky because EF can set them back
					// to null after a SaveChanges, so if both are not null
					// then compare them element-by-element to be really sure
					// they are the same, and only copy if not.

					if( BalSvHpTs == null && _rhs.BalSvHpTs != null ||
					    BalSvHpTs != null && _rhs.BalSvHpTs == null )
					{
						// A differing stamp is always copied but counts as a change only when
						// _includeTimeStampChanges is true.
						BalSvHpTs = _rhs.BalSvHpTs;
						notEquals |= _includeTimeStampChanges;
					}
					else if( _rhs.BalSvHpTs != null && BalSvHpTs != null && !BalSvHpTs.SequenceEqual(_rhs.BalSvHpTs) )
					{
						BalSvHpTs = _rhs.BalSvHpTs;
						notEquals |= _includeTimeStampChanges;
					}
				}

				// As in BalSv, an empty Guid on _rhs leaves the user stamp unchanged.
				if (BalSvHpUs != _rhs.BalSvHpUs && _rhs.BalSvHpUs != Guid.Empty )
				{

					BalSvHpUs = _rhs.BalSvHpUs;
					notEquals = true;
				}

				if( BalSvHpDt.AddMilliseconds(-BalSvHpDt.Millisecond) != _rhs.BalSvHpDt.AddMilliseconds(-_rhs.BalSvHpDt.Millisecond) )
				{
					BalSvHpDt = _rhs.BalSvHpDt;
					notEquals = true;
				}
			}

			// The foreign keys are copied whatever the flags say. The BalSv and Hp objects
			// themselves change only in the navigation block below.
			if (BalSvId != _rhs.BalSvId)
			{

				BalSvId = _rhs.BalSvId;
				notEquals = true;
			}

			if (HpId != _rhs.HpId)
			{

				HpId = _rhs.HpId;
				notEquals = true;
			}

			if (Deactivated != _rhs.Deactivated)
			{

				Deactivated = _rhs.Deactivated;

				notEquals = true;
			}

			// Forces the result to true and points both references at the objects held by _rhs.
			if (_includeNavigationProperties)
			{
				notEquals = true;

				this.BalSv = _rhs.BalSv;

				this.Hp = _rhs.Hp;

			}

			return notEquals;
		}
		
		/// <summary>
		/// Same rule as BalSv.Merge. Example: historical BalSvId X, updated X, edited Y gives Y;
		/// historical X, updated Z, edited Y gives Z, because the updated value wins any conflict.
		/// </summary>
		protected override void Merge( BalSvHp _historycalEntity, BalSvHp _updatedEntity, BalSvHp _editedEntity )
		{
			base.Merge(_historycalEntity, _updatedEntity, _editedEntity);

			if( _historycalEntity.BalSvId != _editedEntity.BalSvId )
				BalSvId = (_historycalEntity.BalSvId == _updatedEntity.BalSvId) ? _editedEntity.BalSvId : _updatedEntity.BalSvId;
			else
				BalSvId = _updatedEntity.BalSvId;

			if( _historycalEntity.HpId != _editedEntity.HpId )
				HpId = (_historycalEntity.HpId == _updatedEntity.HpId) ? _editedEntity.HpId : _updatedEntity.HpId;
			else
				HpId = _updatedEntity.HpId;

			if( _historycalEntity.Deactivated != _editedEntity.Deactivated )
				Deactivated = (_historycalEntity.Deactivated == _updatedEntity.Deactivated) ? _editedEntity.Deactivated : _updatedEntity.Deactivated;
			else
				Deactivated = _updatedEntity.Deactivated;

		}


		/// <summary>
		/// Unlike InitWith, this does not look at the BalSv and Hp references, only at their key
		/// Guids.
		/// </summary>
		public override bool IsSame(BalSvHp _rhs, bool _includeMedicalProperties)
		{
			if (!base.IsSame(_rhs, _includeMedicalProperties))
				return false;

			if( _includeMedicalProperties )
			{
				if (BalSvHpId != _rhs.BalSvHpId)
					return false;

				if (BalSvHpTs != null || _rhs.BalSvHpTs != null)
				{
					// TimeStampDatas are tricky because EF can set them back
					// to null after a SaveChanges, so if both are not null
					// then compare them element-by-element to be really sure
					// they are the same.

					if (BalSvHpTs == null && _rhs.BalSvHpTs != null ||
					    BalSvHpTs != null && _rhs.BalSvHpTs == null ||
					    BalSvHpTs != null && _rhs.BalSvHpTs != null && !BalSvHpTs.SequenceEqual(_rhs.BalSvHpTs))
					{
						return false;
					}
				}

				if (BalSvHpUs != _rhs.BalSvHpUs)
					return false;

				if( BalSvHpDt.AddMilliseconds(-BalSvHpDt.Millisecond) != _rhs.BalSvHpDt.AddMilliseconds(-_rhs.BalSvHpDt.Millisecond) )
					return false;
			}

			if (BalSvId != _rhs.BalSvId)
				return false;

			if (HpId != _rhs.HpId)
				return false;

			if (Deactivated != _rhs.Deactivated)
				return false;

			return true;
		}


		public System.Guid BalSvHpId
		{ get; set; }

		public byte[] BalSvHpTs
		{ get; set; }

		public System.Guid BalSvHpUs
		{ get; set; }

		public System.DateTime BalSvHpDt
		{ get; set; }

		/// <summary>
		/// Foreign key to the linked BalSv; the third lambda of the first NavigationProperties
		/// entry writes it.
		/// </summary>
		public System.Guid BalSvId
		{ get; set; }

		public System.Guid HpId
		{ get; set; }

		public bool Deactivated
		{ get; set; }


		[SQLite.IgnoreAttribute]
		public BalSv BalSv		// BalSvHp_BalSv
		{ get; set; }

		[SQLite.IgnoreAttribute]
		public Hp Hp		// BalSvHp_Hp
		{ get; set; }


		/// <summary>
		/// Empty because this row has no child collections.
		/// </summary>
		protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections
		{
			get
			{
				return new IEnumerable<IStructuredEntity>[]
				{
				};
			}
		}

		/// <summary>
		/// Each entry bundles three lambdas: one assigns an entity after casting it to BalSv or Hp,
		/// one reads the current reference, and one writes the matching key Guid. Passing an object
		/// of the wrong type to the first lambda throws InvalidCastException.
		/// </summary>
		protected override IEnumerable<NavigationProperty> NavigationProperties
		{
			get
			{
				return new NavigationProperty[]
				{
					new NavigationProperty(
						e => BalSv = (BalSv)e,
						( ) => BalSv,
						id => BalSvId = id
					),
					new NavigationProperty(
						e => Hp = (Hp)e,
						( ) => Hp,
						id => HpId = id
					),
				};
			}
		}

		[SQLite.IgnoreAttribute]
		public override System.Guid Id
		{
			get { return BalSvHpId; }
			set	{ BalSvHpId = value; }
		}

		[SQLite.IgnoreAttribute]
		public override byte[] TimeStampDatas
		{
			get { return BalSvHpTs; }
			set	{ BalSvHpTs = value; }
		}

		[SQLite.IgnoreAttribute]
		public override System.DateTime TimeStamp
		{
			get { return BalSvHpDt; }
			set	{ BalSvHpDt = value; }
		}

		[SQLite.IgnoreAttribute]
		public override Guid UserStamp
		{
			get { return BalSvHpUs; }
			set	{ BalSvHpUs = value; }
		}

		/// <summary>
		/// A fixed type tag that is never stored or copied.
		/// </summary>
		[SQLite.IgnoreAttribute]
		public override eMedicalType MedicalType
		{
			get { return eMedicalType.BalSvHp; }
		}

		[SQLite.IgnoreAttribute]
		public override bool ContainsHealthData
		{
			get				// returns false when there is no sensitive data in the object
			{
				return false;
			}
		}
	};
}
