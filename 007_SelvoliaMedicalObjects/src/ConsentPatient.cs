/*
 * Holds one patient consent record for SQLite storage: its creation date, a consent type, and
 * links to a Patient and an Hp, along with an id, timestamp bytes, a user stamp and a date stamp.
 * The copy constructor clones the scalar columns, InitWith overlays another instance and reports
 * whether anything changed, Merge does a three-way merge of the business columns, and IsSame
 * compares values. The IEntity overrides route the generic Id and stamp names to this table's
 * columns, and the navigation members expose the two related entities by id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Selvolia.Data.Entity;
using Selvolia.Dmp.Contract;
using SQLite;

namespace Selvolia.Medical.Objects
{
    /// <summary>
    /// Rows go to the SQLite table ConsentPatient; members marked SQLite.Ignore get no column.
    /// </summary>
    [Table("ConsentPatient")]
    public class ConsentPatient : EvbeTecMobileObject<ConsentPatient>
    {
        public ConsentPatient()
        {
            // Until it is set, a new record's creation date is 31 December 1899 instead of
            // DateTime's default year 1; the copy constructor and InitWith overwrite it.
            CreationDate = new DateTime(1899, 12, 31);
        }

        #region Equal/Merge/Copy/Functions

        /// <summary>
        /// Copies scalar columns only; Patient and Hp are left unset on the copy.
        /// </summary>
        public ConsentPatient(ConsentPatient _rhs) : this()
        {
            ConsentPatientId = _rhs.ConsentPatientId;
            // The timestamp is taken when null-ness or byte content differs, and the array
            // reference is shared rather than cloned.
            if((ConsentPatientTs == null && _rhs.ConsentPatientTs != null) || 
                (ConsentPatientTs != null && _rhs.ConsentPatientTs == null))
            {
                ConsentPatientTs = _rhs.ConsentPatientTs;
            }
            else if ((_rhs.ConsentPatientTs != null && ConsentPatientTs != null) && !ConsentPatientTs.SequenceEqual(_rhs.ConsentPatientTs))
            {
                ConsentPatientTs = _rhs.ConsentPatientTs;
            }
            ConsentPatientUs = _rhs.ConsentPatientUs;
            ConsentPatientDt = _rhs.ConsentPatientDt;
            CreationDate = _rhs.CreationDate;
            TypeConsent = _rhs.TypeConsent;
            PatientId = _rhs.PatientId;
            HpId = _rhs.HpId;
        }

        /// <summary>
        /// Overlays _rhs and returns true when something counted as a change. Id and stamp columns
        /// are handled only under _includeMedicalProperties, while the consent columns are always
        /// compared and copied.
        /// </summary>
        protected override bool InitWith(ConsentPatient _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges)
        {
            bool result = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);
            if (_includeMedicalProperties)
            {
                if (ConsentPatientId != _rhs.ConsentPatientId)
                {
                    ConsentPatientId = _rhs.ConsentPatientId;
                    result = true;
                }
                if ((ConsentPatientTs == null && _rhs.ConsentPatientTs != null) ||
                    (ConsentPatientTs != null && _rhs.ConsentPatientTs == null))
                {
                    ConsentPatientTs = _rhs.ConsentPatientTs;
                    // A timestamp difference flags a change only when _includeTimeStampChanges is
                    // true; the bytes are copied regardless.
                    result |= _includeTimeStampChanges;
                }
                else if ((_rhs.ConsentPatientTs != null && ConsentPatientTs != null) && !ConsentPatientTs.SequenceEqual(_rhs.ConsentPatientTs))
                {
                    ConsentPatientTs = _rhs.ConsentPatientTs;
                    result |= _includeTimeStampChanges;
                }
                // Guid.Empty from _rhs never erases a known user stamp.
                if ((ConsentPatientUs != _rhs.ConsentPatientUs) && (_rhs.ConsentPatientUs != Guid.Empty))
                {
                    ConsentPatientUs = _rhs.ConsentPatientUs;
                    result = true;
                }    
                // Whole milliseconds are dropped before comparing: 08:15:30.120 and 08:15:30.870
                // count as equal and the local value is kept.
                if(ConsentPatientDt.AddMilliseconds(-ConsentPatientDt.Millisecond) != _rhs.ConsentPatientDt.AddMilliseconds(-_rhs.ConsentPatientDt.Millisecond))
                {
                    ConsentPatientDt = _rhs.ConsentPatientDt;
                    result = true;
                }
            }

            // CreationDate gets the same millisecond-stripped test even outside the medical block,
            // so 10:00:00.400 arriving over 10:00:00.000 neither replaces the value nor flags a
            // change.
            if(CreationDate.AddMilliseconds(-CreationDate.Millisecond) != _rhs.CreationDate.AddMilliseconds(-_rhs.CreationDate.Millisecond))
            {
                CreationDate = _rhs.CreationDate;
                result = true;
            }
            if (TypeConsent != _rhs.TypeConsent)
            {
                TypeConsent = _rhs.TypeConsent;
                result = true;
            }
            if (PatientId != _rhs.PatientId)
            {
                PatientId = _rhs.PatientId;
                result = true;
            }
            if (HpId != _rhs.HpId)
            {
                HpId = _rhs.HpId;
                result = true;
            }
            // With navigation included the result is true unconditionally, and Patient and Hp
            // become the same references held by _rhs.
            if (_includeNavigationProperties)
            {
                result = true;
                Patient = _rhs.Patient;
                Hp = _rhs.Hp;
            }
            return result;
        }

        /// <summary>
        /// Three-way merge: a column keeps the local edit only if it differs from the historical
        /// value while the update still matches it; in every other case, including a conflict, the
        /// updated value wins. CreationDate is compared here at full precision, so a few
        /// milliseconds of difference count as an edit.
        /// </summary>
        protected override void Merge(ConsentPatient _historycalEntity, ConsentPatient _updatedEntity, ConsentPatient _editedEntity)
        {
            base.Merge(_historycalEntity, _updatedEntity, _editedEntity);
            if (_historycalEntity.CreationDate != _editedEntity.CreationDate)
            {
                if (_historycalEntity.CreationDate == _updatedEntity.CreationDate)
                    CreationDate = _editedEntity.CreationDate;
                else
                    CreationDate = _updatedEntity.CreationDate;
            }
            else
                CreationDate = _updatedEntity.CreationDate;
            if (_historycalEntity.TypeConsent != _editedEntity.TypeConsent)
            {
                if (_historycalEntity.TypeConsent == _updatedEntity.TypeConsent)
                    TypeConsent = _editedEntity.TypeConsent;
                else
                    TypeConsent = _updatedEntity.TypeConsent;
            }
            else
                TypeConsent = _updatedEntity.TypeConsent;
            if (_historycalEntity.PatientId != _editedEntity.PatientId)
            {
                if (_historycalEntity.PatientId == _updatedEntity.PatientId)
                    PatientId = _editedEntity.PatientId;
                else
                    PatientId = _updatedEntity.PatientId;
            }
            else
                PatientId = _updatedEntity.PatientId;
            if (_historycalEntity.HpId != _editedEntity.HpId)
            {
                if (_historycalEntity.HpId == _updatedEntity.HpId)
                    HpId = _editedEntity.HpId;
                else
                    HpId = _updatedEntity.HpId;
            }
            else
                HpId = _updatedEntity.HpId;
        }

        /// <summary>
        /// Compares values and stops at the first difference; the user stamp is compared strictly,
        /// Guid.Empty included, and navigation properties are not compared.
        /// </summary>
        public override bool IsSame(ConsentPatient _rhs, bool _includeMedicalProperties)
        {
            if (!base.IsSame(_rhs, _includeMedicalProperties))
                return false;
            if (_includeMedicalProperties)
            {

                if (ConsentPatientId != _rhs.ConsentPatientId)
                    return false;

                if((ConsentPatientTs == null && _rhs.ConsentPatientTs != null) || 
                    (ConsentPatientTs != null && _rhs.ConsentPatientTs == null) || 
                    (ConsentPatientTs != null && _rhs.ConsentPatientTs != null && !ConsentPatientTs.SequenceEqual(_rhs.ConsentPatientTs)))
                    return false;

                if (ConsentPatientUs != _rhs.ConsentPatientUs)
                    return false;

                if (ConsentPatientDt.AddMilliseconds(-ConsentPatientDt.Millisecond) != _rhs.ConsentPatientDt.AddMilliseconds(-_rhs.ConsentPatientDt.Millisecond))
                    return false;
            }

            // Millisecond-stripped, matching InitWith, so a creation date that InitWith left alone
            // also compares as the same here.
            if (CreationDate.AddMilliseconds(-CreationDate.Millisecond) != _rhs.CreationDate.AddMilliseconds(-_rhs.CreationDate.Millisecond))
                return false;

            if (TypeConsent != _rhs.TypeConsent)
                return false;

            if (PatientId != _rhs.PatientId)
                return false;

            if (HpId != _rhs.HpId)
                return false;

            return true;
        }
        #endregion

        #region Primitive Properties
    
        public System.Guid ConsentPatientId { get; set; }
    
        /// <summary>
        /// Raw timestamp bytes, which may be null and are compared by content.
        /// </summary>
        public byte[] ConsentPatientTs { get; set; }
    
        public System.Guid ConsentPatientUs { get; set; }
    
        public System.DateTime ConsentPatientDt { get; set; }
    
        public System.DateTime CreationDate { get; set; }
    
        /// <summary>
        /// Compared with plain equality in every method, so any change of enum value counts.
        /// </summary>
        public eConsent TypeConsent { get; set; }
    
        public System.Guid PatientId { get; set; }
    
        public System.Guid HpId { get; set; }

        #endregion
        #region Navigation Properties
    	[SQLite.Ignore]
        public Patient Patient { get; set; }
    
        [SQLite.Ignore]
        public Hp Hp { get; set; }

        protected override System.Collections.Generic.IEnumerable<System.Collections.Generic.IEnumerable<IStructuredEntity>> NavigationCollections
        {
            get
            {
                // There are no child collections, so this returns an empty array instead of null.
                return new System.Collections.Generic.IEnumerable<IStructuredEntity>[0];
            }
        }

        protected override IEnumerable<NavigationProperty> NavigationProperties
        {
            get
            {
                // Two entries, Patient then Hp, each with an entity setter that casts its
                // argument, a getter, and a setter for PatientId or HpId.
                return new NavigationProperty[]
                {
                    new NavigationProperty(e => Patient = (Patient) e, () => Patient, id => PatientId = id), 
                    new NavigationProperty(e => Hp = (Hp) e, () => Hp, id => HpId = id)
                };
            }
        }

        #endregion
        #region IEntity

        /// <summary>
        /// These overrides map the generic IEntity names onto this table's columns and are ignored
        /// by SQLite so no column is duplicated.
        /// </summary>
        [SQLite.Ignore]
        public override Guid Id
        {
            get { return ConsentPatientId; }
            set { ConsentPatientId = value; }
        }

        [SQLite.Ignore]
        public override byte[] TimeStampDatas
        {
            get { return ConsentPatientTs; }
            set { ConsentPatientTs = value; }
        }

        [SQLite.Ignore]
        public override DateTime TimeStamp
        {
            get { return ConsentPatientDt; }
            set { ConsentPatientDt = value; }
        }

        [SQLite.Ignore]
        public override Guid UserStamp
        {
            get { return ConsentPatientUs; }
            set { ConsentPatientUs = value; }
        }

        [SQLite.Ignore]
        public override eMedicalType MedicalType
        {
            get { return eMedicalType.ConsentPatient; }
        }

        [SQLite.Ignore]
        public override bool ContainsHealthData
        {
            // Consent records are always reported as holding no health data.
            get { return false; }
        }

        #endregion
    }
}
