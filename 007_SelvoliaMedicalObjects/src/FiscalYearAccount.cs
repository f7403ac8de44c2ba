/*
 * Maps one account's setup within a fiscal year to a SQLite row: foreign keys to the fiscal year
 * and the account, a tax-return box line or code, and bank domiciliation, IBAN and BIC, with links
 * to writing lines, bank statements and writing-line guides. The base class's generic Id,
 * TimeStamp, TimeStampDatas and UserStamp members are redirected onto this row's own key, date,
 * timestamp-byte and user-stamp columns. InitWith copies from another instance and reports whether
 * anything changed, Merge does a three-way merge of the scalar fields, and IsSame compares two
 * instances. Each of these three calls the base version first and then handles this type's fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.DataAnnotations;
using SQLite;
using Selvolia.Data.Entity;

namespace Selvolia.Medical.Objects
{
    /// <summary>
    /// [Ignore] keeps the alias, type-tag and navigation members below out of the column mapping;
    /// the values stored here are those in the Properties region.
    /// </summary>
    [Table("FiscalYearAccount")]
    public class FiscalYearAccount : EvbeTecMobileWithAccountEntitled<FiscalYearAccount>
    {
        #region Overrides
        /// <summary>
        /// Id reads and writes FiscalYearAccountId, so assigning Id changes the stored key;
        /// TimeStamp, TimeStampDatas and UserStamp below alias the Dt, Ts and Us columns in the
        /// same way.
        /// </summary>
        [Ignore()]
        public override Guid Id
        {
            get { return FiscalYearAccountId; }
            set { FiscalYearAccountId = value; }
        }

        [Ignore()]
        public override DateTime TimeStamp
        {
            get { return FiscalYearAccountDt; }
            set { FiscalYearAccountDt = value; }
        }

        [Ignore()]
        public override byte[] TimeStampDatas
        {
            get { return FiscalYearAccountTs; }
            set { FiscalYearAccountTs = value; }
        }

        [Ignore()]
        public override Guid UserStamp
        {
            get { return FiscalYearAccountUs; }
            set { FiscalYearAccountUs = value; }
        }

        /// <summary>
        /// Constant false: no instance reports health data, whatever its field values.
        /// </summary>
        [Ignore()]
        public override Boolean ContainsHealthData
        {
            get { return false; }
        }

        [Ignore()]
        public override eMedicalType MedicalType
        {
            get { return eMedicalType.FiscalYearAccount; }
        }
        #endregion

        #region Contructors
        /// <summary>
        /// Starts the three child collections as empty HashSets so they are not null on a new
        /// instance; their setters are private, and after construction only InitWith replaces them.
        /// </summary>
        public FiscalYearAccount()
        {
            AccountancyWritingLines = new HashSet<AccountancyWritingLine>();
            BankAccountStatements = new HashSet<BankAccountStatement>();
            AccountancyWritingLineGuides = new HashSet<AccountancyWritingLineGuide>();
        }

        /// <summary>
        /// Copies the key, stamps and business fields of _rhs but no navigation references, so the
        /// copy keeps its own empty child collections and unset Account and FiscalYear.
        /// </summary>
        public FiscalYearAccount(FiscalYearAccount _rhs)
            : this()
        {
            this.FiscalYearAccountId = _rhs.FiscalYearAccountId;
            // Each branch ends with this row holding _rhs's array reference, except when both
            // arrays exist with equal bytes, where the existing one is kept; the array is shared,
            // not cloned, so in-place edits to it show in both objects.
            if ((this.FiscalYearAccountTs == null) && (_rhs.FiscalYearAccountTs == null))
            {
                this.FiscalYearAccountTs = _rhs.FiscalYearAccountTs;
            }
            else if ((this.FiscalYearAccountTs == null) && (_rhs.FiscalYearAccountTs != null))
            {
                this.FiscalYearAccountTs = _rhs.FiscalYearAccountTs;
            }
            else if ((this.FiscalYearAccountTs != null) && (_rhs.FiscalYearAccountTs == null))
            {
                this.FiscalYearAccountTs = _rhs.FiscalYearAccountTs;
            }
            else if ((this.FiscalYearAccountTs != null) && (_rhs.FiscalYearAccountTs != null))
            {
                if ((!this.FiscalYearAccountTs.SequenceEqual(_rhs.FiscalYearAccountTs)))
                {
                    this.FiscalYearAccountTs = _rhs.FiscalYearAccountTs;
                }
            }
            this.FiscalYearAccountUs = _rhs.FiscalYearAccountUs;
            this.FiscalYearAccountDt = _rhs.FiscalYearAccountDt;
            this.FiscalYearId = _rhs.FiscalYearId;
            this.AccountId = _rhs.AccountId;
            this.AccountEntitled = _rhs.AccountEntitled;
            this.AccountTaxReturnBoxLineOrCode = _rhs.AccountTaxReturnBoxLineOrCode;
            this.BankAccountDomiciliation = _rhs.BankAccountDomiciliation;
            this.BankAccountIBAN = _rhs.BankAccountIBAN;
            this.BankAccountBIC = _rhs.BankAccountBIC;
        }

        /// <summary>
        /// Returns true when anything counted as a change; the result starts from the base class's
        /// answer and is only raised afterwards, never lowered. Key and stamp columns are handled
        /// only when _includeMedicalProperties is true, while the business fields are always
        /// compared and copied.
        /// </summary>
        protected override Boolean InitWith(FiscalYearAccount _rhs, Boolean _includeNavigationProperties, Boolean _includeMedicalProperties, Boolean _includeTimeStampChanges)
        {
            var retValue = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);

            if (_includeMedicalProperties == true)
            {
                if (this.FiscalYearAccountId != _rhs.FiscalYearAccountId)
                {
                    this.FiscalYearAccountId = _rhs.FiscalYearAccountId;
                    retValue = true;
                }
                // Each timestamp branch ORs in _includeTimeStampChanges rather than true, so with
                // that flag false the timestamp handling never changes the result.
                if ((this.FiscalYearAccountTs == null) && (_rhs.FiscalYearAccountTs == null))
                {
                    this.FiscalYearAccountTs = _rhs.FiscalYearAccountTs;
                    retValue |= _includeTimeStampChanges;
                }
                else if ((this.FiscalYearAccountTs == null) && (_rhs.FiscalYearAccountTs != null))
                {
                    this.FiscalYearAccountTs = _rhs.FiscalYearAccountTs;
                    retValue |= _includeTimeStampChanges;
                }
                else if ((this.FiscalYearAccountTs != null) && (_rhs.FiscalYearAccountTs == null))
                {
                    this.FiscalYearAccountTs = _rhs.FiscalYearAccountTs;
                    retValue |= _includeTimeStampChanges;
                }
                else if ((this.FiscalYearAccountTs != null) && (_rhs.FiscalYearAccountTs != null))
                {
                    if ((!this.FiscalYearAccountTs.SequenceEqual(_rhs.FiscalYearAccountTs)))
                    {
                        this.FiscalYearAccountTs = _rhs.FiscalYearAccountTs;
                        retValue |= _includeTimeStampChanges;
                    }
                }
                // A Guid.Empty user stamp on _rhs never overwrites the current one and leaves the
                // result untouched.
                if ((this.FiscalYearAccountUs != _rhs.FiscalYearAccountUs) && (_rhs.FiscalYearAccountUs != Guid.Empty))
                {
                    this.FiscalYearAccountUs = _rhs.FiscalYearAccountUs;
                    retValue |= true;
                }
                // Dates are compared after subtracting their Millisecond component, so
                // 10:00:05.120 and 10:00:05.870 count as equal and the old value stays; ticks
                // below one millisecond are not removed and still make values differ.
                if (this.FiscalYearAccountDt.AddMilliseconds(-(this.FiscalYearAccountDt.Millisecond)) != _rhs.FiscalYearAccountDt.AddMilliseconds(-(_rhs.FiscalYearAccountDt.Millisecond)))
                {
                    this.FiscalYearAccountDt = _rhs.FiscalYearAccountDt;
                    retValue |= true;
                }
            }
            // Each business field is copied only when it differs; strings use ordinal,
            // case-sensitive ==, so null and "" count as different.
            if (this.FiscalYearId != _rhs.FiscalYearId)
            {
                this.FiscalYearId = _rhs.FiscalYearId;
                retValue |= true;
            }

            if (this.AccountId != _rhs.AccountId)
            {
                this.AccountId = _rhs.AccountId;
                retValue |= true;
            }

            if (this.AccountEntitled != _rhs.AccountEntitled)
            {
                this.AccountEntitled = _rhs.AccountEntitled;
                retValue |= true;
            }

            if (this.AccountTaxReturnBoxLineOrCode != _rhs.AccountTaxReturnBoxLineOrCode)
            {
                this.AccountTaxReturnBoxLineOrCode = _rhs.AccountTaxReturnBoxLineOrCode;
                retValue |= true;
            }

            if (this.BankAccountDomiciliation != _rhs.BankAccountDomiciliation)
            {
                this.BankAccountDomiciliation = _rhs.BankAccountDomiciliation;
                retValue |= true;
            }

            if (this.BankAccountIBAN != _rhs.BankAccountIBAN)
            {
                this.BankAccountIBAN = _rhs.BankAccountIBAN;
                retValue |= true;
            }

            if (this.BankAccountBIC != _rhs.BankAccountBIC)
            {
                this.BankAccountBIC = _rhs.BankAccountBIC;
                retValue |= true;
            }
            // Navigation references, child collections included, are taken over by reference and
            // always mark a change, even when they were already the same objects; both instances
            // then share the same collection objects.
            if (_includeNavigationProperties == true)
            {
                retValue = true;
                this.Account = _rhs.Account;
                this.AccountancyWritingLines = _rhs.AccountancyWritingLines;
                this.FiscalYear = _rhs.FiscalYear;
                this.BankAccountStatements = _rhs.BankAccountStatements;
                this.AccountancyWritingLineGuides = _rhs.AccountancyWritingLineGuides;
            }
            return retValue;
        }

        /// <summary>
        /// _historycalEntity is the common starting version, _editedEntity the local edit and
        /// _updatedEntity the other side's version. For each field the edited value is kept only
        /// when it differs from history while the updated value still matches it; in every other
        /// case, including both sides changing, the updated value wins.
        /// </summary>
        protected override void Merge(FiscalYearAccount _historycalEntity, FiscalYearAccount _updatedEntity, FiscalYearAccount _editedEntity)
        {
            base.Merge(_historycalEntity, _updatedEntity, _editedEntity);

            // Example: historical X, edited Y, updated X gives Y; historical X, edited Y, updated
            // Z gives Z; historical X, edited X gives whatever updated holds. The fields below
            // repeat this pattern.
            if (_historycalEntity.FiscalYearId != _editedEntity.FiscalYearId)
            {
                if (_historycalEntity.FiscalYearId == _updatedEntity.FiscalYearId)
                    this.FiscalYearId = _editedEntity.FiscalYearId;
                else
                    this.FiscalYearId = _updatedEntity.FiscalYearId;
            }
            else
                this.FiscalYearId = _updatedEntity.FiscalYearId;

            if (_historycalEntity.AccountId != _editedEntity.AccountId)
            {
                if (_historycalEntity.AccountId == _updatedEntity.AccountId)
                    this.AccountId = _editedEntity.AccountId;
                else
                    this.AccountId = _updatedEntity.AccountId;
            }
            else
                this.AccountId = _updatedEntity.AccountId;

            if (_historycalEntity.AccountEntitled != _editedEntity.AccountEntitled)
            {
                if (_historycalEntity.AccountEntitled == _updatedEntity.AccountEntitled)
                    this.AccountEntitled = _editedEntity.AccountEntitled;
                else
                    this.AccountEntitled = _updatedEntity.AccountEntitled;
            }
            else
                this.AccountEntitled = _updatedEntity.AccountEntitled;

            if (_historycalEntity.AccountTaxReturnBoxLineOrCode != _editedEntity.AccountTaxReturnBoxLineOrCode)
            {
                if (_historycalEntity.AccountTaxReturnBoxLineOrCode == _updatedEntity.AccountTaxReturnBoxLineOrCode)
                    this.AccountTaxReturnBoxLineOrCode = _editedEntity.AccountTaxReturnBoxLineOrCode;
                else
                    this.AccountTaxReturnBoxLineOrCode = _updatedEntity.AccountTaxReturnBoxLineOrCode;
            }
            else
                this.AccountTaxReturnBoxLineOrCode = _updatedEntity.AccountTaxReturnBoxLineOrCode;

            if (_historycalEntity.BankAccountDomiciliation != _editedEntity.BankAccountDomiciliation)
            {
                if (_historycalEntity.BankAccountDomiciliation == _updatedEntity.BankAccountDomiciliation)
                    this.BankAccountDomiciliation = _editedEntity.BankAccountDomiciliation;
                else
                    this.BankAccountDomiciliation = _updatedEntity.BankAccountDomiciliation;
            }
            else
                this.BankAccountDomiciliation = _updatedEntity.BankAccountDomiciliation;

            if (_historycalEntity.BankAccountIBAN != _editedEntity.BankAccountIBAN)
            {
                if (_historycalEntity.BankAccountIBAN == _updatedEntity.BankAccountIBAN)
                    this.BankAccountIBAN = _editedEntity.BankAccountIBAN;
                else
                    this.BankAccountIBAN = _updatedEntity.BankAccountIBAN;
            }
            else
                this.BankAccountIBAN = _updatedEntity.BankAccountIBAN;

            if (_historycalEntity.BankAccountBIC != _editedEntity.BankAccountBIC)
            {
                if (_historycalEntity.BankAccountBIC == _updatedEntity.BankAccountBIC)
                    this.BankAccountBIC = _editedEntity.BankAccountBIC;
                else
                    this.BankAccountBIC = _updatedEntity.BankAccountBIC;
            }
            else
                this.BankAccountBIC = _updatedEntity.BankAccountBIC;
        }
        #endregion

        #region Equality
        /// <summary>
        /// Returns false at the first difference. The key, timestamp bytes, user stamp and date are
        /// compared only with _includeMedicalProperties; the business fields always are.
        /// </summary>
        public override bool IsSame(FiscalYearAccount _rhs, Boolean _includeMedicalProperties)
        {
            if (base.IsSame(_rhs, _includeMedicalProperties) == false)
            {
                return false;
            }
            else
            {
                if (_includeMedicalProperties == true)
                {
                    if (this.FiscalYearAccountId != _rhs.FiscalYearAccountId)
                        return false;
                    // Unequal when exactly one timestamp is null or when both exist with different
                    // bytes; two null timestamps count as equal.
                    if ((this.FiscalYearAccountTs != null || _rhs.FiscalYearAccountTs != null)
                        && (this.FiscalYearAccountTs == null || _rhs.FiscalYearAccountTs == null) || (this.FiscalYearAccountTs != null && _rhs.FiscalYearAccountTs != null
                        && !this.FiscalYearAccountTs.SequenceEqual(_rhs.FiscalYearAccountTs)))
                        return false;
                    if (this.FiscalYearAccountUs != _rhs.FiscalYearAccountUs)
                        return false;
                    // Uses the same millisecond stripping as InitWith, so both methods agree on
                    // when dates differ.
                    if (this.FiscalYearAccountDt.AddMilliseconds(-(this.FiscalYearAccountDt.Millisecond)) != _rhs.FiscalYearAccountDt.AddMilliseconds(-(_rhs.FiscalYearAccountDt.Millisecond)))
                        return false;
                }

                if (this.FiscalYearId != _rhs.FiscalYearId)
                    return false;
                else if (this.AccountId != _rhs.AccountId)
                    return false;
                else if (this.AccountEntitled != _rhs.AccountEntitled)
                    return false;
                else if (this.AccountTaxReturnBoxLineOrCode != _rhs.AccountTaxReturnBoxLineOrCode)
                    return false;
                else if (this.BankAccountDomiciliation != _rhs.BankAccountDomiciliation)
                    return false;
                else if (this.BankAccountIBAN != _rhs.BankAccountIBAN)
                    return false;
                else if (this.BankAccountBIC != _rhs.BankAccountBIC)
                    return false;

                return true;
            }
        }
        #endregion

        #region Properties
        public Guid FiscalYearAccountId { get; set; }

        /// <summary>
        /// Timestamp bytes behind TimeStampDatas; every comparison in this class uses their
        /// content, not the reference.
        /// </summary>
        public byte[] FiscalYearAccountTs { get; set; }

        public Guid FiscalYearAccountUs { get; set; }

        public DateTime FiscalYearAccountDt { get; set; }

        /// <summary>
        /// Foreign key for FiscalYear; the id setter in NavigationProperties also writes it.
        /// </summary>
        public Guid FiscalYearId { get; set; }

        public Guid AccountId { get; set; }

        /// <summary>
        /// Keeps empty strings from being turned into null under data-annotation binding; this
        /// matters because the comparisons here treat "" and null as different.
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public String AccountTaxReturnBoxLineOrCode { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public String BankAccountDomiciliation { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public String BankAccountIBAN { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public String BankAccountBIC { get; set; }
        #endregion

        #region Navigation properties
        [Ignore()]
        public Account Account { get; set; }

        [Ignore()]
        public ICollection<AccountancyWritingLine> AccountancyWritingLines { get; private set; }

        [Ignore()]
        public FiscalYear FiscalYear { get; set; }

        [Ignore()]
        public ICollection<BankAccountStatement> BankAccountStatements { get; private set; }

        [Ignore()]
        public ICollection<AccountancyWritingLineGuide> AccountancyWritingLineGuides { get; private set; }

        /// <summary>
        /// Builds a new array on each read, so it always holds the current collection objects,
        /// including ones swapped in by InitWith.
        /// </summary>
        protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections
        {
            get
            {
                return new IEnumerable<IStructuredEntity>[] { this.AccountancyWritingLines, this.BankAccountStatements, this.AccountancyWritingLineGuides };
            }
        }

        protected override IEnumerable<NavigationProperty> NavigationProperties
        {
            get
            {
                // Each NavigationProperty bundles a setter for the related object, a getter for it
                // and a setter for its foreign key: Account pairs with AccountId and FiscalYear
                // with FiscalYearId. The lambdas capture this instance.
                return new NavigationProperty[] { new NavigationProperty(e => this.Account = (Account)e, () => this.Account, id => this.AccountId = id), new NavigationProperty(e => this.FiscalYear = (FiscalYear)e, () => this.FiscalYear, id => this.FiscalYearId = id) };
            }
        }
        #endregion
    }
}
