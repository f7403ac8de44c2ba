/*
 * Models an absence period for a patient, stored in the SQLite table Absence. Copy,
 * change-tracking update, three-way merge and equality routines all walk the same list of fields.
 * The Absence-prefixed id, timestamp bytes, user stamp and timestamp date back the base-class Id,
 * TimeStampDatas, UserStamp and TimeStamp overrides. InitWith and IsSame handle those four only
 * when the medical-properties flag is set, and they compare dates with the millisecond component
 * removed. Merge compares dates exactly. Contains tests a date or an appointment against the
 * half-open range from StartDateTime to EndDateTime.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Selvolia.Data.Entity;
using SQLite;
using System.Linq;

namespace Selvolia.Medical.Objects
{
    [Table("Absence")]
    public class Absence : EvbeTecMobileObject<Absence>
    {
        /// <summary>
        /// Gives StartDateTime a fixed early default instead of DateTime's zero value; the copy
        /// constructor runs this first and then overwrites it.
        /// </summary>
        public Absence()
        {
            this.StartDateTime = new DateTime(1899, 12, 31);
        }

        /// <summary>
        /// Copies every stored column from _rhs but not the Patient reference. Because this()
        /// leaves AbsenceTs null, the timestamp branch assigns whenever _rhs.AbsenceTs is non-null,
        /// and the array reference is then shared with _rhs rather than duplicated.
        /// </summary>
        public Absence(Absence _rhs) : this()
        {
            this.AbsenceId = _rhs.AbsenceId;
            if ((this.AbsenceTs == null && _rhs.AbsenceTs != null) || (this.AbsenceTs != null && _rhs.AbsenceTs == null))
                this.AbsenceTs = _rhs.AbsenceTs;
            else if (_rhs.AbsenceTs != null && this.AbsenceTs != null && ! _rhs.AbsenceTs.SequenceEqual(this.AbsenceTs))
                this.AbsenceTs = _rhs.AbsenceTs;
            this.AbsenceUs = _rhs.AbsenceUs;
            this.AbsenceDt = _rhs.AbsenceDt;
            this.StartDateTime = _rhs.StartDateTime;
            this.EndDateTime = _rhs.EndDateTime;
            this.Reason = _rhs.Reason;
            this.ReasonText = _rhs.ReasonText;
            this.PatientId = _rhs.PatientId;
            this.DeleteRdvDuringAbsence = _rhs.DeleteRdvDuringAbsence;
        }

        /// <summary>
        /// Brings this instance in line with _rhs and returns true if anything differed here or the
        /// base call reported a change. The id, timestamp bytes, user stamp and timestamp date are
        /// compared and copied only when _includeMedicalProperties is set; the remaining columns
        /// always are.
        /// </summary>
        protected override bool InitWith(Absence _rhs, bool _includeNavigationProperties = false, bool _includeMedicalProperties = false, bool _includeTimeStampChanges = false)
        {
            bool hasChanged = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);
            if (_includeMedicalProperties)
            {
                if (this.AbsenceId != _rhs.AbsenceId)
                {
                    this.AbsenceId = _rhs.AbsenceId;
                    hasChanged = true;
                }
                if ((this.AbsenceTs == null && _rhs.AbsenceTs != null) || (this.AbsenceTs != null && _rhs.AbsenceTs == null))
                {
                    this.AbsenceTs = _rhs.AbsenceTs;
                    // A differing timestamp byte array is always copied, but it counts as a change
                    // only when the caller asked for timestamp changes.
                    hasChanged |= _includeTimeStampChanges;
                }
                else if (_rhs.AbsenceTs != null && this.AbsenceTs != null && ! _rhs.AbsenceTs.SequenceEqual(this.AbsenceTs))
                {
                    this.AbsenceTs = _rhs.AbsenceTs;
                    hasChanged |= _includeTimeStampChanges;
                }
                // An empty user stamp in _rhs never overwrites the current one and is not reported
                // as a change.
                if (this.AbsenceUs != _rhs.AbsenceUs && _rhs.AbsenceUs != System.Guid.Empty)
                {
                    this.AbsenceUs = _rhs.AbsenceUs;
                    hasChanged = true;
                }
                // Subtracting each value's Millisecond component leaves that part out of the
                // comparison: 10:00:00.250 and 10:00:00.900 compare equal, so nothing is copied
                // and no change is reported.
                if ((this.AbsenceDt.AddMilliseconds(-this.AbsenceDt.Millisecond)) != (_rhs.AbsenceDt.AddMilliseconds(-_rhs.AbsenceDt.Millisecond)))
                {
                    this.AbsenceDt = _rhs.AbsenceDt;
                    hasChanged = true;
                }
            }
            if ((this.StartDateTime.AddMilliseconds(-this.StartDateTime.Millisecond)) != (_rhs.StartDateTime.AddMilliseconds(-_rhs.StartDateTime.Millisecond)))
            {
                this.StartDateTime = _rhs.StartDateTime;
                hasChanged = true;
            }
            // Null and non-null count as different, while two non-null values are compared with
            // their millisecond component removed, as for StartDateTime.
            if ((this.EndDateTime == null && _rhs.EndDateTime != null) || (this.EndDateTime != null && _rhs.EndDateTime == null) ||
                (this.EndDateTime != null && _rhs.EndDateTime != null && (this.EndDateTime.Value.AddMilliseconds(-this.EndDateTime.Value.Millisecond)) != (_rhs.EndDateTime.Value.AddMilliseconds(-_rhs.EndDateTime.Value.Millisecond))))
            {
                this.EndDateTime = _rhs.EndDateTime;
                hasChanged = true;
            }
            if ((this.Reason != _rhs.Reason))
            {
                this.Reason = _rhs.Reason;
                hasChanged = true;
            }
            if ((this.ReasonText != _rhs.ReasonText))
            {
                this.ReasonText = _rhs.ReasonText;
                hasChanged = true;
            }
            if (this.PatientId != _rhs.PatientId)
            {
                this.PatientId = _rhs.PatientId;
                hasChanged = true;
            }
            if ((this.DeleteRdvDuringAbsence != _rhs.DeleteRdvDuringAbsence))
            {
                this.DeleteRdvDuringAbsence = _rhs.DeleteRdvDuringAbsence;
                hasChanged = true;
            }
            // Requesting navigation properties always reports a change, even when _rhs.Patient is
            // the same reference.
            if (_includeNavigationProperties)
            {
                hasChanged = true;
                this.Patient = _rhs.Patient;
            }
            return hasChanged;
        }

        /// <summary>
        /// Three-way merge of the non-stamp columns: _historycalEntity is the common starting
        /// point, _editedEntity the local edit and _updatedEntity the incoming version. A field
        /// keeps the edited value only if the edit changed it and the update did not; in every
        /// other case, including both sides changing it, the updated value wins. Example:
        /// historical Reason A, edited B, updated A gives B; if updated is C instead, the result is
        /// C.
        /// </summary>
        protected override void Merge(Absence _historycalEntity, Absence _updatedEntity, Absence _editedEntity)
        {
            base.Merge(_historycalEntity, _updatedEntity, _editedEntity);
            if (_historycalEntity.StartDateTime != _editedEntity.StartDateTime)
            {
                if (_historycalEntity.StartDateTime == _updatedEntity.StartDateTime)
                    this.StartDateTime = _editedEntity.StartDateTime;
                else
                    this.StartDateTime = _updatedEntity.StartDateTime;
            }
            else
                this.StartDateTime = _updatedEntity.StartDateTime;
            // Compared with exact nullable equality, so unlike in InitWith a millisecond
            // difference here counts as a change.
            if (_historycalEntity.EndDateTime != _editedEntity.EndDateTime)
            {
                if (_historycalEntity.EndDateTime == _updatedEntity.EndDateTime)
                    this.EndDateTime = _editedEntity.EndDateTime;
                else
                    this.EndDateTime = _updatedEntity.EndDateTime;
            }
            else
                this.EndDateTime = _updatedEntity.EndDateTime;
            if (_historycalEntity.Reason != _editedEntity.Reason)
            {
                if (_historycalEntity.Reason == _updatedEntity.Reason)
                    this.Reason = _editedEntity.Reason;
                else
                    this.Reason = _updatedEntity.Reason;
            }
            else
                this.Reason = _updatedEntity.Reason;
            if (_historycalEntity.ReasonText != _editedEntity.ReasonText)
            {
                if (_historycalEntity.ReasonText == _updatedEntity.ReasonText)
                    this.ReasonText = _editedEntity.ReasonText;
                else
                    this.ReasonText = _updatedEntity.ReasonText;
            }
            else
                this.ReasonText = _updatedEntity.ReasonText;
            if (_historycalEntity.PatientId != _editedEntity.PatientId)
            {
                if (_historycalEntity.PatientId == _updatedEntity.PatientId)
                    this.PatientId = _editedEntity.PatientId;
                else
                    this.PatientId = _updatedEntity.PatientId;
            }
            else
                this.PatientId = _updatedEntity.PatientId;
            if (_historycalEntity.DeleteRdvDuringAbsence != _editedEntity.DeleteRdvDuringAbsence)
            {
                if (_historycalEntity.DeleteRdvDuringAbsence == _updatedEntity.DeleteRdvDuringAbsence)
                    this.DeleteRdvDuringAbsence = _editedEntity.DeleteRdvDuringAbsence;
                else
                    this.DeleteRdvDuringAbsence = _updatedEntity.DeleteRdvDuringAbsence;
            }
            else
                this.DeleteRdvDuringAbsence = _updatedEntity.DeleteRdvDuringAbsence;
        }

        /// <summary>
        /// Returns false at the first differing field. Stamp columns are checked only with
        /// _includeMedicalProperties, and here the user stamp must match exactly, Guid.Empty
        /// included, unlike InitWith, which skips an empty incoming stamp.
        /// </summary>
        public override bool IsSame(Absence _rhs, bool _includeMedicalProperties = false)
        {
            if (!base.IsSame(_rhs, _includeMedicalProperties)) return false;

            if (_includeMedicalProperties)
            {
                if (this.AbsenceId != _rhs.AbsenceId) return false;
                if ((this.AbsenceTs == null && _rhs.AbsenceTs != null) || (this.AbsenceTs != null && _rhs.AbsenceTs == null) ||
                    (this.AbsenceTs != null && _rhs.AbsenceTs != null && !_rhs.AbsenceTs.SequenceEqual(this.AbsenceTs)))
                    return false;
                if (this.AbsenceUs != _rhs.AbsenceUs) return false;
                if ((this.AbsenceDt.AddMilliseconds(-this.AbsenceDt.Millisecond)) != (_rhs.AbsenceDt.AddMilliseconds(-_rhs.AbsenceDt.Millisecond))) return false;
            }
            if ((this.StartDateTime.AddMilliseconds(-this.StartDateTime.Millisecond)) != (_rhs.StartDateTime.AddMilliseconds(-_rhs.StartDateTime.Millisecond))) return false;
            if ((this.EndDateTime == null && _rhs.EndDateTime != null) || (this.EndDateTime != null && _rhs.EndDateTime == null) ||
                (this.EndDateTime != null && _rhs.EndDateTime != null && (this.EndDateTime.Value.AddMilliseconds(-this.EndDateTime.Value.Millisecond)) != (_rhs.EndDateTime.Value.AddMilliseconds(-_rhs.EndDateTime.Value.Millisecond)))) return false;
            if (this.Reason != _rhs.Reason) return false;
            if (this.ReasonText != _rhs.ReasonText) return false;
            if (this.PatientId != _rhs.PatientId) return false;
            if (this.DeleteRdvDuringAbsence != _rhs.DeleteRdvDuringAbsence) return false;
            return true;
        }

        public System.Guid AbsenceId
        {
            get;
            set;
        }

        public byte[] AbsenceTs
        {
            get;
            set;
        }

        public System.Guid AbsenceUs
        {
            get;
            set;
        }

        public System.DateTime AbsenceDt
        {
            get;
            set;
        }

        public System.DateTime StartDateTime
        {
            get;
            set;
        }

        public System.Nullable<System.DateTime> EndDateTime
        {
            get;
            set;
        }

        public eAbsenceReason Reason
        {
            get;
            set;
        }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string ReasonText
        {
            get;
            set;
        }

        public System.Guid PatientId
        {
            get;
            set;
        }

        public bool DeleteRdvDuringAbsence
        {
            get;
            set;
        }

        /// <summary>
        /// Excluded from the SQLite table; only PatientId is stored, and the reference is filled
        /// through NavigationProperties or InitWith.
        /// </summary>
        [Ignore]
        public Patient Patient
        {
            get;
            set;
        }

        /// <summary>
        /// Absence has no child collections, so an empty sequence is returned.
        /// </summary>
        protected override IEnumerable<IEnumerable<Data.Entity.IStructuredEntity>> NavigationCollections
        {
            get
            {
                return new IEnumerable<Data.Entity.IStructuredEntity>[] { };
            }
        }

        /// <summary>
        /// One entry for Patient, built from a setter, a getter and a callback that writes the key
        /// into PatientId. Each read creates a new array and new lambdas.
        /// </summary>
        protected override IEnumerable<NavigationProperty> NavigationProperties
        {
            get
            {
                return new NavigationProperty[] { new NavigationProperty((e) => { this.Patient = (Patient)e; }, () => { return this.Patient; }, (id)=> { this.PatientId = id;  } ) };
            }
        }

        /// <summary>
        /// The base-class identity and stamp members map onto the Absence-prefixed columns and are
        /// marked Ignore so the same values are not mapped as extra columns.
        /// </summary>
        [Ignore]
        public override Guid Id
        {
            get { return AbsenceId; }
            set { AbsenceId = value; }
        }

        [Ignore]
        public override byte[] TimeStampDatas
        {
            get { return AbsenceTs; }
            set { AbsenceTs = value; }
        }

        [Ignore]
        public override DateTime TimeStamp
        {
            get { return AbsenceDt; }
            set { AbsenceDt = value; }
        }

        [Ignore]
        public override Guid UserStamp
        {
            get { return AbsenceUs; }
            set { AbsenceUs = value; }
        }

        [Ignore]
        public override eMedicalType MedicalType
        {
            get { return eMedicalType.Absence; }
        }

        /// <summary>
        /// Constant false for every Absence instance.
        /// </summary>
        [Ignore]
        public override bool ContainsHealthData
        {
            get { return false; }
        }

        /// <summary>
        /// Delegates to the DateTime overload using the appointment's RdvDateTime.
        /// </summary>
        public bool Contains(IPlanningMatchableRdv r) 
        {
            return Contains(r.RdvDateTime);
        }

        /// <summary>
        /// Half-open range: StartDateTime is included, EndDateTime is excluded, and a null
        /// EndDateTime leaves the range open. With start 09:00 and end 12:00, 09:00 matches and
        /// 12:00 does not; with no end, any time from 09:00 on matches.
        /// </summary>
        public bool Contains(DateTime dt)
        {
            return (this.StartDateTime <= dt) && (this.EndDateTime == null || dt < this.EndDateTime.Value);
        }

    }
}
