/*
 * Holds one Rdv record stored in the SQLite table "Rdv" and keeps it in step with other copies of
 * the same record. The base-class identity and stamp properties are routed onto the Rdv-prefixed
 * columns. A copy constructor, InitWith, a three-way Merge and IsSame all walk the same set of
 * persisted fields. Navigation objects and collections sit beside their foreign-key ids and are
 * exposed to the base class through NavigationCollections and NavigationProperties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SQLite;
using Selvolia.Data.Entity;
using System.ComponentModel.DataAnnotations;

namespace Selvolia.Medical.Objects
{
	/// <summary>
	/// Properties marked Ignore or IgnoreAttribute are left out of the table's columns, so only the
	/// plain auto-properties near the end of the class are stored.
	/// </summary>
	[TableAttribute("Rdv")]
	public class Rdv
		: EvbeTecMobileObject<Rdv>
		, IPlanningMatchableRdv
	{
		/// <summary>
		/// The base class reads and writes the identity through Id, while the stored value lives in
		/// RdvId. Ignoring Id keeps it from becoming a second column.
		/// </summary>
		[ IgnoreAttribute ]
		public override Guid Id
		{
			get
			{
				return RdvId;
			}
			set
			{
				RdvId = value;
			}
		}

		/// <summary>
		/// Timestamp bytes are forwarded to RdvTs. Setting this stores the given array reference as
		/// is, without copying it.
		/// </summary>
		[ IgnoreAttribute ]
		public override  byte[] TimeStampDatas
		{
			get
			{
				return RdvTs;
			}
			set
			{
				RdvTs = value;
			}
		}

		/// <summary>
		/// Forwarded to the RdvDt column.
		/// </summary>
		[ IgnoreAttribute ]
		public override DateTime TimeStamp
		{
			get
			{
				return RdvDt;
			}
			set
			{
				RdvDt = value;
			}
		}
		
		/// <summary>
		/// Forwarded to the RdvUs column.
		/// </summary>
		[ IgnoreAttribute ]
		public override Guid UserStamp
		{
			get
			{
				return RdvUs;
			}
			set
			{
				RdvUs = value;
			}
		}
		
		/// <summary>
		/// Fixed for every instance and has no setter, so it is never stored or copied.
		/// </summary>
		[ IgnoreAttribute ]
		public override eMedicalType MedicalType
		{
			get
			{
				return eMedicalType.Rdv;
			}
		}

		/// <summary>
		/// Always true for this type, whatever the field values.
		/// </summary>
		[ IgnoreAttribute ]
		public override bool ContainsHealthData
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// This property and the two source properties below are ignored by the database. They are
		/// also not touched by the copy constructor, InitWith, Merge or IsSame, so they keep their
		/// defaults on any copy.
		/// </summary>
		[ IgnoreAttribute ]
		public eRdvCareLocationSource CareLocationSource { get; set; }

		[ IgnoreAttribute ]
		public eRdvZoneSource ZoneSource { get; set; }

		[ IgnoreAttribute ]
		public eRdvHpSource HpSource { get; set; }
		
		/// <summary>
		/// RdvDateTime starts at 1899-12-31 instead of DateTime.MinValue. Both navigation
		/// collections start as empty sets, so code reading them never meets null on a new
		/// instance.
		/// </summary>
		public Rdv()
		{
			RdvDateTime = new DateTime(1899,12,31);
			RdvTreatmentCares = new HashSet<RdvTreatmentCare>();
			RdvAssociations = new HashSet<RdvAssociation>();
		}
		
		/// <summary>
		/// Runs this() first, so RdvTs is still null when the timestamp checks run. The net effect
		/// is that RdvTs takes _rhs.RdvTs whenever that is non-null, sharing the same array.
		/// Navigation objects are not copied, and the collections stay the fresh empty sets.
		/// </summary>
		public Rdv(Rdv _rhs)
			: this()
		{
			RdvId = _rhs.RdvId;
			if ((RdvTs == null && _rhs.RdvTs != null)
				|| (RdvTs != null && _rhs.RdvTs == null))
			{
				RdvTs = _rhs.RdvTs;
			}
			else if ((_rhs.RdvTs != null && RdvTs != null)
				&& !RdvTs.SequenceEqual(_rhs.RdvTs))
			{
				RdvTs = _rhs.RdvTs;
			}
			RdvUs = _rhs.RdvUs;
			RdvDt = _rhs.RdvDt;
			PatientId = _rhs.PatientId;
			HpExecuteId = _rhs.HpExecuteId;
			RdvDateTime = _rhs.RdvDateTime;
			RdvDuration = _rhs.RdvDuration;
			Title = _rhs.Title;
			Description = _rhs.Description;
			IsAllDay = _rhs.IsAllDay;
			State = _rhs.State;
			Type = _rhs.Type;
			ZoneId = _rhs.ZoneId;
			Note = _rhs.Note;
			InvoicedHpExecuteId = _rhs.InvoicedHpExecuteId;
			ReminderDone = _rhs.ReminderDone;
			ReminderDeleted = _rhs.ReminderDeleted;
			InvoicedZoneId = _rhs.InvoicedZoneId;
			RdvGeneratedDateTime = _rhs.RdvGeneratedDateTime;
			
			CareLocation = _rhs.CareLocation;
		}
		
		/// <summary>
		/// Copies _rhs into this instance and reports whether anything changed, starting from the
		/// base class's result. A field counts as changed only when its value actually differs,
		/// except in the navigation block further down.
		/// </summary>
		protected override bool InitWith(Rdv _rhs,
		                                 bool _includeNavigationProperties,
		                                 bool _includeMedicalProperties,
		                                 bool _includeTimeStampChanges)
		{
			var changes = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);
		
			// Id and stamp fields are copied only when medical properties are requested. A
			// timestamp difference marks a change only if _includeTimeStampChanges is set, though
			// the bytes are copied either way.
			if (_includeMedicalProperties)
			{
				if(RdvId != _rhs.RdvId)
				{
					RdvId = _rhs.RdvId;
					changes = true;
				}
				if ((RdvTs == null && _rhs.RdvTs != null)
					|| (RdvTs != null && _rhs.RdvTs == null))
				{
					RdvTs = _rhs.RdvTs;
					changes |= _includeTimeStampChanges;
				}
				else if ((_rhs.RdvTs != null && RdvTs != null)
					&& !RdvTs.SequenceEqual(_rhs.RdvTs))
				{
					RdvTs = _rhs.RdvTs;
					changes |= _includeTimeStampChanges;
				}
				// An empty Guid in _rhs never overwrites a known user stamp.
				if(RdvUs != _rhs.RdvUs
					&& _rhs.RdvUs != Guid.Empty)
				{
					RdvUs = _rhs.RdvUs;
					changes = true;
				}
				// Whole milliseconds are stripped before comparing. For example, 10:00:00.250 and
				// 10:00:00.900 both become 10:00:00.000, so they count as equal and RdvDt keeps
				// its current value.
				if(RdvDt.AddMilliseconds(-RdvDt.Millisecond) != _rhs.RdvDt.AddMilliseconds(-_rhs.RdvDt.Millisecond))
				{
					RdvDt = _rhs.RdvDt;
					changes = true;
				}
			}
			if(PatientId != _rhs.PatientId)
			{
				PatientId = _rhs.PatientId;
				changes = true;
			}
			if(HpExecuteId != _rhs.HpExecuteId)
			{
				HpExecuteId = _rhs.HpExecuteId;
				changes = true;
			}
			if(RdvDateTime.AddMilliseconds(-RdvDateTime.Millisecond) != _rhs.RdvDateTime.AddMilliseconds(-_rhs.RdvDateTime.Millisecond))
			{
				RdvDateTime = _rhs.RdvDateTime;
				changes = true;
			}
			if(RdvDuration != _rhs.RdvDuration)
			{
				RdvDuration = _rhs.RdvDuration;
				changes = true;
			}
			if(Title != _rhs.Title)
			{
				Title = _rhs.Title;
				changes = true;
			}
			if(Description != _rhs.Description)
			{
				Description = _rhs.Description;
				changes = true;
			}
			if(IsAllDay != _rhs.IsAllDay)
			{
				IsAllDay = _rhs.IsAllDay;
				changes = true;
			}
			if(State != _rhs.State)
			{
				State = _rhs.State;
				changes = true;
			}
			if(Type != _rhs.Type)
			{
				Type = _rhs.Type;
				changes = true;
			}
			if(ZoneId != _rhs.ZoneId)
			{
				ZoneId = _rhs.ZoneId;
				changes = true;
			}
			if(Note != _rhs.Note)
			{
				Note = _rhs.Note;
				changes = true;
			}
			if(InvoicedHpExecuteId != _rhs.InvoicedHpExecuteId)
			{
				InvoicedHpExecuteId = _rhs.InvoicedHpExecuteId;
				changes = true;
			}
			if(ReminderDone != _rhs.ReminderDone)
			{
				ReminderDone = _rhs.ReminderDone;
				changes = true;
			}
			if(ReminderDeleted != _rhs.ReminderDeleted)
			{
				ReminderDeleted = _rhs.ReminderDeleted;
				changes = true;
			}
			if(InvoicedZoneId != _rhs.InvoicedZoneId)
			{
				InvoicedZoneId = _rhs.InvoicedZoneId;
				changes = true;
			}
			// Null equals only null. Two non-null values are compared with milliseconds stripped,
			// so null against any date counts as a change.
			if((RdvGeneratedDateTime != null ? RdvGeneratedDateTime.Value.AddMilliseconds(-RdvGeneratedDateTime.Value.Millisecond) : RdvGeneratedDateTime)
				!= (_rhs.RdvGeneratedDateTime != null ? _rhs.RdvGeneratedDateTime.Value.AddMilliseconds(-_rhs.RdvGeneratedDateTime.Value.Millisecond) : _rhs.RdvGeneratedDateTime))
			{
				RdvGeneratedDateTime = _rhs.RdvGeneratedDateTime;
				changes = true;
			}
			if(CareLocation != _rhs.CareLocation)
			{
				CareLocation = _rhs.CareLocation;
				changes = true;
			}
			
			// Whenever navigation properties are included, this counts as a change even if every
			// reference is already equal. The collection instances from _rhs replace this
			// instance's own sets, so both objects then share them.
			if(_includeNavigationProperties)
			{
				changes = true;
				HpExecute = _rhs.HpExecute;
				Patient = _rhs.Patient;
				RdvTreatmentCares = _rhs.RdvTreatmentCares;
				Zone = _rhs.Zone;
				InvoicedHpExecute = _rhs.InvoicedHpExecute;
				InvoicedZone = _rhs.InvoicedZone;
				RdvAssociations = _rhs.RdvAssociations;
			}
			
			return changes;
		}

		/// <summary>
		/// Three-way merge: _historycalEntity is the common starting point, _editedEntity is the
		/// local edit and _updatedEntity is the incoming version. For each field, the edited value
		/// wins only if it differs from the historical value and the updated value still matches
		/// it; otherwise the updated value is taken. Example: Title historical "A", edited "B",
		/// updated "A" gives "B"; if updated is "C", the result is "C".
		/// </summary>
		protected override void Merge(Rdv _historycalEntity, Rdv _updatedEntity, Rdv _editedEntity)
		{
			base.Merge(_historycalEntity, _updatedEntity, _editedEntity);
			
			if(_historycalEntity.PatientId != _editedEntity.PatientId)
			{
				PatientId = _historycalEntity.PatientId == _updatedEntity.PatientId ? _editedEntity.PatientId : _updatedEntity.PatientId;
			}
			else
			{
				PatientId = _updatedEntity.PatientId;
			}
			
			if(_historycalEntity.HpExecuteId != _editedEntity.HpExecuteId)
			{
				HpExecuteId = _historycalEntity.HpExecuteId == _updatedEntity.HpExecuteId ? _editedEntity.HpExecuteId : _updatedEntity.HpExecuteId;
			}
			else
			{
				HpExecuteId = _updatedEntity.HpExecuteId;
			}
			
			// Unlike InitWith and IsSame, this comparison uses the full DateTime, milliseconds
			// included.
			if(_historycalEntity.RdvDateTime != _editedEntity.RdvDateTime)
			{
				if(_historycalEntity.RdvDateTime == _updatedEntity.RdvDateTime)
					RdvDateTime = _editedEntity.RdvDateTime;
				else
					RdvDateTime = _updatedEntity.RdvDateTime;
			}
			else
			{
				RdvDateTime = _updatedEntity.RdvDateTime;
			}
			
			if(_historycalEntity.RdvDuration != _editedEntity.RdvDuration)
			{
				RdvDuration = _historycalEntity.RdvDuration == _updatedEntity.RdvDuration ? _editedEntity.RdvDuration : _updatedEntity.RdvDuration;
			}
			else
			{
				RdvDuration = _updatedEntity.RdvDuration;
			}
			
			if(_historycalEntity.Title != _editedEntity.Title)
			{
				if(_historycalEntity.Title == _updatedEntity.Title)
					Title = _editedEntity.Title;
				else
					Title = _updatedEntity.Title;
			}
			else
			{
				Title = _updatedEntity.Title;
			}
			
			if(_historycalEntity.Description != _editedEntity.Description)
			{
				if(_historycalEntity.Description == _updatedEntity.Description)
					Description = _editedEntity.Description;
				else
					Description = _updatedEntity.Description;
			}
			else
			{
				Description = _updatedEntity.Description;
			}
			
			if(_historycalEntity.IsAllDay != _editedEntity.IsAllDay)
			{
				if(_historycalEntity.IsAllDay == _updatedEntity.IsAllDay)
					IsAllDay = _editedEntity.IsAllDay;
				else
					IsAllDay = _updatedEntity.IsAllDay;
			}
			else
			{
				IsAllDay = _updatedEntity.IsAllDay;
			}
			
			if(_historycalEntity.State != _editedEntity.State)
			{
				if(_historycalEntity.State == _updatedEntity.State)
					State = _editedEntity.State;
				else
					State = _updatedEntity.State;
			}
			else
			{
				State = _updatedEntity.State;
			}
			
			if(_historycalEntity.Type != _editedEntity.Type)
			{
				if(_historycalEntity.Type == _updatedEntity.Type)
					Type = _editedEntity.Type;
				else
					Type = _updatedEntity.Type;
			}
			else
			{
				Type = _updatedEntity.Type;
			}
			
			if(_historycalEntity.ZoneId != _editedEntity.ZoneId)
			{
				ZoneId = _historycalEntity.ZoneId == _updatedEntity.ZoneId ? _editedEntity.ZoneId : _updatedEntity.ZoneId;
			}
			else
			{
				ZoneId = _updatedEntity.ZoneId;
			}
			
			if(_historycalEntity.Note != _editedEntity.Note)
			{
				if(_historycalEntity.Note == _updatedEntity.Note)
					Note = _editedEntity.Note;
				else
					Note = _updatedEntity.Note;
			}
			else
			{
				Note = _updatedEntity.Note;
			}
			
			if(_historycalEntity.InvoicedHpExecuteId != _editedEntity.InvoicedHpExecuteId)
			{
				InvoicedHpExecuteId = _historycalEntity.InvoicedHpExecuteId == _updatedEntity.InvoicedHpExecuteId ? _editedEntity.InvoicedHpExecuteId : _updatedEntity.InvoicedHpExecuteId;
			}
			else
			{
				InvoicedHpExecuteId = _updatedEntity.InvoicedHpExecuteId;
			}
			
			if(_historycalEntity.ReminderDone != _editedEntity.ReminderDone)
			{
				ReminderDone = _historycalEntity.ReminderDone == _updatedEntity.ReminderDone ? _editedEntity.ReminderDone : _updatedEntity.ReminderDone;
			}
			else
			{
				ReminderDone = _updatedEntity.ReminderDone;
			}
			
			if(_historycalEntity.ReminderDeleted != _editedEntity.ReminderDeleted)
			{
				ReminderDeleted = _historycalEntity.ReminderDeleted == _updatedEntity.ReminderDeleted ? _editedEntity.ReminderDeleted : _updatedEntity.ReminderDeleted;
			}
			else
			{
				ReminderDeleted = _updatedEntity.ReminderDeleted;
			}
			
			if(_historycalEntity.InvoicedZoneId != _editedEntity.InvoicedZoneId)
			{
				InvoicedZoneId = _historycalEntity.InvoicedZoneId == _updatedEntity.InvoicedZoneId ? _editedEntity.InvoicedZoneId : _updatedEntity.InvoicedZoneId;
			}
			else
			{
				InvoicedZoneId = _updatedEntity.InvoicedZoneId;
			}
			
			// These are plain nullable comparisons: null equals only null, and milliseconds are
			// not stripped.
			if(_historycalEntity.RdvGeneratedDateTime != _editedEntity.RdvGeneratedDateTime)
			{
				RdvGeneratedDateTime = _historycalEntity.RdvGeneratedDateTime == _updatedEntity.RdvGeneratedDateTime ? _editedEntity.RdvGeneratedDateTime : _updatedEntity.RdvGeneratedDateTime;
			}
			else
			{
				RdvGeneratedDateTime = _updatedEntity.RdvGeneratedDateTime;
			}
			
			if(_historycalEntity.CareLocation != _editedEntity.CareLocation)
			{
				CareLocation = (_historycalEntity.CareLocation == _updatedEntity.CareLocation) ? _editedEntity.CareLocation : _updatedEntity.CareLocation;
			}
			else
			{
				CareLocation = _updatedEntity.CareLocation;
			}
			
			// Runs after all the per-field rules above, so any field it sets overrides what those
			// rules chose.
			MergePartial(_historycalEntity, _updatedEntity, _editedEntity);	
		}
		
		/// <summary>
		/// Sets HpExecuteId to the edited value whatever the rule at 291 picked. The historical and
		/// updated arguments are not read here.
		/// </summary>
		void MergePartial(Rdv _historycalEntity, Rdv _updatedEntity, Rdv _editedEntity)
		{
			HpExecuteId = _editedEntity.HpExecuteId;
		}

		/// <summary>
		/// Returns false at the first field that differs, after the base comparison passes. Unlike
		/// InitWith, RdvUs is compared even when one side is Guid.Empty, and a timestamp difference
		/// always counts.
		/// </summary>
		public override bool IsSame(Rdv _rhs, bool _includeMedicalProperties)
		{
			if (! base.IsSame(_rhs, _includeMedicalProperties))
				return false;

			if (_includeMedicalProperties)
			{
				if(RdvId != _rhs.RdvId)
					return false;
				// Covers the cases of exactly one side being null and of two arrays whose bytes
				// differ. Two nulls count as the same.
				if((RdvTs == null && _rhs.RdvTs != null)
					|| (RdvTs != null && _rhs.RdvTs == null)
					|| (_rhs.RdvTs != null && RdvTs != null && !RdvTs.SequenceEqual(_rhs.RdvTs)))
					return false;
				if(RdvUs != _rhs.RdvUs)
					return false;
				if(RdvDt.AddMilliseconds(-RdvDt.Millisecond) != _rhs.RdvDt.AddMilliseconds(-_rhs.RdvDt.Millisecond))
					return false;
			}
			if(PatientId != _rhs.PatientId)
				return false;
			if(HpExecuteId != _rhs.HpExecuteId)
				return false;
			if(RdvDateTime.AddMilliseconds(-RdvDateTime.Millisecond) != _rhs.RdvDateTime.AddMilliseconds(-_rhs.RdvDateTime.Millisecond))
				return false;
			if(RdvDuration != _rhs.RdvDuration)
				return false;
			if(Title != _rhs.Title)
				return false;
			if(Description != _rhs.Description)
				return false;
			if(IsAllDay != _rhs.IsAllDay)
				return false;
			if(State != _rhs.State)
				return false;
			if(Type != _rhs.Type)
				return false;
			if(ZoneId != _rhs.ZoneId)
				return false;
			if(Note != _rhs.Note)
				return false;
			if(InvoicedHpExecuteId != _rhs.InvoicedHpExecuteId)
				return false;
			if(ReminderDone != _rhs.ReminderDone)
				return false;
			if(ReminderDeleted != _rhs.ReminderDeleted)
				return false;
			if(InvoicedZoneId != _rhs.InvoicedZoneId)
				return false;
			if((RdvGeneratedDateTime != null ? RdvGeneratedDateTime.Value.AddMilliseconds(-RdvGeneratedDateTime.Value.Millisecond) : RdvGeneratedDateTime)
				!= (_rhs.RdvGeneratedDateTime != null ? _rhs.RdvGeneratedDateTime.Value.AddMilliseconds(-_rhs.RdvGeneratedDateTime.Value.Millisecond) : _rhs.RdvGeneratedDateTime))
				return false;
			if(CareLocation != _rhs.CareLocation)
				return false;
			
			return true;
		}
		/// <summary>
		/// Stored columns start here. The overrides above read and write RdvId, RdvTs, RdvUs and
		/// RdvDt.
		/// </summary>
		public Guid RdvId { get; set; }
		public byte[] RdvTs { get; set; }
		public Guid RdvUs { get; set; }
		public DateTime RdvDt { get; set; }
		public Guid? PatientId { get; set; }
		public Guid? HpExecuteId { get; set; }
		public DateTime RdvDateTime { get; set; }
		public short? RdvDuration { get; set; }
		
		/// <summary>
		/// With ConvertEmptyStringToNull set to false, consumers that honour this attribute keep an
		/// empty string as empty instead of turning it into null. The same applies to Description
		/// and Note.
		/// </summary>
		[ DisplayFormat(ConvertEmptyStringToNull=false) ]
		public string Title { get; set; }
		
		[ DisplayFormat(ConvertEmptyStringToNull=false) ]
		public string Description { get; set; }
		
		public bool IsAllDay { get; set; }
		public eRdvState State { get; set; }
		public eRdvType Type { get; set; }
		public Guid? ZoneId { get; set; }
		
		[ DisplayFormat(ConvertEmptyStringToNull=false) ]
		public string Note { get; set; }
		public Guid? InvoicedHpExecuteId { get; set; }
		public eReminderDelay? ReminderDone { get; set; }
		public eReminderDelay? ReminderDeleted { get; set; }
		public Guid? InvoicedZoneId { get; set; }
		public DateTime? RdvGeneratedDateTime { get; set; }
		public eRdvCareLocationType? CareLocation { get; set; }
		/// <summary>
		/// Loaded objects paired with the id columns above. Ignoring them means only the ids are
		/// stored.
		/// </summary>
		[ Ignore() ] public HpExecute HpExecute { get; set; }
		[ Ignore() ] public Patient Patient { get; set; }
		/// <summary>
		/// The private setter means only code in this class can replace the collection, which
		/// happens in the constructor and in InitWith.
		/// </summary>
		[ Ignore() ] public ICollection<RdvTreatmentCare> RdvTreatmentCares { get; private set; }
		[ Ignore() ] public Zone Zone { get; set; }
		[ Ignore() ] public HpExecute InvoicedHpExecute { get; set; }
		[ Ignore() ] public Zone InvoicedZone { get; set; }
		[ Ignore() ] public ICollection<RdvAssociation> RdvAssociations { get; private set; }
		
		/// <summary>
		/// A new array is built on each read. It holds the current collection instances, so it
		/// reflects any replacement made by InitWith.
		/// </summary>
		protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections
		{
			get
			{
				return new IEnumerable<IStructuredEntity>[] {
					RdvTreatmentCares,
					RdvAssociations
				};
			}
		}
		
		/// <summary>
		/// Each entry pairs an object setter, an object getter and a foreign-key id setter, all
		/// capturing this instance. The casts throw InvalidCastException if the base class passes
		/// an object of another type. HpExecute and InvoicedHpExecute share the HpExecute type, and
		/// Zone and InvoicedZone share Zone, but each writes its own id.
		/// </summary>
		protected override IEnumerable<NavigationProperty> NavigationProperties
		{
			get
			{
				return new NavigationProperty[] {
					new NavigationProperty(e => HpExecute = (HpExecute)e, () => HpExecute, id => HpExecuteId = id),
					new NavigationProperty(e => Patient = (Patient)e, () => Patient, id => PatientId = id),
					new NavigationProperty(e => Zone = (Zone)e, () => Zone, id => ZoneId = id),
					new NavigationProperty(e => InvoicedHpExecute = (HpExecute)e, () => InvoicedHpExecute, id => InvoicedHpExecuteId = id),
					new NavigationProperty(e => InvoicedZone = (Zone)e, () => InvoicedZone, id => InvoicedZoneId = id),
				};
			}
		}

		/// <summary>
		/// Not stored, and not handled by the copy constructor, InitWith, Merge or IsSame.
		/// </summary>
		[ IgnoreAttribute ]
		public bool IsArchived { get; set; }
	}
}
