/*
 * Holds one grouping record as a row of a SQLite table: a Guid key, byte-array timestamp, user
 * stamp and date stamp, two enum codes, seven strings and an import flag. The base class
 * synchronises instances through three overrides. InitWith pulls a source's values in and returns
 * whether anything moved, Merge picks per field between two versions against a common historical
 * one, and IsSame compares with the same stamp/ordinary split. IsLikeAmcCode matches against a
 * stored AmcCode that may hold '?' wildcards, and GetCompositeKey concatenates padded enum and
 * string fields into one upper-cased key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.DataAnnotations;

namespace Selvolia.Medical.Objects
{
    [SQLite.Table("AmcGrouping")]
    public class AmcGrouping : EvbeTecMobileNormedFile<AmcGrouping>, IAmcGroupingConvention
    {
        #region Constructors

        /// <summary>
        /// The enum fields keep their default values, while every string is set to "".
        /// IsLikeAmcCode needs AmcCode to be non-null.
        /// </summary>
        public AmcGrouping()
        {
            this.AmcCode = "";
            this.AmcDesignation = "";
            this.ConventionType = "";
            this.ConventionDesignation = "";
            this.SecondaryEndPoint = "";
            this.SignatoryCode = "";
            this.SignatoryName = "";
        }

        /// <summary>
        /// Creates a new object that is a copy of the specified instance.
        /// </summary>
        /// <param name="_rhs">The instance to copy.</param>
        public AmcGrouping(AmcGrouping _rhs) : this()
        {
            this.AmcGroupingId = _rhs.AmcGroupingId;
            // Because this() leaves the timestamp null, a non-null source timestamp always takes
            // the first branch. The same array reference then ends up in both instances.
            if ((this.AmcGroupingTs == null && _rhs.AmcGroupingTs != null) ||
                (this.AmcGroupingTs != null && _rhs.AmcGroupingTs == null))
            {
                this.AmcGroupingTs = _rhs.AmcGroupingTs;
            }
            else if (_rhs.AmcGroupingTs != null && this.AmcGroupingTs != null &&
                !this.AmcGroupingTs.SequenceEqual(_rhs.AmcGroupingTs))
            {
                this.AmcGroupingTs = _rhs.AmcGroupingTs;
            }
            // The user stamp and date are copied exactly as they are, with no Guid.Empty check and
            // no millisecond trimming.
            this.AmcGroupingUs = _rhs.AmcGroupingUs;
            this.AmcGroupingDt = _rhs.AmcGroupingDt;
            this.CategoryCode = _rhs.CategoryCode;
            this.SpecialityCode = _rhs.SpecialityCode;
            this.AmcCode = _rhs.AmcCode;
            this.AmcDesignation = _rhs.AmcDesignation;
            this.ConventionType = _rhs.ConventionType;
            this.ConventionDesignation = _rhs.ConventionDesignation;
            this.SecondaryEndPoint = _rhs.SecondaryEndPoint;
            this.SignatoryCode = _rhs.SignatoryCode;
            this.SignatoryName = _rhs.SignatoryName;
            this.CsvImported = _rhs.CsvImported;
        }

        /// <summary>
        /// The base result is the starting value, and every differing field below is copied and
        /// sets the result to true. The Id, timestamp, user stamp and date are considered only when
        /// _includeMedicalProperties is true; all other fields are considered in every call.
        /// </summary>
        protected override bool InitWith(AmcGrouping _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties,
            bool _includeTimeStampChanges)
        {
            bool Changed = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);

            if (_includeMedicalProperties)
            {
                if (this.AmcGroupingId != _rhs.AmcGroupingId)
                {
                    this.AmcGroupingId = _rhs.AmcGroupingId;
                    Changed = true;
                }
                // The array is replaced on a null/non-null mismatch or different content. That
                // replacement raises the result only when _includeTimeStampChanges is set, so it
                // can update silently.
                if ((this.AmcGroupingTs == null && _rhs.AmcGroupingTs != null) ||
                    (this.AmcGroupingTs != null && _rhs.AmcGroupingTs == null))
                {
                    this.AmcGroupingTs = _rhs.AmcGroupingTs;
                    Changed |= _includeTimeStampChanges;
                }
                else if (_rhs.AmcGroupingTs != null && this.AmcGroupingTs != null &&
                    !this.AmcGroupingTs.SequenceEqual(_rhs.AmcGroupingTs))
                {
                    this.AmcGroupingTs = _rhs.AmcGroupingTs;
                    Changed |= _includeTimeStampChanges;
                }
                // A Guid.Empty source value is never copied. For example, this = G1 and _rhs =
                // Guid.Empty keeps G1 and does not count as a change.
                if (this.AmcGroupingUs != _rhs.AmcGroupingUs && _rhs.AmcGroupingUs != Guid.Empty)
                {
                    this.AmcGroupingUs = _rhs.AmcGroupingUs;
                    Changed = true;
                }
                // The comparison ignores the millisecond component: 08:30:00.100 and 08:30:00.999
                // compare equal, so the stored date keeps its own milliseconds. Sub-millisecond
                // ticks are left in and can still make two dates differ.
                if (this.AmcGroupingDt.AddMilliseconds(-this.AmcGroupingDt.Millisecond) !=
                    _rhs.AmcGroupingDt.AddMilliseconds(-_rhs.AmcGroupingDt.Millisecond))
                {
                    this.AmcGroupingDt = _rhs.AmcGroupingDt;
                    Changed = true;
                }
            }
            // The enum codes are compared by underlying value.
            if (this.CategoryCode != _rhs.CategoryCode)
            {
                this.CategoryCode = _rhs.CategoryCode;
                Changed = true;
            }
            if (this.SpecialityCode != _rhs.SpecialityCode)
            {
                this.SpecialityCode = _rhs.SpecialityCode;
                Changed = true;
            }
            // String fields use ordinal equality, so a change only in case, or between null and
            // "", counts as a change.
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
            if (this.ConventionType != _rhs.ConventionType)
            {
                this.ConventionType = _rhs.ConventionType;
                Changed = true;
            }
            if (this.ConventionDesignation != _rhs.ConventionDesignation)
            {
                this.ConventionDesignation = _rhs.ConventionDesignation;
                Changed = true;
            }
            if (this.SecondaryEndPoint != _rhs.SecondaryEndPoint)
            {
                this.SecondaryEndPoint = _rhs.SecondaryEndPoint;
                Changed = true;
            }
            if (this.SignatoryCode != _rhs.SignatoryCode)
            {
                this.SignatoryCode = _rhs.SignatoryCode;
                Changed = true;
            }
            if (this.SignatoryName != _rhs.SignatoryName)
            {
                this.SignatoryName = _rhs.SignatoryName;
                Changed = true;
            }
            if (this.CsvImported != _rhs.CsvImported)
            {
                this.CsvImported = _rhs.CsvImported;
                Changed = true;
            }
            // With no navigation collections declared, this only forces a true result whenever
            // navigation properties are requested.
            if (_includeNavigationProperties)
            {
                Changed = true;
            }

            return Changed;
        }

        /// <summary>
        /// Each field is resolved from three versions, with the result stored in this instance. The
        /// edited value survives only if it changed from the historical value while the updated
        /// value did not. Otherwise the updated value is taken, including when both changed.
        /// Example for CategoryCode: historical X, updated X, edited Y gives Y; historical X,
        /// updated Z, edited Y gives Z. The Id and stamp fields are left to other code.
        /// </summary>
        protected override void Merge(AmcGrouping _historycalEntity, AmcGrouping _updatedEntity, AmcGrouping _editedEntity)
        {
            base.Merge(_historycalEntity, _updatedEntity, _editedEntity);
            if (_historycalEntity.CategoryCode != _editedEntity.CategoryCode)
            {
                if (_historycalEntity.CategoryCode == _updatedEntity.CategoryCode) this.CategoryCode = _editedEntity.CategoryCode;
                else this.CategoryCode = _updatedEntity.CategoryCode;
            }
            else this.CategoryCode = _updatedEntity.CategoryCode;
            if (_historycalEntity.SpecialityCode != _editedEntity.SpecialityCode)
            {
                if (_historycalEntity.SpecialityCode == _updatedEntity.SpecialityCode) this.SpecialityCode = _editedEntity.SpecialityCode;
                else this.SpecialityCode = _updatedEntity.SpecialityCode;
            }
            else this.SpecialityCode = _updatedEntity.SpecialityCode;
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
            if (_historycalEntity.ConventionType != _editedEntity.ConventionType)
            {
                if (_historycalEntity.ConventionType == _updatedEntity.ConventionType) this.ConventionType = _editedEntity.ConventionType;
                else this.ConventionType = _updatedEntity.ConventionType;
            }
            else this.ConventionType = _updatedEntity.ConventionType;
            if (_historycalEntity.ConventionDesignation != _editedEntity.ConventionDesignation)
            {
                if (_historycalEntity.ConventionDesignation == _updatedEntity.ConventionDesignation) this.ConventionDesignation = _editedEntity.ConventionDesignation;
                else this.ConventionDesignation = _updatedEntity.ConventionDesignation;
            }
            else this.ConventionDesignation = _updatedEntity.ConventionDesignation;
            if (_historycalEntity.SecondaryEndPoint != _editedEntity.SecondaryEndPoint)
            {
                if (_historycalEntity.SecondaryEndPoint == _updatedEntity.SecondaryEndPoint) this.SecondaryEndPoint = _editedEntity.SecondaryEndPoint;
                else this.SecondaryEndPoint = _updatedEntity.SecondaryEndPoint;
            }
            else this.SecondaryEndPoint = _updatedEntity.SecondaryEndPoint;
            if (_historycalEntity.SignatoryCode != _editedEntity.SignatoryCode)
            {
                if (_historycalEntity.SignatoryCode == _updatedEntity.SignatoryCode) this.SignatoryCode = _editedEntity.SignatoryCode;
                else this.SignatoryCode = _updatedEntity.SignatoryCode;
            }
            else this.SignatoryCode = _updatedEntity.SignatoryCode;
            if (_historycalEntity.SignatoryName != _editedEntity.SignatoryName)
            {
                if (_historycalEntity.SignatoryName == _updatedEntity.SignatoryName) this.SignatoryName = _editedEntity.SignatoryName;
                else this.SignatoryName = _updatedEntity.SignatoryName;
            }
            else this.SignatoryName = _updatedEntity.SignatoryName;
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
        public override bool IsSame(AmcGrouping _rhs, bool _includeMedicalProperties)
        {
            // The base comparison is checked first, and a mismatch there returns false at once.
            if (!base.IsSame(_rhs, _includeMedicalProperties)) return false;
            else
            {
                if (_includeMedicalProperties)
                {
                    if (this.AmcGroupingId != _rhs.AmcGroupingId) return false;
                    if ((this.AmcGroupingTs == null && _rhs.AmcGroupingTs != null) ||
                        (this.AmcGroupingTs != null && _rhs.AmcGroupingTs == null) ||
                        (this.AmcGroupingTs != null && _rhs.AmcGroupingTs != null && !this.AmcGroupingTs.SequenceEqual(_rhs.AmcGroupingTs))) return false;
                    // Unlike InitWith, Guid.Empty is not skipped here, so an empty user stamp on
                    // one side makes the instances differ.
                    if (this.AmcGroupingUs != _rhs.AmcGroupingUs) return false;
                    // This is the same millisecond trimming as InitWith, so the two methods agree
                    // on which dates count as equal.
                    if (this.AmcGroupingDt.AddMilliseconds(-this.AmcGroupingDt.Millisecond) !=
                        _rhs.AmcGroupingDt.AddMilliseconds(-_rhs.AmcGroupingDt.Millisecond)) return false;
                }
                // This check covers the same fields as InitWith and Merge, in the same order. A
                // new field needs adding to all of them and to the copy constructor.
                if (this.CategoryCode != _rhs.CategoryCode) return false;
                if (this.SpecialityCode != _rhs.SpecialityCode) return false;
                if (this.AmcCode != _rhs.AmcCode) return false;
                if (this.AmcDesignation != _rhs.AmcDesignation) return false;
                if (this.ConventionType != _rhs.ConventionType) return false;
                if (this.ConventionDesignation != _rhs.ConventionDesignation) return false;
                if (this.SecondaryEndPoint != _rhs.SecondaryEndPoint) return false;
                if (this.SignatoryCode != _rhs.SignatoryCode) return false;
                if (this.SignatoryName != _rhs.SignatoryName) return false;
                if (this.CsvImported != _rhs.CsvImported) return false;
                return true;
            }
        }
        #endregion Constructors

        #region IAmcGrouping Properties
        /// <summary>
        /// Primary key value; the ignored Id property reads and writes it.
        /// </summary>
        public Guid AmcGroupingId { get; set; }
        #endregion SerializableObject Properties

        #region ITimeStampEntity implementation
        /// <summary>
        /// Compared elsewhere in this class by content through SequenceEqual.
        /// </summary>
        public byte[] AmcGroupingTs { get; set; }
        #endregion ITimeStampEntity implementation

        #region IUserStampEntity implementation
        public Guid AmcGroupingUs { get; set; }
        #endregion IUserStampEntity implementation
        #region IDateStampEntity Members
        public DateTime AmcGroupingDt { get; set; }
        #endregion

        #region IAmcGroupingConvention Properties
        /// <summary>
        /// The enum values are used by GetCompositeKey through their int values.
        /// </summary>
        public eCategoryCode CategoryCode { get; set; }
        public eSpecialityCode SpecialityCode { get; set; }
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string AmcCode { get; set; }
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string AmcDesignation { get; set; }
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string ConventionType { get; set; }
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string ConventionDesignation { get; set; }
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string SecondaryEndPoint { get; set; }
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string SignatoryCode { get; set; }
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string SignatoryName { get; set; }
        public bool CsvImported { get; set; }
        #endregion IAmcGroupingConvention implementation
        /// <summary>
        /// A new empty array is returned on each get, so this type contributes no navigation
        /// collections.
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
        /// A new empty array is returned on each get, so no navigation properties are declared.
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
		/// SQLite.Ignore leaves these forwarding properties out of the table mapping, so only the
		/// typed columns are stored.
		/// </summary>
		[SQLite.Ignore]
        public override Guid Id { get { return AmcGroupingId; } set { AmcGroupingId = value; } }
		[SQLite.Ignore]
        public override byte[] TimeStampDatas { get { return AmcGroupingTs; } set { AmcGroupingTs = value; } }
		[SQLite.Ignore]
        public override System.DateTime TimeStamp { get { return AmcGroupingDt; } set { AmcGroupingDt = value; } }
		[SQLite.Ignore]
        public override System.Guid UserStamp { get { return AmcGroupingUs; } set { AmcGroupingUs = value; } }
		[SQLite.Ignore]
        public override eMedicalType MedicalType { get { return eMedicalType.AmcGrouping; } }
		[SQLite.Ignore]
        public override bool ContainsHealthData { get { return false; } }

        /// <summary>
        /// A '?' in the stored AmcCode turns the formatted stored value into a regex via AmcHelper,
        /// which is then matched against the formatted argument. Otherwise both sides are formatted
        /// and compared for equality. The argument is only ever treated as a literal value, never
        /// as a pattern.
        /// </summary>
        public bool IsLikeAmcCode(string _amcCode)
        {
            bool like = false;
            if (this.AmcCode.Contains('?')) like = AmcHelper.BuildRegex(AmcHelper.FormatAmcCode(this.AmcCode)).IsMatch(AmcHelper.FormatAmcCode(_amcCode));
            else like = AmcHelper.FormatAmcCode(_amcCode) == AmcHelper.FormatAmcCode(this.AmcCode);
            return like;
        }

        /// <summary>
        /// The key joins, in order: CategoryCode and SpecialityCode as ints through PadLeft0 with
        /// widths 1 and 2; SignatoryCode left-padded with '0' to 10; ConventionType right-padded
        /// with spaces to 2; SecondaryEndPoint right-padded with spaces to 9; and AmcCode
        /// left-padded with '0' to 10. Null strings count as "", and the whole key is upper-cased.
        /// Example for the string part: "42", "a", "x", "7" gives "0000000042" + "A " + "X        "
        /// + "0000000007". Padding never truncates, so longer values shift the later fields.
        /// </summary>
        public override string GetCompositeKey() {  return (((int)this.CategoryCode).PadLeft0(1) +
                ((int)this.SpecialityCode).PadLeft0(2) + (this.SignatoryCode ?? "").PadLeft(10, '0') +
                (this.ConventionType ?? "").PadRight(2) + (this.SecondaryEndPoint ?? "").PadRight(9) +
                (this.AmcCode ?? "").PadLeft(10, '0')).ToUpper();
        }
    }
}
