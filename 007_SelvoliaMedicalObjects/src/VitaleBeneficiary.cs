/*
 * Defines a beneficiary record stored in the SQLite table "VitaleBeneficiary": names, five address
 * lines, a certified NIR number with key and date, birth data, an AMO service code with its
 * validity dates, and RUF data, plus links to related objects. Id, TimeStamp, TimeStampDatas and
 * UserStamp are overrides that forward to the entity's own prefixed columns. InitWith copies
 * another instance field by field and reports whether anything changed, Merge resolves a three-way
 * merge per field, and IsSame compares two instances. Dates in InitWith and IsSame are compared
 * with their millisecond component removed. The Navigation members hand the related objects and
 * the two child collections to the generic base class.
 */
using Selvolia.Data.Entity;
using Selvolia.Medical.SesamVitale.Objects;
using SQLite;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace Selvolia.Medical.Objects
{
    /// <summary>
    /// Maps the class to the "VitaleBeneficiary" table; members marked [Ignore] are left out of
    /// that mapping and exist only in memory.
    /// </summary>
    [Table("VitaleBeneficiary")]
    public class VitaleBeneficiary : EvbeTecMobileObject<VitaleBeneficiary>
    {
        #region overloaded members
        #region identifier / timestamp / user stamp / medical data flag / medical type
        /// <summary>
        /// Generic identifier required by the base class; it reads and writes VitaleBeneficiaryId,
        /// and [Ignore] keeps it from becoming a second column.
        /// </summary>
        [Ignore]
        public override Guid Id
        {
            get { return VitaleBeneficiaryId; }
            // Besides storing the key, the setter pushes the same Guid into the one-to-one related
            // objects that are already attached, so they share the beneficiary's key. Objects that
            // are null at this moment are skipped, so one attached later keeps its own Id until Id
            // is set again. Vitale is not touched here.
            set
            {
                VitaleBeneficiaryId = value;
                if (VitaleAmc != null)
                    VitaleAmc.Id = value;
                if (VitaleMutual != null)
                    VitaleMutual.Id = value;
                if (VitaleBeneficiaryRuf != null)
                    VitaleBeneficiaryRuf.Id = value;
            }
        }

        /// <summary>
        /// Row-version bytes for the base class, kept in VitaleBeneficiaryTs.
        /// </summary>
        [Ignore]
        public override byte[] TimeStampDatas
        {
            get { return VitaleBeneficiaryTs; }
            set { VitaleBeneficiaryTs = value; }
        }

        /// <summary>
        /// Last-modification time for the base class, kept in VitaleBeneficiaryDt.
        /// </summary>
        [Ignore]
        public override DateTime TimeStamp
        {
            get { return VitaleBeneficiaryDt; }
            set { VitaleBeneficiaryDt = value; }
        }

        /// <summary>
        /// Identifier of the user who last stamped the row, kept in VitaleBeneficiaryUs.
        /// </summary>
        [Ignore]
        public override Guid UserStamp
        {
            get { return VitaleBeneficiaryUs; }
            set { VitaleBeneficiaryUs = value; }
        }

        /// <summary>
        /// Fixed type tag for this entity, not stored in the table.
        /// </summary>
        [Ignore]
        public override eMedicalType MedicalType { get { return eMedicalType.VitaleBeneficiary; } }

        /// <summary>
        /// Always true, so this entity is always reported as holding health data.
        /// </summary>
        [Ignore]
        public override bool ContainsHealthData { get { return true; } }
        #endregion
        #endregion

        #region instance construction and destruction
        /// <summary>
        /// Starts every string column as empty rather than null, and creates the two child
        /// collections. Those collections have private setters, so only this constructor and
        /// InitWith can replace them.
        /// </summary>
        public VitaleBeneficiary()
        {
            UsualLastName = string.Empty;
            LastName = string.Empty;
            FirstName = string.Empty;

            Address1 = string.Empty;
            Address2 = string.Empty;
            Address3 = string.Empty;
            Address4 = string.Empty;
            Address5 = string.Empty;

            CertifiedNirNumber = string.Empty;
            Birthday = string.Empty;

            BeneficiaryAmoRufData = string.Empty;

            // Empty sets, so NavigationCollections yields two empty sequences rather than nulls
            // for a new instance.
            VitaleAmoRights = new HashSet<VitaleAmoRight>();
            VitaleCoverages = new HashSet<VitaleCoverage>();
        }

        /// <summary>
        /// Copies every column of _rhs, including the id and stamps, but no navigation data. The
        /// new object keeps the empty collections from this() and null related objects.
        /// </summary>
        public VitaleBeneficiary(VitaleBeneficiary _rhs)
            : this()
        {
            VitaleBeneficiaryId = _rhs.VitaleBeneficiaryId;
            // After this(), VitaleBeneficiaryTs is still null. So this test reduces to copying
            // _rhs's array when it is non-null, and the SequenceEqual branch cannot be reached
            // here. The array reference itself is assigned, so both objects point to the same byte
            // array.
            if ((VitaleBeneficiaryTs == null && _rhs.VitaleBeneficiaryTs != null) ||
                (VitaleBeneficiaryTs != null && _rhs.VitaleBeneficiaryTs == null))
            {
                VitaleBeneficiaryTs = _rhs.VitaleBeneficiaryTs;
            }
            else if ((_rhs.VitaleBeneficiaryTs != null) &&
                     (VitaleBeneficiaryTs != null) &&
                     (!VitaleBeneficiaryTs.SequenceEqual(_rhs.VitaleBeneficiaryTs)))
            {
                VitaleBeneficiaryTs = _rhs.VitaleBeneficiaryTs;
            }
            VitaleBeneficiaryUs = _rhs.VitaleBeneficiaryUs;
            VitaleBeneficiaryDt = _rhs.VitaleBeneficiaryDt;
            // From here on, each scalar column is copied as is, with no comparison.
            VirtualCard = _rhs.VirtualCard;
            UsualLastName = _rhs.UsualLastName;
            LastName = _rhs.LastName;
            FirstName = _rhs.FirstName;
            Address1 = _rhs.Address1;
            Address2 = _rhs.Address2;
            Address3 = _rhs.Address3;
            Address4 = _rhs.Address4;
            Address5 = _rhs.Address5;
            CertifiedNirNumber = _rhs.CertifiedNirNumber;
            CertifiedNirKey = _rhs.CertifiedNirKey;
            CertifiedNirDate = _rhs.CertifiedNirDate;
            Birthday = _rhs.Birthday;
            BirthRank = _rhs.BirthRank;
            BeneficiaryType = _rhs.BeneficiaryType;
            BeneficiaryAmoServiceCode = _rhs.BeneficiaryAmoServiceCode;
            BeneficiaryAmoServiceBegin = _rhs.BeneficiaryAmoServiceBegin;
            BeneficiaryAmoServiceEnd = _rhs.BeneficiaryAmoServiceEnd;
            BeneficiaryAmoRufData = _rhs.BeneficiaryAmoRufData;
        }
        #endregion

        /// <summary>
        /// Overwrites this instance with _rhs and returns true if anything was reported as changed.
        /// The id and the three stamps are taken only when _includeMedicalProperties is set. A
        /// timestamp difference counts toward the result only when _includeTimeStampChanges is set.
        /// Navigation data is taken only when _includeNavigationProperties is set. Every other
        /// column is always compared and copied.
        /// </summary>
        protected override bool InitWith(VitaleBeneficiary _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges)
        {
            // The base class runs first, and its result seeds hasChanged, so a change it detects
            // is kept even if no field here differs.
            var hasChanged = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);

            if (_includeMedicalProperties)
            {
                if (VitaleBeneficiaryId != _rhs.VitaleBeneficiaryId)
                {
                    VitaleBeneficiaryId = _rhs.VitaleBeneficiaryId;
                    hasChanged = true;
                }
                // A null array on one side only is a change; if both are non-null, the bytes are
                // compared, and two nulls count as equal.
                if ((VitaleBeneficiaryTs == null && _rhs.VitaleBeneficiaryTs != null) ||
                    (VitaleBeneficiaryTs != null && _rhs.VitaleBeneficiaryTs == null))
                {
                    VitaleBeneficiaryTs = _rhs.VitaleBeneficiaryTs;
                    // The new timestamp is stored in either case, but it marks the object as
                    // changed only when the caller asked for timestamp changes; otherwise the
                    // result is left as it was.
                    hasChanged |= _includeTimeStampChanges;
                }
                else if ((_rhs.VitaleBeneficiaryTs != null) &&
                         (VitaleBeneficiaryTs != null) &&
                         (!VitaleBeneficiaryTs.SequenceEqual(_rhs.VitaleBeneficiaryTs)))
                {
                    VitaleBeneficiaryTs = _rhs.VitaleBeneficiaryTs;
                    hasChanged |= _includeTimeStampChanges;
                }
                // An empty Guid in _rhs never overwrites the current user stamp. Syncing from a
                // source with no stamp keeps the local one and does not count as a change.
                if (VitaleBeneficiaryUs != _rhs.VitaleBeneficiaryUs && _rhs.VitaleBeneficiaryUs != Guid.Empty)
                {
                    VitaleBeneficiaryUs = _rhs.VitaleBeneficiaryUs;
                    hasChanged = true;
                }
                // Removes the millisecond component from both sides before comparing. For example,
                // 10:15:30.250 and 10:15:30.900 both become 10:15:30 and count as equal, so the
                // local value is kept.
                if (VitaleBeneficiaryDt.AddMilliseconds(-VitaleBeneficiaryDt.Millisecond) != _rhs.VitaleBeneficiaryDt.AddMilliseconds(-_rhs.VitaleBeneficiaryDt.Millisecond))
                {
                    VitaleBeneficiaryDt = _rhs.VitaleBeneficiaryDt;
                    hasChanged = true;
                }
            }

            // The fields from here on are compared on every call, whatever the flags. Strings use
            // ordinal equality, so two nulls are equal and null differs from empty.
            if (VirtualCard != _rhs.VirtualCard)
            {
                VirtualCard = _rhs.VirtualCard;
                hasChanged = true;
            }
            if (UsualLastName != _rhs.UsualLastName)
            {
                UsualLastName = _rhs.UsualLastName;
                hasChanged = true;
            }
            if (LastName != _rhs.LastName)
            {
                LastName = _rhs.LastName;
                hasChanged = true;
            }
            if (FirstName != _rhs.FirstName)
            {
                FirstName = _rhs.FirstName;
                hasChanged = true;
            }
            if (Address1 != _rhs.Address1)
            {
                Address1 = _rhs.Address1;
                hasChanged = true;
            }
            if (Address2 != _rhs.Address2)
            {
                Address2 = _rhs.Address2;
                hasChanged = true;
            }
            if (Address3 != _rhs.Address3)
            {
                Address3 = _rhs.Address3;
                hasChanged = true;
            }
            if (Address4 != _rhs.Address4)
            {
                Address4 = _rhs.Address4;
                hasChanged = true;
            }
            if (Address5 != _rhs.Address5)
            {
                Address5 = _rhs.Address5;
                hasChanged = true;
            }
            if (CertifiedNirNumber != _rhs.CertifiedNirNumber)
            {
                CertifiedNirNumber = _rhs.CertifiedNirNumber;
                hasChanged = true;
            }
            if (CertifiedNirKey != _rhs.CertifiedNirKey)
            {
                CertifiedNirKey = _rhs.CertifiedNirKey;
                hasChanged = true;
            }
            // Nullable date rule, also used for the AMO service dates: null against a value is a
            // change, two nulls are equal, and two values are compared without milliseconds.
            if ((CertifiedNirDate == null && _rhs.CertifiedNirDate != null) ||
                (CertifiedNirDate != null && _rhs.CertifiedNirDate == null) ||
                (CertifiedNirDate != null && _rhs.CertifiedNirDate != null && CertifiedNirDate.Value.AddMilliseconds(-CertifiedNirDate.Value.Millisecond) != _rhs.CertifiedNirDate.Value.AddMilliseconds(-_rhs.CertifiedNirDate.Value.Millisecond)))
            {
                CertifiedNirDate = _rhs.CertifiedNirDate;
                hasChanged = true;
            }
            if (Birthday != _rhs.Birthday)
            {
                Birthday = _rhs.Birthday;
                hasChanged = true;
            }
            if (BirthRank != _rhs.BirthRank)
            {
                BirthRank = _rhs.BirthRank;
                hasChanged = true;
            }
            if (BeneficiaryType != _rhs.BeneficiaryType)
            {
                BeneficiaryType = _rhs.BeneficiaryType;
                hasChanged = true;
            }
            if (BeneficiaryAmoServiceCode != _rhs.BeneficiaryAmoServiceCode)
            {
                BeneficiaryAmoServiceCode = _rhs.BeneficiaryAmoServiceCode;
                hasChanged = true;
            }
            if ((BeneficiaryAmoServiceBegin == null && _rhs.BeneficiaryAmoServiceBegin != null) ||
                (BeneficiaryAmoServiceBegin != null && _rhs.BeneficiaryAmoServiceBegin == null) ||
                (BeneficiaryAmoServiceBegin != null && _rhs.BeneficiaryAmoServiceBegin != null && BeneficiaryAmoServiceBegin.Value.AddMilliseconds(-BeneficiaryAmoServiceBegin.Value.Millisecond) != _rhs.BeneficiaryAmoServiceBegin.Value.AddMilliseconds(-_rhs.BeneficiaryAmoServiceBegin.Value.Millisecond)))
            {
                BeneficiaryAmoServiceBegin = _rhs.BeneficiaryAmoServiceBegin;
                hasChanged = true;
            }
            if ((BeneficiaryAmoServiceEnd == null && _rhs.BeneficiaryAmoServiceEnd != null) ||
                (BeneficiaryAmoServiceEnd != null && _rhs.BeneficiaryAmoServiceEnd == null) ||
                (BeneficiaryAmoServiceEnd != null && _rhs.BeneficiaryAmoServiceEnd != null && BeneficiaryAmoServiceEnd.Value.AddMilliseconds(-BeneficiaryAmoServiceEnd.Value.Millisecond) != _rhs.BeneficiaryAmoServiceEnd.Value.AddMilliseconds(-_rhs.BeneficiaryAmoServiceEnd.Value.Millisecond)))
            {
                BeneficiaryAmoServiceEnd = _rhs.BeneficiaryAmoServiceEnd;
                hasChanged = true;
            }
            if (BeneficiaryAmoRufData != _rhs.BeneficiaryAmoRufData)
            {
                BeneficiaryAmoRufData = _rhs.BeneficiaryAmoRufData;
                hasChanged = true;
            }

            // Navigation data is not compared. Requesting it always marks the object as changed
            // and assigns _rhs's collections and related objects by reference. This replaces the
            // sets created by the constructor, so both instances then share the same collection
            // objects.
            if (_includeNavigationProperties)
            {
                hasChanged = true;

                VitaleAmoRights = _rhs.VitaleAmoRights;
                VitaleCoverages = _rhs.VitaleCoverages;
                VitaleMutual = _rhs.VitaleMutual;
                VitaleAmc = _rhs.VitaleAmc;
                VitaleBeneficiaryRuf = _rhs.VitaleBeneficiaryRuf;
                Vitale = _rhs.Vitale;
            }

            // True if the base class, any compared field, or the navigation flag reported a
            // change.
            return hasChanged;
        }

        /// <summary>
        /// Three-way merge of the editable columns. _historycalEntity is the common starting point,
        /// _updatedEntity is the incoming version and _editedEntity is the local edit. A field
        /// keeps the local edit only when it was edited locally and the incoming version left it
        /// untouched; in every other case, including both sides changing it, the incoming value
        /// wins. Id, stamps and navigation data are not merged here.
        /// </summary>
        protected override void Merge(VitaleBeneficiary _historycalEntity, VitaleBeneficiary _updatedEntity, VitaleBeneficiary _editedEntity)
        {
            // The base class merges its own state first; the fields below are then set directly on
            // this instance.
            base.Merge(_historycalEntity, _updatedEntity, _editedEntity);

            // Worked case: history false, edited true, updated false gives true, because only the
            // local side changed. With updated also true or changed to anything else, the incoming
            // value is taken.
            if (_historycalEntity.VirtualCard != _editedEntity.VirtualCard)
            {
                if (_historycalEntity.VirtualCard == _updatedEntity.VirtualCard)
                    VirtualCard = _editedEntity.VirtualCard;
                else VirtualCard = _updatedEntity.VirtualCard;
            }
            else VirtualCard = _updatedEntity.VirtualCard;
            if (_historycalEntity.UsualLastName != _editedEntity.UsualLastName)
            {
                if (_historycalEntity.UsualLastName == _updatedEntity.UsualLastName)
                    UsualLastName = _editedEntity.UsualLastName;
                else UsualLastName = _updatedEntity.UsualLastName;
            }
            else UsualLastName = _updatedEntity.UsualLastName;
            if (_historycalEntity.LastName != _editedEntity.LastName)
            {
                if (_historycalEntity.LastName == _updatedEntity.LastName)
                    LastName = _editedEntity.LastName;
                else LastName = _updatedEntity.LastName;
            }
            else LastName = _updatedEntity.LastName;
            if (_historycalEntity.FirstName != _editedEntity.FirstName)
            {
                if (_historycalEntity.FirstName == _updatedEntity.FirstName)
                    FirstName = _editedEntity.FirstName;
                else FirstName = _updatedEntity.FirstName;
            }
            else FirstName = _updatedEntity.FirstName;
            if (_historycalEntity.Address1 != _editedEntity.Address1)
            {
                if (_historycalEntity.Address1 == _updatedEntity.Address1)
                    Address1 = _editedEntity.Address1;
                else Address1 = _updatedEntity.Address1;
            }
            else Address1 = _updatedEntity.Address1;
            if (_historycalEntity.Address2 != _editedEntity.Address2)
            {
                if (_historycalEntity.Address2 == _updatedEntity.Address2)
                    Address2 = _editedEntity.Address2;
                else Address2 = _updatedEntity.Address2;
            }
            else Address2 = _updatedEntity.Address2;
            if (_historycalEntity.Address3 != _editedEntity.Address3)
            {
                if (_historycalEntity.Address3 == _updatedEntity.Address3)
                    Address3 = _editedEntity.Address3;
                else Address3 = _updatedEntity.Address3;
            }
            else Address3 = _updatedEntity.Address3;
            if (_historycalEntity.Address4 != _editedEntity.Address4)
            {
                if (_historycalEntity.Address4 == _updatedEntity.Address4)
                    Address4 = _editedEntity.Address4;
                else Address4 = _updatedEntity.Address4;
            }
            else Address4 = _updatedEntity.Address4;
            if (_historycalEntity.Address5 != _editedEntity.Address5)
            {
                if (_historycalEntity.Address5 == _updatedEntity.Address5)
                    Address5 = _editedEntity.Address5;
                else Address5 = _updatedEntity.Address5;
            }
            else Address5 = _updatedEntity.Address5;
            if (_historycalEntity.CertifiedNirNumber != _editedEntity.CertifiedNirNumber)
            {
                if (_historycalEntity.CertifiedNirNumber == _updatedEntity.CertifiedNirNumber)
                    CertifiedNirNumber = _editedEntity.CertifiedNirNumber;
                else CertifiedNirNumber = _updatedEntity.CertifiedNirNumber;
            }
            else CertifiedNirNumber = _updatedEntity.CertifiedNirNumber;
            if (_historycalEntity.CertifiedNirKey != _editedEntity.CertifiedNirKey)
            {
                if (_historycalEntity.CertifiedNirKey == _updatedEntity.CertifiedNirKey)
                    CertifiedNirKey = _editedEntity.CertifiedNirKey;
                else CertifiedNirKey = _updatedEntity.CertifiedNirKey;
            }
            else CertifiedNirKey = _updatedEntity.CertifiedNirKey;
            // Nullable dates are compared exactly here, milliseconds included, unlike in InitWith
            // and IsSame. A value that differs only in milliseconds therefore counts as an edit.
            if (_historycalEntity.CertifiedNirDate != _editedEntity.CertifiedNirDate)
            {
                if (_historycalEntity.CertifiedNirDate == _updatedEntity.CertifiedNirDate)
                    CertifiedNirDate = _editedEntity.CertifiedNirDate;
                else CertifiedNirDate = _updatedEntity.CertifiedNirDate;
            }
            else CertifiedNirDate = _updatedEntity.CertifiedNirDate;
            if (_historycalEntity.Birthday != _editedEntity.Birthday)
            {
                if (_historycalEntity.Birthday == _updatedEntity.Birthday)
                    Birthday = _editedEntity.Birthday;
                else Birthday = _updatedEntity.Birthday;
            }
            else Birthday = _updatedEntity.Birthday;
            if (_historycalEntity.BirthRank != _editedEntity.BirthRank)
            {
                if (_historycalEntity.BirthRank == _updatedEntity.BirthRank)
                    BirthRank = _editedEntity.BirthRank;
                else BirthRank = _updatedEntity.BirthRank;
            }
            else BirthRank = _updatedEntity.BirthRank;
            if (_historycalEntity.BeneficiaryType != _editedEntity.BeneficiaryType)
            {
                if (_historycalEntity.BeneficiaryType == _updatedEntity.BeneficiaryType)
                    BeneficiaryType = _editedEntity.BeneficiaryType;
                else BeneficiaryType = _updatedEntity.BeneficiaryType;
            }
            else BeneficiaryType = _updatedEntity.BeneficiaryType;
            if (_historycalEntity.BeneficiaryAmoServiceCode != _editedEntity.BeneficiaryAmoServiceCode)
            {
                if (_historycalEntity.BeneficiaryAmoServiceCode == _updatedEntity.BeneficiaryAmoServiceCode)
                    BeneficiaryAmoServiceCode = _editedEntity.BeneficiaryAmoServiceCode;
                else BeneficiaryAmoServiceCode = _updatedEntity.BeneficiaryAmoServiceCode;
            }
            else BeneficiaryAmoServiceCode = _updatedEntity.BeneficiaryAmoServiceCode;
            if (_historycalEntity.BeneficiaryAmoServiceBegin != _editedEntity.BeneficiaryAmoServiceBegin)
            {
                if (_historycalEntity.BeneficiaryAmoServiceBegin == _updatedEntity.BeneficiaryAmoServiceBegin)
                    BeneficiaryAmoServiceBegin = _editedEntity.BeneficiaryAmoServiceBegin;
                else BeneficiaryAmoServiceBegin = _updatedEntity.BeneficiaryAmoServiceBegin;
            }
            else BeneficiaryAmoServiceBegin = _updatedEntity.BeneficiaryAmoServiceBegin;
            if (_historycalEntity.BeneficiaryAmoServiceEnd != _editedEntity.BeneficiaryAmoServiceEnd)
            {
                if (_historycalEntity.BeneficiaryAmoServiceEnd == _updatedEntity.BeneficiaryAmoServiceEnd)
                    BeneficiaryAmoServiceEnd = _editedEntity.BeneficiaryAmoServiceEnd;
                else BeneficiaryAmoServiceEnd = _updatedEntity.BeneficiaryAmoServiceEnd;
            }
            else BeneficiaryAmoServiceEnd = _updatedEntity.BeneficiaryAmoServiceEnd;
            if (_historycalEntity.BeneficiaryAmoRufData != _editedEntity.BeneficiaryAmoRufData)
            {
                if (_historycalEntity.BeneficiaryAmoRufData == _updatedEntity.BeneficiaryAmoRufData)
                    BeneficiaryAmoRufData = _editedEntity.BeneficiaryAmoRufData;
                else BeneficiaryAmoRufData = _updatedEntity.BeneficiaryAmoRufData;
            }
            else BeneficiaryAmoRufData = _updatedEntity.BeneficiaryAmoRufData;
        }

        /// <summary>
        /// Reports whether _rhs holds the same values, stopping at the first difference. The id and
        /// stamps are compared only when _includeMedicalProperties is set. Navigation data is never
        /// compared.
        /// </summary>
        public override bool IsSame(VitaleBeneficiary _rhs, bool _includeMedicalProperties)
        {
            // A difference found by the base class ends the comparison before any field here is
            // checked.
            if (!base.IsSame(_rhs, _includeMedicalProperties)) return false;

            if (_includeMedicalProperties)
            {
                // Same null and byte-sequence rule for the timestamp as in InitWith, but here any
                // timestamp difference makes the result false.
                if (VitaleBeneficiaryId != _rhs.VitaleBeneficiaryId) return false;
                if ((VitaleBeneficiaryTs == null && _rhs.VitaleBeneficiaryTs != null) ||
                    (VitaleBeneficiaryTs != null && _rhs.VitaleBeneficiaryTs == null) ||
                    ((VitaleBeneficiaryTs != null && _rhs.VitaleBeneficiaryTs != null) && !VitaleBeneficiaryTs.SequenceEqual(_rhs.VitaleBeneficiaryTs)))
                {
                    return false;
                }
                // Unlike InitWith, which ignores an empty incoming user stamp, an empty Guid here
                // makes the objects differ from a set one.
                if (VitaleBeneficiaryUs != _rhs.VitaleBeneficiaryUs) return false;
                // Dates that differ only in their millisecond component count as the same.
                if (VitaleBeneficiaryDt.AddMilliseconds(-VitaleBeneficiaryDt.Millisecond) != _rhs.VitaleBeneficiaryDt.AddMilliseconds(-_rhs.VitaleBeneficiaryDt.Millisecond)) return false;
            }

            // The remaining fields mirror the set compared in InitWith, so the two methods agree
            // on what counts as a difference.
            if (VirtualCard != _rhs.VirtualCard) return false;
            if (UsualLastName != _rhs.UsualLastName) return false;
            if (LastName != _rhs.LastName) return false;
            if (FirstName != _rhs.FirstName) return false;
            if (Address1 != _rhs.Address1) return false;
            if (Address2 != _rhs.Address2) return false;
            if (Address3 != _rhs.Address3) return false;
            if (Address4 != _rhs.Address4) return false;
            if (Address5 != _rhs.Address5) return false;
            if (CertifiedNirNumber != _rhs.CertifiedNirNumber) return false;
            if (CertifiedNirKey != _rhs.CertifiedNirKey) return false;
            // Null against a value differs, two nulls match, and two values are compared without
            // milliseconds. The two AMO service dates below follow the same rule.
            if ((CertifiedNirDate == null && _rhs.CertifiedNirDate != null) ||
                (CertifiedNirDate != null && _rhs.CertifiedNirDate == null) ||
                ((CertifiedNirDate != null && _rhs.CertifiedNirDate != null) && CertifiedNirDate.Value.AddMilliseconds(-CertifiedNirDate.Value.Millisecond) != _rhs.CertifiedNirDate.Value.AddMilliseconds(-_rhs.CertifiedNirDate.Value.Millisecond)))
            {
                return false;
            }
            if (Birthday != _rhs.Birthday) return false;
            if (BirthRank != _rhs.BirthRank) return false;
            if (BeneficiaryType != _rhs.BeneficiaryType) return false;
            if (BeneficiaryAmoServiceCode != _rhs.BeneficiaryAmoServiceCode) return false;
            if ((BeneficiaryAmoServiceBegin == null && _rhs.BeneficiaryAmoServiceBegin != null) ||
                (BeneficiaryAmoServiceBegin != null && _rhs.BeneficiaryAmoServiceBegin == null) ||
                ((BeneficiaryAmoServiceBegin != null && _rhs.BeneficiaryAmoServiceBegin != null) && BeneficiaryAmoServiceBegin.Value.AddMilliseconds(-BeneficiaryAmoServiceBegin.Value.Millisecond) != _rhs.BeneficiaryAmoServiceBegin.Value.AddMilliseconds(-_rhs.BeneficiaryAmoServiceBegin.Value.Millisecond)))
            {
                return false;
            }
            if ((BeneficiaryAmoServiceEnd == null && _rhs.BeneficiaryAmoServiceEnd != null) ||
                (BeneficiaryAmoServiceEnd != null && _rhs.BeneficiaryAmoServiceEnd == null) ||
                ((BeneficiaryAmoServiceEnd != null && _rhs.BeneficiaryAmoServiceEnd != null) && BeneficiaryAmoServiceEnd.Value.AddMilliseconds(-BeneficiaryAmoServiceEnd.Value.Millisecond) != _rhs.BeneficiaryAmoServiceEnd.Value.AddMilliseconds(-_rhs.BeneficiaryAmoServiceEnd.Value.Millisecond)))
            {
                return false;
            }
            if (BeneficiaryAmoRufData != _rhs.BeneficiaryAmoRufData) return false;

            // Reached only when every compared field matched.
            return true;
        }

        #region private instance members
        #region properties
        /// <summary>
        /// Stored primary key. It is written through Id and by the Vitale navigation entry's id
        /// callback.
        /// </summary>
        public Guid VitaleBeneficiaryId { get; set; }

        /// <summary>
        /// Row-version bytes. They are compared by content, never by reference, in InitWith and
        /// IsSame.
        /// </summary>
        public byte[] VitaleBeneficiaryTs { get; set; }

        /// <summary>
        /// User stamp; Guid.Empty is treated in InitWith as "no stamp supplied".
        /// </summary>
        public Guid VitaleBeneficiaryUs { get; set; }

        /// <summary>
        /// Modification time; only whole-second changes are seen by InitWith and IsSame.
        /// </summary>
        public DateTime VitaleBeneficiaryDt { get; set; }

        public bool VirtualCard { get; set; }

        /// <summary>
        /// Asks data-annotation consumers to keep an empty string as empty rather than turning it
        /// into null, which matches the constructor's empty defaults. The same attribute is used on
        /// every string column below.
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string UsualLastName { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string LastName { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string FirstName { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string Address1 { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string Address2 { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string Address3 { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string Address4 { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string Address5 { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string CertifiedNirNumber { get; set; }

        /// <summary>
        /// Numeric key stored beside CertifiedNirNumber as a separate 16-bit column.
        /// </summary>
        public Int16 CertifiedNirKey { get; set; }

        /// <summary>
        /// Optional date; null is a distinct state from any date in every comparison here.
        /// </summary>
        public DateTime? CertifiedNirDate { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string Birthday { get; set; }

        /// <summary>
        /// 16-bit integer columns compared by plain value equality.
        /// </summary>
        public Int16 BirthRank { get; set; }

        public Int16 BeneficiaryType { get; set; }

        /// <summary>
        /// Enum column, compared and merged by value like the integers.
        /// </summary>
        public eBeneficiaryAmoService BeneficiaryAmoServiceCode { get; set; }

        /// <summary>
        /// Optional service period bounds, each compared independently and without milliseconds.
        /// </summary>
        public DateTime? BeneficiaryAmoServiceBegin { get; set; }

        public DateTime? BeneficiaryAmoServiceEnd { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string BeneficiaryAmoRufData { get; set; }

        /// <summary>
        /// Child collections are kept out of the table mapping. They are reached through
        /// NavigationCollections and are replaced only by the constructor or InitWith.
        /// </summary>
        [Ignore]
        public ICollection<VitaleAmoRight> VitaleAmoRights { get; private set; }

        [Ignore]
        public ICollection<VitaleCoverage> VitaleCoverages { get; private set; }

        /// <summary>
        /// In-memory related objects, not stored in this table. The first three receive this
        /// entity's key whenever Id is set.
        /// </summary>
        [Ignore]
        public VitaleMutual VitaleMutual { get; set; }

        [Ignore]
        public VitaleAmc VitaleAmc { get; set; }

        [Ignore]
        public VitaleBeneficiaryRuf VitaleBeneficiaryRuf { get; set; }

        /// <summary>
        /// Related object whose navigation entry is the only one that writes back into
        /// VitaleBeneficiaryId.
        /// </summary>
        [Ignore]
        public Vitale Vitale { get; set; }
        #endregion

        #region overloaded methods
        /// <summary>
        /// Hands the base class both child collections as sequences of IStructuredEntity. A new
        /// array is built on each read, so it always reflects the current collection instances.
        /// </summary>
        protected override IEnumerable<IEnumerable<Selvolia.Data.Entity.IStructuredEntity>> NavigationCollections
        {
            get { return new IEnumerable<IStructuredEntity>[] { VitaleAmoRights, VitaleCoverages }; }
        }

        /// <summary>
        /// Describes each single related object to the base class with three delegates: one assigns
        /// a value after a cast to the property's type, one reads the current value, and one
        /// receives an id.
        /// </summary>
        protected override IEnumerable<NavigationProperty> NavigationProperties
        {
            get {
                        // For VitaleMutual, VitaleAmc and VitaleBeneficiaryRuf the id callback
                        // does nothing. Only the Vitale entry copies the supplied id into
                        // VitaleBeneficiaryId. Because the setter lambdas cast, passing an object
                        // of another type throws InvalidCastException.
                        return new NavigationProperty[]{
                    new NavigationProperty(e => VitaleMutual = (VitaleMutual) e, ()=>VitaleMutual, id=>{}),
                    new NavigationProperty(e => VitaleAmc = (VitaleAmc) e, ()=>VitaleAmc, id=>{}),
                    new NavigationProperty(e => VitaleBeneficiaryRuf = (VitaleBeneficiaryRuf) e, ()=>VitaleBeneficiaryRuf, id=>{}),
                    new NavigationProperty(e => Vitale = (Vitale) e, () => Vitale, id => VitaleBeneficiaryId=id)
                };
            }
        }
        #endregion
        #endregion
    }
}
