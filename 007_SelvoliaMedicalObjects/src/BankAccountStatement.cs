/*
 * Holds one bank account statement row for SQLite storage: opening and closing balances, a
 * statement index, an exactness flag and a link to a fiscal-year account, along with an id,
 * timestamp bytes, a user stamp and a date stamp. The copy constructor clones the scalar columns.
 * InitWith overlays another instance and reports whether anything counted as a change. Merge does
 * a three-way merge of the business columns, and IsSame compares values. The IEntity overrides map
 * the generic Id and stamp names declared by the base type onto this table's own columns, and the
 * navigation members expose the related account and writing lines.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Selvolia.Medical.Objects
{
    using Selvolia.Medical.Contract;
    using Selvolia.Data.Entity;
    using SQLite;

    /// <summary>
    /// Rows go to the SQLite table BankAccountStatement; properties marked SQLite.Ignore are left
    /// out of that mapping and get no column.
    /// </summary>
    [Table("BankAccountStatement")]
    public class BankAccountStatement : EvbeTecMobileObject<BankAccountStatement>
    {
        public BankAccountStatement()
        {
            // Starts as an empty set, so a freshly built instance never reports a null child
            // collection through NavigationCollections.
            AccountancyWritingLines = new HashSet<AccountancyWritingLine>();
        }

        #region Equal/Merge/Copy/Functions

        /// <summary>
        /// Copies only scalar columns, not navigation properties, so the copy keeps its own empty
        /// AccountancyWritingLines and leaves FiscalYearAccount unset.
        /// </summary>
        public BankAccountStatement(BankAccountStatement _rhs) : this()
        {
            BankAccountStatementId = _rhs.BankAccountStatementId;
            // The timestamp bytes are taken only when one side is null and the other is not, or
            // when their contents differ; the array reference is assigned, not cloned, so both
            // instances then hold the same array.
            if((BankAccountStatementTs == null && _rhs.BankAccountStatementTs!= null) || 
                (BankAccountStatementTs != null && _rhs.BankAccountStatementTs == null))
            {
                BankAccountStatementTs = _rhs.BankAccountStatementTs;
            }
            else if ((_rhs.BankAccountStatementTs != null && BankAccountStatementTs != null) && !BankAccountStatementTs.SequenceEqual(_rhs.BankAccountStatementTs))
            {
                BankAccountStatementTs = _rhs.BankAccountStatementTs;
            }
            BankAccountStatementUs = _rhs.BankAccountStatementUs;
            BankAccountStatementDt = _rhs.BankAccountStatementDt;
            FiscalYearAccountId = _rhs.FiscalYearAccountId;
            StatementIndex = _rhs.StatementIndex;
            BalanceBeginAmount = _rhs.BalanceBeginAmount;
            BalanceEndAmount = _rhs.BalanceEndAmount;
            Exact = _rhs.Exact;
        }

        /// <summary>
        /// Overlays _rhs onto this instance and returns true when something counted as a change. Id
        /// and stamp columns are touched only when _includeMedicalProperties is set, while the
        /// business columns are always compared and copied.
        /// </summary>
        protected override bool InitWith(BankAccountStatement _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges)
        {
            bool result = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);
            if (_includeMedicalProperties)
            {
                if (BankAccountStatementId != _rhs.BankAccountStatementId)
                {
                    BankAccountStatementId = _rhs.BankAccountStatementId;
                    result = true;
                }
                if ((BankAccountStatementTs == null && _rhs.BankAccountStatementTs != null) ||
                    (BankAccountStatementTs != null && _rhs.BankAccountStatementTs == null))
                {
                    BankAccountStatementTs = _rhs.BankAccountStatementTs;
                    // A timestamp difference alone marks the result as changed only when
                    // _includeTimeStampChanges is true, but the bytes are copied either way.
                    result |= _includeTimeStampChanges;
                }
                else if ((_rhs.BankAccountStatementTs != null && BankAccountStatementTs != null) && !BankAccountStatementTs.SequenceEqual(_rhs.BankAccountStatementTs))
                {
                    BankAccountStatementTs = _rhs.BankAccountStatementTs;
                    result |= _includeTimeStampChanges;
                }
                // An empty incoming user stamp never overwrites a known one: local X against
                // incoming Guid.Empty leaves X in place and the result unchanged.
                if ((BankAccountStatementUs != _rhs.BankAccountStatementUs) && (_rhs.BankAccountStatementUs != Guid.Empty))
                {
                    BankAccountStatementUs = _rhs.BankAccountStatementUs;
                    result = true;
                }    
                // Whole milliseconds are removed before comparing, so 10:00:00.250 against
                // 10:00:00.900 counts as equal and the local value stays; ticks finer than one
                // millisecond still take part in the comparison.
                if(BankAccountStatementDt.AddMilliseconds(-BankAccountStatementDt.Millisecond) != _rhs.BankAccountStatementDt.AddMilliseconds(-_rhs.BankAccountStatementDt.Millisecond))
                {
                    BankAccountStatementDt = _rhs.BankAccountStatementDt;
                    result = true;
                }
            }

            if (FiscalYearAccountId != _rhs.FiscalYearAccountId)
            {
                FiscalYearAccountId = _rhs.FiscalYearAccountId;
                result = true;
            }
            if (StatementIndex != _rhs.StatementIndex)
            {
                StatementIndex = _rhs.StatementIndex;
                result = true;
            }
            if (BalanceBeginAmount != _rhs.BalanceBeginAmount)
            {
                BalanceBeginAmount = _rhs.BalanceBeginAmount;
                result = true;
            }
            if (BalanceEndAmount != _rhs.BalanceEndAmount)
            {
                BalanceEndAmount = _rhs.BalanceEndAmount;
                result = true;
            }
            if (Exact != _rhs.Exact)
            {
                Exact = _rhs.Exact;
                result = true;
            }
            // With navigation included, the result becomes true even if nothing differs, and this
            // instance takes _rhs's collection and account references instead of copies.
            if (_includeNavigationProperties)
            {
                result = true;
                AccountancyWritingLines = _rhs.AccountancyWritingLines;
                FiscalYearAccount = _rhs.FiscalYearAccount;
            }
            return result;
        }

        /// <summary>
        /// Three-way merge per business column: _historycalEntity is the common starting point,
        /// _editedEntity holds the local edit and _updatedEntity the incoming version. The edited
        /// value survives only if it changed and the update did not; otherwise the updated value
        /// wins, also when both changed. Example: history 3, edited 5 and updated 3 gives 5, while
        /// updated 4 gives 4. Id and stamp columns are not merged here.
        /// </summary>
        protected override void Merge(BankAccountStatement _historycalEntity, BankAccountStatement _updatedEntity, BankAccountStatement _editedEntity)
        {
            base.Merge(_historycalEntity, _updatedEntity, _editedEntity);
            if (_historycalEntity.FiscalYearAccountId != _editedEntity.FiscalYearAccountId)
            {
                if (_historycalEntity.FiscalYearAccountId == _updatedEntity.FiscalYearAccountId)
                    FiscalYearAccountId = _editedEntity.FiscalYearAccountId;
                else
                    FiscalYearAccountId = _updatedEntity.FiscalYearAccountId;
            }
            else
                FiscalYearAccountId = _updatedEntity.FiscalYearAccountId;

            if (_historycalEntity.StatementIndex != _editedEntity.StatementIndex)
            {
                if (_historycalEntity.StatementIndex == _updatedEntity.StatementIndex)
                    StatementIndex = _editedEntity.StatementIndex;
                else
                    StatementIndex = _updatedEntity.StatementIndex;
            }
            else
                StatementIndex = _updatedEntity.StatementIndex;

            if (_historycalEntity.BalanceBeginAmount != _editedEntity.BalanceBeginAmount)
            {
                if (_historycalEntity.BalanceBeginAmount == _updatedEntity.BalanceBeginAmount)
                    BalanceBeginAmount = _editedEntity.BalanceBeginAmount;
                else
                    BalanceBeginAmount = _updatedEntity.BalanceBeginAmount;
            }
            else
                BalanceBeginAmount = _updatedEntity.BalanceBeginAmount;
            // BalanceEndAmount is nullable and null equals only null, so going from 100 to null
            // counts as an edit.
            if (_historycalEntity.BalanceEndAmount != _editedEntity.BalanceEndAmount)
            {
                if (_historycalEntity.BalanceEndAmount == _updatedEntity.BalanceEndAmount)
                    BalanceEndAmount = _editedEntity.BalanceEndAmount;
                else
                    BalanceEndAmount = _updatedEntity.BalanceEndAmount;
            }
            else
                BalanceEndAmount = _updatedEntity.BalanceEndAmount;
            if (_historycalEntity.Exact != _editedEntity.Exact)
            {
                if (_historycalEntity.Exact == _updatedEntity.Exact)
                    Exact = _editedEntity.Exact;
                else
                    Exact = _updatedEntity.Exact;
            }
            else
                Exact = _updatedEntity.Exact;
        }

        /// <summary>
        /// Compares values and stops at the first difference. Unlike InitWith, the user stamp is
        /// compared strictly, so Guid.Empty on one side makes the instances differ; navigation
        /// properties are not compared.
        /// </summary>
        public override bool IsSame(BankAccountStatement _rhs, bool _includeMedicalProperties)
        {
            if (!base.IsSame(_rhs, _includeMedicalProperties))
                return false;
            if (_includeMedicalProperties)
            {

                if (BankAccountStatementId != _rhs.BankAccountStatementId)
                    return false;

                if((BankAccountStatementTs == null && _rhs.BankAccountStatementTs != null) || 
                    (BankAccountStatementTs != null && _rhs.BankAccountStatementTs == null) || 
                    (BankAccountStatementTs != null && _rhs.BankAccountStatementTs != null && !BankAccountStatementTs.SequenceEqual(_rhs.BankAccountStatementTs)))
                    return false;

                if (BankAccountStatementUs != _rhs.BankAccountStatementUs)
                    return false;

                // Uses the same millisecond-stripped comparison as InitWith, so both methods agree
                // on which date stamps are equal.
                if (BankAccountStatementDt.AddMilliseconds(-BankAccountStatementDt.Millisecond) != _rhs.BankAccountStatementDt.AddMilliseconds(-_rhs.BankAccountStatementDt.Millisecond))
                    return false;
            }

            if (FiscalYearAccountId != _rhs.FiscalYearAccountId)
                return false;

            if (StatementIndex != _rhs.StatementIndex)
                return false;

            if (BalanceBeginAmount != _rhs.BalanceBeginAmount)
                return false;

            if (BalanceEndAmount != _rhs.BalanceEndAmount)
                return false;

            if (Exact != _rhs.Exact)
                return false;

            return true;
        }
        #endregion

        #region Primitive Properties
    
        /// <summary>
        /// Primary key, also reachable through Id.
        /// </summary>
        public System.Guid BankAccountStatementId { get; set; }
    
        /// <summary>
        /// Raw timestamp bytes; may be null, and they are compared by content through
        /// SequenceEqual.
        /// </summary>
        public byte[] BankAccountStatementTs { get; set; }
    
        public System.Guid BankAccountStatementUs { get; set; }
    
        public System.DateTime BankAccountStatementDt { get; set; }
    
        public System.Guid FiscalYearAccountId { get; set; }
    
        /// <summary>
        /// Stored as a byte, so statement indices range from 0 to 255.
        /// </summary>
        public byte StatementIndex { get; set; }
    
        public decimal BalanceBeginAmount { get; set; }
    
        /// <summary>
        /// Null when no closing balance is stored; the lifted comparisons in InitWith, Merge and
        /// IsSame treat two nulls as equal.
        /// </summary>
        public Nullable<decimal> BalanceEndAmount { get; set; }
    
        public bool Exact { get; set; }

        #endregion
        #region Navigation Properties
    	
    	/// <summary>
    	/// The private setter means this collection is replaced from outside only by InitWith with
    	/// navigation included.
    	/// </summary>
    	[SQLite.Ignore]
        public ICollection<AccountancyWritingLine> AccountancyWritingLines { get; private set; }
    
        [SQLite.Ignore]
        public FiscalYearAccount FiscalYearAccount { get; set; }

        /// <summary>
        /// Yields the single child collection, the statement's writing lines.
        /// </summary>
        protected override System.Collections.Generic.IEnumerable<System.Collections.Generic.IEnumerable<IStructuredEntity>> NavigationCollections
        {
            get
            {
                return new[] { AccountancyWritingLines };
            }
        }

        protected override IEnumerable<NavigationProperty> NavigationProperties
        {
            get
            {
                // One entry for the fiscal-year account: an entity setter that casts its argument,
                // a getter, and a setter for FiscalYearAccountId; the cast throws if an entity of
                // another type is passed.
                return new NavigationProperty[]
                {
                    new NavigationProperty(e => FiscalYearAccount = (FiscalYearAccount) e, () => FiscalYearAccount, id => FiscalYearAccountId = id)
                };
            }
        }

        #endregion
        #region IEntity

        /// <summary>
        /// These overrides route the generic IEntity names to this table's columns and are ignored
        /// by SQLite, so each value is stored once under its own column.
        /// </summary>
        [SQLite.Ignore]
        public override Guid Id
        {
            get { return BankAccountStatementId; }
            set { BankAccountStatementId = value; }
        }

        [SQLite.Ignore]
        public override DateTime TimeStamp
        {
            get { return BankAccountStatementDt; }
            set { BankAccountStatementDt = value; }
        }

        [SQLite.Ignore]
        public override byte[] TimeStampDatas
        {
            get { return BankAccountStatementTs; }
            set { BankAccountStatementTs = value; }
        }

        [SQLite.Ignore]
        public override Guid UserStamp
        {
            get { return BankAccountStatementUs; }
            set { BankAccountStatementUs = value; }
        }

        [SQLite.Ignore]
        public override bool ContainsHealthData
        {
            // Statements are always reported as holding no health data.
            get { return false; }
        }

        [SQLite.Ignore]
        public override eMedicalType MedicalType
        {
            get { return eMedicalType.BankAccountStatement; }
        }

        #endregion
    }
}
