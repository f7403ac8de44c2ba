/*
 * Stores, as a SQLite-mapped row, identity fields tied to an Hp: a read date, a card type, a
 * national identifier with its type and key, a civility code and the names. It supplies the
 * change-tracking overrides EvbeTecMobileObject declares: InitWith copies fields and reports
 * whether anything changed, Merge resolves a three-way merge field by field, and IsSame compares
 * two instances, each calling the base implementation first. Setting Id also writes the value into
 * an attached HpSmartcardContext, keeping the two ids aligned. The Hp and HpSmartcardContext links
 * live in memory only and are exposed through NavigationProperties; there are no child
 * collections.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;
using SQLite;
using Selvolia.Data.Entity;
using Selvolia.Medical.SesamVitale.Objects;
using System.Net.Http;
using Selvolia.Web;

namespace Selvolia.Medical.Objects
{
    [Table("HpSmartcard")]
    public class HpSmartcard : EvbeTecMobileObject<HpSmartcard>
    {
        #region Constructors
        /// <summary>
        /// Text fields start as "" and ReadDate as 31 December 1899 rather than the DateTime
        /// default; the stamp array stays null.
        /// </summary>
        public HpSmartcard()
        {
            NationalIdentifier = "";
            LastName = "";
            FirstName = "";
            ReadDate = new DateTime(1899, 12, 31);
        }

        /// <summary>
        /// Copies the stored columns only; Hp and HpSmartcardContext stay null, and HpSmartcardId
        /// is written directly, so no context receives the id.
        /// </summary>
        public HpSmartcard(HpSmartcard _rhs)
            : this()
        {
            this.HpSmartcardId = _rhs.HpSmartcardId;
            // After this() the local stamp is null, so _rhs's array is assigned whenever it has
            // one; the reference is shared, not cloned.
            if ((HpSmartcardTs == null) && (_rhs.HpSmartcardTs != null)
                || (HpSmartcardTs != null) && (_rhs.HpSmartcardTs == null))
            {
                this.HpSmartcardTs = _rhs.HpSmartcardTs;
            }
            else if ((_rhs.HpSmartcardTs != null) && (HpSmartcardTs != null) && (!HpSmartcardTs.SequenceEqual(_rhs.HpSmartcardTs)))
            {
                this.HpSmartcardTs = _rhs.HpSmartcardTs;
            }
            this.HpSmartcardUs = _rhs.HpSmartcardUs;
            this.HpSmartcardDt = _rhs.HpSmartcardDt;
            this.HpId = _rhs.HpId;
            this.ReadDate = _rhs.ReadDate;
            this.SmartcardType = _rhs.SmartcardType;
            this.NationalIdentifierType = _rhs.NationalIdentifierType;
            this.NationalIdentifier = _rhs.NationalIdentifier;
            this.NationalIdentifierKey = _rhs.NationalIdentifierKey;
            this.CivilityCode = _rhs.CivilityCode;
            this.LastName = _rhs.LastName;
            this.FirstName = _rhs.FirstName;
        }
        #endregion

        #region Mobile
        [Ignore]
        public override Guid Id
        {
            get { return HpSmartcardId; }
            // Only writes through this setter keep an attached context's Id equal to the card's;
            // writing HpSmartcardId directly, as the constructor and InitWith do, leaves the
            // context unchanged. With no context attached only the column changes.
            set
            {
                HpSmartcardId = value;
                if (HpSmartcardContext != null)
                    HpSmartcardContext.Id = value;
            }
        }
        [Ignore]
        public override byte[] TimeStampDatas
        {
            get { return HpSmartcardTs; }
            set { HpSmartcardTs = value; }
        }
        [Ignore]
        public override DateTime TimeStamp
        {
            get { return HpSmartcardDt; }
            set { HpSmartcardDt = value; }
        }
        [Ignore]
        public override Guid UserStamp
        {
            get { return HpSmartcardUs; }
            set { HpSmartcardUs = value; }
        }
        [Ignore]
        public override eMedicalType MedicalType
        {
            get { return eMedicalType.HpSmartcard; }
        }
        /// <summary>
        /// A fixed false for this type, whatever the card's contents.
        /// </summary>
        [Ignore]
        public override bool ContainsHealthData
        {
            get { return false; }
        }
        #endregion

        #region EvbeTec (Entity)
        public Guid HpSmartcardId { get; set; }
        public byte[] HpSmartcardTs { get; set; }
        public Guid HpSmartcardUs { get; set; }
        public DateTime HpSmartcardDt { get; set; }

        /// <summary>
        /// Foreign key of the Hp link; the Hp entry in NavigationProperties writes it.
        /// </summary>
        public Guid HpId { get; set; }

        /// <summary>
        /// InitWith and IsSame compare this with the Millisecond part removed, while Merge compares
        /// it exactly.
        /// </summary>
        public DateTime ReadDate { get; set; }
        public eHpSmartcardType SmartcardType { get; set; }

        public eNationalIdentificationType NationalIdentifierType { get; set; }
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public String NationalIdentifier { get; set; }

        /// <summary>
        /// Both codes are 16-bit integers stored as given; this class applies no range check.
        /// </summary>
        public Int16 NationalIdentifierKey { get; set; }
        public Int16 CivilityCode { get; set; }

        /// <summary>
        /// Empty names stay "" rather than being converted to null, matching the default
        /// constructor.
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public String LastName { get; set; }
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public String FirstName { get; set; }

        /// <summary>
        /// HpSmartcardContext has no foreign-key column here; it is tied to the card only through
        /// the Id setter.
        /// </summary>
        [Ignore]
        public Hp Hp { get; set; }
        [Ignore]
        public HpSmartcardContext HpSmartcardContext { get; set; }

        /// <summary>
        /// No child collections, so the array is empty.
        /// </summary>
        protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections
        {
            get
            {
                return new IEnumerable<IStructuredEntity>[] {
                };
            }
        }
        /// <summary>
        /// The context entry's id setter does nothing, so assigning an id through that link changes
        /// no column; only the Hp entry updates a foreign key.
        /// </summary>
        protected override IEnumerable<NavigationProperty> NavigationProperties
        {
            get
            {
                return new NavigationProperty[] {
                    new NavigationProperty(e => this.Hp = (Hp)e, ()=> this.Hp, id => HpId = id),
                    new NavigationProperty(e => this.HpSmartcardContext = (HpSmartcardContext)e, ()=> this.HpSmartcardContext, id => { }),
                };
            }
        }

        /// <summary>
        /// Starts from the base result and sets the flag on each copied difference. Identity and
        /// stamp columns are handled only when _includeMedicalProperties is set; the card fields
        /// are always compared.
        /// </summary>
        protected override bool InitWith(HpSmartcard _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges)
        {
            bool doPropagateChanges = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);

            if (_includeMedicalProperties)
            {
                // Assigning the column directly skips the Id setter, so an attached context keeps
                // its old id after this.
                if (HpSmartcardId != _rhs.HpSmartcardId)
                {
                    HpSmartcardId = _rhs.HpSmartcardId;
                    doPropagateChanges = true;
                }
                // A stamp change counts toward the result only when _includeTimeStampChanges is
                // set, though the array is copied either way.
                if ((HpSmartcardTs == null) && (_rhs.HpSmartcardTs != null)
                    || (HpSmartcardTs != null) && (_rhs.HpSmartcardTs == null))
                {
                    HpSmartcardTs = _rhs.HpSmartcardTs;
                    doPropagateChanges |= _includeTimeStampChanges;
                }
                else if ((_rhs.HpSmartcardTs != null) && (HpSmartcardTs != null) && (!HpSmartcardTs.SequenceEqual(_rhs.HpSmartcardTs)))
                {
                    HpSmartcardTs = _rhs.HpSmartcardTs;
                    doPropagateChanges |= _includeTimeStampChanges;
                }
                // An empty Guid from _rhs never replaces the local user stamp.
                if ((HpSmartcardUs != _rhs.HpSmartcardUs) && (_rhs.HpSmartcardUs != Guid.Empty))
                {
                    HpSmartcardUs = _rhs.HpSmartcardUs;
                    doPropagateChanges = true;
                }
                // Millisecond parts are dropped before comparing: 08:15:30.200 against
                // 08:15:30.700 counts as equal and keeps the local value; only a difference at
                // second level or finer than a millisecond triggers a full copy.
                if (HpSmartcardDt.AddMilliseconds(-HpSmartcardDt.Millisecond) != _rhs.HpSmartcardDt.AddMilliseconds(-_rhs.HpSmartcardDt.Millisecond))
                {
                    HpSmartcardDt = _rhs.HpSmartcardDt;
                    doPropagateChanges = true;
                }
            }
            if (HpId != _rhs.HpId)
            {
                HpId = _rhs.HpId;
                doPropagateChanges = true;
            }
            // Same millisecond-dropping rule as the stamp date, so a ReadDate differing only in
            // milliseconds is not copied.
            if (ReadDate.AddMilliseconds(-ReadDate.Millisecond) != _rhs.ReadDate.AddMilliseconds(-_rhs.ReadDate.Millisecond))
            {
                ReadDate = _rhs.ReadDate;
                doPropagateChanges = true;
            }
            if (SmartcardType != _rhs.SmartcardType)
            {
                SmartcardType = _rhs.SmartcardType;
                doPropagateChanges = true;
            }
            if (NationalIdentifierType != _rhs.NationalIdentifierType)
            {
                NationalIdentifierType = _rhs.NationalIdentifierType;
                doPropagateChanges = true;
            }
            // Text comparisons are ordinal and case-sensitive, so "ab" against "AB" counts as a
            // change.
            if (NationalIdentifier != _rhs.NationalIdentifier)
            {
                NationalIdentifier = _rhs.NationalIdentifier;
                doPropagateChanges = true;
            }
            if (NationalIdentifierKey != _rhs.NationalIdentifierKey)
            {
                NationalIdentifierKey = _rhs.NationalIdentifierKey;
                doPropagateChanges = true;
            }
            if (CivilityCode != _rhs.CivilityCode)
            {
                CivilityCode = _rhs.CivilityCode;
                doPropagateChanges = true;
            }
            if (LastName != _rhs.LastName)
            {
                LastName = _rhs.LastName;
                doPropagateChanges = true;
            }
            if (FirstName != _rhs.FirstName)
            {
                FirstName = _rhs.FirstName;
                doPropagateChanges = true;
            }
            // Including navigation data always reports a change; the Hp and context objects are
            // taken by reference and shared with _rhs.
            if (_includeNavigationProperties)
            {
                doPropagateChanges = true;

                Hp = _rhs.Hp;
                HpSmartcardContext = _rhs.HpSmartcardContext;
            }
            return doPropagateChanges;
        }

        /// <summary>
        /// Three-way merge into this instance, per field: when _editedEntity changed a field away
        /// from _historycalEntity and _updatedEntity did not, the edited value is kept; otherwise
        /// the updated value wins, including when both changed it. Example: NationalIdentifierKey
        /// historical 1, edited 2, updated 1 gives 2; updated 3 instead gives 3.
        /// </summary>
        protected override void Merge(HpSmartcard _historycalEntity, HpSmartcard _updatedEntity, HpSmartcard _editedEntity)
        {
            base.Merge(_historycalEntity, _updatedEntity, _editedEntity);

            if (_historycalEntity.HpId != _editedEntity.HpId)
            {
                if (_historycalEntity.HpId == _updatedEntity.HpId)
                    this.HpId = _editedEntity.HpId;
                else
                    this.HpId = _updatedEntity.HpId;
            }
            else
                this.HpId = _updatedEntity.HpId;
            // ReadDate is compared exactly here, milliseconds included, so a millisecond-only edit
            // counts as an edit in Merge though InitWith would ignore it.
            if (_historycalEntity.ReadDate != _editedEntity.ReadDate)
            {
                if (_historycalEntity.ReadDate == _updatedEntity.ReadDate)
                    this.ReadDate = _editedEntity.ReadDate;
                else
                    this.ReadDate = _updatedEntity.ReadDate;
            }
            else
                this.ReadDate = _updatedEntity.ReadDate;
            if (_historycalEntity.SmartcardType != _editedEntity.SmartcardType)
            {
                if (_historycalEntity.SmartcardType == _updatedEntity.SmartcardType)
                    this.SmartcardType = _editedEntity.SmartcardType;
                else
                    this.SmartcardType = _updatedEntity.SmartcardType;
            }
            else
                this.SmartcardType = _updatedEntity.SmartcardType;
            if (_historycalEntity.NationalIdentifierType != _editedEntity.NationalIdentifierType)
            {
                if (_historycalEntity.NationalIdentifierType == _updatedEntity.NationalIdentifierType)
                    this.NationalIdentifierType = _editedEntity.NationalIdentifierType;
                else
                    this.NationalIdentifierType = _updatedEntity.NationalIdentifierType;
            }
            else
                this.NationalIdentifierType = _updatedEntity.NationalIdentifierType;
            if (_historycalEntity.NationalIdentifier != _editedEntity.NationalIdentifier)
            {
                if (_historycalEntity.NationalIdentifier == _updatedEntity.NationalIdentifier)
                    this.NationalIdentifier = _editedEntity.NationalIdentifier;
                else
                    this.NationalIdentifier = _updatedEntity.NationalIdentifier;
            }
            else
                this.NationalIdentifier = _updatedEntity.NationalIdentifier;
            if (_historycalEntity.NationalIdentifierKey != _editedEntity.NationalIdentifierKey)
            {
                if (_historycalEntity.NationalIdentifierKey == _updatedEntity.NationalIdentifierKey)
                    this.NationalIdentifierKey = _editedEntity.NationalIdentifierKey;
                else
                    this.NationalIdentifierKey = _updatedEntity.NationalIdentifierKey;
            }
            else
                this.NationalIdentifierKey = _updatedEntity.NationalIdentifierKey;
            if (_historycalEntity.CivilityCode != _editedEntity.CivilityCode)
            {
                if (_historycalEntity.CivilityCode == _updatedEntity.CivilityCode)
                    this.CivilityCode = _editedEntity.CivilityCode;
                else
                    this.CivilityCode = _updatedEntity.CivilityCode;
            }
            else
                this.CivilityCode = _updatedEntity.CivilityCode;
            if (_historycalEntity.LastName != _editedEntity.LastName)
            {
                if (_historycalEntity.LastName == _updatedEntity.LastName)
                    this.LastName = _editedEntity.LastName;
                else
                    this.LastName = _updatedEntity.LastName;
            }
            else
                this.LastName = _updatedEntity.LastName;
            if (_historycalEntity.FirstName != _editedEntity.FirstName)
            {
                if (_historycalEntity.FirstName == _updatedEntity.FirstName)
                    this.FirstName = _editedEntity.FirstName;
                else
                    this.FirstName = _updatedEntity.FirstName;
            }
            else
                this.FirstName = _updatedEntity.FirstName;
        }

        /// <summary>
        /// True only when the base comparison passes and every compared field matches; Hp and
        /// HpSmartcardContext are never compared, and identity and stamp columns only when
        /// _includeMedicalProperties is set.
        /// </summary>
        public override bool IsSame(HpSmartcard _rhs, bool _includeMedicalProperties)
        {
            if (!base.IsSame(_rhs, _includeMedicalProperties))
                return false;
            if (_includeMedicalProperties)
            {
                if (HpSmartcardId != _rhs.HpSmartcardId)
                    return false;
                if ((HpSmartcardTs == null) && (_rhs.HpSmartcardTs != null)
                    || (HpSmartcardTs != null) && (_rhs.HpSmartcardTs == null))
                {
                    return false;
                }
                if ((_rhs.HpSmartcardTs != null) && (HpSmartcardTs != null) && (!HpSmartcardTs.SequenceEqual(_rhs.HpSmartcardTs)))
                    return false;
                // An empty user stamp is compared like any other value here, so it differs from a
                // set one.
                if (HpSmartcardUs != _rhs.HpSmartcardUs)
                    return false;
                if (HpSmartcardDt.AddMilliseconds(-HpSmartcardDt.Millisecond) != _rhs.HpSmartcardDt.AddMilliseconds(-_rhs.HpSmartcardDt.Millisecond))
                    return false;
            }
            if (HpId != _rhs.HpId)
                return false;
            // ReadDate differences under one millisecond-part are ignored, consistent with
            // InitWith.
            if (ReadDate.AddMilliseconds(-ReadDate.Millisecond) != _rhs.ReadDate.AddMilliseconds(-_rhs.ReadDate.Millisecond))
                return false;
            if (SmartcardType != _rhs.SmartcardType)
                return false;
            if (NationalIdentifierType != _rhs.NationalIdentifierType)
                return false;
            if (NationalIdentifier != _rhs.NationalIdentifier)
                return false;
            if (NationalIdentifierKey != _rhs.NationalIdentifierKey)
                return false;
            if (CivilityCode != _rhs.CivilityCode)
                return false;
            if (LastName != _rhs.LastName)
                return false;
            if (FirstName != _rhs.FirstName)
                return false;

            return true;
        }
        #endregion
    }
}
