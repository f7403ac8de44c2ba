/*
 * Represents a deposit record stored in the SQLite table "Deposit". It maps the base class's
 * generic identity, timestamp-bytes, timestamp and user-stamp members onto its own Deposit*
 * columns. InitWith copies another instance's values into this one and reports whether anything
 * changed. Merge resolves Number, Date and AccountingExportId from three versions of the entity,
 * and IsSame compares two instances. Every date comparison in InitWith and IsSame ignores the
 * millisecond component. The related Writings and AccountingExport objects are kept out of the
 * table and handed to the base class through NavigationCollections and NavigationProperties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Selvolia.Data.Entity;
using SQLite;

namespace Selvolia.Medical.Objects
{
    [TableAttribute("Deposit")]
    public class Deposit : EvbeTecMobileObject<Deposit>
    {
        #region Constructors
        public Deposit()
        {
            Date = new DateTime(1899, 12, 31);
            // Writings has a private setter, so this constructor and InitWith with navigation
            // properties are the only places that assign it.
            Writings = new HashSet<Writing>();
        }

        public Deposit(Deposit _rhs)
            : this()
        {
            DepositId = _rhs.DepositId;
            // The timestamp bytes are assigned by reference when nullness or contents differ, so
            // both instances then share one array instead of holding separate copies.
            if ((DepositTs == null && _rhs.DepositTs != null) || (DepositTs != null && _rhs.DepositTs == null))
                DepositTs = _rhs.DepositTs;
            else if (_rhs.DepositTs != null && DepositTs != null && !DepositTs.SequenceEqual(_rhs.DepositTs))
                DepositTs = _rhs.DepositTs;
            DepositUs = _rhs.DepositUs;
            DepositDt = _rhs.DepositDt;
            Number = _rhs.Number;
            Date = _rhs.Date;
            AccountingExportId = _rhs.AccountingExportId;
        }
        #endregion

        #region Public methods
        protected override bool InitWith(Deposit _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges)
        {
            // Starts from the base result, so a change detected in base members is still reported
            // even if no Deposit field differs.
            var ret = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);
            if (_includeMedicalProperties)
            {
                if (DepositId != _rhs.DepositId)
                {
                    DepositId = _rhs.DepositId;
                    ret = true;
                }
                // A timestamp difference is copied but counts as a change only when
                // _includeTimeStampChanges is true.
                if ((DepositTs == null && _rhs.DepositTs != null) || (DepositTs != null && _rhs.DepositTs == null))
                {
                    DepositTs = _rhs.DepositTs;
                    ret |= _includeTimeStampChanges;
                }
                else if (_rhs.DepositTs != null && DepositTs != null && !DepositTs.SequenceEqual(_rhs.DepositTs))
                {
                    DepositTs = _rhs.DepositTs;
                    ret |= _includeTimeStampChanges;
                }
                // A Guid.Empty user stamp on the source never overwrites the current one, and it
                // is not reported as a change.
                if (DepositUs != _rhs.DepositUs && _rhs.DepositUs != Guid.Empty)
                {
                    DepositUs = _rhs.DepositUs;
                    ret = true;
                }
                // Only the millisecond component is removed, for example 10:00:00.250 and
                // 10:00:00.900 both compare as 10:00:00, but sub-millisecond ticks still take part
                // in the comparison.
                if ((DepositDt.AddMilliseconds(-DepositDt.Millisecond) != _rhs.DepositDt.AddMilliseconds(-_rhs.DepositDt.Millisecond)))
                {
                    DepositDt = _rhs.DepositDt;
                    ret = true;
                }
            }
            // Number, Date and AccountingExportId are compared whether or not
            // _includeMedicalProperties is set.
            if (Number != _rhs.Number)
            {
                Number = _rhs.Number;
                ret = true;
            }
            if ((Date.AddMilliseconds(-Date.Millisecond) != _rhs.Date.AddMilliseconds(-_rhs.Date.Millisecond)))
            {
                Date = _rhs.Date;
                ret = true;
            }
            if (AccountingExportId != _rhs.AccountingExportId)
            {
                AccountingExportId = _rhs.AccountingExportId;
                ret = true;
            }
            // Copying navigation properties always reports a change, even when the references are
            // equal, and the Writings collection instance becomes shared with _rhs.
            if (_includeNavigationProperties)
            {
                ret = true;
                Writings = _rhs.Writings;
                AccountingExport = _rhs.AccountingExport;
            }
            return ret;
        }

        protected override void Merge(Deposit _historycalEntity, Deposit _updatedEntity, Deposit _editedEntity)
        {
            base.Merge(_historycalEntity, _updatedEntity, _editedEntity);

            // Three-way merge: the edited value wins only if the updated one still matches
            // history. For example, with history 5 and edited 6, updated 5 gives 6 and updated 7
            // gives 7, so the updated value wins a conflict.
            if (_historycalEntity.Number != _editedEntity.Number)
            {
                if (_historycalEntity.Number == _updatedEntity.Number)
                    Number = _editedEntity.Number;
                else Number = _updatedEntity.Number;
            }
            else Number = _updatedEntity.Number;
            // Here Date is compared exactly, milliseconds included, unlike the comparisons in
            // InitWith and IsSame.
            if (_historycalEntity.Date != _editedEntity.Date)
            {
                if (_historycalEntity.Date == _updatedEntity.Date)
                    Date = _editedEntity.Date;
                else Date = _updatedEntity.Date;
            }
            else Date = _updatedEntity.Date;
            if (_historycalEntity.AccountingExportId != _editedEntity.AccountingExportId)
            {
                if (_historycalEntity.AccountingExportId == _updatedEntity.AccountingExportId)
                    AccountingExportId = _editedEntity.AccountingExportId;
                else AccountingExportId = _updatedEntity.AccountingExportId;
            }
            else AccountingExportId = _updatedEntity.AccountingExportId;
        }

        public override bool IsSame(Deposit _rhs, bool _includeMedicalProperties)
        {
            if (!base.IsSame(_rhs, _includeMedicalProperties))
                return false;
            if (_includeMedicalProperties)
            {
                if (DepositId != _rhs.DepositId)
                    return false;
                if ((DepositTs == null && _rhs.DepositTs != null) || (DepositTs != null && _rhs.DepositTs == null))
                    return false;
                if (DepositTs != null && _rhs.DepositTs != null && !DepositTs.SequenceEqual(_rhs.DepositTs))
                    return false;
                // Unlike InitWith, an empty user stamp on _rhs counts as a difference here.
                if (DepositUs != _rhs.DepositUs)
                    return false;
                if ((DepositDt.AddMilliseconds(-DepositDt.Millisecond) != _rhs.DepositDt.AddMilliseconds(-_rhs.DepositDt.Millisecond)))
                    return false;
            }
            if (Number != _rhs.Number)
                return false;
            // Number, Date and AccountingExportId must match even when medical properties are
            // excluded.
            if ((Date.AddMilliseconds(-Date.Millisecond) != _rhs.Date.AddMilliseconds(-_rhs.Date.Millisecond)))
                return false;
            if (AccountingExportId != _rhs.AccountingExportId)
                return false;
            return true;
        }
        #endregion

        #region Public properties
        public Guid DepositId { get; set; }
        public byte[] DepositTs { get; set; }
        public Guid DepositUs { get; set; }
        public DateTime DepositDt { get; set; }
        public Int32 Number { get; set; }
        public DateTime Date { get; set; }
        public Guid? AccountingExportId { get; set; }
        /// <summary>
        /// Ignore keeps these object references out of the SQLite columns, and only
        /// AccountingExportId is stored.
        /// </summary>
        [Ignore]
        public ICollection<Writing> Writings { get; private set; }
        [Ignore]
        public AccountingExport AccountingExport { get; set; }
        #endregion

        #region Protected methods / properties
        /// <summary>
        /// A new array is built on each read, wrapping the current Writings instance.
        /// </summary>
        protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections => new[] { Writings };
        /// <summary>
        /// Each read builds a new entry that gives the base class a setter for the related object,
        /// a getter, and a setter for the foreign key AccountingExportId.
        /// </summary>
        protected override IEnumerable<NavigationProperty> NavigationProperties => new[]{
                new NavigationProperty(e => AccountingExport = (AccountingExport)e, () => AccountingExport, id => AccountingExportId = id)
            };
        #endregion

        #region IEvbeTecObject implementation
        /// <summary>
        /// These overrides are views onto the Deposit* columns, so setting Id or TimeStamp writes
        /// straight into DepositId or DepositDt.
        /// </summary>
        [Ignore]
        public override Guid Id { get { return DepositId; } set { DepositId = value; } }
        [Ignore]
        public override byte[] TimeStampDatas { get { return DepositTs; } set { DepositTs = value; } }
        [Ignore]
        public override DateTime TimeStamp { get { return DepositDt; } set { DepositDt = value; } }
        [Ignore]
        public override Guid UserStamp { get { return DepositUs; } set { DepositUs = value; } }
        [Ignore]
        public override eMedicalType MedicalType { get { return eMedicalType.Deposit; } }
        [Ignore]
        public override bool ContainsHealthData { get { return false; } }
        #endregion
    }
}
