/*
 * Defines an SQLite-mapped Oct record that holds a name, an email, an application code, three
 * boolean service flags and a recipient type and identifier. It also keeps an id, a byte-array
 * timestamp, a user stamp and a date stamp, and the base class's identity and stamp overrides read
 * and write these four columns. The copy constructor copies every column, InitWith copies only
 * differing values and reports whether any changed, Merge settles a three-way conflict field by
 * field, and IsSame compares the columns. The OctSubscriptions set reaches the base class only
 * through NavigationCollections, and Oct declares no single navigation property.
 */
using Selvolia.Data.Entity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.DataAnnotations;

namespace Selvolia.Medical.Objects
{
	[SQLite.TableAttribute("Oct")]
	public class Oct
		: EvbeTecMobileObject<Oct>
	{
		/// <summary>
		/// Each SQLite-ignored override forwards to an Oct-prefixed column, so only the prefixed
		/// column is stored and both names always hold the same value.
		/// </summary>
		[SQLite.IgnoreAttribute]
		public override System.Guid Id
		{
			get
			{
				return OctId;
			}
			set
			{
				OctId = value;
			}
		}
		[SQLite.IgnoreAttribute]
		public override byte[] TimeStampDatas
		{
			get
			{
				return OctTs;
			}
			set
			{
				OctTs = value;
			}
		}
		[SQLite.IgnoreAttribute]
		public override System.DateTime TimeStamp
		{
			get
			{
				return OctDt;
			}
			set
			{
				OctDt = value;
			}
		}
		[SQLite.IgnoreAttribute]
		public override System.Guid UserStamp
		{
			get
			{
				return OctUs;
			}
			set
			{
				OctUs = value;
			}
		}
		[SQLite.IgnoreAttribute]
		public override eMedicalType MedicalType { get { return eMedicalType.Oct; } }
/// <summary>
/// This entity reports no health data whatever its contents.
/// </summary>
[SQLite.IgnoreAttribute]
		public override bool ContainsHealthData { get { return false; } }

		public Oct() : base()
		{
			// Strings start empty rather than null, so InitWith, Merge and IsSame compare text
			// even on a fresh instance, and ConvertEmptyStringToNull = false on these properties
			// keeps that empty value from being turned into null.
			Name = "";
			Email = "";
			ApplicationCode = "";
			RecipientType = "";
			RecipientIdentifier = "";
			// The set starts empty, and because its setter is private, only InitWith with
			// navigation properties can replace it afterwards.
			OctSubscriptions = new HashSet<OctSubscription>();
		}
		/// <summary>
		/// OctSubscriptions is not copied, so the new instance keeps its own empty set from this().
		/// </summary>
		public Oct(Oct _rhs) : this()
		{
			OctId = _rhs.OctId;
			// The source array is assigned only when exactly one side is null or the contents
			// differ, and it is shared by reference rather than cloned; when both are null or hold
			// equal bytes, the current array stays.
			if (((OctTs == null) && (_rhs.OctTs != null)) || ((OctTs != null) && (_rhs.OctTs == null)))
			{
				OctTs = _rhs.OctTs;
			}
			else if ((_rhs.OctTs != null) && (OctTs != null) && (!_rhs.OctTs.SequenceEqual(OctTs)))
			{
				OctTs = _rhs.OctTs;
			}
			OctUs = _rhs.OctUs;
			OctDt = _rhs.OctDt;
			Name = _rhs.Name;
			Email = _rhs.Email;
			ApplicationCode = _rhs.ApplicationCode;
			FlowSeparationService = _rhs.FlowSeparationService;
			ExtendedModeService = _rhs.ExtendedModeService;
			UniqueFileService = _rhs.UniqueFileService;
			RecipientType = _rhs.RecipientType;
			RecipientIdentifier = _rhs.RecipientIdentifier;
		}
		/// <summary>
		/// Returns true when any copied value actually changed; the id and stamp columns take part
		/// only when _includeMedicalProperties is set.
		/// </summary>
		protected override bool InitWith(Oct _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges)
		{
			bool lRet = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);
			if (_includeMedicalProperties)
			{
				if (OctId != _rhs.OctId)
				{
					OctId = _rhs.OctId;
					lRet = true;
				}
				if (((OctTs == null) && (_rhs.OctTs != null)) || ((OctTs != null) && (_rhs.OctTs == null)))
				{
					OctTs = _rhs.OctTs;
					// A timestamp difference is copied either way but counts as a change only when
					// _includeTimeStampChanges is true.
					lRet |= _includeTimeStampChanges;
				}
				else if ((_rhs.OctTs != null) && (OctTs != null) && (!_rhs.OctTs.SequenceEqual(OctTs)))
				{
					OctTs = _rhs.OctTs;
					lRet |= _includeTimeStampChanges;
				}
				// An empty source user stamp never overwrites an existing one, so Guid.Empty
				// cannot clear it here.
				if ((OctUs != _rhs.OctUs) && (_rhs.OctUs != System.Guid.Empty))
				{
					OctUs = _rhs.OctUs;
					lRet = true;
				}
				// Whole milliseconds are dropped before comparing: 10:00:00.250 and 10:00:00.900
				// both become 10:00:00.000 and count as equal. Ticks below one millisecond are not
				// removed and still count.
				if ((OctDt.AddMilliseconds(-OctDt.Millisecond) != _rhs.OctDt.AddMilliseconds(-_rhs.OctDt.Millisecond)))
				{
					OctDt = _rhs.OctDt;
					lRet = true;
				}

			}
			if (Name != _rhs.Name)
			{
				Name = _rhs.Name;
				lRet = true;
			}
			if (Email != _rhs.Email)
			{
				Email = _rhs.Email;
				lRet = true;
			}
			if (ApplicationCode != _rhs.ApplicationCode)
			{
				ApplicationCode = _rhs.ApplicationCode;
				lRet = true;
			}
			if (FlowSeparationService != _rhs.FlowSeparationService)
			{
				FlowSeparationService = _rhs.FlowSeparationService;
				lRet = true;
			}
			if (ExtendedModeService != _rhs.ExtendedModeService)
			{
				ExtendedModeService = _rhs.ExtendedModeService;
				lRet = true;
			}
			if (UniqueFileService != _rhs.UniqueFileService)
			{
				UniqueFileService = _rhs.UniqueFileService;
				lRet = true;
			}
			if (RecipientType != _rhs.RecipientType)
			{
				RecipientType = _rhs.RecipientType;
				lRet = true;
			}
			if (RecipientIdentifier != _rhs.RecipientIdentifier)
			{
				RecipientIdentifier = _rhs.RecipientIdentifier;
				lRet = true;
			}
			// Including navigation always reports a change, and the source's collection object
			// itself is shared, so later additions to either one show in both.
			if (_includeNavigationProperties)
			{
lRet = true;
OctSubscriptions = _rhs.OctSubscriptions;
}

return lRet;
}
/// <summary>
/// For each field, the edited value wins only when the edit changed it and the update did not;
/// otherwise the updated value wins. With historical Name "A", edited "B" and updated "A", the
/// result is "B". With updated "C" instead, the result is "C". Stamps and subscriptions are left to
/// base.Merge.
/// </summary>
protected override void Merge(Oct _historycalEntity, Oct _updatedEntity, Oct _editedEntity)
{
	base.Merge(_historycalEntity, _updatedEntity, _editedEntity);

	if (_historycalEntity.Name != _editedEntity.Name)
	{
		if (_historycalEntity.Name == _updatedEntity.Name)
			Name = _editedEntity.Name;
		else
			Name = _updatedEntity.Name;
	}
	else
		Name = _updatedEntity.Name;
	if (_historycalEntity.Email != _editedEntity.Email)
	{
		if (_historycalEntity.Email == _updatedEntity.Email)
			Email = _editedEntity.Email;
		else
			Email = _updatedEntity.Email;
	}
	else
		Email = _updatedEntity.Email;
	if (_historycalEntity.ApplicationCode != _editedEntity.ApplicationCode)
	{
		if (_historycalEntity.ApplicationCode == _updatedEntity.ApplicationCode)
			ApplicationCode = _editedEntity.ApplicationCode;
		else
			ApplicationCode = _updatedEntity.ApplicationCode;
	}
	else
		ApplicationCode = _updatedEntity.ApplicationCode;
	if (_historycalEntity.FlowSeparationService != _editedEntity.FlowSeparationService)
	{
		if (_historycalEntity.FlowSeparationService == _updatedEntity.FlowSeparationService)
			FlowSeparationService = _editedEntity.FlowSeparationService;
		else
			FlowSeparationService = _updatedEntity.FlowSeparationService;
	}
	else
		FlowSeparationService = _updatedEntity.FlowSeparationService;
	if (_historycalEntity.ExtendedModeService != _editedEntity.ExtendedModeService)
	{
		if (_historycalEntity.ExtendedModeService == _updatedEntity.ExtendedModeService)
			ExtendedModeService = _editedEntity.ExtendedModeService;
		else
			ExtendedModeService = _updatedEntity.ExtendedModeService;
	}
	else
		ExtendedModeService = _updatedEntity.ExtendedModeService;
	if (_historycalEntity.UniqueFileService != _editedEntity.UniqueFileService)
	{
		if (_historycalEntity.UniqueFileService == _updatedEntity.UniqueFileService)
			UniqueFileService = _editedEntity.UniqueFileService;
		else
			UniqueFileService = _updatedEntity.UniqueFileService;
	}
	else
		UniqueFileService = _updatedEntity.UniqueFileService;
	if (_historycalEntity.RecipientType != _editedEntity.RecipientType)
	{
		if (_historycalEntity.RecipientType == _updatedEntity.RecipientType)
			RecipientType = _editedEntity.RecipientType;
		else
			RecipientType = _updatedEntity.RecipientType;
	}
	else
		RecipientType = _updatedEntity.RecipientType;
	if (_historycalEntity.RecipientIdentifier != _editedEntity.RecipientIdentifier)
	{
		if (_historycalEntity.RecipientIdentifier == _updatedEntity.RecipientIdentifier)
			RecipientIdentifier = _editedEntity.RecipientIdentifier;
		else
			RecipientIdentifier = _updatedEntity.RecipientIdentifier;
	}
	else
		RecipientIdentifier = _updatedEntity.RecipientIdentifier;
}
/// <summary>
/// The base comparison runs first, and any difference returns false immediately.
/// </summary>
public override bool IsSame(Oct _rhs, bool _includeMedicalProperties)
{
	if (!base.IsSame(_rhs, _includeMedicalProperties))
		return false;
	if (_includeMedicalProperties)
	{
		if (OctId != _rhs.OctId)
			return false;
		// The arrays differ when exactly one is null or both exist with different bytes; two nulls
		// count as equal.
		if (((OctTs != null) || (_rhs.OctTs != null)) && ((OctTs == null) || (_rhs.OctTs == null)) || ((OctTs != null) && (_rhs.OctTs != null) && (!_rhs.OctTs.SequenceEqual(OctTs))))
			return false;
		// Unlike InitWith, an empty user stamp is compared strictly here.
		if (OctUs != _rhs.OctUs)
			return false;
        if (OctDt.AddMilliseconds(-OctDt.Millisecond) != _rhs.OctDt.AddMilliseconds(-_rhs.OctDt.Millisecond))
            return false;
	}
if (Name != _rhs.Name)
return false;
if (Email != _rhs.Email)
return false;
if (ApplicationCode != _rhs.ApplicationCode)
return false;
if (FlowSeparationService != _rhs.FlowSeparationService)
return false;
if (ExtendedModeService != _rhs.ExtendedModeService)
return false;
if (UniqueFileService != _rhs.UniqueFileService)
return false;
if (RecipientType != _rhs.RecipientType)
return false;
if (RecipientIdentifier != _rhs.RecipientIdentifier)
return false;

// Ignore navigation properties here

return true;
}
public System.Guid OctId
{
get;
set;
}
public byte[] OctTs
{
get;
set;
}
public System.Guid OctUs
{
get;
set;
}
public System.DateTime OctDt
{
get;
set;
}
[DisplayFormat(ConvertEmptyStringToNull = false)]
public string Name
{
get;
set;
}
[DisplayFormat(ConvertEmptyStringToNull = false)]
public string Email
{
get;
set;
}
[DisplayFormat(ConvertEmptyStringToNull = false)]
public string ApplicationCode
{
get;
set;
}
public bool FlowSeparationService
{
get;
set;
}
public bool ExtendedModeService
{
get;
set;
}
public bool UniqueFileService
{
get;
set;
}
[DisplayFormat(ConvertEmptyStringToNull = false)]
public string RecipientType
{
get;
set;
}
[DisplayFormat(ConvertEmptyStringToNull = false)]
public string RecipientIdentifier
{
get;
set;
}
/// <summary>
/// The set is not a stored column and is reached only through NavigationCollections.
/// </summary>
[SQLite.IgnoreAttribute]
public ICollection<OctSubscription> OctSubscriptions
{
get;
private set;
}

protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections
{
get
{
return new IEnumerable<IStructuredEntity>[] { OctSubscriptions };
}
}
/// <summary>
/// Oct has no single-object navigation, so this array is always empty.
/// </summary>
protected override IEnumerable<NavigationProperty> NavigationProperties
{
get
{
return new NavigationProperty[] { };
}
}
}

}
