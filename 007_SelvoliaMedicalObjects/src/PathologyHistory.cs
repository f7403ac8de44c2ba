/*
 * Defines a pathology history record for a patient, mapped to the SQLite table PathologyHistory,
 * with optional start and end dates, a manual-creation flag and links to a Patient and a set of
 * Prescriptions. Id, TimeStampDatas, TimeStamp and UserStamp only forward to the prefixed columns.
 * InitWith syncs another instance into this one and reports changes, Merge resolves three versions
 * field by field, and IsSame compares two instances; each calls its base version first. The
 * navigation overrides expose Prescriptions as a child collection and describe the Patient link,
 * whose id setter writes PatientId.
 */
using Selvolia.Data.Entity;
using Selvolia.Medical.Contract;
using SQLite;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Selvolia.Medical.Objects
{
    [Table("PathologyHistory")]
    public class PathologyHistory : EvbeTecMobileObject<PathologyHistory>
    {
        #region IMedicalEntity Members

        /// <summary>
        /// Marked Ignore because it only forwards to PathologyHistoryId, which is the stored
        /// column; the other forwarding overrides follow the same pattern.
        /// </summary>
        [Ignore]
        public override Guid Id 
        {
            get { return PathologyHistoryId; }
            set { PathologyHistoryId = value; }
        }

        [Ignore]
        public override byte[] TimeStampDatas
        {
            get { return PathologyHistoryTs; }
            set { PathologyHistoryTs = value; }
        }

        [Ignore]
        public override DateTime TimeStamp
        {
            get { return PathologyHistoryDt; }
            set { PathologyHistoryDt = value; }
        }

        [Ignore]
        public override Guid UserStamp
        {
            get { return PathologyHistoryUs; }
            set { PathologyHistoryUs = value; }
        }

        [Ignore]
        public override eMedicalType MedicalType 
        {
            get { return eMedicalType.PathologyHistory; }
        }

        [Ignore]
        public override bool ContainsHealthData
        {
            get
            {
                // The record carries illness history, so it holds health data.
                return true;
            }
        }

        #endregion

        /// <summary>
        /// Creates an empty Prescriptions set so NavigationCollections yields an empty collection
        /// rather than null for a new instance; Patient stays null.
        /// </summary>
        public PathologyHistory()
        {
            Prescriptions = new HashSet<Prescription>();
        }

        /// <summary>
        /// Copies the columns from _rhs but not Patient or Prescriptions, so the copy keeps its own
        /// empty set. As this() leaves the timestamp null, the timestamp branches amount to taking
        /// _rhs's array reference when it is non-null.
        /// </summary>
        public PathologyHistory(PathologyHistory _rhs)
            : this()
        {
            PathologyHistoryId = _rhs.PathologyHistoryId;
            if ((PathologyHistoryTs == null && _rhs.PathologyHistoryTs != null) || (PathologyHistoryTs != null && _rhs.PathologyHistoryTs == null))
            {
                PathologyHistoryTs = _rhs.PathologyHistoryTs;
            }
            else if (_rhs.PathologyHistoryTs != null && PathologyHistoryTs != null && !PathologyHistoryTs.SequenceEqual(_rhs.PathologyHistoryTs))
            {
                PathologyHistoryTs = _rhs.PathologyHistoryTs;
            }
            PathologyHistoryUs = _rhs.PathologyHistoryUs;
            PathologyHistoryDt = _rhs.PathologyHistoryDt;
            PathologyId = _rhs.PathologyId;
            PatientId = _rhs.PatientId;
            EndDate = _rhs.EndDate;
            StartDate = _rhs.StartDate;
            ManuallyCreated = _rhs.ManuallyCreated;
            
        }

        /// <summary>
        /// Syncs _rhs into this instance and returns whether something counted as a change. Key,
        /// timestamp, user stamp and record date need _includeMedicalProperties; PathologyId,
        /// PatientId, both dates and ManuallyCreated are always compared and copied.
        /// </summary>
        protected override bool InitWith(PathologyHistory _rhs,
                                         bool _includeNavigationProperties,
                                         bool _includeMedicalProperties,
                                         bool _includeTimeStampChanges)
        {
            bool _modified = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);

            {//medical properties
                if (_includeMedicalProperties)
                {
                    if (PathologyHistoryId != _rhs.PathologyHistoryId)
                    {
                        PathologyHistoryId = _rhs.PathologyHistoryId;
                        _modified = true;
                    }
                    if ((PathologyHistoryTs == null && _rhs.PathologyHistoryTs != null) || (PathologyHistoryTs != null && _rhs.PathologyHistoryTs == null))
                    {
                        PathologyHistoryTs = _rhs.PathologyHistoryTs;
                        // The timestamp is copied whenever it differs but only counts as a
                        // modification when _includeTimeStampChanges is set.
                        _modified |= _includeTimeStampChanges;
                    }
                    else if (_rhs.PathologyHistoryTs != null && PathologyHistoryTs != null && !PathologyHistoryTs.SequenceEqual(_rhs.PathologyHistoryTs))
                    {
                        PathologyHistoryTs = _rhs.PathologyHistoryTs;
                        _modified |= _includeTimeStampChanges;
                    }
                    // An empty incoming user stamp is ignored, keeping the current one.
                    if (PathologyHistoryUs != _rhs.PathologyHistoryUs && _rhs.PathologyHistoryUs != Guid.Empty)
                    {
                        PathologyHistoryUs = _rhs.PathologyHistoryUs;
                        _modified = true;
                    }
                    // Compared to the whole second: 08:30:15.100 and 08:30:15.950 are equal once
                    // milliseconds are removed, so no copy happens.
                    if (PathologyHistoryDt.AddMilliseconds(-PathologyHistoryDt.Millisecond) != _rhs.PathologyHistoryDt.AddMilliseconds(-_rhs.PathologyHistoryDt.Millisecond))
                    {
                        PathologyHistoryDt = _rhs.PathologyHistoryDt;
                        _modified = true;
                    }
                }
                if (PathologyId != _rhs.PathologyId)
                {
                    PathologyId = _rhs.PathologyId;
                    _modified = true;
                }
                if (PatientId != _rhs.PatientId)
                {
                    PatientId = _rhs.PatientId;
                    _modified = true;
                }
                // Nullable date test: when both have a value they are compared with milliseconds
                // removed; when both are null there is no change; when only one side has a value
                // it counts as a change, so clearing an end date to null is copied.
                if (EndDate.HasValue.Equals(_rhs.EndDate.HasValue) ? (EndDate.HasValue) ? EndDate.Value.AddMilliseconds(-EndDate.Value.Millisecond) != _rhs.EndDate.Value.AddMilliseconds(-_rhs.EndDate.Value.Millisecond) : false : true)
                {
                    EndDate = _rhs.EndDate;
                    _modified = true;
                }
                if (StartDate.HasValue.Equals(_rhs.StartDate.HasValue) ? (StartDate.HasValue) ? StartDate.Value.AddMilliseconds(-StartDate.Value.Millisecond) != _rhs.StartDate.Value.AddMilliseconds(-_rhs.StartDate.Value.Millisecond) : false : true)
                {
                    StartDate = _rhs.StartDate;
                    _modified = true;
                }
                if (ManuallyCreated != _rhs.ManuallyCreated)
                {
                    ManuallyCreated = _rhs.ManuallyCreated;
                    _modified = true;
                }
            }//medical properties

            //nav properties
            if (_includeNavigationProperties)
            {
                // Navigation members are taken by reference from _rhs, so both instances then
                // share one Patient and one Prescriptions collection, and the result is true
                // whether or not they differed.
                _modified = true;
                Patient = _rhs.Patient;
                Prescriptions = _rhs.Prescriptions;
            }
            
            return _modified;
        }

        /// <summary>
        /// Three-way merge with _historycalEntity as the common base: for each field the edited
        /// value is kept only when it changed from the base while the updated one did not; in every
        /// other case, including both changing, the updated value wins. Key, stamp and navigation
        /// members are not handled in this override.
        /// </summary>
        protected override void Merge(PathologyHistory _historycalEntity, PathologyHistory _updatedEntity, PathologyHistory _editedEntity)
        {
            base.Merge(_historycalEntity, _updatedEntity, _editedEntity);

            if (_historycalEntity.PathologyId != _editedEntity.PathologyId)
            {
                if (_historycalEntity.PathologyId == _updatedEntity.PathologyId)
                    PathologyId = _editedEntity.PathologyId;
                else
                    PathologyId = _updatedEntity.PathologyId;
            }
            else
                PathologyId = _updatedEntity.PathologyId;
            if (_historycalEntity.PatientId != _editedEntity.PatientId)
            {
                if (_historycalEntity.PatientId == _updatedEntity.PatientId)
                    PatientId = _editedEntity.PatientId;
                else
                    PatientId = _updatedEntity.PatientId;
            }
            else
                PatientId = _updatedEntity.PatientId;
            // Here the nullable dates are compared exactly, milliseconds included, unlike InitWith
            // and IsSame, so an edit differing only in milliseconds still counts as a change
            // against the base.
            if (_historycalEntity.EndDate != _editedEntity.EndDate)
            {
                if (_historycalEntity.EndDate == _updatedEntity.EndDate)
                    EndDate = _editedEntity.EndDate;
                else
                    EndDate = _updatedEntity.EndDate;
            }
            else
                EndDate = _updatedEntity.EndDate;
            if (_historycalEntity.StartDate != _editedEntity.StartDate)
            {
                if (_historycalEntity.StartDate == _updatedEntity.StartDate)
                    StartDate = _editedEntity.StartDate;
                else
                    StartDate = _updatedEntity.StartDate;
            }
            else
                StartDate = _updatedEntity.StartDate;
            // Example: base false, edited true, updated false gives true; if updated is also true
            // the result is true either way.
            if (_historycalEntity.ManuallyCreated != _editedEntity.ManuallyCreated)
            {
                if (_historycalEntity.ManuallyCreated == _updatedEntity.ManuallyCreated)
                    ManuallyCreated = _editedEntity.ManuallyCreated;
                else
                    ManuallyCreated = _updatedEntity.ManuallyCreated;
            }
            else
                ManuallyCreated = _updatedEntity.ManuallyCreated;
        }

        /// <summary>
        /// Stops at the first difference. With _includeMedicalProperties it also checks the key,
        /// timestamp bytes, user stamp and record date to the second; an empty user stamp is
        /// compared like any other value.
        /// </summary>
        public override bool IsSame(PathologyHistory _rhs, bool _includeMedicalProperties)
        {
            if (!base.IsSame(_rhs, _includeMedicalProperties))
                return false;

            if (_includeMedicalProperties)
            {
                if (PathologyHistoryId != _rhs.PathologyHistoryId)
                    return false;

                if ((PathologyHistoryTs == null && _rhs.PathologyHistoryTs != null) || (PathologyHistoryTs != null && _rhs.PathologyHistoryTs == null))
                    return false;
                else if (PathologyHistoryTs != null && _rhs.PathologyHistoryTs != null && !PathologyHistoryTs.SequenceEqual(_rhs.PathologyHistoryTs))
                    return false;
                if (PathologyHistoryUs != _rhs.PathologyHistoryUs)
                    return false;
                if (PathologyHistoryDt.AddMilliseconds(-PathologyHistoryDt.Millisecond) != _rhs.PathologyHistoryDt.AddMilliseconds(-_rhs.PathologyHistoryDt.Millisecond))
                    return false;
            }
            if (PathologyId != _rhs.PathologyId)
                return false;
            if (PatientId != _rhs.PatientId)
                return false;
            // Same three-case nullable test as in InitWith: a value on one side and null on the
            // other makes the records differ.
            if (EndDate.HasValue.Equals(_rhs.EndDate.HasValue) ? (EndDate.HasValue) ? EndDate.Value.AddMilliseconds(-EndDate.Value.Millisecond) != _rhs.EndDate.Value.AddMilliseconds(-_rhs.EndDate.Value.Millisecond) : false : true)
                return false;
            if (StartDate.HasValue.Equals(_rhs.StartDate.HasValue) ? (StartDate.HasValue) ? StartDate.Value.AddMilliseconds(-StartDate.Value.Millisecond) != _rhs.StartDate.Value.AddMilliseconds(-_rhs.StartDate.Value.Millisecond) : false : true)
                return false;
            if (ManuallyCreated != _rhs.ManuallyCreated)
                return false;

            return true;
        }

        #region Table Members

        public Guid PathologyHistoryId { get; set; }

        public byte[] PathologyHistoryTs { get; set; }

        public Guid PathologyHistoryUs { get; set; }

        public DateTime PathologyHistoryDt { get; set; }

        public Guid PathologyId { get; set; }

        public Guid PatientId { get; set; }

        public DateTime? EndDate { get; set; }

        public DateTime? StartDate { get; set; }

        public Boolean ManuallyCreated { get; set; }

        #endregion

        #region Refs

        /// <summary>
        /// Not mapped to a column; tied to PatientId through the navigation property described
        /// below.
        /// </summary>
        [Ignore]
        public Patient Patient { get; set; }
        /// <summary>
        /// Not mapped; only replaced from inside the class, by the constructor or by InitWith
        /// taking _rhs's collection.
        /// </summary>
        [Ignore]
        public ICollection<Prescription> Prescriptions { get; private set; }


        /// <summary>
        /// Lists Prescriptions as the only child collection of this record.
        /// </summary>
        protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections
        {
            get
            {
                return new IEnumerable<IStructuredEntity>[] {
                    Prescriptions
                };
            }
        }

        protected override IEnumerable<NavigationProperty> NavigationProperties
        {
            get
            {                
                // Describes the Patient link with three lambdas: one assigns an entity to Patient
                // through a cast, which throws InvalidCastException for a non-null entity of
                // another type, one reads Patient, and one writes a Guid into PatientId.
                return new NavigationProperty[] { new NavigationProperty(e => Patient = (Patient)e,
                                                                         () => Patient,
                                                                         id => PatientId = id) };
            }
        }

        #endregion
    }
}
