/*
 * Defines the Replacement record, a SQLite-mapped entity with a start date, an optional end date
 * and a link to an HpExecute. The generic base class calls its overrides to copy state between
 * instances, merge three versions of one record, and check whether two instances hold the same
 * values. Audit columns (id, timestamp bytes, user stamp, change date) are exposed to the base
 * through the Id, TimeStampDatas, UserStamp and TimeStamp overrides. InitWith and IsSame take
 * those audit columns into account only when their medical-properties flag is set. The HpExecute
 * reference is resolved through the single NavigationProperties entry, which also writes
 * HpExecuteId.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Selvolia.Data.Entity;
using SQLite;

namespace Selvolia.Medical.Objects
{
    /// <summary>
    /// Each instance is a row of the SQLite table "Replacement"; properties marked [Ignore] are
    /// left out of the table mapping.
    /// </summary>
    [Table( "Replacement" )]
    public class Replacement : EvbeTecMobileObject<Replacement>
    {
        #region constructor

        /// <summary>
        /// Starts StartDate at 31 Dec 1899 instead of DateTime.MinValue. EndDate stays null,
        /// HpExecuteId stays Guid.Empty and ReplacementTs stays null.
        /// </summary>
        public Replacement()
        {
            StartDate = new DateTime(1899, 12, 31);
        }

        /// <summary>
        /// Chains to this() so the copy starts from the defaults, then overwrites every stored
        /// column. The HpExecute navigation reference is not copied.
        /// </summary>
        public Replacement(Replacement _rhs) : this()
        {
            ReplacementId   = _rhs.ReplacementId;
            // After this() ReplacementTs is null, so this branch copies the source array whenever
            // the source has one. The array reference is shared with the source, not cloned.
            if( !((ReplacementTs == null && _rhs.ReplacementTs == null) || (ReplacementTs != null && _rhs.ReplacementTs != null)) )
            {
                ReplacementTs = _rhs.ReplacementTs;
            }
            else if( _rhs.ReplacementTs != null && ReplacementTs != null && !ReplacementTs.SequenceEqual(_rhs.ReplacementTs) )
            {
                ReplacementTs = _rhs.ReplacementTs;
            }
            ReplacementUs   = _rhs.ReplacementUs;
            ReplacementDt   = _rhs.ReplacementDt;
            StartDate       = _rhs.StartDate;
            EndDate         = _rhs.EndDate;
            HpExecuteId     = _rhs.HpExecuteId;
        }

        #endregion

        #region Medical properties

        /// <summary>
        /// Maps the base class identity onto the ReplacementId column; [Ignore] stops SQLite-net
        /// from creating a second column for it.
        /// </summary>
        [Ignore]
        public override Guid Id
        {
            get
            {
                return ReplacementId;
            }
            set
            {
                ReplacementId = value;
            }
        }

        public Guid ReplacementId { get; set; }

        /// <summary>
        /// Exposes ReplacementTs to the base as its generic timestamp bytes.
        /// </summary>
        [Ignore]
        public override byte[] TimeStampDatas
        {
            get
            {
                return ReplacementTs;
            }
            set
            {
                ReplacementTs = value;
            }
        }

        public byte[] ReplacementTs { get; set; }

        /// <summary>
        /// Exposes ReplacementUs to the base as its user stamp.
        /// </summary>
        [Ignore]
        public override Guid UserStamp
        {
            get
            {
                return ReplacementUs;
            }
            set
            {
                ReplacementUs = value;
            }
        }

        public Guid ReplacementUs { get; set; }

        /// <summary>
        /// Exposes ReplacementDt to the base as its change date.
        /// </summary>
        [Ignore]
        public override DateTime TimeStamp
        {
            get
            {
                return ReplacementDt;
            }
            set
            {
                ReplacementDt = value;
            }
        }

        public DateTime ReplacementDt { get; set; }

        public DateTime StartDate { get; set; }

        /// <summary>
        /// Null counts as its own value: in InitWith and IsSame a null and a non-null EndDate
        /// always differ.
        /// </summary>
        public DateTime? EndDate { get; set; }

        /// <summary>
        /// Key of the related HpExecute. The navigation entry below can also set it.
        /// </summary>
        public Guid HpExecuteId { get; set; }

        #endregion

        #region specific methods

        [Ignore]
        public override eMedicalType MedicalType
        {
            get { return eMedicalType.Replacement; }
        }

        [Ignore]
        public override bool ContainsHealthData
        {
            get { return false; }
        }
        
        #endregion

        #region specific navigation properties

        /// <summary>
        /// Not stored. It is filled through the NavigationProperties entry or copied by InitWith
        /// when navigation properties are included.
        /// </summary>
        [Ignore]
        public HpExecute HpExecute { get; set; }

        #endregion

        #region initialization methods

        /// <summary>
        /// Copies values from _rhs into this instance and returns true when anything counted as a
        /// change. The base runs first and its result is kept. Audit columns are touched only when
        /// _includeMedicalProperties is set. StartDate, EndDate and HpExecuteId are always synced.
        /// </summary>
        protected override bool InitWith( Replacement _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges )
        {
            var modified = base.InitWith( _rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges );
            
            if( _includeMedicalProperties )
            {
                if( ReplacementId != _rhs.ReplacementId )
                {
                    ReplacementId = _rhs.ReplacementId;
                    modified = true;
                }
                // True when exactly one side is null. The else-if then handles two non-null arrays
                // with different bytes.
                if( !((ReplacementTs == null && _rhs.ReplacementTs == null) || (ReplacementTs != null && _rhs.ReplacementTs != null)) )
                {
                    ReplacementTs = _rhs.ReplacementTs;
                    // A new timestamp is always taken, but it counts as a modification only when
                    // _includeTimeStampChanges is set.
                    modified |= _includeTimeStampChanges;
                }
                else if( _rhs.ReplacementTs != null && ReplacementTs != null && !ReplacementTs.SequenceEqual(_rhs.ReplacementTs) )
                {
                    ReplacementTs = _rhs.ReplacementTs;
                    modified |= _includeTimeStampChanges;
                }
                // A Guid.Empty user stamp in the source never overwrites a set one, so a source
                // without a user keeps the current stamp.
                if( ReplacementUs != _rhs.ReplacementUs && _rhs.ReplacementUs != Guid.Empty )
                {
                    ReplacementUs = _rhs.ReplacementUs;
                    modified = true;
                }
                // Subtracting the Millisecond component drops whole milliseconds before comparing.
                // For example, 10:00:00.250 and 10:00:00.900 compare equal and no copy happens.
                // Ticks below one millisecond still count.
                if( (ReplacementDt.AddMilliseconds(-ReplacementDt.Millisecond) != _rhs.ReplacementDt.AddMilliseconds(-_rhs.ReplacementDt.Millisecond)) )
                {
                    ReplacementDt = _rhs.ReplacementDt;
                    modified = true;
                }
            }
            if( (StartDate.AddMilliseconds(-StartDate.Millisecond) != _rhs.StartDate.AddMilliseconds(-_rhs.StartDate.Millisecond)) )
            {
                StartDate = _rhs.StartDate;
                modified = true;
            }
            // Truncates milliseconds only for a value that is present. Two nulls compare equal;
            // one null against a date compares unequal.
            if( (EndDate.HasValue ? EndDate.Value.AddMilliseconds(-EndDate.Value.Millisecond) : EndDate) != (_rhs.EndDate.HasValue ? _rhs.EndDate.Value.AddMilliseconds(-_rhs.EndDate.Value.Millisecond) : _rhs.EndDate) )
            {
                EndDate = _rhs.EndDate;
                modified = true;
            }
            if( HpExecuteId != _rhs.HpExecuteId )
            {
                HpExecuteId = _rhs.HpExecuteId;
                modified = true;
            }
            // Reports a modification whenever navigation properties are requested, even if
            // _rhs.HpExecute is the same reference.
            if( _includeNavigationProperties )
            {
                modified = true;
                HpExecute           = _rhs.HpExecute;
            }

            return modified;
        }

        /// <summary>
        /// Three-way merge per field. If only the edited copy changed a field from the historical
        /// one, the edited value wins. In every other case the updated value is taken, including
        /// when both changed. Example: historical HpExecuteId A, updated A, edited B gives B;
        /// historical A, updated C, edited B gives C.
        /// </summary>
        protected override void Merge( Replacement _historycalEntity, Replacement _updatedEntity, Replacement _editedEntity )
        {
            base.Merge( _historycalEntity, _updatedEntity, _editedEntity );

            // Unlike InitWith, this compares exact DateTime values with no millisecond truncation.
            if( _historycalEntity.StartDate != _editedEntity.StartDate )
            {
                if( _historycalEntity.StartDate == _updatedEntity.StartDate )
                    StartDate = _editedEntity.StartDate;
                else
                    StartDate = _updatedEntity.StartDate;
            }
            else
                StartDate = _updatedEntity.StartDate;
            if( _historycalEntity.EndDate != _editedEntity.EndDate )
            {
                if( _historycalEntity.EndDate == _updatedEntity.EndDate )
                    EndDate = _editedEntity.EndDate;
                else
                    EndDate = _updatedEntity.EndDate;
            }
            else
                EndDate = _updatedEntity.EndDate;
            if( _historycalEntity.HpExecuteId != _editedEntity.HpExecuteId )
            {
                if( _historycalEntity.HpExecuteId == _updatedEntity.HpExecuteId )
                    HpExecuteId = _editedEntity.HpExecuteId;
                else
                    HpExecuteId = _updatedEntity.HpExecuteId;
            }
            else
                HpExecuteId = _updatedEntity.HpExecuteId;
        }

        /// <summary>
        /// Returns false at the first difference, after the base check. Dates compare with whole
        /// milliseconds dropped, as in InitWith.
        /// </summary>
        public override bool IsSame( Replacement _rhs, bool _includeMedicalProperties )
        {
            if( !base.IsSame( _rhs, _includeMedicalProperties ) ) return false;
            if( _includeMedicalProperties )
            {
                if( ReplacementId != _rhs.ReplacementId ) return false;
                if( !((ReplacementTs == null && _rhs.ReplacementTs == null) || (ReplacementTs != null && _rhs.ReplacementTs != null)) ) return false;
                if( _rhs.ReplacementTs != null && ReplacementTs != null && !ReplacementTs.SequenceEqual(_rhs.ReplacementTs) ) return false;
                // Unlike InitWith, an empty user stamp on either side still counts as a difference
                // here.
                if( ReplacementUs != _rhs.ReplacementUs ) return false;
                if( (ReplacementDt.AddMilliseconds(-ReplacementDt.Millisecond) != _rhs.ReplacementDt.AddMilliseconds(-_rhs.ReplacementDt.Millisecond)) ) return false;
            }
            if( (StartDate.AddMilliseconds(-StartDate.Millisecond) != _rhs.StartDate.AddMilliseconds(-_rhs.StartDate.Millisecond)) ) return false;
            if( (EndDate.HasValue ? EndDate.Value.AddMilliseconds(-EndDate.Value.Millisecond) : EndDate) != (_rhs.EndDate.HasValue ? _rhs.EndDate.Value.AddMilliseconds(-_rhs.EndDate.Value.Millisecond) : _rhs.EndDate) ) return false;
            if( HpExecuteId != _rhs.HpExecuteId ) return false;
            return true;
        }

        #endregion

        #region INavigationProperties methods

        /// <summary>
        /// The entity has no child collections, so an empty array is returned.
        /// </summary>
        protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections
        {
            get
            {
                return new IEnumerable<IStructuredEntity>[0];
            }
        }

        protected override IEnumerable<NavigationProperty> NavigationProperties
        {
            get
            {
                // Built anew on each read. The entry pairs a setter that casts the entity to
                // HpExecute, a getter, and a setter that stores the related id in HpExecuteId.
                return new NavigationProperty[]
                {
                    new NavigationProperty( (e) => HpExecute = (HpExecute)e, () => HpExecute, (id) => HpExecuteId = id ),
                };
            }
        }

        #endregion
    }
}
