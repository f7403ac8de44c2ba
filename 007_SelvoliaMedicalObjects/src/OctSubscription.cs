/*
 * Defines an SQLite-mapped subscription row that links an Oct, an Hp and a BalSv by their Guid ids
 * and holds three boolean service flags of its own. It also keeps id, timestamp, user-stamp and
 * date-stamp columns, which the base class's overrides read and write. It uses the same copy
 * constructor, InitWith, Merge and IsSame pattern as Oct, and it treats the three foreign ids as
 * ordinary columns. It has no collections, but it exposes the three linked objects as
 * NavigationProperty entries. Each entry pairs a setter and a getter for the object with a
 * delegate that writes the matching id column.
 */
using Selvolia.Data.Entity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.DataAnnotations;

namespace Selvolia.Medical.Objects
{
	[SQLite.TableAttribute("OctSubscription")]
	public class OctSubscription
		: EvbeTecMobileObject<OctSubscription>
	{
		/// <summary>
		/// Each SQLite-ignored override reads and writes the prefixed column, so a single stored
		/// value serves both names.
		/// </summary>
		[SQLite.IgnoreAttribute]
		public override System.Guid Id
		{
			get
			{
				return OctSubscriptionId;
			}
			set
			{
				OctSubscriptionId = value;
			}
		}
		[SQLite.IgnoreAttribute]
		public override byte[] TimeStampDatas
		{
			get
			{
				return OctSubscriptionTs;
			}
			set
			{
				OctSubscriptionTs = value;
			}
		}
		[SQLite.IgnoreAttribute]
		public override System.DateTime TimeStamp
		{
			get
			{
				return OctSubscriptionDt;
			}
			set
			{
				OctSubscriptionDt = value;
			}
		}
		[SQLite.IgnoreAttribute]
		public override System.Guid UserStamp
		{
			get
			{
				return OctSubscriptionUs;
			}
			set
			{
				OctSubscriptionUs = value;
			}
		}
		[SQLite.IgnoreAttribute]
		public override eMedicalType MedicalType { get { return eMedicalType.OctSubscription; } }
		[SQLite.IgnoreAttribute]
		public override bool ContainsHealthData { get { return false; } }

		/// <summary>
		/// Nothing is set here, so the Guid ids stay Guid.Empty and the flags stay false until they
		/// are assigned.
		/// </summary>
		public OctSubscription() : base()
		{
		}
		/// <summary>
		/// The ids and flags are copied, but the BalSv, Hp and Oct object references are not
		/// copied.
		/// </summary>
		public OctSubscription(OctSubscription _rhs) : this()
		{
			OctSubscriptionId = _rhs.OctSubscriptionId;
			// The source timestamp array is taken by reference only when exactly one side is null
			// or the bytes differ.
			if (((OctSubscriptionTs == null) && (_rhs.OctSubscriptionTs != null)) || ((OctSubscriptionTs != null) && (_rhs.OctSubscriptionTs == null)))
			{
				OctSubscriptionTs = _rhs.OctSubscriptionTs;
			}
			else if ((_rhs.OctSubscriptionTs != null) && (OctSubscriptionTs != null) && (!_rhs.OctSubscriptionTs.SequenceEqual(OctSubscriptionTs)))
			{
				OctSubscriptionTs = _rhs.OctSubscriptionTs;
			}
			OctSubscriptionUs = _rhs.OctSubscriptionUs;
			OctSubscriptionDt = _rhs.OctSubscriptionDt;
			OctId = _rhs.OctId;
			HpId = _rhs.HpId;
			SubscriptionFlowSeparationService = _rhs.SubscriptionFlowSeparationService;
			SubscriptionExtendedModeService = _rhs.SubscriptionExtendedModeService;
			SubscriptionUniqueFileService = _rhs.SubscriptionUniqueFileService;
			BalSvId = _rhs.BalSvId;
		}
		/// <summary>
		/// Returns true when anything changed; only the row's own id and stamps are gated by
		/// _includeMedicalProperties.
		/// </summary>
		protected override bool InitWith(OctSubscription _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges)
		{
			bool lRet = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);
			if (_includeMedicalProperties)
			{
				if (OctSubscriptionId != _rhs.OctSubscriptionId)
				{
					OctSubscriptionId = _rhs.OctSubscriptionId;
					lRet = true;
				}
				if (((OctSubscriptionTs == null) && (_rhs.OctSubscriptionTs != null)) || ((OctSubscriptionTs != null) && (_rhs.OctSubscriptionTs == null)))
				{
					OctSubscriptionTs = _rhs.OctSubscriptionTs;
					// A differing timestamp is always copied but sets the result only under
					// _includeTimeStampChanges.
					lRet |= _includeTimeStampChanges;
				}
				else if ((_rhs.OctSubscriptionTs != null) && (OctSubscriptionTs != null) && (!_rhs.OctSubscriptionTs.SequenceEqual(OctSubscriptionTs)))
				{
					OctSubscriptionTs = _rhs.OctSubscriptionTs;
					lRet |= _includeTimeStampChanges;
				}
				// A Guid.Empty source user stamp is ignored instead of overwriting the current
				// one.
				if ((OctSubscriptionUs != _rhs.OctSubscriptionUs) && (_rhs.OctSubscriptionUs != System.Guid.Empty))
				{
					OctSubscriptionUs = _rhs.OctSubscriptionUs;
					lRet = true;
				}
				// The comparison ignores whole milliseconds, so 08:15:30.100 and 08:15:30.999
				// count as the same instant.
				if ((OctSubscriptionDt.AddMilliseconds(-OctSubscriptionDt.Millisecond) != _rhs.OctSubscriptionDt.AddMilliseconds(-_rhs.OctSubscriptionDt.Millisecond)))
				{
					OctSubscriptionDt = _rhs.OctSubscriptionDt;
					lRet = true;
				}

			}
			// The foreign ids are compared outside the medical gate, so a changed OctId, HpId or
			// BalSvId always reports a change.
			if (OctId != _rhs.OctId)
			{
				OctId = _rhs.OctId;
				lRet = true;
			}
			if (HpId != _rhs.HpId)
			{
				HpId = _rhs.HpId;
				lRet = true;
			}
			if (SubscriptionFlowSeparationService != _rhs.SubscriptionFlowSeparationService)
			{
				SubscriptionFlowSeparationService = _rhs.SubscriptionFlowSeparationService;
				lRet = true;
			}
			if (SubscriptionExtendedModeService != _rhs.SubscriptionExtendedModeService)
			{
				SubscriptionExtendedModeService = _rhs.SubscriptionExtendedModeService;
				lRet = true;
			}
			if (SubscriptionUniqueFileService != _rhs.SubscriptionUniqueFileService)
			{
				SubscriptionUniqueFileService = _rhs.SubscriptionUniqueFileService;
				lRet = true;
			}
			if (BalSvId != _rhs.BalSvId)
			{
				BalSvId = _rhs.BalSvId;
				lRet = true;
			}
			// The three object references are shared with the source, not cloned, and the result
			// is forced to true even when they were already equal.
			if (_includeNavigationProperties)
			{
lRet = true;
this.BalSv = _rhs.BalSv;
this.Hp = _rhs.Hp;
this.Oct = _rhs.Oct;
}

return lRet;
}
/// <summary>
/// Each scalar keeps an edit only when the update left it untouched. With historical HpId X, edited
/// Z and updated X, the result is Z. With updated Y, the result is Y. The navigation objects are
/// left as they were.
/// </summary>
protected override void Merge(OctSubscription _historycalEntity, OctSubscription _updatedEntity, OctSubscription _editedEntity)
{
	base.Merge(_historycalEntity, _updatedEntity, _editedEntity);

	if (_historycalEntity.OctId != _editedEntity.OctId)
	{
		if (_historycalEntity.OctId == _updatedEntity.OctId)
			OctId = _editedEntity.OctId;
		else
			OctId = _updatedEntity.OctId;
	}
	else
		OctId = _updatedEntity.OctId;
	if (_historycalEntity.HpId != _editedEntity.HpId)
	{
		if (_historycalEntity.HpId == _updatedEntity.HpId)
			HpId = _editedEntity.HpId;
		else
			HpId = _updatedEntity.HpId;
	}
	else
		HpId = _updatedEntity.HpId;
	if (_historycalEntity.SubscriptionFlowSeparationService != _editedEntity.SubscriptionFlowSeparationService)
	{
		if (_historycalEntity.SubscriptionFlowSeparationService == _updatedEntity.SubscriptionFlowSeparationService)
			SubscriptionFlowSeparationService = _editedEntity.SubscriptionFlowSeparationService;
		else
			SubscriptionFlowSeparationService = _updatedEntity.SubscriptionFlowSeparationService;
	}
	else
		SubscriptionFlowSeparationService = _updatedEntity.SubscriptionFlowSeparationService;
	if (_historycalEntity.SubscriptionExtendedModeService != _editedEntity.SubscriptionExtendedModeService)
	{
		if (_historycalEntity.SubscriptionExtendedModeService == _updatedEntity.SubscriptionExtendedModeService)
			SubscriptionExtendedModeService = _editedEntity.SubscriptionExtendedModeService;
		else
			SubscriptionExtendedModeService = _updatedEntity.SubscriptionExtendedModeService;
	}
	else
		SubscriptionExtendedModeService = _updatedEntity.SubscriptionExtendedModeService;
	if (_historycalEntity.SubscriptionUniqueFileService != _editedEntity.SubscriptionUniqueFileService)
	{
		if (_historycalEntity.SubscriptionUniqueFileService == _updatedEntity.SubscriptionUniqueFileService)
			SubscriptionUniqueFileService = _editedEntity.SubscriptionUniqueFileService;
		else
			SubscriptionUniqueFileService = _updatedEntity.SubscriptionUniqueFileService;
	}
	else
		SubscriptionUniqueFileService = _updatedEntity.SubscriptionUniqueFileService;
	if (_historycalEntity.BalSvId != _editedEntity.BalSvId)
	{
		if (_historycalEntity.BalSvId == _updatedEntity.BalSvId)
			BalSvId = _editedEntity.BalSvId;
		else
			BalSvId = _updatedEntity.BalSvId;
	}
	else
		BalSvId = _updatedEntity.BalSvId;
}
/// <summary>
/// The base comparison decides first, and a false result from it ends the check.
/// </summary>
public override bool IsSame(OctSubscription _rhs, bool _includeMedicalProperties)
{
	if (!base.IsSame(_rhs, _includeMedicalProperties))
		return false;
	if (_includeMedicalProperties)
	{
		if (OctSubscriptionId != _rhs.OctSubscriptionId)
			return false;
		// The arrays count as unequal when exactly one is null or both hold different bytes.
		if (((OctSubscriptionTs != null) || (_rhs.OctSubscriptionTs != null)) && ((OctSubscriptionTs == null) || (_rhs.OctSubscriptionTs == null)) || ((OctSubscriptionTs != null) && (_rhs.OctSubscriptionTs != null) && (!_rhs.OctSubscriptionTs.SequenceEqual(OctSubscriptionTs))))
			return false;
		// The user stamp is compared strictly here, including Guid.Empty, unlike InitWith.
		if (OctSubscriptionUs != _rhs.OctSubscriptionUs)
			return false;
        if (OctSubscriptionDt.AddMilliseconds(-OctSubscriptionDt.Millisecond) != _rhs.OctSubscriptionDt.AddMilliseconds(-_rhs.OctSubscriptionDt.Millisecond))
            return false;
	}
// Only the foreign id values are compared; the BalSv, Hp and Oct objects play no part in this
// result.
if (OctId != _rhs.OctId)
return false;
if (HpId != _rhs.HpId)
return false;
if (SubscriptionFlowSeparationService != _rhs.SubscriptionFlowSeparationService)
return false;
if (SubscriptionExtendedModeService != _rhs.SubscriptionExtendedModeService)
return false;
if (SubscriptionUniqueFileService != _rhs.SubscriptionUniqueFileService)
return false;
if (BalSvId != _rhs.BalSvId)
return false;

// Ignore navigation properties here

return true;
}
public System.Guid OctSubscriptionId
{
get;
set;
}
public byte[] OctSubscriptionTs
{
get;
set;
}
public System.Guid OctSubscriptionUs
{
get;
set;
}
public System.DateTime OctSubscriptionDt
{
get;
set;
}
public System.Guid OctId
{
get;
set;
}
public System.Guid HpId
{
get;
set;
}
public bool SubscriptionFlowSeparationService
{
get;
set;
}
public bool SubscriptionExtendedModeService
{
get;
set;
}
public bool SubscriptionUniqueFileService
{
get;
set;
}
public System.Guid BalSvId
{
get;
set;
}
/// <summary>
/// The linked objects are not stored, and the table holds only BalSvId, HpId and OctId for them.
/// </summary>
[SQLite.IgnoreAttribute]
public BalSv BalSv
{
get;
set;
}
[SQLite.IgnoreAttribute]
public Hp Hp
{
get;
set;
}
[SQLite.IgnoreAttribute]
public Oct Oct
{
get;
set;
}

protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections
{
get
{
// A subscription owns no child collections.
return new IEnumerable<IStructuredEntity>[] { };
}
}
protected override IEnumerable<NavigationProperty> NavigationProperties
{
get
{
// A new array is built on each read. Each first delegate casts the entity it receives, so an
// object of another type throws InvalidCastException, and each third delegate writes the matching
// foreign-id column.
return new NavigationProperty[] { new NavigationProperty(e => this.BalSv = (BalSv)e, () => this.BalSv, id => BalSvId = id), 
new NavigationProperty(e => this.Hp = (Hp)e, () => this.Hp, id => HpId = id), 
new NavigationProperty(e => this.Oct = (Oct)e, () => this.Oct, id => OctId = id), };
}
}
}

}
