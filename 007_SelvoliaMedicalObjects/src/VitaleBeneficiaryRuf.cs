/*
 * Stores one SQLite row that holds a beneficiary data string, and tells the shared entity base how
 * to copy, compare and merge it. The base class's generic Id, TimeStampDatas, TimeStamp and
 * UserStamp are forwarded to prefixed columns, so the base reads and writes the stored values
 * through them. InitWith copies field by field and reports whether anything changed. Merge does a
 * three-way merge of the data string. IsSame checks equality with the same millisecond-trimmed
 * date rule that InitWith uses. The single navigation link is a VitaleBeneficiary whose id is
 * written into this record's own key.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using SQLite;
using Selvolia.Data.Entity;

namespace Selvolia.Medical.Objects
{
    #region Table

    /// <summary>
    /// VitaleBeneficiaryRuf
    /// </summary>
    [Table("VitaleBeneficiaryRuf")]
    public partial class VitaleBeneficiaryRuf : EvbeTecMobileObject<VitaleBeneficiaryRuf>
    {
        #region Properties

        /// <summary>
        /// VitaleBeneficiaryRufId
        /// </summary>
        [Ignore]
        public override Guid Id
        {
            // Forwards the base class's generic key to VitaleBeneficiaryRufId; the [Ignore] on
            // this override keeps SQLite-net from mapping a second column for the same value.
            get { return VitaleBeneficiaryRufId; }
            set { VitaleBeneficiaryRufId = value; }
        }

        /// <summary>
        /// VitaleBeneficiaryRufId
        /// </summary>
        public Guid VitaleBeneficiaryRufId { get; set; }

        /// <summary>
        /// Timestamp
        /// </summary>
        [Ignore]
        public override byte[] TimeStampDatas
        {
            // The version bytes live in VitaleBeneficiaryRufTs; these accessors only forward, so
            // getting and setting share the same array reference rather than copying it.
            get { return VitaleBeneficiaryRufTs; }
            set { VitaleBeneficiaryRufTs = value; }
        }

        /// <summary>
        /// VitaleBeneficiaryRufTs
        /// </summary>
        public Byte[] VitaleBeneficiaryRufTs { get; set; }

        /// <summary>
        /// TimeStamp
        /// </summary>
        [Ignore]
        public override DateTime TimeStamp
        {
            // Only the prefixed Dt and Us columns are stored; TimeStamp and UserStamp are unmapped
            // aliases for them.
            get { return VitaleBeneficiaryRufDt; }
            set { VitaleBeneficiaryRufDt = value; }
        }
        /// <summary>
        /// VitaleBeneficiaryRufUs
        /// </summary>
        [Ignore]
        public override Guid UserStamp
        {
            get { return VitaleBeneficiaryRufUs; }
            set { VitaleBeneficiaryRufUs = value; }
        }

        /// <summary>
        /// VitaleBeneficiaryRufUs
        /// </summary>
        public Guid VitaleBeneficiaryRufUs { get; set; }

        /// <summary>
        /// VitaleBeneficiaryRufDt
        /// </summary>
        public DateTime VitaleBeneficiaryRufDt { get; set; }

        /// <summary>
        /// BeneficiaryRufData
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string BeneficiaryRufData { get; set; }

        /// <summary>
        /// Kind of Object
        /// </summary>
        [Ignore]
        public override eMedicalType MedicalType
        {
            // Constant for every instance of this class; it does not depend on any field value.
            get { return eMedicalType.VitaleBeneficiaryRuf; }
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

    public partial class VitaleBeneficiaryRuf
    {
        public VitaleBeneficiaryRuf()
        {
            // Starts the data string as empty rather than null, so a new object compares equal to
            // another new one in InitWith and IsSame.
            BeneficiaryRufData = "";
        }

        public VitaleBeneficiaryRuf(VitaleBeneficiaryRuf _rhs) : this()
        {
            this.VitaleBeneficiaryRufId = _rhs.VitaleBeneficiaryRufId;
            // Right after this() the Ts field is still null, so only the first branch can run: it
            // takes the source array when the source has one, and two nulls leave it null. The
            // array is shared with the source, not cloned.
            if (this.VitaleBeneficiaryRufTs == null && _rhs.VitaleBeneficiaryRufTs != null ||
                this.VitaleBeneficiaryRufTs != null && _rhs.VitaleBeneficiaryRufTs == null)
            {
                this.VitaleBeneficiaryRufTs = _rhs.VitaleBeneficiaryRufTs;
            }
            else if (_rhs.VitaleBeneficiaryRufTs != null && this.VitaleBeneficiaryRufTs != null &&
                     !this.VitaleBeneficiaryRufTs.SequenceEqual(_rhs.VitaleBeneficiaryRufTs))
            {
                this.VitaleBeneficiaryRufTs = _rhs.VitaleBeneficiaryRufTs;
            }
            this.VitaleBeneficiaryRufUs = _rhs.VitaleBeneficiaryRufUs;
            this.VitaleBeneficiaryRufDt = _rhs.VitaleBeneficiaryRufDt;
            this.BeneficiaryRufData = _rhs.BeneficiaryRufData;
        }
        #endregion

        #region Copy

        /// <summary>
        /// The base copy runs first and its result is the starting flag. Id, version bytes, user
        /// and date move only when _includeMedicalProperties is set, while the data string is
        /// always compared and copied.
        /// </summary>
        protected override bool InitWith(VitaleBeneficiaryRuf _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges)
        {
            bool isModified = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);

            if (_includeMedicalProperties)
            {
                if (this.VitaleBeneficiaryRufId != _rhs.VitaleBeneficiaryRufId)
                {
                    this.VitaleBeneficiaryRufId = _rhs.VitaleBeneficiaryRufId;
                    isModified = true;
                }
                // Version bytes are compared by content. A difference is copied but counts as a
                // modification only when _includeTimeStampChanges is set, so a changed version
                // alone can leave the result false.
                if (this.VitaleBeneficiaryRufTs == null && _rhs.VitaleBeneficiaryRufTs != null ||
                    this.VitaleBeneficiaryRufTs != null && _rhs.VitaleBeneficiaryRufTs == null)
                {
                    this.VitaleBeneficiaryRufTs = _rhs.VitaleBeneficiaryRufTs;
                    isModified |= _includeTimeStampChanges;
                }
                else if (_rhs.VitaleBeneficiaryRufTs != null && this.VitaleBeneficiaryRufTs != null &&
                         !this.VitaleBeneficiaryRufTs.SequenceEqual(_rhs.VitaleBeneficiaryRufTs))
                {
                    this.VitaleBeneficiaryRufTs = _rhs.VitaleBeneficiaryRufTs;
                    isModified |= _includeTimeStampChanges;
                }
                // An empty user Guid on the source is never copied, so a source without a user
                // keeps this record's user.
                if (this.VitaleBeneficiaryRufUs != _rhs.VitaleBeneficiaryRufUs & _rhs.VitaleBeneficiaryRufUs != Guid.Empty)
                {
                    this.VitaleBeneficiaryRufUs = _rhs.VitaleBeneficiaryRufUs;
                    isModified = true;
                }
                // Dates are compared after removing their whole milliseconds: 10:00:00.250 and
                // 10:00:00.900 both become 10:00:00, so they count as equal and the date is not
                // overwritten. Ticks below one millisecond are not removed.
                if (this.VitaleBeneficiaryRufDt.AddMilliseconds(- this.VitaleBeneficiaryRufDt.Millisecond) != _rhs.VitaleBeneficiaryRufDt.AddMilliseconds(- _rhs.VitaleBeneficiaryRufDt.Millisecond))
                {
                    this.VitaleBeneficiaryRufDt = _rhs.VitaleBeneficiaryRufDt;
                    isModified = true;
                }
            }
            if (this.BeneficiaryRufData != _rhs.BeneficiaryRufData)
            {
                this.BeneficiaryRufData = _rhs.BeneficiaryRufData;
                isModified = true;
            }
            // Including navigation properties always marks the object modified, even when the same
            // VitaleBeneficiary reference is assigned again.
            if (_includeNavigationProperties)
            {
                isModified = true;
                this.VitaleBeneficiary = _rhs.VitaleBeneficiary;
            }
            return isModified;
        }

        /// <summary>
        /// Three-way merge of the data string. If the edited copy changed it from the historical
        /// one, the edit is kept only when the updated copy left it unchanged; otherwise the
        /// updated value wins. Example: historical "A", updated "A", edited "B" gives "B"; with
        /// updated "C" instead it gives "C".
        /// </summary>
        protected override void Merge(VitaleBeneficiaryRuf _historycalEntity, VitaleBeneficiaryRuf _updatedEntity, VitaleBeneficiaryRuf _editedEntity)
        {
            base.Merge(_historycalEntity, _updatedEntity, _editedEntity);
            if (_historycalEntity.BeneficiaryRufData != _editedEntity.BeneficiaryRufData)
            {
                this.BeneficiaryRufData = (_historycalEntity.BeneficiaryRufData == _updatedEntity.BeneficiaryRufData) ? _editedEntity.BeneficiaryRufData : _updatedEntity.BeneficiaryRufData;
            }
            else this.BeneficiaryRufData = _updatedEntity.BeneficiaryRufData;
        }

        /// <summary>
        /// Returns false at the first difference. The medical fields follow InitWith's rules,
        /// except that the user Guid must match exactly, Guid.Empty included.
        /// </summary>
        public override bool IsSame(VitaleBeneficiaryRuf _rhs, bool _includeMedicalProperties)
        {
            if (!base.IsSame(_rhs, _includeMedicalProperties)) return false;
            if (_includeMedicalProperties)
            {
                if (this.VitaleBeneficiaryRufId != _rhs.VitaleBeneficiaryRufId) return false;
                if (this.VitaleBeneficiaryRufTs == null && _rhs.VitaleBeneficiaryRufTs != null ||
                    this.VitaleBeneficiaryRufTs != null && _rhs.VitaleBeneficiaryRufTs == null ||
                    this.VitaleBeneficiaryRufTs != null && _rhs.VitaleBeneficiaryRufTs != null &&
                         !this.VitaleBeneficiaryRufTs.SequenceEqual(_rhs.VitaleBeneficiaryRufTs)) return false;
                if (this.VitaleBeneficiaryRufUs != _rhs.VitaleBeneficiaryRufUs) return false;
                if (this.VitaleBeneficiaryRufDt.AddMilliseconds(- this.VitaleBeneficiaryRufDt.Millisecond) != _rhs.VitaleBeneficiaryRufDt.AddMilliseconds(- _rhs.VitaleBeneficiaryRufDt.Millisecond)) return false;
            }
            if (this.BeneficiaryRufData != _rhs.BeneficiaryRufData) return false;
            return true;
        }

        #endregion

        #region Associations
        #region Related Objects
        /// <summary>
        /// Contains the VitaleBeneficiary corresponding to VitaleBeneficiaryRufId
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
        /// A single link: the first two delegates set and read VitaleBeneficiary, and the third
        /// writes the given id into VitaleBeneficiaryRufId, this record's own key, rather than into
        /// a separate foreign-key column.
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
                        (id) => this.VitaleBeneficiaryRufId = id
                    )
                };
            }
        }
        #endregion
        #endregion
    }
}
