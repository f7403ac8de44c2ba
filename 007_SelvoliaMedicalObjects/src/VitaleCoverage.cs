/*
 * Stores one SQLite row with an owner key, nullable begin and end dates and two numeric codes, and
 * tells the shared entity base how to copy, compare and merge it. The base class's Id,
 * TimeStampDatas, TimeStamp and UserStamp forward to prefixed columns. InitWith copies changed
 * fields and reports whether anything changed. Merge resolves each business field three-way
 * between a historical, an updated and an edited copy. IsSame mirrors InitWith's comparison rules.
 * The VitaleBeneficiary navigation link writes its id into VitaleBeneficiaryId.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using SQLite;
using Selvolia.Data.Entity;

namespace Selvolia.Medical.Objects
{
    #region Table
    /// <summary>
    /// VitaleCoverage
    /// </summary>
    [Table("VitaleCoverage")]
    public partial class VitaleCoverage : EvbeTecMobileObject<VitaleCoverage>
    {
        #region Properties

        /// <summary>
        /// VitaleCoverageId
        /// </summary>
        [Ignore]
        public override Guid Id
        {
            // Forwards the base class's generic key to VitaleCoverageId; [Ignore] keeps SQLite-net
            // from mapping the override as a second column.
            get { return VitaleCoverageId; }
            set { VitaleCoverageId = value; }
        }

        /// <summary>
        /// VitaleCoverageId
        /// </summary>
        public Guid VitaleCoverageId { get; set; }

        /// <summary>
        /// Timestamp
        /// </summary>
        [Ignore]
        public override byte[] TimeStampDatas
        {
            // Version bytes live in VitaleCoverageTs; the accessors forward the same array
            // reference without copying.
            get { return VitaleCoverageTs; }
            set { VitaleCoverageTs = value; }
        }

        /// <summary>
        /// VitaleCoverageTs
        /// </summary>
        public Byte[] VitaleCoverageTs { get; set; }

        /// <summary>
        /// TimeStamp
        /// </summary>
        [Ignore]
        public override DateTime TimeStamp
        {
            // Only the prefixed Dt and Us columns are stored; TimeStamp and UserStamp are unmapped
            // aliases for them.
            get { return VitaleCoverageDt; }
            set { VitaleCoverageDt = value; }
        }
        /// <summary>
        /// VitaleCoverageUs
        /// </summary>
        [Ignore]
        public override Guid UserStamp
        {
            get { return VitaleCoverageUs; }
            set { VitaleCoverageUs = value; }
        }

        /// <summary>
        /// VitaleCoverageUs
        /// </summary>
        public Guid VitaleCoverageUs { get; set; }

        /// <summary>
        /// VitaleCoverageDt
        /// </summary>
        public DateTime VitaleCoverageDt { get; set; }

        /// <summary>
        /// VitaleBeneficiaryId
        /// </summary>
        public Guid VitaleBeneficiaryId { get; set; }

        /// <summary>
        /// CoverageBegin
        /// </summary>
        public DateTime? CoverageBegin { get; set; }

        /// <summary>
        /// CoverageEnd
        /// </summary>
        public DateTime? CoverageEnd { get; set; }

        /// <summary>
        /// AldCode
        /// </summary>
        public Int16 AldCode { get; set; }

        /// <summary>
        /// ContextCode
        /// </summary>
        public Int32 ContextCode { get; set; }

        /// <summary>
        /// Kind of Object
        /// </summary>
        [Ignore]
        public override eMedicalType MedicalType
        {
            // Constant for every instance of this class, independent of any field.
            get { return eMedicalType.VitaleCoverage; }
        }

        /// <summary>
        /// Kind of data
        /// </summary>
        [Ignore]
        public override bool ContainsHealthData { get { return true; } }

        #endregion
    }

    #endregion

    #region Constructors

    public partial class VitaleCoverage
    {
        /// <summary>
        /// Leaves every field at its default: Guid.Empty keys, null dates, zero codes and null
        /// version bytes.
        /// </summary>
        public VitaleCoverage()
        {

        }

        public VitaleCoverage(VitaleCoverage _rhs) : this()
        {
            this.VitaleCoverageId = _rhs.VitaleCoverageId;
            // After this() the Ts field is null, so only the first branch can run and it takes the
            // source's array reference; two nulls leave it null, and the array is shared rather
            // than cloned.
            if (this.VitaleCoverageTs == null && _rhs.VitaleCoverageTs != null ||
                this.VitaleCoverageTs != null && _rhs.VitaleCoverageTs == null)
            {
                this.VitaleCoverageTs = _rhs.VitaleCoverageTs;
            }
            else if (_rhs.VitaleCoverageTs != null && this.VitaleCoverageTs != null &&
                     !this.VitaleCoverageTs.SequenceEqual(_rhs.VitaleCoverageTs))
            {
                this.VitaleCoverageTs = _rhs.VitaleCoverageTs;
            }
            // The remaining fields are plain value copies, and null dates stay null. The
            // VitaleBeneficiary object itself is not copied by this constructor.
            this.VitaleCoverageUs = _rhs.VitaleCoverageUs;
            this.VitaleCoverageDt = _rhs.VitaleCoverageDt;
            this.VitaleBeneficiaryId = _rhs.VitaleBeneficiaryId;
            this.CoverageBegin = _rhs.CoverageBegin;
            this.CoverageEnd = _rhs.CoverageEnd;
            this.AldCode = _rhs.AldCode;
            this.ContextCode = _rhs.ContextCode;
        }
        #endregion

        #region Copy

        /// <summary>
        /// The base copy runs first and seeds the flag. Key, version bytes, user and date are
        /// handled only with _includeMedicalProperties; the owner key, dates and codes are compared
        /// and copied in every call.
        /// </summary>
        protected override bool InitWith(VitaleCoverage _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges)
        {
            bool isModified = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);

            if (_includeMedicalProperties)
            {
                if (this.VitaleCoverageId != _rhs.VitaleCoverageId)
                {
                    this.VitaleCoverageId = _rhs.VitaleCoverageId;
                    isModified = true;
                }
                // Version bytes are compared by content. A difference is copied but counts as a
                // modification only when _includeTimeStampChanges is set.
                if (this.VitaleCoverageTs == null && _rhs.VitaleCoverageTs != null ||
                    this.VitaleCoverageTs != null && _rhs.VitaleCoverageTs == null)
                {
                    this.VitaleCoverageTs = _rhs.VitaleCoverageTs;
                    isModified |= _includeTimeStampChanges;
                }
                else if (_rhs.VitaleCoverageTs != null && this.VitaleCoverageTs != null &&
                         !this.VitaleCoverageTs.SequenceEqual(_rhs.VitaleCoverageTs))
                {
                    this.VitaleCoverageTs = _rhs.VitaleCoverageTs;
                    isModified |= _includeTimeStampChanges;
                }
                // An empty user Guid on the source is never copied, so this record keeps its own
                // user in that case.
                if (this.VitaleCoverageUs != _rhs.VitaleCoverageUs & _rhs.VitaleCoverageUs != Guid.Empty)
                {
                    this.VitaleCoverageUs = _rhs.VitaleCoverageUs;
                    isModified = true;
                }
                // Whole milliseconds are removed before comparing: 10:00:00.250 and 10:00:00.900
                // both become 10:00:00, so they count as equal and nothing is copied. Ticks below
                // one millisecond are not removed.
                if (this.VitaleCoverageDt.AddMilliseconds(- this.VitaleCoverageDt.Millisecond) != _rhs.VitaleCoverageDt.AddMilliseconds(- _rhs.VitaleCoverageDt.Millisecond))
                {
                    this.VitaleCoverageDt = _rhs.VitaleCoverageDt;
                    isModified = true;
                }
            }
            if (this.VitaleBeneficiaryId != _rhs.VitaleBeneficiaryId)
            {
                this.VitaleBeneficiaryId = _rhs.VitaleBeneficiaryId;
                isModified = true;
            }
            // Nullable dates: two nulls count as equal, null against a value counts as a change,
            // and two values are compared without their whole milliseconds. So 08:30:00.120 and
            // 08:30:00.980 are equal, while 08:30:00 and 08:30:01 are not.
            if ((this.CoverageBegin.HasValue ? this.CoverageBegin.Value.AddMilliseconds(-this.CoverageBegin.Value.Millisecond) : (DateTime?)null) !=
                (_rhs.CoverageBegin.HasValue ? _rhs.CoverageBegin.Value.AddMilliseconds(-_rhs.CoverageBegin.Value.Millisecond) : (DateTime?)null))
            {
                this.CoverageBegin = _rhs.CoverageBegin;
                isModified = true;
            }
            // Same rule for the end date. Clearing it on the source, from a value to null, is
            // copied and marks a change.
            if ((this.CoverageEnd.HasValue ? this.CoverageEnd.Value.AddMilliseconds(-this.CoverageEnd.Value.Millisecond) : (DateTime?)null) !=
                (_rhs.CoverageEnd.HasValue ? _rhs.CoverageEnd.Value.AddMilliseconds(-_rhs.CoverageEnd.Value.Millisecond) : (DateTime?)null))
            {
                this.CoverageEnd = _rhs.CoverageEnd;
                isModified = true;
            }
            // The codes are compared exactly, with no tolerance.
            if (this.AldCode != _rhs.AldCode)
            {
                this.AldCode = _rhs.AldCode;
                isModified = true;
            }
            if (this.ContextCode != _rhs.ContextCode)
            {
                this.ContextCode = _rhs.ContextCode;
                isModified = true;
            }
            // Including navigation properties always marks the object modified, even if the same
            // VitaleBeneficiary reference is assigned again.
            if (_includeNavigationProperties)
            {
                isModified = true;
                this.VitaleBeneficiary = _rhs.VitaleBeneficiary;
            }
            return isModified;
        }

        /// <summary>
        /// Each field is merged separately. If the edited copy changed it from the historical one,
        /// the edit survives only when the updated copy left it unchanged; otherwise the updated
        /// value is taken. Example with AldCode: historical 5, updated 5, edited 9 gives 9;
        /// historical 5, updated 7, edited 9 gives 7; historical 5, edited 5 gives the updated
        /// value.
        /// </summary>
        protected override void Merge(VitaleCoverage _historycalEntity, VitaleCoverage _updatedEntity, VitaleCoverage _editedEntity)
        {
            base.Merge(_historycalEntity, _updatedEntity, _editedEntity);
            if (_historycalEntity.VitaleBeneficiaryId != _editedEntity.VitaleBeneficiaryId)
            {
                this.VitaleBeneficiaryId = (_historycalEntity.VitaleBeneficiaryId == _updatedEntity.VitaleBeneficiaryId) ? _editedEntity.VitaleBeneficiaryId : _updatedEntity.VitaleBeneficiaryId;
            }
            else this.VitaleBeneficiaryId = _updatedEntity.VitaleBeneficiaryId;
            // Here dates are compared exactly, tick for tick and null for null, without InitWith's
            // millisecond trimming, so a few milliseconds of difference count as an edit.
            if (_historycalEntity.CoverageBegin != _editedEntity.CoverageBegin)
            {
                this.CoverageBegin = (_historycalEntity.CoverageBegin == _updatedEntity.CoverageBegin) ? _editedEntity.CoverageBegin : _updatedEntity.CoverageBegin;
            }
            else this.CoverageBegin = _updatedEntity.CoverageBegin;
            if (_historycalEntity.CoverageEnd != _editedEntity.CoverageEnd)
            {
                this.CoverageEnd = (_historycalEntity.CoverageEnd == _updatedEntity.CoverageEnd) ? _editedEntity.CoverageEnd : _updatedEntity.CoverageEnd;
            }
            else this.CoverageEnd = _updatedEntity.CoverageEnd;
            if (_historycalEntity.AldCode != _editedEntity.AldCode)
            {
                this.AldCode = (_historycalEntity.AldCode == _updatedEntity.AldCode) ? _editedEntity.AldCode : _updatedEntity.AldCode;
            }
            else this.AldCode = _updatedEntity.AldCode;
            if (_historycalEntity.ContextCode != _editedEntity.ContextCode)
            {
                this.ContextCode = (_historycalEntity.ContextCode == _updatedEntity.ContextCode) ? _editedEntity.ContextCode : _updatedEntity.ContextCode;
            }
            else this.ContextCode = _updatedEntity.ContextCode;
        }

        /// <summary>
        /// Returns false at the first difference. The medical fields follow InitWith's rules,
        /// except that the user Guid must match exactly, Guid.Empty included.
        /// </summary>
        public override bool IsSame(VitaleCoverage _rhs, bool _includeMedicalProperties)
        {
            if (!base.IsSame(_rhs, _includeMedicalProperties)) return false;
            if (_includeMedicalProperties)
            {
                if (this.VitaleCoverageId != _rhs.VitaleCoverageId) return false;
                if (this.VitaleCoverageTs == null && _rhs.VitaleCoverageTs != null ||
                    this.VitaleCoverageTs != null && _rhs.VitaleCoverageTs == null ||
                    this.VitaleCoverageTs != null && _rhs.VitaleCoverageTs != null &&
                         !this.VitaleCoverageTs.SequenceEqual(_rhs.VitaleCoverageTs)) return false;
                if (this.VitaleCoverageUs != _rhs.VitaleCoverageUs) return false;
                if (this.VitaleCoverageDt.AddMilliseconds(- this.VitaleCoverageDt.Millisecond) != _rhs.VitaleCoverageDt.AddMilliseconds(- _rhs.VitaleCoverageDt.Millisecond)) return false;
            }
            // The owner key, dates and codes are always compared, with the same null and
            // millisecond rules as InitWith.
            if (this.VitaleBeneficiaryId != _rhs.VitaleBeneficiaryId) return false;
            if ((this.CoverageBegin.HasValue ? this.CoverageBegin.Value.AddMilliseconds(-this.CoverageBegin.Value.Millisecond) : (DateTime?)null) !=
                (_rhs.CoverageBegin.HasValue ? _rhs.CoverageBegin.Value.AddMilliseconds(-_rhs.CoverageBegin.Value.Millisecond) : (DateTime?)null)) return false;
            if ((this.CoverageEnd.HasValue ? this.CoverageEnd.Value.AddMilliseconds(-this.CoverageEnd.Value.Millisecond) : (DateTime?)null) !=
                (_rhs.CoverageEnd.HasValue ? _rhs.CoverageEnd.Value.AddMilliseconds(-_rhs.CoverageEnd.Value.Millisecond) : (DateTime?)null)) return false;
            if (this.AldCode != _rhs.AldCode) return false;
            if (this.ContextCode != _rhs.ContextCode) return false;
            return true;
        }

        #endregion

        #region Associations
        #region Related Objects
        /// <summary>
        /// Contains the VitaleBeneficiary corresponding to VitaleBeneficiaryId
        /// </summary>
        [Ignore]
        public VitaleBeneficiary VitaleBeneficiary { get; set; }
        #endregion
        #region Related Collections
        /// <summary>
        /// Returns an empty array, so this record has no child collections.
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
        #endregion
        #region Navigation Properties
        /// <summary>
        /// A single link: the delegates set and read VitaleBeneficiary, and the id delegate writes
        /// the given id into the VitaleBeneficiaryId foreign key.
        /// </summary>
        protected override IEnumerable<NavigationProperty> NavigationProperties
        {
            get
            {
                return new NavigationProperty[]
                {
                    new NavigationProperty(
                        (e) => this.VitaleBeneficiary = (VitaleBeneficiary)e,
                        () => this.VitaleBeneficiary,
                        (id) => this.VitaleBeneficiaryId = id
                    )
                };
            }
        }
        #endregion
        #endregion
    }
}
