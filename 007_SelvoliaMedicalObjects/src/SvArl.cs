/*
 * Defines the SvArl record: a SQLite-mapped entity whose base identity and timestamp members (Id,
 * TimeStampDatas, TimeStamp, UserStamp) are redirected to its own SvArl* columns. It also carries
 * the file, lot and health-professional links, the processing code and text, and lot dates. A copy
 * constructor duplicates a record. InitWith pulls values from another instance and reports whether
 * anything changed, and Merge resolves a three-way merge between a historical, an updated and an
 * edited copy. IsSame compares two instances with the same field set as InitWith, and
 * NavigationProperties exposes how the Hp and SvFileIn objects map back to their id columns.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using Selvolia.Data.Entity;

using Selvolia.Medical.Contract;
using Selvolia.Medical.Objects;

using SQLite;

namespace Selvolia.Medical.Objects
{
    //--- HAND-MERGED TO SUPPORT Selvolia.Medical.WebApp.Core ON WINDOWS PHONE --- //
    //--- HAND-MERGED TO SUPPORT Selvolia.Medical.WebApp.Core ON WINDOWS PHONE --- //

    /// <summary>
    /// Représente un arl recupéré du serveur via Albus dans le parent OTP sur iOS puis envoyé à Albus
    /// dans le parent CPS sur iOS pour intégration à la base de données de OD du côté du parent CPS
    /// </summary>
    [Table("SvArl")]
    public class SvArl : EvbeTecMobileObject<SvArl>
    {
        #region HAND-MERGED TO SUPPORT Selvolia.Medical.WebApp.Core ON WINDOWS PHONE

        /// <summary>
        /// The SQLite.Ignore attribute keeps these base overrides from being mapped as columns.
        /// They only forward to SvArlId, SvArlTs, SvArlDt and SvArlUs, so the values are persisted
        /// once, under the entity-specific names.
        /// </summary>
        [SQLite.Ignore]
        public override Guid Id
        {
            get { return SvArlId; }
            set { SvArlId = value; }
        }
        
        [SQLite.Ignore]
        public override byte[] TimeStampDatas
        {
            get { return SvArlTs; }
            set { SvArlTs = value; }
        }

        [SQLite.Ignore]
        public override DateTime TimeStamp
        {
            get { return SvArlDt; }
            set { SvArlDt = value; }
        }

        [SQLite.Ignore]
        public override Guid UserStamp
        {
            get { return SvArlUs; }
            set { SvArlUs = value; }
        }
        
        /// <summary>
        /// A fixed value per type: every SvArl reports eMedicalType.SvArl, whatever its contents.
        /// </summary>
        [SQLite.Ignore]
        public override eMedicalType MedicalType { get { return eMedicalType.SvArl; } }

        //--- HAND-MERGED TO SUPPORT Selvolia.Medical.WebApp.Core ON WINDOWS PHONE --- //
        [SQLite.Ignore]
        public override bool ContainsHealthData { get { return false; } }

        /// <summary>
        /// Sets string fields to "" and dates to 31/12/1899 so a new record never holds null
        /// strings or DateTime.MinValue. The identity fields and SvArlTs are left at their defaults
        /// (Guid.Empty, null).
        /// </summary>
        public SvArl()
        {
            ArlReference = "";
            TransmitterNumber = "";
            RecipientNumber = "";
            LotNumber = "";
            LotCreationDate = new DateTime(1899, 12, 31);
            ProcessingCode = "";
            ProcessingText = "";
            ArlDate = new DateTime(1899, 12, 31);
        }

        /// <summary>
        /// Copy constructor: runs the default constructor first, then overwrites every column from
        /// _rhs. Navigation objects (Hp, SvFileIn) are not copied.
        /// </summary>
        public SvArl(SvArl _rhs)
            : this()
        {
            // Because this() never assigns SvArlTs, it is still null when the timestamp block
            // below runs. So the source array reference is taken whenever _rhs.SvArlTs is
            // non-null, and the value stays null otherwise. The array is shared with _rhs, not
            // cloned.
            SvArlId = _rhs.SvArlId;
            // On compare les elements d'un tableau d'octets : null = rien, [0] = null ou non null mais vide
            if ((SvArlTs == null && _rhs.SvArlTs != null) || (SvArlTs != null && _rhs.SvArlTs == null))
                SvArlTs = _rhs.SvArlTs;
            else if (_rhs.SvArlTs != null && SvArlTs != null && SvArlTs.SequenceEqual(_rhs.SvArlTs) == false)
                SvArlTs = _rhs.SvArlTs;
            SvArlUs = _rhs.SvArlUs;
            SvArlDt = _rhs.SvArlDt;
            SvFileInId = _rhs.SvFileInId;
            FseDreLotId = _rhs.FseDreLotId;
            HpId = _rhs.HpId;
            Matched = _rhs.Matched;
            NoemieStandardCode = _rhs.NoemieStandardCode;
            ArlReference = _rhs.ArlReference;
            ArlDate = _rhs.ArlDate;
            TransmitterNumberType = _rhs.TransmitterNumberType;
            TransmitterNumber = _rhs.TransmitterNumber;
            RecipientNumber = _rhs.RecipientNumber;
            LotNumber = _rhs.LotNumber;
            LotCreationDate = _rhs.LotCreationDate;
            ProcessingCode = _rhs.ProcessingCode;
            ProcessingText = _rhs.ProcessingText;
        }

        /// <summary>
        /// Copies _rhs into this instance field by field after base.InitWith, and returns true if
        /// any tracked value changed. Identity and timestamp fields are only considered when
        /// _includeMedicalProperties is set. The data-entry fields are always considered.
        /// </summary>
        protected override Boolean InitWith(SvArl _rhs, Boolean _includeNavigationProperties, Boolean _includeMedicalProperties, Boolean _includeTimeStampChanges)
        {
            Boolean hasChanges = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);

            if (_includeMedicalProperties)
            {
                if (SvArlId != _rhs.SvArlId) { SvArlId = _rhs.SvArlId; hasChanges = true; }
                // A timestamp difference (null versus non-null, or different bytes) always copies
                // the array. It only counts as a change when _includeTimeStampChanges is true, so
                // a refreshed server timestamp alone can leave hasChanges false.
                if (SvArlTs == null && _rhs.SvArlTs != null || SvArlTs != null && _rhs.SvArlTs == null)
                { SvArlTs = _rhs.SvArlTs; hasChanges |= _includeTimeStampChanges; }
                else if (_rhs.SvArlTs != null && SvArlTs != null && SvArlTs.SequenceEqual(_rhs.SvArlTs) == false)
                { SvArlTs = _rhs.SvArlTs; hasChanges |= _includeTimeStampChanges; }
                // An empty user stamp from _rhs never overwrites a known one. For example, a local
                // SvArlUs of some Guid and an incoming Guid.Empty leaves the local value and
                // reports no change.
                if (SvArlUs != _rhs.SvArlUs && _rhs.SvArlUs != Guid.Empty) { SvArlUs = _rhs.SvArlUs; hasChanges = true; }
                // Dates are compared after subtracting their millisecond component. For example,
                // 10:00:00.250 and 10:00:00.900 both become 10:00:00.000, so they count as equal
                // and nothing is copied. The same rule applies to ArlDate and LotCreationDate
                // below.
                if (SvArlDt.AddMilliseconds(-SvArlDt.Millisecond) != _rhs.SvArlDt.AddMilliseconds(-_rhs.SvArlDt.Millisecond)) { SvArlDt = _rhs.SvArlDt; hasChanges = true; }
            }

            // Data-entry fields are synchronised even when _includeMedicalProperties is false.
            // Each one that differs is copied and flags a change.
            if (SvFileInId != _rhs.SvFileInId) { SvFileInId = _rhs.SvFileInId; hasChanges = true; }
            if (FseDreLotId != _rhs.FseDreLotId) { FseDreLotId = _rhs.FseDreLotId; hasChanges = true; }
            if (HpId != _rhs.HpId) { HpId = _rhs.HpId; hasChanges = true; }
            if (Matched != _rhs.Matched) { Matched = _rhs.Matched; hasChanges = true; }
            if (NoemieStandardCode != _rhs.NoemieStandardCode) { NoemieStandardCode = _rhs.NoemieStandardCode; hasChanges = true; }
            if (ArlReference != _rhs.ArlReference) { ArlReference = _rhs.ArlReference; hasChanges = true; }
            // With the millisecond-stripping rule, an ArlDate that differs only in milliseconds
            // keeps the local value, including its milliseconds.
            if (ArlDate.AddMilliseconds(-ArlDate.Millisecond) != _rhs.ArlDate.AddMilliseconds(-_rhs.ArlDate.Millisecond)) { ArlDate = _rhs.ArlDate; hasChanges = true; }
            if (TransmitterNumberType != _rhs.TransmitterNumberType) { TransmitterNumberType = _rhs.TransmitterNumberType; hasChanges = true; }
            if (TransmitterNumber != _rhs.TransmitterNumber) { TransmitterNumber = _rhs.TransmitterNumber; hasChanges = true; }
            if (RecipientNumber != _rhs.RecipientNumber) { RecipientNumber = _rhs.RecipientNumber; hasChanges = true; }
            if (LotNumber != _rhs.LotNumber) { LotNumber = _rhs.LotNumber; hasChanges = true; }
            if (LotCreationDate.AddMilliseconds(-LotCreationDate.Millisecond) != _rhs.LotCreationDate.AddMilliseconds(-_rhs.LotCreationDate.Millisecond)) { LotCreationDate = _rhs.LotCreationDate; hasChanges = true; }
            if (ProcessingCode != _rhs.ProcessingCode) { ProcessingCode = _rhs.ProcessingCode; hasChanges = true; }
            if (ProcessingText != _rhs.ProcessingText) { ProcessingText = _rhs.ProcessingText; hasChanges = true; }

            // Navigation references are assigned without comparing them. Asking for navigation
            // properties therefore always makes the method return true.
            if (_includeNavigationProperties)
            {
                hasChanges = true;
                this.Hp = _rhs.Hp;
                this.SvFileIn = _rhs.SvFileIn;
            }

            return hasChanges;
        }
        
        /// <summary>
        /// Three-way merge of the data-entry fields after base.Merge. _historycalEntity is the
        /// common starting point, _editedEntity holds local edits and _updatedEntity holds the
        /// incoming version. For each field, the edited value wins only if it differs from the
        /// historical one while the updated value still equals it. In every other case, the updated
        /// value is taken. Identity and timestamp fields are not touched here.
        /// </summary>
        protected override void Merge(SvArl _historycalEntity, SvArl _updatedEntity, SvArl _editedEntity)
        {
            base.Merge(_historycalEntity, _updatedEntity, _editedEntity);
            // Example of the rule: historical SvFileInId A, edited B, updated A gives B.
            // Historical A, edited B, updated C gives C, so a conflict resolves to the updated
            // side. Historical A, edited A gives the updated value.
            if (_historycalEntity.SvFileInId != _editedEntity.SvFileInId)
            {
                if (_historycalEntity.SvFileInId == _updatedEntity.SvFileInId)
                    SvFileInId = _editedEntity.SvFileInId;
                else
                    SvFileInId = _updatedEntity.SvFileInId;
            }
            else
                SvFileInId = _updatedEntity.SvFileInId;
            
            if (_historycalEntity.FseDreLotId != _editedEntity.FseDreLotId)
            {
                if (_historycalEntity.FseDreLotId == _updatedEntity.FseDreLotId)
                    FseDreLotId = _editedEntity.FseDreLotId;
                else
                    FseDreLotId = _updatedEntity.FseDreLotId;
            }
            else
                FseDreLotId = _updatedEntity.FseDreLotId;
            
            if (_historycalEntity.HpId != _editedEntity.HpId)
            {
                if (_historycalEntity.HpId == _updatedEntity.HpId)
                    HpId = _editedEntity.HpId;
                else
                    HpId = _updatedEntity.HpId;
            }
            else
                HpId = _updatedEntity.HpId;
            
            // Same rule for a boolean. Historical false, edited true, updated false gives true. If
            // the updated copy also changed the flag, the updated value stands.
            if (_historycalEntity.Matched != _editedEntity.Matched)
            {
                if (_historycalEntity.Matched == _updatedEntity.Matched)
                    Matched = _editedEntity.Matched;
                else
                    Matched = _updatedEntity.Matched;
            }
            else
                Matched = _updatedEntity.Matched;
            
            if (_historycalEntity.NoemieStandardCode != _editedEntity.NoemieStandardCode)
            {
                if (_historycalEntity.NoemieStandardCode == _updatedEntity.NoemieStandardCode)
                    NoemieStandardCode = _editedEntity.NoemieStandardCode;
                else
                    NoemieStandardCode = _updatedEntity.NoemieStandardCode;
            }
            else
                NoemieStandardCode = _updatedEntity.NoemieStandardCode;
            
            if (_historycalEntity.ArlReference != _editedEntity.ArlReference)
            {
                if (_historycalEntity.ArlReference == _updatedEntity.ArlReference)
                    ArlReference = _editedEntity.ArlReference;
                else
                    ArlReference = _updatedEntity.ArlReference;
            }
            else
                ArlReference = _updatedEntity.ArlReference;
            
            // Unlike InitWith and IsSame, Merge compares dates exactly, milliseconds included. A
            // date that differs only in milliseconds therefore counts as an edit here.
            if (_historycalEntity.ArlDate != _editedEntity.ArlDate)
            {
                if (_historycalEntity.ArlDate == _updatedEntity.ArlDate)
                    ArlDate = _editedEntity.ArlDate;
                else
                    ArlDate = _updatedEntity.ArlDate;
            }
            else
                ArlDate = _updatedEntity.ArlDate;
            
            if (_historycalEntity.TransmitterNumberType != _editedEntity.TransmitterNumberType)
            {
                if (_historycalEntity.TransmitterNumberType == _updatedEntity.TransmitterNumberType)
                    TransmitterNumberType = _editedEntity.TransmitterNumberType;
                else
                    TransmitterNumberType = _updatedEntity.TransmitterNumberType;
            }
            else
                TransmitterNumberType = _updatedEntity.TransmitterNumberType;
            
            if (_historycalEntity.TransmitterNumber != _editedEntity.TransmitterNumber)
            {
                if (_historycalEntity.TransmitterNumber == _updatedEntity.TransmitterNumber)
                    TransmitterNumber = _editedEntity.TransmitterNumber;
                else
                    TransmitterNumber = _updatedEntity.TransmitterNumber;
            }
            else
                TransmitterNumber = _updatedEntity.TransmitterNumber;
            
            if (_historycalEntity.RecipientNumber != _editedEntity.RecipientNumber)
            {
                if (_historycalEntity.RecipientNumber == _updatedEntity.RecipientNumber)
                    RecipientNumber = _editedEntity.RecipientNumber;
                else
                    RecipientNumber = _updatedEntity.RecipientNumber;
            }
            else
                RecipientNumber = _updatedEntity.RecipientNumber;
            
            // String comparisons use ordinal equality, so casing or trailing spaces in LotNumber
            // count as an edit.
            if (_historycalEntity.LotNumber != _editedEntity.LotNumber)
            {
                if (_historycalEntity.LotNumber == _updatedEntity.LotNumber)
                    LotNumber = _editedEntity.LotNumber;
                else
                    LotNumber = _updatedEntity.LotNumber;
            }
            else
                LotNumber = _updatedEntity.LotNumber;
            
            if (_historycalEntity.LotCreationDate != _editedEntity.LotCreationDate)
            {
                if (_historycalEntity.LotCreationDate == _updatedEntity.LotCreationDate)
                    LotCreationDate = _editedEntity.LotCreationDate;
                else
                    LotCreationDate = _updatedEntity.LotCreationDate;
            }
            else
                LotCreationDate = _updatedEntity.LotCreationDate;
            
            if (_historycalEntity.ProcessingCode != _editedEntity.ProcessingCode)
            {
                if (_historycalEntity.ProcessingCode == _updatedEntity.ProcessingCode)
                    ProcessingCode = _editedEntity.ProcessingCode;
                else
                    ProcessingCode = _updatedEntity.ProcessingCode;
            }
            else
                ProcessingCode = _updatedEntity.ProcessingCode;
            
            if (_historycalEntity.ProcessingText != _editedEntity.ProcessingText)
            {
                if (_historycalEntity.ProcessingText == _updatedEntity.ProcessingText)
                    ProcessingText = _editedEntity.ProcessingText;
                else
                    ProcessingText = _updatedEntity.ProcessingText;
            }
            else
                ProcessingText = _updatedEntity.ProcessingText;
        }

        /// <summary>
        /// Returns false at the first difference, after base.IsSame. It checks the same fields as
        /// InitWith, using the same medical-property switch and the same millisecond-insensitive
        /// date comparison. Navigation objects are not compared.
        /// </summary>
        public override Boolean IsSame(SvArl _rhs, Boolean _includeMedicalProperties)
        {
            if (base.IsSame(_rhs, _includeMedicalProperties) == false) return false;

            if (_includeMedicalProperties)
            {
                if (SvArlId != _rhs.SvArlId) return false;
                // A null timestamp and a non-null one, even an empty array, are treated as
                // different. Two non-null arrays are compared byte by byte.
                if ((SvArlTs == null && _rhs.SvArlTs != null) || (SvArlTs != null && _rhs.SvArlTs == null)) return false;
                if (SvArlTs != null && _rhs.SvArlTs != null && SvArlTs.SequenceEqual(_rhs.SvArlTs) == false) return false;
                // Stricter than InitWith: here an empty SvArlUs on either side counts as a
                // difference, whereas InitWith ignores an incoming Guid.Empty. So IsSame can
                // return false even after InitWith has reported no changes.
                if (SvArlUs != _rhs.SvArlUs) return false;
                if (SvArlDt.AddMilliseconds(-SvArlDt.Millisecond) != _rhs.SvArlDt.AddMilliseconds(-_rhs.SvArlDt.Millisecond)) return false;
            }

            if (SvFileInId != _rhs.SvFileInId) return false;
            if (FseDreLotId != _rhs.FseDreLotId) return false;
            if (HpId != _rhs.HpId) return false;
            if (Matched != _rhs.Matched) return false;
            if (NoemieStandardCode != _rhs.NoemieStandardCode) return false;
            if (ArlReference != _rhs.ArlReference) return false;
            if (ArlDate.AddMilliseconds(-ArlDate.Millisecond) != _rhs.ArlDate.AddMilliseconds(-_rhs.ArlDate.Millisecond)) return false;
            if (TransmitterNumberType != _rhs.TransmitterNumberType) return false;
            if (TransmitterNumber != _rhs.TransmitterNumber) return false;
            if (RecipientNumber != _rhs.RecipientNumber) return false;
            if (LotNumber != _rhs.LotNumber) return false;
            if (LotCreationDate.AddMilliseconds(-LotCreationDate.Millisecond) != _rhs.LotCreationDate.AddMilliseconds(-_rhs.LotCreationDate.Millisecond)) return false;
            if (ProcessingCode != _rhs.ProcessingCode) return false;
            if (ProcessingText != _rhs.ProcessingText) return false;

            return true;
        }
        
        #endregion

        #region Identity & Time-stamping

        /// <summary>
        /// Primary key, returned through the Id override.
        /// </summary>
        public Guid SvArlId { get; set; }
        /// <summary>
        /// Raw timestamp bytes. Null means no timestamp, which the comparisons treat as distinct
        /// from an empty array.
        /// </summary>
        public Byte[] SvArlTs { get; set; }
        public Guid SvArlUs { get; set; }
        public DateTime SvArlDt { get; set; }

        #endregion

        #region Data Entry

        /// <summary>
        /// Required link to the owning SvFileIn row. It is backed by the SvFileIn navigation
        /// property.
        /// </summary>
        public Guid SvFileInId { get; set; }

        /// <summary>
        /// Optional link. Null means the record is not attached to a lot.
        /// </summary>
        public Nullable<Guid> FseDreLotId { get; set; }

        /// <summary>
        /// Optional link to the Hp record, resolved into the Hp navigation property.
        /// </summary>
        public Nullable<Guid> HpId { get; set; }

        public Boolean Matched { get; set; }

        public Int16 NoemieStandardCode { get; set; }

        /// <summary>
        /// ConvertEmptyStringToNull = false keeps an empty string as "" instead of null during
        /// annotation-based binding. This matches the "" defaults set in the constructor, so the
        /// ordinal comparisons above see the same value.
        /// </summary>
        [System.ComponentModel.DataAnnotations.DisplayFormat(ConvertEmptyStringToNull = false)]
        public String ArlReference { get; set; }

        public DateTime ArlDate { get; set; }

        public Int16 TransmitterNumberType { get; set; }

        [System.ComponentModel.DataAnnotations.DisplayFormat(ConvertEmptyStringToNull = false)]
        public String TransmitterNumber { get; set; }

        [System.ComponentModel.DataAnnotations.DisplayFormat(ConvertEmptyStringToNull = false)]
        public String RecipientNumber { get; set; }

        [System.ComponentModel.DataAnnotations.DisplayFormat(ConvertEmptyStringToNull = false)]
        public String LotNumber { get; set; }

        public DateTime LotCreationDate { get; set; }

        [System.ComponentModel.DataAnnotations.DisplayFormat(ConvertEmptyStringToNull = false)]
        public String ProcessingCode { get; set; }

        [System.ComponentModel.DataAnnotations.DisplayFormat(ConvertEmptyStringToNull = false)]
        public String ProcessingText { get; set; }

        #endregion

        #region Navigation Properties

        /// <summary>
        /// Not stored as a column. Only HpId is persisted, and the object is attached through
        /// NavigationProperties or InitWith.
        /// </summary>
        [SQLite.Ignore]
        public Hp Hp { get; set; }

        /// <summary>
        /// Not stored as a column. The link is persisted as SvFileInId.
        /// </summary>
        [SQLite.Ignore]
        public SvFileIn SvFileIn { get; set; }

        #endregion

        /// <summary>
        /// SvArl owns no child collections, so this yields an empty sequence.
        /// </summary>
        override protected IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections { get { yield break; } }

        /// <summary>
        /// Yields one descriptor per reference: a setter that casts the supplied entity, a getter,
        /// and a setter for the matching id column. The Hp entry comes first, then SvFileIn.
        /// </summary>
        override protected IEnumerable<NavigationProperty> NavigationProperties { get {
            // The cast to Hp throws if the supplied entity is of another type.
            yield return new NavigationProperty(e => this.Hp = (Hp)e, () => this.Hp, id => HpId = id);
            yield return new NavigationProperty(e => this.SvFileIn = (SvFileIn)e, () => this.SvFileIn, id => SvFileInId = id);
        } }
    }
}
