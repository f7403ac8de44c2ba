/*
 * Defines the Writing record, a SQLite-mapped entity holding an amount pair, dates, comment and
 * foreign keys. It exposes the entity to the generic base through Id, timestamp and navigation
 * hooks. A copy constructor clones the scalar fields. InitWith copies changed fields from another
 * instance and reports whether anything changed. Merge resolves three versions field by field.
 * IsSame compares two instances with the same millisecond-insensitive date rules that InitWith
 * uses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.DataAnnotations;

using Selvolia.Dmp.Contract;
using Selvolia.Data.Entity;

namespace Selvolia.Medical.Objects
{
    /// <summary>
    /// Stored in the "Writing" table; every interface-level property below is marked SQLite.Ignore
    /// because it only forwards to a Writing-prefixed column, which keeps the same value from being
    /// mapped twice.
    /// </summary>
    [SQLite.Table("Writing")]
    public class Writing : EvbeTecMobileObject<Writing>
    {
        #region IMobileObject

        /// <summary>
        /// The generic identity maps onto the WritingId column, so reading or setting Id reads or
        /// sets WritingId.
        /// </summary>
        [SQLite.Ignore]
        public override Guid Id { get { return WritingId; } set { WritingId = value; } }

        /// <summary>
        /// The timestamp bytes live in WritingTs; the setter stores the array reference it is
        /// given.
        /// </summary>
        [SQLite.Ignore]
        public override byte[] TimeStampDatas { get { return WritingTs; } set { WritingTs = value; } }

        [SQLite.Ignore]
        public override DateTime TimeStamp { get { return WritingDt; } set { WritingDt = value; } }

        [SQLite.Ignore]
        public override Guid UserStamp { get { return WritingUs; } set { WritingUs = value; } }

        /// <summary>
        /// Fixed per type, so it has no backing column and no setter.
        /// </summary>
        [SQLite.Ignore]
        public override eMedicalType MedicalType { get { return eMedicalType.Writing; } }

        /// <summary>
        /// Always false for this type.
        /// </summary>
        [SQLite.Ignore]
        public override bool ContainsHealthData { get { return false; } }

        #endregion

        #region DataMembers

        /// <summary>
        /// Persisted columns start here; the Writing-prefixed ones back the forwarding properties
        /// above.
        /// </summary>
        public Guid WritingId { get; set; }
        public byte[] WritingTs { get; set; }
        public Guid WritingUs { get; set; }
        public DateTime WritingDt { get; set; }
        public eWritingTarget Target { get; set; }
        public eWritingMode Mode { get; set; }
        /// <summary>
        /// Set to a fixed non-default value by the parameterless constructor, so a new instance
        /// never carries DateTime's default value here.
        /// </summary>
        public DateTime EncasementDate { get; set; }
        public decimal DebitAmount { get; set; }
        public decimal CreditAmount { get; set; }
        /// <summary>
        /// The data-annotation flag keeps an empty string as empty instead of converting it to
        /// null; the equality checks below treat null and empty as different values.
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string Comment { get; set; }
        /// <summary>
        /// Nullable keys (InvoiceId, SvRspId, DepositId) may be absent, while HpId is a plain Guid
        /// and always holds a value, possibly Guid.Empty.
        /// </summary>
        public Guid? InvoiceId { get; set; }
        public Guid HpId { get; set; }
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string BankCheckNumber { get; set; }
        public DateTime? UnpaidArchivedDate { get; set; }
        public Guid? SvRspId { get; set; }
        public Guid? DepositId { get; set; }

        #endregion

        #region NavigationProperties

        /// <summary>
        /// Navigation objects are ignored by SQLite and are only filled by InitWith with navigation
        /// enabled or through the setters registered in NavigationProperties.
        /// </summary>
        [SQLite.Ignore]
        public Hp Hp { get; set; }
        [SQLite.Ignore]
        public Invoice Invoice { get; set; }
        [SQLite.Ignore]
        public SvRsp SvRsp { get; set; }
        [SQLite.Ignore]
        public Deposit Deposit { get; set; }
        /// <summary>
        /// The setter is private, so the collection is replaced only by the constructor or by
        /// InitWith.
        /// </summary>
        [SQLite.Ignore]
        public ICollection<AccountancyWritingLine> AccountancyWritingLines { get; private set; }

        #region ADP

        /// <summary>
        /// Hands the base class the single child collection; a new list is built on every read, so
        /// it reflects whatever set AccountancyWritingLines currently holds.
        /// </summary>
        protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections
        {
            get
            {
                return new List<IEnumerable<IStructuredEntity>>
                {
                    AccountancyWritingLines,
                };
            }
        }

        /// <summary>
        /// One entry per single-valued navigation: the setter casts the incoming entity to the
        /// concrete type, and the key updater writes a Guid into the matching foreign-key property,
        /// so the object and its id can be kept in step without the base knowing these fields.
        /// </summary>
        protected override IEnumerable<NavigationProperty> NavigationProperties
        {
            get
            {
                return new List<NavigationProperty>
                {
                    new NavigationProperty(
                    _setter: e => this.Hp = (Hp)e,
                    _getter: () => this.Hp,
                    _keyUpdater: id => this.HpId = id),

                    new NavigationProperty(
                    _setter: e => this.Invoice = (Invoice)e,
                    _getter: () => this.Invoice,
                    _keyUpdater: id => this.InvoiceId = id),

                    new NavigationProperty(
                    _setter: e => this.SvRsp = (SvRsp)e,
                    _getter: () => this.SvRsp,
                    _keyUpdater: id => this.SvRspId = id),

                    new NavigationProperty(
                    _setter: e => this.Deposit = (Deposit)e,
                    _getter: () => this.Deposit,
                    _keyUpdater: id => this.DepositId = id),
                };
            }
        }

        #endregion

        #endregion

        #region Ctors

        /// <summary>
        /// A fresh instance has no WritingTs, a non-default EncasementDate and an empty child
        /// collection.
        /// </summary>
        public Writing()
        {
            this.EncasementDate = new DateTime(1899,12,31);

            // Init navigation collections
            this.AccountancyWritingLines = new HashSet<AccountancyWritingLine>();
        }

        /// <summary>
        /// Copy constructor: chains to the default constructor first, so the child set is a new
        /// empty HashSet and none of the navigation objects are copied from _rhs.
        /// </summary>
        public Writing(Writing _rhs)
            : this()
        {
            this.WritingId = _rhs.WritingId;

            // After this(), WritingTs is always null, so this first branch runs whenever _rhs has
            // bytes; the net effect is WritingTs references the same array as _rhs, not a copy of
            // it.
            if (
               (this.WritingTs == null && _rhs.WritingTs != null)
            || (this.WritingTs != null && _rhs.WritingTs == null))
            {
                this.WritingTs = _rhs.WritingTs;
            }
            else if (_rhs.WritingTs != null && this.WritingTs != null && !this.WritingTs.SequenceEqual(_rhs.WritingTs))
            {
                this.WritingTs = _rhs.WritingTs;
            }

            this.WritingUs = _rhs.WritingUs;
            this.WritingDt = _rhs.WritingDt;
            this.Target = _rhs.Target;
            this.Mode = _rhs.Mode;
            this.EncasementDate = _rhs.EncasementDate;
            this.DebitAmount = _rhs.DebitAmount;
            this.CreditAmount = _rhs.CreditAmount;
            this.Comment = _rhs.Comment;
            this.InvoiceId = _rhs.InvoiceId;
			this.HpId = _rhs.HpId;
			this.BankCheckNumber = _rhs.BankCheckNumber;
            this.UnpaidArchivedDate = _rhs.UnpaidArchivedDate;
            this.SvRspId = _rhs.SvRspId;
            this.DepositId = _rhs.DepositId;
        }

        /// <summary>
        /// Copies fields from _rhs that differ and returns true if any counted change happened;
        /// base.InitWith runs first and its result seeds the flag.
        /// </summary>
        protected override bool InitWith(Writing _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges)
        {
            bool changed = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);

            // Identity, timestamp, user stamp and WritingDt are touched only when
            // _includeMedicalProperties is true; the business fields below are always
            // synchronized.
            if (_includeMedicalProperties)
            {
                if (this.WritingId != _rhs.WritingId)
                {
                    this.WritingId = _rhs.WritingId;
                    changed = true;
                }

                // Null versus non-null, or differing byte contents, replace the array, but the
                // change only counts when _includeTimeStampChanges is set, so a pure timestamp
                // refresh can return false.
                if(
                   (this.WritingTs == null && _rhs.WritingTs != null)
                || (this.WritingTs != null && _rhs.WritingTs == null))
                {
                    this.WritingTs = _rhs.WritingTs;
                    changed |= _includeTimeStampChanges;
                }
                else if (_rhs.WritingTs != null && this.WritingTs != null && !this.WritingTs.SequenceEqual(_rhs.WritingTs))
                {
                    this.WritingTs = _rhs.WritingTs;
                    changed |= _includeTimeStampChanges;
                }

                // An empty Guid from _rhs never overwrites the current user stamp, and no change
                // is reported for it.
                if (this.WritingUs != _rhs.WritingUs && _rhs.WritingUs != Guid.Empty)
                {
                    this.WritingUs = _rhs.WritingUs;
                    changed = true;
                }

                // Subtracting each value's Millisecond strips the whole-millisecond part, so
                // 10:00:00.123 and 10:00:00.456 compare equal and are not copied; ticks below one
                // millisecond still count as a difference.
                if (this.WritingDt.AddMilliseconds(-this.WritingDt.Millisecond) != _rhs.WritingDt.AddMilliseconds(-_rhs.WritingDt.Millisecond))
                {
                    this.WritingDt = _rhs.WritingDt;
                    changed = true;
                }
            }

            if (this.Target != _rhs.Target)
            {
                this.Target = _rhs.Target;
                changed = true;
            }

            if (this.Mode != _rhs.Mode)
            {
                this.Mode = _rhs.Mode;
                changed = true;
            }

            if (this.EncasementDate.AddMilliseconds(-this.EncasementDate.Millisecond) != _rhs.EncasementDate.AddMilliseconds(-_rhs.EncasementDate.Millisecond))
            {
                this.EncasementDate = _rhs.EncasementDate;
                changed = true;
            }

            if (this.DebitAmount != _rhs.DebitAmount)
            {
                this.DebitAmount = _rhs.DebitAmount;
                changed = true;
            }

            if (this.CreditAmount != _rhs.CreditAmount)
            {
                this.CreditAmount = _rhs.CreditAmount;
                changed = true;
            }

            // String != compares by value, so equal text does not count as a change, but null
            // versus empty does.
            if (this.Comment != _rhs.Comment)
            {
                this.Comment = _rhs.Comment;
                changed = true;
            }

            if (this.InvoiceId != _rhs.InvoiceId)
            {
                this.InvoiceId = _rhs.InvoiceId;
                changed = true;
            }

			if (this.HpId != _rhs.HpId)
            {
                this.HpId = _rhs.HpId;
                changed = true;
            }
			
			if (this.BankCheckNumber != _rhs.BankCheckNumber)
            {
                this.BankCheckNumber = _rhs.BankCheckNumber;
                changed = true;
            }

            // Null maps to null before comparing; two nulls are equal, null against a date
            // differs, and two dates are compared with their milliseconds stripped as above.
            if((this.UnpaidArchivedDate == null ? null : (DateTime?)this.UnpaidArchivedDate.Value.AddMilliseconds(-this.UnpaidArchivedDate.Value.Millisecond))
            != (_rhs.UnpaidArchivedDate == null ? null : (DateTime?)_rhs.UnpaidArchivedDate.Value.AddMilliseconds(-_rhs.UnpaidArchivedDate.Value.Millisecond)))
            {
                this.UnpaidArchivedDate = _rhs.UnpaidArchivedDate;
                changed = true;
            }

            if (this.SvRspId != _rhs.SvRspId)
            {
                this.SvRspId = _rhs.SvRspId;
                changed = true;
            }

            if (this.DepositId != _rhs.DepositId)
            {
                this.DepositId = _rhs.DepositId;
                changed = true;
            }

            // With navigation enabled the flag is forced true even if nothing differs, and the
            // object references and the child collection itself are shared with _rhs rather than
            // cloned.
            if (_includeNavigationProperties)
            {
                changed = true;
                this.Hp = _rhs.Hp;
                this.Invoice = _rhs.Invoice;
                this.SvRsp = _rhs.SvRsp;
                this.Deposit = _rhs.Deposit;
                this.AccountancyWritingLines = _rhs.AccountancyWritingLines;
            }

            return changed;
        }

        #endregion

        #region IMergeable

        /// <summary>
        /// Three-way merge into this: for each field, if edited differs from historical and updated
        /// still equals historical, the local edit wins; if both sides changed, updated wins; if
        /// edited is unchanged, updated is taken.
        /// </summary>
        protected override void Merge(Writing _historycalEntity, Writing _updatedEntity, Writing _editedEntity)
        {
            base.Merge(_historycalEntity, _updatedEntity, _editedEntity);

            // Example: historical Target A, edited B, updated A gives B; historical A, edited B,
            // updated C gives C; historical A, edited A, updated C gives C.
            if (_historycalEntity.Target != _editedEntity.Target)
            {
                if (_historycalEntity.Target == _updatedEntity.Target)
                    this.Target = _editedEntity.Target;
                else
                    this.Target = _updatedEntity.Target;
            }
            else
            {
                this.Target = _updatedEntity.Target;
            }
            if (_historycalEntity.Mode != _editedEntity.Mode)
            {
                if (_historycalEntity.Mode == _updatedEntity.Mode)
                    this.Mode = _editedEntity.Mode;
                else
                    this.Mode = _updatedEntity.Mode;
            }
            else
            {
                this.Mode = _updatedEntity.Mode;
            }
            // Unlike InitWith and IsSame, the date fields here are compared exactly, including
            // milliseconds.
            if (_historycalEntity.EncasementDate != _editedEntity.EncasementDate)
            {
                if (_historycalEntity.EncasementDate == _updatedEntity.EncasementDate)
                    this.EncasementDate = _editedEntity.EncasementDate;
                else
                    this.EncasementDate = _updatedEntity.EncasementDate;
            }
            else
            {
                this.EncasementDate = _updatedEntity.EncasementDate;
            }
            if (_historycalEntity.DebitAmount != _editedEntity.DebitAmount)
            {
                if (_historycalEntity.DebitAmount == _updatedEntity.DebitAmount)
                    this.DebitAmount = _editedEntity.DebitAmount;
                else
                    this.DebitAmount = _updatedEntity.DebitAmount;
            }
            else
            {
                this.DebitAmount = _updatedEntity.DebitAmount;
            }
            if (_historycalEntity.CreditAmount != _editedEntity.CreditAmount)
            {
                if (_historycalEntity.CreditAmount == _updatedEntity.CreditAmount)
                    this.CreditAmount = _editedEntity.CreditAmount;
                else
                    this.CreditAmount = _updatedEntity.CreditAmount;
            }
            else
            {
                this.CreditAmount = _updatedEntity.CreditAmount;
            }
            if (_historycalEntity.Comment != _editedEntity.Comment)
            {
                if (_historycalEntity.Comment == _updatedEntity.Comment)
                    this.Comment = _editedEntity.Comment;
                else
                    this.Comment = _updatedEntity.Comment;
            }
            else
            {
                this.Comment = _updatedEntity.Comment;
            }
            if (_historycalEntity.InvoiceId != _editedEntity.InvoiceId)
            {
                if (_historycalEntity.InvoiceId == _updatedEntity.InvoiceId)
                    this.InvoiceId = _editedEntity.InvoiceId;
                else
                    this.InvoiceId = _updatedEntity.InvoiceId;
            }
            else
            {
                this.InvoiceId = _updatedEntity.InvoiceId;
            }
            if (_historycalEntity.HpId != _editedEntity.HpId)
            {
                if (_historycalEntity.HpId == _updatedEntity.HpId)
                    this.HpId = _editedEntity.HpId;
                else
                    this.HpId = _updatedEntity.HpId;
            }
            else
            {
                this.HpId = _updatedEntity.HpId;
            }
            if (_historycalEntity.BankCheckNumber != _editedEntity.BankCheckNumber)
            {
                if (_historycalEntity.BankCheckNumber == _updatedEntity.BankCheckNumber)
                    this.BankCheckNumber = _editedEntity.BankCheckNumber;
                else
                    this.BankCheckNumber = _updatedEntity.BankCheckNumber;
            }
            else
            {
                this.BankCheckNumber = _updatedEntity.BankCheckNumber;
            }
            // Nullable comparison: null equals null, and null versus a date counts as a change.
            if (_historycalEntity.UnpaidArchivedDate != _editedEntity.UnpaidArchivedDate)
            {
                if (_historycalEntity.UnpaidArchivedDate == _updatedEntity.UnpaidArchivedDate)
                    this.UnpaidArchivedDate = _editedEntity.UnpaidArchivedDate;
                else
                    this.UnpaidArchivedDate = _updatedEntity.UnpaidArchivedDate;
            }
            else
            {
                this.UnpaidArchivedDate = _updatedEntity.UnpaidArchivedDate;
            }
            if (_historycalEntity.SvRspId != _editedEntity.SvRspId)
            {
                if (_historycalEntity.SvRspId == _updatedEntity.SvRspId)
                    this.SvRspId = _editedEntity.SvRspId;
                else
                    this.SvRspId = _updatedEntity.SvRspId;
            }
            else
            {
                this.SvRspId = _updatedEntity.SvRspId;
            }
            if (_historycalEntity.DepositId != _editedEntity.DepositId)
            {
                if (_historycalEntity.DepositId == _updatedEntity.DepositId)
                    this.DepositId = _editedEntity.DepositId;
                else
                    this.DepositId = _updatedEntity.DepositId;
            }
            else
            {
                this.DepositId = _updatedEntity.DepositId;
            }
        }

        #endregion

        #region IEquatable

        /// <summary>
        /// Returns false as soon as the base comparison or any field differs; fields follow the
        /// same grouping as InitWith.
        /// </summary>
        public override bool IsSame(Writing _rhs, bool _includeMedicalProperties)
        {
            if (!base.IsSame(_rhs, _includeMedicalProperties))
                return false;

            if (_includeMedicalProperties)
            {
                if (this.WritingId != _rhs.WritingId) return false;

                if ((this.WritingTs == null && _rhs.WritingTs != null)
                || (this.WritingTs != null && _rhs.WritingTs == null))
                    return false;
                else if (this.WritingTs != null && _rhs.WritingTs != null && !this.WritingTs.SequenceEqual(_rhs.WritingTs))
                    return false;

                // Compared strictly here, so Guid.Empty against a set user stamp is a difference,
                // although InitWith would not copy it.
                if (this.WritingUs != _rhs.WritingUs) return false;
                // Milliseconds are ignored exactly as in InitWith, so two instances InitWith would
                // treat as unchanged are also reported as the same.
                if (this.WritingDt.AddMilliseconds(-this.WritingDt.Millisecond) !=
                    _rhs.WritingDt.AddMilliseconds(-_rhs.WritingDt.Millisecond)) return false;
            }

            if (this.Target != _rhs.Target) return false;
            if (this.Mode != _rhs.Mode) return false;
            if (this.EncasementDate.AddMilliseconds(-this.EncasementDate.Millisecond) !=
                _rhs.EncasementDate.AddMilliseconds(-_rhs.EncasementDate.Millisecond)) return false;
            if (this.DebitAmount != _rhs.DebitAmount) return false;
            if (this.CreditAmount != _rhs.CreditAmount) return false;
            if (this.Comment != _rhs.Comment) return false;
            if (this.InvoiceId != _rhs.InvoiceId) return false;
			if (this.HpId != _rhs.HpId) return false;
			if (this.BankCheckNumber != _rhs.BankCheckNumber) return false;

            // Same null-aware, millisecond-stripped comparison as in InitWith.
            if((this.UnpaidArchivedDate == null ? null : (DateTime?)this.UnpaidArchivedDate.Value.AddMilliseconds(-this.UnpaidArchivedDate.Value.Millisecond))
            != (_rhs.UnpaidArchivedDate == null ? null : (DateTime?)_rhs.UnpaidArchivedDate.Value.AddMilliseconds(-_rhs.UnpaidArchivedDate.Value.Millisecond))) return false;

            if (this.SvRspId != _rhs.SvRspId) return false;

            if (this.DepositId != _rhs.DepositId) return false;

            // Navigation properties and the child collection are not compared, so instances
            // differing only in those are still the same.
            return true;
        }

        #endregion
    }
}
