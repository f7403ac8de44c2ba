/*
 * Stores one correspondence record as a row of a SQLite table, keyed by a Guid and carrying a
 * byte-array timestamp, a user-stamp Guid, a date stamp, seven strings and an import flag. The
 * base class drives synchronisation through the overrides. InitWith copies a source's values into
 * this instance and reports whether anything changed. Merge resolves a three-way difference field
 * by field, and IsSame compares two instances using the same split between stamp fields and
 * ordinary fields. IsLikeMutnumAndAmoCode matches stored values that may contain '?' wildcards,
 * and GetCompositeKey builds a fixed-width, upper-cased lookup key.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace Selvolia.Medical.Objects
{
    [SQLite.Table("AmcCorrespondence")]
    public class AmcCorrespondence : EvbeTecMobileNormedFile<AmcCorrespondence>
    {
        #region Constructors

        /// <summary>
        /// Every string starts as "" rather than null; IsLikeMutnumAndAmoCode relies on this
        /// because it calls Contains on Mutnum and AmoCode without a null check.
        /// </summary>
        public AmcCorrespondence()
        {
            this.Mutnum = "";
            this.AmoCode = "";
            this.AmcCode = "";
            this.AmcDesignation = "";
            this.SignatoryCode = "";
            this.SignatoryDesignation = "";
            this.SecondaryEndPoint = "";
        }

        /// <summary>
        /// Creates a new object that is a copy of the specified instance.
        /// </summary>
        /// <param name="_rhs">The instance to copy.</param>
        public AmcCorrespondence(AmcCorrespondence _rhs)
            : this()
        {
            this.AmcCorrespondenceId = _rhs.AmcCorrespondenceId;
            // After this() the timestamp is always null, so only the first branch can apply here.
            // Whenever the source has a timestamp, its array reference is shared with the source
            // rather than cloned.
            if ((this.AmcCorrespondenceTs == null && _rhs.AmcCorrespondenceTs != null) ||
                (this.AmcCorrespondenceTs != null && _rhs.AmcCorrespondenceTs == null))
            {
                this.AmcCorrespondenceTs = _rhs.AmcCorrespondenceTs;
            }
            else if (_rhs.AmcCorrespondenceTs != null && this.AmcCorrespondenceTs != null &&
                !this.AmcCorrespondenceTs.SequenceEqual(_rhs.AmcCorrespondenceTs))
            {
                this.AmcCorrespondenceTs = _rhs.AmcCorrespondenceTs;
            }
            // Unlike InitWith, the user stamp is copied even when it is Guid.Empty, and the date
            // is copied without any millisecond trimming.
            this.AmcCorrespondenceUs = _rhs.AmcCorrespondenceUs;
            this.AmcCorrespondenceDt = _rhs.AmcCorrespondenceDt;
            this.Mutnum = _rhs.Mutnum;
            this.AmoCode = _rhs.AmoCode;
            this.AmcCode = _rhs.AmcCode;
            this.AmcDesignation = _rhs.AmcDesignation;
            this.SignatoryCode = _rhs.SignatoryCode;
            this.SignatoryDesignation = _rhs.SignatoryDesignation;
            this.SecondaryEndPoint = _rhs.SecondaryEndPoint;
            this.CsvImported = _rhs.CsvImported;
        }

        /// <summary>
        /// Starts from the base result, then overwrites each field that differs from _rhs and sets
        /// the flag to true. The identity and stamp fields are touched only when
        /// _includeMedicalProperties is set; the ordinary fields are always compared.
        /// </summary>
        protected override bool InitWith(AmcCorrespondence _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties,
            bool _includeTimeStampChanges)
        {
            bool Changed = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);

            if (_includeMedicalProperties)
            {
                if (this.AmcCorrespondenceId != _rhs.AmcCorrespondenceId)
                {
                    this.AmcCorrespondenceId = _rhs.AmcCorrespondenceId;
                    Changed = true;
                }
                // A null/non-null mismatch or different byte content replaces the array. It counts
                // as a change only when _includeTimeStampChanges is true, so a timestamp-only
                // refresh can still return false.
                if ((this.AmcCorrespondenceTs == null && _rhs.AmcCorrespondenceTs != null) ||
                    (this.AmcCorrespondenceTs != null && _rhs.AmcCorrespondenceTs == null))
                {
                    this.AmcCorrespondenceTs = _rhs.AmcCorrespondenceTs;
                    Changed |= _includeTimeStampChanges;
                }
                else if (_rhs.AmcCorrespondenceTs != null && this.AmcCorrespondenceTs != null &&
                    !this.AmcCorrespondenceTs.SequenceEqual(_rhs.AmcCorrespondenceTs))
                {
                    this.AmcCorrespondenceTs = _rhs.AmcCorrespondenceTs;
                    Changed |= _includeTimeStampChanges;
                }
                // An empty Guid in the source never overwrites the current user stamp. For
                // example, this = G1 and _rhs = Guid.Empty leaves G1 in place and leaves Changed
                // untouched.
                if (this.AmcCorrespondenceUs != _rhs.AmcCorrespondenceUs && _rhs.AmcCorrespondenceUs != Guid.Empty)
                {
                    this.AmcCorrespondenceUs = _rhs.AmcCorrespondenceUs;
                    Changed = true;
                }
                // Each date has its millisecond component subtracted before the comparison, so
                // 10:00:05.250 and 10:00:05.900 compare equal and no copy happens. Ticks below one
                // millisecond are not removed and still count.
                if (this.AmcCorrespondenceDt.AddMilliseconds(-this.AmcCorrespondenceDt.Millisecond) != 
                    _rhs.AmcCorrespondenceDt.AddMilliseconds(-_rhs.AmcCorrespondenceDt.Millisecond))
                {
                    this.AmcCorrespondenceDt = _rhs.AmcCorrespondenceDt;
                    Changed = true;
                }
            }
            // These are plain string comparisons, so null and "" differ and letter case matters.
            if (this.Mutnum != _rhs.Mutnum)
            {
                this.Mutnum = _rhs.Mutnum;
                Changed = true;
            }
            if (this.AmoCode != _rhs.AmoCode)
            {
                this.AmoCode = _rhs.AmoCode;
                Changed = true;
            }
            if (this.AmcCode != _rhs.AmcCode)
            {
                this.AmcCode = _rhs.AmcCode;
                Changed = true;
            }
            if (this.AmcDesignation != _rhs.AmcDesignation)
            {
                this.AmcDesignation = _rhs.AmcDesignation;
                Changed = true;
            }
            if (this.SignatoryCode != _rhs.SignatoryCode)
            {
                this.SignatoryCode = _rhs.SignatoryCode;
                Changed = true;
            }
            if (this.SignatoryDesignation != _rhs.SignatoryDesignation)
            {
                this.SignatoryDesignation = _rhs.SignatoryDesignation;
                Changed = true;
            }
            if (this.SecondaryEndPoint != _rhs.SecondaryEndPoint)
            {
                this.SecondaryEndPoint = _rhs.SecondaryEndPoint;
                Changed = true;
            }
            if (this.CsvImported != _rhs.CsvImported)
            {
                this.CsvImported = _rhs.CsvImported;
                Changed = true;
            }
            // This type has no navigation collections, but asking for navigation properties still
            // forces a true result.
            if (_includeNavigationProperties)
            {
                Changed = true;
            }

            return Changed;
        }

        /// <summary>
        /// Per-field three-way merge whose result is written into this instance. The edited value
        /// is kept only when it differs from the historical one while the updated value still
        /// equals it. In every other case, including both sides differing, the updated value wins.
        /// Example: historical "A", updated "A", edited "B" gives "B"; historical "A", updated "C",
        /// edited "B" gives "C". The Id and stamp fields are not merged in this override.
        /// </summary>
        protected override void Merge(AmcCorrespondence _historycalEntity, AmcCorrespondence _updatedEntity, AmcCorrespondence _editedEntity)
        {
            base.Merge(_historycalEntity, _updatedEntity, _editedEntity);
            if (_historycalEntity.Mutnum != _editedEntity.Mutnum)
            {
                if (_historycalEntity.Mutnum == _updatedEntity.Mutnum) this.Mutnum = _editedEntity.Mutnum;
                else this.Mutnum = _updatedEntity.Mutnum;
            }
            else this.Mutnum = _updatedEntity.Mutnum;
            if (_historycalEntity.AmoCode != _editedEntity.AmoCode)
            {
                if (_historycalEntity.AmoCode == _updatedEntity.AmoCode) this.AmoCode = _editedEntity.AmoCode;
                else this.AmoCode = _updatedEntity.AmoCode;
            }
            else this.AmoCode = _updatedEntity.AmoCode;
            if (_historycalEntity.AmcCode != _editedEntity.AmcCode)
            {
                if (_historycalEntity.AmcCode == _updatedEntity.AmcCode) this.AmcCode = _editedEntity.AmcCode;
                else this.AmcCode = _updatedEntity.AmcCode;
            }
            else this.AmcCode = _updatedEntity.AmcCode;
            if (_historycalEntity.AmcDesignation != _editedEntity.AmcDesignation)
            {
                if (_historycalEntity.AmcDesignation == _updatedEntity.AmcDesignation) this.AmcDesignation = _editedEntity.AmcDesignation;
                else this.AmcDesignation = _updatedEntity.AmcDesignation;
            }
            else this.AmcDesignation = _updatedEntity.AmcDesignation;
            if (_historycalEntity.SignatoryCode != _editedEntity.SignatoryCode)
            {
                if (_historycalEntity.SignatoryCode == _updatedEntity.SignatoryCode) this.SignatoryCode = _editedEntity.SignatoryCode;
                else this.SignatoryCode = _updatedEntity.SignatoryCode;
            }
            else this.SignatoryCode = _updatedEntity.SignatoryCode;
            if (_historycalEntity.SignatoryDesignation != _editedEntity.SignatoryDesignation)
            {
                if (_historycalEntity.SignatoryDesignation == _updatedEntity.SignatoryDesignation) this.SignatoryDesignation = _editedEntity.SignatoryDesignation;
                else this.SignatoryDesignation = _updatedEntity.SignatoryDesignation;
            }
            else this.SignatoryDesignation = _updatedEntity.SignatoryDesignation;
            if (_historycalEntity.SecondaryEndPoint != _editedEntity.SecondaryEndPoint)
            {
                if (_historycalEntity.SecondaryEndPoint == _updatedEntity.SecondaryEndPoint) this.SecondaryEndPoint = _editedEntity.SecondaryEndPoint;
                else this.SecondaryEndPoint = _updatedEntity.SecondaryEndPoint;
            }
            else this.SecondaryEndPoint = _updatedEntity.SecondaryEndPoint;
            if (_historycalEntity.CsvImported != _editedEntity.CsvImported)
            {
                if (_historycalEntity.CsvImported == _updatedEntity.CsvImported) this.CsvImported = _editedEntity.CsvImported;
                else this.CsvImported = _updatedEntity.CsvImported;
            }
            else this.CsvImported = _updatedEntity.CsvImported;
        }

        /// <summary>
        /// Determines whether the specified instance is considered the same as the current instance.
        /// </summary>
        /// <param name="_rhs">Another instance to compare.</param>
        /// <param name="_includeMedicalProperties">true to compare any health related propreties.</param>
        /// <returns>true if the specified Object is considered the same as the current instance; otherwise, false.</returns>
        public override bool IsSame(AmcCorrespondence _rhs, bool _includeMedicalProperties)
        {
            // A mismatch in the base comparison ends the check before any field of this type is
            // looked at.
            if (!base.IsSame(_rhs, _includeMedicalProperties)) return false;
            else
            {
                if (_includeMedicalProperties)
                {
                    if (this.AmcCorrespondenceId != _rhs.AmcCorrespondenceId) return false;
                    if ((this.AmcCorrespondenceTs == null && _rhs.AmcCorrespondenceTs != null) ||
                        (this.AmcCorrespondenceTs != null && _rhs.AmcCorrespondenceTs == null) ||
                        (this.AmcCorrespondenceTs != null && _rhs.AmcCorrespondenceTs != null && !this.AmcCorrespondenceTs.SequenceEqual(_rhs.AmcCorrespondenceTs))) return false;
                    // This check is stricter than InitWith: Guid.Empty on one side is a mismatch
                    // here, even though InitWith would not copy it.
                    if (this.AmcCorrespondenceUs != _rhs.AmcCorrespondenceUs) return false;
                    // Uses the same millisecond trimming as InitWith, so dates that InitWith
                    // treated as unchanged also compare equal here.
                    if (this.AmcCorrespondenceDt.AddMilliseconds(-this.AmcCorrespondenceDt.Millisecond) !=
                        _rhs.AmcCorrespondenceDt.AddMilliseconds(-_rhs.AmcCorrespondenceDt.Millisecond)) return false;
                }
                // The ordinary fields are checked in the same order InitWith and Merge use. When a
                // field is added, it must go into all three methods and the copy constructor, or
                // synchronisation will miss it.
                if (this.Mutnum != _rhs.Mutnum) return false;
                if (this.AmoCode != _rhs.AmoCode) return false;
                if (this.AmcCode != _rhs.AmcCode) return false;
                if (this.AmcDesignation != _rhs.AmcDesignation) return false;
                if (this.SignatoryCode != _rhs.SignatoryCode) return false;
                if (this.SignatoryDesignation != _rhs.SignatoryDesignation) return false;
                if (this.SecondaryEndPoint != _rhs.SecondaryEndPoint) return false;
                if (this.CsvImported != _rhs.CsvImported) return false;
                return true;
            }
        }
        #endregion Constructors

        #region IAmcCorrespondence Properties
        /// <summary>
        /// Primary key value; the ignored Id property reads and writes it.
        /// </summary>
        public Guid AmcCorrespondenceId { get; set; }
        #endregion SerializableObject Properties

        #region ITimeStampEntity implementation
        /// <summary>
        /// Compared by content through SequenceEqual, never by reference.
        /// </summary>
        public byte[] AmcCorrespondenceTs { get; set; }
        #endregion ITimeStampEntity implementation

        #region IUserStampEntity implementation
        public Guid AmcCorrespondenceUs { get; set; }
        #endregion IUserStampEntity implementation
        #region IDateStampEntity Members
        public DateTime AmcCorrespondenceDt { get; set; }
        #endregion

        #region IAmcCorrespondence Properties
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string Mutnum { get; set; }
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string AmoCode { get; set; }
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string AmcCode { get; set; }
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string AmcDesignation { get; set; }
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string SignatoryCode { get; set; }
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string SignatoryDesignation { get; set; }
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string SecondaryEndPoint { get; set; }
        public bool CsvImported { get; set; }
        #endregion IAmcCorrespondence implementation
        /// <summary>
        /// Each get returns a new empty array, so base-class code that walks navigation collections
        /// finds none for this type.
        /// </summary>
        protected override System.Collections.Generic.IEnumerable<System.Collections.Generic.IEnumerable<Selvolia.Data.Entity.IStructuredEntity>> NavigationCollections
        {
            get
            {
                return new System.Collections.Generic.IEnumerable<Selvolia.Data.Entity.IStructuredEntity>[]
                {
                };
            }
        }

        /// <summary>
        /// Each get likewise returns a new empty array, so no navigation properties are declared.
        /// </summary>
        protected override System.Collections.Generic.IEnumerable<Selvolia.Data.Entity.NavigationProperty> NavigationProperties
        {
            get
            {
                return new Selvolia.Data.Entity.NavigationProperty[]
                {
                };
            }
        }

        /// <summary>
        /// SQLite.Ignore keeps these forwarding properties out of the table mapping, so each value
        /// is stored only once, in its typed column.
        /// </summary>
        [SQLite.Ignore]
        public override Guid Id { get { return AmcCorrespondenceId; } set { AmcCorrespondenceId = value; } }
        [SQLite.Ignore]
        public override byte[] TimeStampDatas { get { return AmcCorrespondenceTs; } set { AmcCorrespondenceTs = value; } }
        [SQLite.Ignore]
        public override System.DateTime TimeStamp { get { return AmcCorrespondenceDt; } set { AmcCorrespondenceDt = value; } }
        [SQLite.Ignore]
        public override System.Guid UserStamp { get { return AmcCorrespondenceUs; } set { AmcCorrespondenceUs = value; } }
        [SQLite.Ignore]
        public override eMedicalType MedicalType { get { return eMedicalType.AmcCorrespondence; } }
        [SQLite.Ignore]
        public override bool ContainsHealthData { get { return false; } }

        /// <summary>
        /// The wildcard pattern sits on this instance. A '?' in the stored Mutnum or AmoCode
        /// switches to a regex built by AmcHelper from the formatted stored value, matched against
        /// the formatted argument. Without '?', Mutnum compares the formatted argument with the
        /// stored value as it is, while AmoCode formats both sides. The AmoCode test runs only
        /// after Mutnum has matched.
        /// </summary>
        public bool IsLikeMutnumAndAmoCode(string _mutnum, string _amoCode)
        {
            bool like = false;
            if (this.Mutnum.Contains('?')) like = AmcHelper.BuildRegex(AmcHelper.FormatMutnum(this.Mutnum)).IsMatch(AmcHelper.FormatMutnum(_mutnum));
            else like = AmcHelper.FormatMutnum(_mutnum) == this.Mutnum;
            if (like)
            {
                if (this.AmoCode.Contains('?')) like = AmcHelper.BuildRegex(AmcHelper.FormatAmcCode(this.AmoCode)).IsMatch(AmcHelper.FormatAmcCode(_amoCode));
                else like = AmcHelper.FormatAmcCode(_amoCode) == AmcHelper.FormatAmcCode(this.AmoCode);
            }
            return like;
        }

        /// <summary>
        /// Mutnum is left-padded with '0' to 8 characters, AmoCode to 9 and AmcCode to 10, with
        /// null treated as "", and the result is upper-cased. Example: "123", "45", "ab1" gives
        /// "00000123" + "000000045" + "0000000AB1". PadLeft never truncates, so an over-long field
        /// shifts the fields after it and the key is then longer than 27 characters.
        /// </summary>
        public override string GetCompositeKey() { return ((this.Mutnum ?? "").PadLeft(8, '0') +
                (this.AmoCode ?? "").PadLeft(9, '0') + (this.AmcCode ?? "").PadLeft(10, '0')).ToUpper(); }
    }
}
