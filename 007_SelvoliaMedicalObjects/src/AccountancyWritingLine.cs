/*
 * Defines the SQLite-mapped record for one line of an accounting writing: foreign keys, a line
 * number, a date, a label, a voucher, separate debit and credit amounts, and four audit stamps
 * (id, byte timestamp, user guid, date). The copy constructor clones the scalar and stamp columns.
 * InitWith pulls changed values from another instance and reports whether anything changed. Merge
 * resolves each scalar column from a historical, an updated and an edited copy. IsSame compares
 * two instances column by column. The navigation members and the base-class overrides hand the
 * relationships and the stamp columns to the base type through delegates and property mappings.
 */
namespace Selvolia.Medical.Objects
{
    using System;
    using System.Linq;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using Selvolia.Data.Entity;


    /// <summary>
    /// Maps the class to the SQLite table of the same name. Every member marked SQLite.Ignore below
    /// is left out of the table, so only the plain scalar and stamp properties become columns.
    /// </summary>
    [SQLite.TableAttribute(
        "AccountancyWritingLine"
        )]
    public class AccountancyWritingLine
        : EvbeTecMobileObject<AccountancyWritingLine>
    {
        #region Construtors

        /// <summary>
        /// Sets non-null starting values so a fresh instance can be compared and saved without null
        /// checks on these members. Voucher is not set here and starts as null.
        /// </summary>
        public AccountancyWritingLine()
        {
            this.Entitled = "";
            // A fixed early date is the default instead of DateTime.MinValue. It takes part in the
            // millisecond-insensitive comparisons like any other date.
            this.WritingDate = new System.DateTime(1899, 12, 31);
            // Starts empty rather than null, so NavigationCollections never yields a null sequence
            // for a newly built instance.
            this.DepositAccountancyWritingLines = new HashSet<AccountancyWritingLine>();
        }

        /// <summary>
        /// Chains to the default constructor first, so the defaults and the empty deposit
        /// collection exist before the copied values overwrite them. Navigation references are not
        /// copied, and the copy keeps its own empty DepositAccountancyWritingLines set.
        /// </summary>
        public AccountancyWritingLine(AccountancyWritingLine _rhs)
            : this()
        {
            this.AccountancyWritingLineId = _rhs.AccountancyWritingLineId;
            // The default constructor never assigns the Ts array, so this.AccountancyWritingLineTs
            // is null here. Either way the copy ends up pointing at the same array instance as
            // _rhs (or null); the bytes are not duplicated.
            if ((this.AccountancyWritingLineTs == null) && (_rhs.AccountancyWritingLineTs == null))
            {
                this.AccountancyWritingLineTs = _rhs.AccountancyWritingLineTs;
            }
            else if ((_rhs.AccountancyWritingLineTs != null) && (this.AccountancyWritingLineTs == null))
            {
                this.AccountancyWritingLineTs = _rhs.AccountancyWritingLineTs;
            }
            else if ((_rhs.AccountancyWritingLineTs != null) && (this.AccountancyWritingLineTs != null) 
                && (!this.AccountancyWritingLineTs.SequenceEqual(_rhs.AccountancyWritingLineTs)))
            {
                this.AccountancyWritingLineTs = _rhs.AccountancyWritingLineTs;
            }

            this.AccountancyWritingLineUs = _rhs.AccountancyWritingLineUs;
            this.AccountancyWritingLineDt = _rhs.AccountancyWritingLineDt;
            this.AccountancyWritingId = _rhs.AccountancyWritingId;
            this.FiscalYearAccountId = _rhs.FiscalYearAccountId;
            this.InvoiceId = _rhs.InvoiceId;
            this.InvoicePaymentTarget = _rhs.InvoicePaymentTarget;
            this.SvRspId = _rhs.SvRspId;
            this.BankAccountStatementId = _rhs.BankAccountStatementId;
            this.LineNumber = _rhs.LineNumber;
            this.WritingDate = _rhs.WritingDate;
            this.Entitled = _rhs.Entitled;
            this.Voucher = _rhs.Voucher;
            this.DebitAmount = _rhs.DebitAmount;
            this.CreditAmount = _rhs.CreditAmount;
            this.NextFiscalYearAccountancyWritingId = _rhs.NextFiscalYearAccountancyWritingId;
            this.DepositAccountancyWritingLineId = _rhs.DepositAccountancyWritingLineId;
            this.WritingId = _rhs.WritingId;
        }

        #endregion

        #region Synchronisation utilities

        /// <summary>
        /// Runs the base InitWith first and builds on its result. Returns true when any compared
        /// value differs and is overwritten from _rhs, or whenever navigation properties are
        /// included. Identity and audit stamps are only touched when _includeMedicalProperties is
        /// true. All other scalar columns are always synchronised.
        /// </summary>
        protected override bool InitWith(
            AccountancyWritingLine _rhs, 
            bool _includeNavigationProperties, 
            bool _includeMedicalProperties,
            bool _includeTimeStampChanges)
        {
            bool __hasSomethingChanged = base.InitWith(_rhs, 
                _includeNavigationProperties,
                _includeMedicalProperties,
                _includeTimeStampChanges);

            if (_includeMedicalProperties == true)
            {
                if (this.AccountancyWritingLineId != _rhs.AccountancyWritingLineId)
                {
                    this.AccountancyWritingLineId = _rhs.AccountancyWritingLineId;
                    __hasSomethingChanged = true;
                }

                // Three cases cover null to array, array to null, and two arrays with different
                // bytes; equal contents leave the field alone. A timestamp-only difference is
                // still copied but only counts as a change when _includeTimeStampChanges is true.
                // For example, with that flag false and only Ts differing, the method returns
                // false after updating the array.
                if ((this.AccountancyWritingLineTs == null) && (_rhs.AccountancyWritingLineTs != null))
                {
                    this.AccountancyWritingLineTs = _rhs.AccountancyWritingLineTs;
                    __hasSomethingChanged |= _includeTimeStampChanges;
                }
                else if ((_rhs.AccountancyWritingLineTs == null) && (this.AccountancyWritingLineTs != null))
                {
                    this.AccountancyWritingLineTs = _rhs.AccountancyWritingLineTs;
                    __hasSomethingChanged |= _includeTimeStampChanges;
                }
                else if ((_rhs.AccountancyWritingLineTs != null) && (this.AccountancyWritingLineTs != null) 
                    && (!this.AccountancyWritingLineTs.SequenceEqual(_rhs.AccountancyWritingLineTs)))
                {
                    this.AccountancyWritingLineTs = _rhs.AccountancyWritingLineTs;
                    __hasSomethingChanged |= _includeTimeStampChanges;
                }

                // An empty Guid in _rhs never overwrites a known user stamp, so an incoming record
                // without a user keeps the local one. This is looser than IsSame, which compares
                // the user stamp strictly.
                if ((this.AccountancyWritingLineUs != _rhs.AccountancyWritingLineUs) &&
                    (_rhs.AccountancyWritingLineUs != System.Guid.Empty))
                {
                    this.AccountancyWritingLineUs = _rhs.AccountancyWritingLineUs;
                    __hasSomethingChanged = true;
                }

                // Subtracting each value's Millisecond drops the millisecond component before
                // comparing. For example, 10:15:30.120 and 10:15:30.870 both reduce to 10:15:30
                // and count as equal. When they do differ, the full incoming value, milliseconds
                // included, is stored.
                if (this.AccountancyWritingLineDt.AddMilliseconds(-this.AccountancyWritingLineDt.Millisecond) 
                        != _rhs.AccountancyWritingLineDt.AddMilliseconds(-_rhs.AccountancyWritingLineDt.Millisecond))
                {
                    this.AccountancyWritingLineDt = _rhs.AccountancyWritingLineDt;
                    __hasSomethingChanged = true;
                }

            }

            // From here on each scalar column is compared and copied regardless of the flags. Each
            // one that differs sets the change flag.
            if (this.AccountancyWritingId != _rhs.AccountancyWritingId)
            {
                this.AccountancyWritingId = _rhs.AccountancyWritingId;
                __hasSomethingChanged = true;
            }

            if (this.FiscalYearAccountId != _rhs.FiscalYearAccountId)
            {
                this.FiscalYearAccountId = _rhs.FiscalYearAccountId;
                __hasSomethingChanged = true;
            }

            if (this.InvoiceId != _rhs.InvoiceId)
            {
                this.InvoiceId = _rhs.InvoiceId;
                __hasSomethingChanged = true;
            }

            // Nullable comparison is lifted: null against null is equal, and null against any
            // value is a difference.
            if (this.InvoicePaymentTarget != _rhs.InvoicePaymentTarget)
            {
                this.InvoicePaymentTarget = _rhs.InvoicePaymentTarget;
                __hasSomethingChanged = true;
            }

            if (this.SvRspId != _rhs.SvRspId)
            {
                this.SvRspId = _rhs.SvRspId;
                __hasSomethingChanged = true;
            }

            if (this.BankAccountStatementId != _rhs.BankAccountStatementId)
            {
                this.BankAccountStatementId = _rhs.BankAccountStatementId;
                __hasSomethingChanged = true;
            }

            if (this.LineNumber != _rhs.LineNumber)
            {
                this.LineNumber = _rhs.LineNumber;
                __hasSomethingChanged = true;
            }

            // Same millisecond-insensitive comparison as the audit date, so round-tripping through
            // storage that loses milliseconds does not register as an edit.
            if (this.WritingDate.AddMilliseconds(-this.WritingDate.Millisecond) 
                    != _rhs.WritingDate.AddMilliseconds(-_rhs.WritingDate.Millisecond))
            {
                this.WritingDate = _rhs.WritingDate;
                __hasSomethingChanged = true;
            }

            // String inequality is ordinal and value-based. A null label and an empty label count
            // as different and trigger a copy.
            if (this.Entitled != _rhs.Entitled)
            {
                this.Entitled = _rhs.Entitled;
                __hasSomethingChanged = true;
            }

            if (this.Voucher != _rhs.Voucher)
            {
                this.Voucher = _rhs.Voucher;
                __hasSomethingChanged = true;
            }

            // Decimal equality ignores trailing-zero scale, so 12.5m and 12.50m are treated as
            // equal and not copied.
            if (this.DebitAmount != _rhs.DebitAmount)
            {
                this.DebitAmount = _rhs.DebitAmount;
                __hasSomethingChanged = true;
            }

            if (this.CreditAmount != _rhs.CreditAmount)
            {
                this.CreditAmount = _rhs.CreditAmount;
                __hasSomethingChanged = true;
            }

            if (this.NextFiscalYearAccountancyWritingId != _rhs.NextFiscalYearAccountancyWritingId)
            {
                this.NextFiscalYearAccountancyWritingId = _rhs.NextFiscalYearAccountancyWritingId;
                __hasSomethingChanged = true;
            }

            if (this.DepositAccountancyWritingLineId != _rhs.DepositAccountancyWritingLineId)
            {
                this.DepositAccountancyWritingLineId = _rhs.DepositAccountancyWritingLineId;
                __hasSomethingChanged = true;
            }

            if (this.WritingId != _rhs.WritingId)
            {
                this.WritingId = _rhs.WritingId;
                __hasSomethingChanged = true;
            }

            // Once navigation properties are requested the method always reports a change, even if
            // every reference is already the same object. The deposit collection reference itself
            // is taken from _rhs, so both instances then share and mutate one collection.
            if (_includeNavigationProperties == true)
            {
                __hasSomethingChanged = true;
                this.AccountancyWriting = _rhs.AccountancyWriting;
                this.NextFiscalYearAccountancyWriting = _rhs.NextFiscalYearAccountancyWriting;
                this.FiscalYearAccount = _rhs.FiscalYearAccount;
                this.BankAccountStatement = _rhs.BankAccountStatement;
                this.SvRsp = _rhs.SvRsp;

                this.DepositAccountancyWritingLines = _rhs.DepositAccountancyWritingLines;
                this.DepositAccountancyWritingLine = _rhs.DepositAccountancyWritingLine;
                this.Writing = _rhs.Writing;
            }

            return __hasSomethingChanged;
        }

        /// <summary>
        /// Three-way merge of the scalar columns after the base merge. For each column, the edited
        /// value wins only when the edited copy changed it and the updated copy did not. In every
        /// other case the updated value wins, including conflicts. For example, a historical debit
        /// of 10 with an edited 12 and an updated 10 gives 12; if updated is 15, the result is 15.
        /// Stamps and navigation references are not merged here.
        /// </summary>
        protected override void Merge(AccountancyWritingLine _historycalEntity, AccountancyWritingLine _updatedEntity, AccountancyWritingLine _editedEntity)
        {
            base.Merge(_historycalEntity, _updatedEntity, _editedEntity);

            if (_historycalEntity.AccountancyWritingId != _editedEntity.AccountancyWritingId)
            {
                if (_historycalEntity.AccountancyWritingId == _updatedEntity.AccountancyWritingId)
                    this.AccountancyWritingId = _editedEntity.AccountancyWritingId;
                else
                    this.AccountancyWritingId = _updatedEntity.AccountancyWritingId;
            }
            else
                this.AccountancyWritingId = _updatedEntity.AccountancyWritingId;

            if (_historycalEntity.FiscalYearAccountId != _editedEntity.FiscalYearAccountId)
            {
                if (_historycalEntity.FiscalYearAccountId == _updatedEntity.FiscalYearAccountId)
                    this.FiscalYearAccountId = _editedEntity.FiscalYearAccountId;
                else
                    this.FiscalYearAccountId = _updatedEntity.FiscalYearAccountId;
            }
            else
                this.FiscalYearAccountId = _updatedEntity.FiscalYearAccountId;

            if (_historycalEntity.InvoiceId != _editedEntity.InvoiceId)
            {
                if (_historycalEntity.InvoiceId == _updatedEntity.InvoiceId)
                    this.InvoiceId = _editedEntity.InvoiceId;
                else
                    this.InvoiceId = _updatedEntity.InvoiceId;
            }
            else
                this.InvoiceId = _updatedEntity.InvoiceId;

            // Nullable equality applies here as well: a null target on both sides counts as
            // unchanged, so the updated value is taken.
            if (_historycalEntity.InvoicePaymentTarget != _editedEntity.InvoicePaymentTarget)
            {
                if (_historycalEntity.InvoicePaymentTarget == _updatedEntity.InvoicePaymentTarget)
                    this.InvoicePaymentTarget = _editedEntity.InvoicePaymentTarget;
                else
                    this.InvoicePaymentTarget = _updatedEntity.InvoicePaymentTarget;
            }
            else
                this.InvoicePaymentTarget = _updatedEntity.InvoicePaymentTarget;

            if (_historycalEntity.SvRspId != _editedEntity.SvRspId)
            {
                if (_historycalEntity.SvRspId == _updatedEntity.SvRspId)
                    this.SvRspId = _editedEntity.SvRspId;
                else
                    this.SvRspId = _updatedEntity.SvRspId;
            }
            else
                this.SvRspId = _updatedEntity.SvRspId;

            if (_historycalEntity.BankAccountStatementId != _editedEntity.BankAccountStatementId)
            {
                if (_historycalEntity.BankAccountStatementId == _updatedEntity.BankAccountStatementId)
                    this.BankAccountStatementId = _editedEntity.BankAccountStatementId;
                else
                    this.BankAccountStatementId = _updatedEntity.BankAccountStatementId;
            }
            else
                this.BankAccountStatementId = _updatedEntity.BankAccountStatementId;

            if (_historycalEntity.LineNumber != _editedEntity.LineNumber)
            {
                if (_historycalEntity.LineNumber == _updatedEntity.LineNumber)
                    this.LineNumber = _editedEntity.LineNumber;
                else
                    this.LineNumber = _updatedEntity.LineNumber;
            }
            else
                this.LineNumber = _updatedEntity.LineNumber;

            // Unlike InitWith and IsSame, dates are compared here with full precision. A
            // difference of a few milliseconds between historical and edited therefore counts as a
            // local edit.
            if (_historycalEntity.WritingDate != _editedEntity.WritingDate)
            {
                if (_historycalEntity.WritingDate == _updatedEntity.WritingDate)
                    this.WritingDate = _editedEntity.WritingDate;
                else
                    this.WritingDate = _updatedEntity.WritingDate;
            }
            else
                this.WritingDate = _updatedEntity.WritingDate;

            // A null versus an empty label counts as an edit here, just as it counts as a
            // difference in InitWith.
            if (_historycalEntity.Entitled != _editedEntity.Entitled)
            {
                if (_historycalEntity.Entitled == _updatedEntity.Entitled)
                    this.Entitled = _editedEntity.Entitled;
                else
                    this.Entitled = _updatedEntity.Entitled;
            }
            else
                this.Entitled = _updatedEntity.Entitled;

            if (_historycalEntity.Voucher != _editedEntity.Voucher)
            {
                if (_historycalEntity.Voucher == _updatedEntity.Voucher)
                    this.Voucher = _editedEntity.Voucher;
                else
                    this.Voucher = _updatedEntity.Voucher;
            }
            else
                this.Voucher = _updatedEntity.Voucher;

            // The debit and credit amounts are merged independently. One line can end up with the
            // edited debit and the updated credit when each side changed a different amount.
            if (_historycalEntity.DebitAmount != _editedEntity.DebitAmount)
            {
                if (_historycalEntity.DebitAmount == _updatedEntity.DebitAmount)
                    this.DebitAmount = _editedEntity.DebitAmount;
                else
                    this.DebitAmount = _updatedEntity.DebitAmount;
            }
            else
                this.DebitAmount = _updatedEntity.DebitAmount;

            if (_historycalEntity.CreditAmount != _editedEntity.CreditAmount)
            {
                if (_historycalEntity.CreditAmount == _updatedEntity.CreditAmount)
                    this.CreditAmount = _editedEntity.CreditAmount;
                else
                    this.CreditAmount = _updatedEntity.CreditAmount;
            }
            else
                this.CreditAmount = _updatedEntity.CreditAmount;

            if (_historycalEntity.NextFiscalYearAccountancyWritingId != _editedEntity.NextFiscalYearAccountancyWritingId)
            {
                if (_historycalEntity.NextFiscalYearAccountancyWritingId == _updatedEntity.NextFiscalYearAccountancyWritingId)
                    this.NextFiscalYearAccountancyWritingId = _editedEntity.NextFiscalYearAccountancyWritingId;
                else
                    this.NextFiscalYearAccountancyWritingId = _updatedEntity.NextFiscalYearAccountancyWritingId;
            }
            else
                this.NextFiscalYearAccountancyWritingId = _updatedEntity.NextFiscalYearAccountancyWritingId;

            if (_historycalEntity.DepositAccountancyWritingLineId != _editedEntity.DepositAccountancyWritingLineId)
            {
                if (_historycalEntity.DepositAccountancyWritingLineId == _updatedEntity.DepositAccountancyWritingLineId)
                    this.DepositAccountancyWritingLineId = _editedEntity.DepositAccountancyWritingLineId;
                else
                    this.DepositAccountancyWritingLineId = _updatedEntity.DepositAccountancyWritingLineId;
            }
            else
                this.DepositAccountancyWritingLineId = _updatedEntity.DepositAccountancyWritingLineId;

            if (_historycalEntity.WritingId != _editedEntity.WritingId)
            {
                if (_historycalEntity.WritingId == _updatedEntity.WritingId)
                    this.WritingId = _editedEntity.WritingId;
                else
                    this.WritingId = _updatedEntity.WritingId;
            }
            else
                this.WritingId = _updatedEntity.WritingId;
        }

        #endregion

        #region IEntity implementation

        /// <summary>
        /// Returns false at the first difference, starting with the base comparison. The identity
        /// and audit stamps are checked only when _includeMedicalProperties is true. Navigation
        /// references and the deposit collection are never compared, so two instances with
        /// different loaded relations can still be the same.
        /// </summary>
        public override bool IsSame(AccountancyWritingLine _rhs, bool _includeMedicalProperties)
        {
            if (base.IsSame(_rhs, _includeMedicalProperties) == false)
                return false;

            if (_includeMedicalProperties == true)
            {
                if (this.AccountancyWritingLineId != _rhs.AccountancyWritingLineId)
                    return false;

                // Two timestamps match when both are null, or both are non-null with identical
                // bytes. For example, null against an empty array is a mismatch, while two
                // separate arrays holding the same bytes match.
                if (((this.AccountancyWritingLineTs != null) || (_rhs.AccountancyWritingLineTs != null))
                    && ((this.AccountancyWritingLineTs == null) || (_rhs.AccountancyWritingLineTs == null) 
                    || (!this.AccountancyWritingLineTs.SequenceEqual(_rhs.AccountancyWritingLineTs))))
                    return false;

                // Strict comparison: an empty user stamp on one side is a difference here,
                // although InitWith would not have copied it.
                if (this.AccountancyWritingLineUs != _rhs.AccountancyWritingLineUs)
                    return false;

                // Drops the millisecond component on both sides, consistent with InitWith.
                if (this.AccountancyWritingLineDt.AddMilliseconds(-this.AccountancyWritingLineDt.Millisecond) 
                        != _rhs.AccountancyWritingLineDt.AddMilliseconds(-_rhs.AccountancyWritingLineDt.Millisecond))
                    return false;

            }

            // The remaining checks cover the same column set InitWith synchronises. A field added
            // to one method needs the same treatment in the copy constructor, InitWith, Merge and
            // IsSame.
            if (this.AccountancyWritingId != _rhs.AccountancyWritingId)
                return false;

            if (this.FiscalYearAccountId != _rhs.FiscalYearAccountId)
                return false;

            if (this.InvoiceId != _rhs.InvoiceId)
                return false;

            if (this.InvoicePaymentTarget != _rhs.InvoicePaymentTarget)
                return false;

            if (this.SvRspId != _rhs.SvRspId)
                return false;

            if (this.BankAccountStatementId != _rhs.BankAccountStatementId)
                return false;

            if (this.LineNumber != _rhs.LineNumber)
                return false;

            if (this.WritingDate.AddMilliseconds(-this.WritingDate.Millisecond) 
                    != _rhs.WritingDate.AddMilliseconds(-_rhs.WritingDate.Millisecond))
                return false;

            if (this.Entitled != _rhs.Entitled)
                return false;

            if (this.Voucher != _rhs.Voucher)
                return false;

            if (this.DebitAmount != _rhs.DebitAmount)
                return false;

            if (this.CreditAmount != _rhs.CreditAmount)
                return false;

            if (this.NextFiscalYearAccountancyWritingId != _rhs.NextFiscalYearAccountancyWritingId)
                return false;

            if (this.DepositAccountancyWritingLineId != _rhs.DepositAccountancyWritingLineId)
                return false;

            if (this.WritingId != _rhs.WritingId)
                return false;

            return true;
        }

        /// <summary>
        /// Primary key of the line. It is also exposed through the Id override.
        /// </summary>
        public System.Guid AccountancyWritingLineId { get; set; }

        /// <summary>
        /// Raw byte timestamp, exposed through TimeStampDatas. Compared by contents, never by
        /// reference.
        /// </summary>
        public byte[] AccountancyWritingLineTs { get; set; }

        /// <summary>
        /// Audit user stamp, exposed through UserStamp.
        /// </summary>
        public System.Guid AccountancyWritingLineUs { get; set; }

        /// <summary>
        /// Audit date, exposed through TimeStamp. Comparisons ignore its millisecond component.
        /// </summary>
        public System.DateTime AccountancyWritingLineDt { get; set; }

        /// <summary>
        /// Required foreign key, paired with the AccountancyWriting navigation reference through
        /// NavigationProperties.
        /// </summary>
        public System.Guid AccountancyWritingId { get; set; }

        public System.Guid FiscalYearAccountId { get; set; }

        /// <summary>
        /// Optional invoice key. No navigation reference is paired with it in this class.
        /// </summary>
        public Nullable<System.Guid> InvoiceId { get; set; }

        /// <summary>
        /// Optional enum, compared with lifted nullable equality in every comparison above.
        /// </summary>
        public Nullable<eWritingTarget> InvoicePaymentTarget { get; set; }

        public Nullable<System.Guid> SvRspId { get; set; }

        public Nullable<System.Guid> BankAccountStatementId { get; set; }

        /// <summary>
        /// Position of the line, held as a 16-bit value.
        /// </summary>
        public short LineNumber { get; set; }

        public System.DateTime WritingDate { get; set; }

        /// <summary>
        /// Keeps an empty string as empty instead of letting data-annotation-aware binding turn it
        /// into null.
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string Entitled { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string Voucher { get; set; }

        /// <summary>
        /// Debit and credit are stored as separate non-nullable decimals rather than one signed
        /// amount.
        /// </summary>
        public decimal DebitAmount { get; set; }

        public decimal CreditAmount { get; set; }

        /// <summary>
        /// Optional key paired with the NextFiscalYearAccountancyWriting navigation reference.
        /// </summary>
        public Nullable<System.Guid> NextFiscalYearAccountancyWritingId { get; set; }

        /// <summary>
        /// Optional key to another line of this same type, paired with
        /// DepositAccountancyWritingLine.
        /// </summary>
        public Nullable<System.Guid> DepositAccountancyWritingLineId { get; set; }

        public Nullable<System.Guid> WritingId { get; set; }

        /// <summary>
        /// This and the following Ignore-marked references are not persisted. They are filled
        /// through the NavigationProperties delegates or copied by InitWith.
        /// </summary>
        [global::SQLite.Ignore]
        public AccountancyWriting AccountancyWriting { get; set; }

        [global::SQLite.Ignore]
        public AccountancyWriting NextFiscalYearAccountancyWriting { get; set; }

        [global::SQLite.Ignore]
        public FiscalYearAccount FiscalYearAccount { get; set; }

        [global::SQLite.Ignore]
        public BankAccountStatement BankAccountStatement { get; set; }

        [global::SQLite.Ignore]
        public SvRsp SvRsp { get; set; }

        /// <summary>
        /// The setter is private, so outside code cannot replace the set. Only the constructor and
        /// InitWith reassign it.
        /// </summary>
        [global::SQLite.Ignore]
        public ICollection<AccountancyWritingLine> DepositAccountancyWritingLines { get; private set; }

        [global::SQLite.Ignore]
        public AccountancyWritingLine DepositAccountancyWritingLine { get; set; }

        [global::SQLite.Ignore]
        public Writing Writing { get; set; }

        /// <summary>
        /// Hands the base type the child collections to walk. Here that is the single deposit-lines
        /// set, wrapped in a new array on each read.
        /// </summary>
        protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections
        {
            get
            {
                return
                new IEnumerable<IStructuredEntity>[]
                {
                    this.DepositAccountancyWritingLines
                };
            }
        }

        /// <summary>
        /// Builds a new array on each read. Each entry pairs a setter for the loaded entity, a
        /// getter for it, and a setter for the matching foreign-key column, so the base type can
        /// attach a related object and its key together. The casts in the entity setters throw if
        /// an object of another type is passed in.
        /// </summary>
        protected override IEnumerable<NavigationProperty> NavigationProperties
        {
            get
            {
                return new NavigationProperty[]
                { 
                    new NavigationProperty(
                        (e) => { this.AccountancyWriting = (AccountancyWriting)e; },
                        () => { return this.AccountancyWriting; },
                        (id) => { this.AccountancyWritingId = id; }),

                    new NavigationProperty(
                        (e) => { this.NextFiscalYearAccountancyWriting = (AccountancyWriting)e; },
                        () => { return this.NextFiscalYearAccountancyWriting; },
                        (id) => { this.NextFiscalYearAccountancyWritingId = id; }),

                    new NavigationProperty(
                        (e) => { this.FiscalYearAccount = (FiscalYearAccount)e; },
                        () => { return this.FiscalYearAccount; },
                        (id) => { this.FiscalYearAccountId = id; }),

                    new NavigationProperty(
                        (e) => { this.BankAccountStatement = (BankAccountStatement)e; },
                        () => { return this.BankAccountStatement; },
                        (id) => { this.BankAccountStatementId = id; }),

                    new NavigationProperty(
                        (e) => { this.SvRsp = (SvRsp)e; },
                        () => { return this.SvRsp; },
                        (id) => { this.SvRspId = id; }),

                    new NavigationProperty(
                        (e) => { this.DepositAccountancyWritingLine = (AccountancyWritingLine)e; },
                        () => { return this.DepositAccountancyWritingLine; },
                        (id) => { this.DepositAccountancyWritingLineId = id; }),

                    new NavigationProperty(
                        (e) => { this.Writing = (Writing)e; },
                        () => { return this.Writing; },
                        (id) => { this.WritingId = id; }),

                };
            }
        }

        #endregion

        #region IMedicalEntity

        /// <summary>
        /// Routes the generic identity to the primary-key column. Ignore keeps it from becoming a
        /// second column.
        /// </summary>
        [global::SQLite.Ignore]
        public override Guid Id 
        {
            get
            {
                return this.AccountancyWritingLineId;
            }
            set
            {
                this.AccountancyWritingLineId = value;
            }
        }

        /// <summary>
        /// Routes the generic date stamp to AccountancyWritingLineDt.
        /// </summary>
        [global::SQLite.Ignore]
        public override DateTime TimeStamp 
        { 
            get
            {
                return this.AccountancyWritingLineDt;
            }
            set
            {
                this.AccountancyWritingLineDt = value;
            }
        }

        /// <summary>
        /// Routes the generic byte timestamp to AccountancyWritingLineTs. Reads and writes share
        /// the same array reference.
        /// </summary>
        [global::SQLite.Ignore]
        public override Byte[] TimeStampDatas 
        {
            get
            {
                return this.AccountancyWritingLineTs;
            }
            set
            {
                this.AccountancyWritingLineTs = value;
            }
        }

        /// <summary>
        /// Routes the generic user stamp to AccountancyWritingLineUs.
        /// </summary>
        [global::SQLite.Ignore]
        public override Guid UserStamp 
        {
            get
            {
                return this.AccountancyWritingLineUs;
            }
            set
            {
                this.AccountancyWritingLineUs = value;
            }
        }

        /// <summary>
        /// Always false for this type, whatever the field values are.
        /// </summary>
        [global::SQLite.Ignore]
        public override bool ContainsHealthData 
        { 
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Fixed type tag returned for every instance of this class.
        /// </summary>
        [global::SQLite.Ignore]
        public override eMedicalType MedicalType 
        { 
            get
            {
                return eMedicalType.AccountancyWritingLine;
            }
        }

        #endregion

    }

}
