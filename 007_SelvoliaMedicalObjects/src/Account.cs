/*
 * Models an account row in the SQLite table Account, holding an account number string and the key
 * of its Accountancy, plus four in-memory collections of related entities. A copy constructor
 * duplicates the stored columns, and InitWith aligns with another instance and reports changes.
 * Merge performs a three-way merge of the two non-stamp columns, and IsSame tests equality. The
 * Account-prefixed columns back the base Id, TimeStamp, TimeStampDatas and UserStamp overrides,
 * while NavigationCollections and NavigationProperties expose the collections and the Accountancy
 * reference to the base class.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Selvolia.Data.Entity;
using SQLite;
using Selvolia.Medical.Objects;

namespace Selvolia.Medical.Objects
{
    [Table("Account")]
    public class Account : EvbeTecMobileWithAccountEntitled<Account>
    {
        /// <summary>
        /// Starts with an empty account number and empty HashSets, so the four collections are
        /// non-null on a new instance. Their setters are private, so afterwards only InitWith
        /// replaces them.
        /// </summary>
        public Account()
        {
            this.UniqueAccountNumber = "";
            this.DepreciationAccountAssets = new HashSet<Asset>();
            this.ExpenseAccountAssets = new HashSet<Asset>();
            this.FiscalYearAccounts = new HashSet<FiscalYearAccount>();
            this.FiscalYearRevenueCreationHpDefaultAccounts = new HashSet<FiscalYearRevenueCreationHpDefaultAccount>();
        }

        /// <summary>
        /// Copies only the stored columns; the collections stay the fresh empty sets from this()
        /// and Accountancy stays unset. The timestamp byte array is shared with _rhs by reference.
        /// </summary>
        public Account(Account _rhs) : this()
        {
            this.AccountId = _rhs.AccountId;
            if ((this.AccountTs == null && _rhs.AccountTs != null) || (this.AccountTs != null && _rhs.AccountTs == null))
                this.AccountTs = _rhs.AccountTs;
            else if (_rhs.AccountTs != null && this.AccountTs != null && ! _rhs.AccountTs.SequenceEqual(this.AccountTs))
                this.AccountTs = _rhs.AccountTs;
            this.AccountUs = _rhs.AccountUs;
            this.AccountDt = _rhs.AccountDt;
            this.UniqueAccountNumber = _rhs.UniqueAccountNumber;
            this.AccountancyId = _rhs.AccountancyId;
        }

        /// <summary>
        /// Returns true if any compared column differed or the base reported a change. Stamp
        /// columns are handled only with _includeMedicalProperties, and a changed timestamp byte
        /// array is copied but counts as a change only when _includeTimeStampChanges is set.
        /// </summary>
        protected override bool InitWith(Account _rhs, bool _includeNavigationProperties = false, bool _includeMedicalProperties = false, bool _includeTimeStampChanges = false)
        {
            bool hasChanged = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);
            if (_includeMedicalProperties)
            {
                if (this.AccountId != _rhs.AccountId)
                {
                    this.AccountId = _rhs.AccountId;
                    hasChanged = true;
                }
                if ((this.AccountTs == null && _rhs.AccountTs != null) || (this.AccountTs != null && _rhs.AccountTs == null))
                {
                    this.AccountTs = _rhs.AccountTs;
                    hasChanged |= _includeTimeStampChanges;
                }
                else if (_rhs.AccountTs != null && this.AccountTs != null && ! _rhs.AccountTs.SequenceEqual(this.AccountTs))
                {
                    this.AccountTs = _rhs.AccountTs;
                    hasChanged |= _includeTimeStampChanges;
                }
                // An incoming Guid.Empty user stamp is ignored rather than copied.
                if (this.AccountUs != _rhs.AccountUs && _rhs.AccountUs != System.Guid.Empty)
                {
                    this.AccountUs = _rhs.AccountUs;
                    hasChanged = true;
                }
                // Millisecond components are removed before comparing, so 08:30:15.100 and
                // 08:30:15.700 count as unchanged.
                if ((this.AccountDt.AddMilliseconds(-this.AccountDt.Millisecond)) != (_rhs.AccountDt.AddMilliseconds(-_rhs.AccountDt.Millisecond)))
                {
                    this.AccountDt = _rhs.AccountDt;
                    hasChanged = true;
                }
            }
            // Plain string comparison: an empty string and null are different values here.
            if ((this.UniqueAccountNumber != _rhs.UniqueAccountNumber))
            {
                this.UniqueAccountNumber = _rhs.UniqueAccountNumber;
                hasChanged = true;
            }
            if (this.AccountancyId != _rhs.AccountancyId)
            {
                this.AccountancyId = _rhs.AccountancyId;
                hasChanged = true;
            }
            // Replaces all four collections with the instances held by _rhs, so both entities then
            // share them. It always reports a change, whether or not the contents differ.
            if (_includeNavigationProperties)
            {
                hasChanged = true;
                this.DepreciationAccountAssets = _rhs.DepreciationAccountAssets;
                this.ExpenseAccountAssets = _rhs.ExpenseAccountAssets;
                this.FiscalYearAccounts = _rhs.FiscalYearAccounts;
                this.FiscalYearRevenueCreationHpDefaultAccounts = _rhs.FiscalYearRevenueCreationHpDefaultAccounts;
                this.Accountancy = _rhs.Accountancy;
            }
            return hasChanged;
        }

        /// <summary>
        /// For each of the two columns, the edited value survives only if it differs from
        /// _historycalEntity while _updatedEntity still matches it; otherwise the updated value is
        /// taken. Example: historical number X, edited Y, updated X keeps Y; if updated is Z, the
        /// result is Z.
        /// </summary>
        protected override void Merge(Account _historycalEntity, Account _updatedEntity, Account _editedEntity)
        {
            base.Merge(_historycalEntity, _updatedEntity, _editedEntity);
            if (_historycalEntity.UniqueAccountNumber != _editedEntity.UniqueAccountNumber)
            {
                if (_historycalEntity.UniqueAccountNumber == _updatedEntity.UniqueAccountNumber)
                    this.UniqueAccountNumber = _editedEntity.UniqueAccountNumber;
                else
                    this.UniqueAccountNumber = _updatedEntity.UniqueAccountNumber;
            }
            else
                this.UniqueAccountNumber = _updatedEntity.UniqueAccountNumber;
            if (_historycalEntity.AccountancyId != _editedEntity.AccountancyId)
            {
                if (_historycalEntity.AccountancyId == _updatedEntity.AccountancyId)
                    this.AccountancyId = _editedEntity.AccountancyId;
                else
                    this.AccountancyId = _updatedEntity.AccountancyId;
            }
            else
                this.AccountancyId = _updatedEntity.AccountancyId;
        }

        /// <summary>
        /// Returns false at the first mismatch. The user stamp is compared exactly here, empty
        /// value included, and the collections and Accountancy reference are not compared.
        /// </summary>
        public override bool IsSame(Account _rhs, bool _includeMedicalProperties = false)
        {
            if (!base.IsSame(_rhs, _includeMedicalProperties)) return false;

            if (_includeMedicalProperties)
            {
                if (this.AccountId != _rhs.AccountId) return false;
                if ((this.AccountTs == null && _rhs.AccountTs != null) || (this.AccountTs != null && _rhs.AccountTs == null) ||
                    (this.AccountTs != null && _rhs.AccountTs != null && !_rhs.AccountTs.SequenceEqual(this.AccountTs)))
                    return false;
                if (this.AccountUs != _rhs.AccountUs) return false;
                if ((this.AccountDt.AddMilliseconds(-this.AccountDt.Millisecond)) != (_rhs.AccountDt.AddMilliseconds(-_rhs.AccountDt.Millisecond))) return false;
            }
            if (this.UniqueAccountNumber != _rhs.UniqueAccountNumber) return false;
            if (this.AccountancyId != _rhs.AccountancyId) return false;
            return true;
        }

        public System.Guid AccountId
        {
            get;
            set;
        }

        public byte[] AccountTs
        {
            get;
            set;
        }

        public System.Guid AccountUs
        {
            get;
            set;
        }

        public System.DateTime AccountDt
        {
            get;
            set;
        }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string UniqueAccountNumber
        {
            get;
            set;
        }

        public System.Guid AccountancyId
        {
            get;
            set;
        }

        [Ignore]
        public ICollection<Asset> DepreciationAccountAssets
        {
            get;
            private set;
        }

        [Ignore]
        public ICollection<Asset> ExpenseAccountAssets
        {
            get;
            private set;
        }

        [Ignore]
        public ICollection<FiscalYearAccount> FiscalYearAccounts
        {
            get;
            private set;
        }

        [Ignore]
        public ICollection<FiscalYearRevenueCreationHpDefaultAccount> FiscalYearRevenueCreationHpDefaultAccounts
        {
            get;
            private set;
        }

        [Ignore]
        public Accountancy Accountancy
        {
            get;
            set;
        }

        /// <summary>
        /// Hands the base class all four child collections; after the constructor they are non-null
        /// unless InitWith copied a null from _rhs.
        /// </summary>
        protected override IEnumerable<IEnumerable<Data.Entity.IStructuredEntity>> NavigationCollections
        {
            get
            {
                return new IEnumerable<Data.Entity.IStructuredEntity>[] {
                    this.DepreciationAccountAssets,
                    this.ExpenseAccountAssets,
                    this.FiscalYearAccounts,
                    this.FiscalYearRevenueCreationHpDefaultAccounts
                };
            }
        }

        /// <summary>
        /// Single entry for Accountancy, whose third callback writes the given key into
        /// AccountancyId.
        /// </summary>
        protected override IEnumerable<NavigationProperty> NavigationProperties
        {
            get
            {
                return new NavigationProperty[]
                {
                    new NavigationProperty((e) => { this.Accountancy = (Accountancy)e; }, () => { return this.Accountancy; }, (id)=> { this.AccountancyId = id;  } ) ,
                };
            }
        }

        /// <summary>
        /// Identity and stamp overrides read and write the Account-prefixed columns; Ignore keeps
        /// them out of the SQLite mapping so each value is stored once.
        /// </summary>
        [Ignore]
        public override Guid Id
        {
            get { return AccountId; }
            set { AccountId = value; }
        }

        [Ignore]
        public override DateTime TimeStamp
        {
            get { return AccountDt; }
            set { AccountDt = value; }
        }

        [Ignore]
        public override byte[] TimeStampDatas
        {
            get { return AccountTs; }
            set { AccountTs = value; }
        }

        [Ignore]
        public override Guid UserStamp
        {
            get { return AccountUs; }
            set { AccountUs = value; }
        }

        /// <summary>
        /// Accounts are flagged as holding no health data, and MedicalType below reports the
        /// Account kind.
        /// </summary>
        [Ignore]
        public override bool ContainsHealthData
        {
            get { return false; }
        }

        [Ignore]
        public override eMedicalType MedicalType
        {
            get { return eMedicalType.Account; }
        }
    }
}
