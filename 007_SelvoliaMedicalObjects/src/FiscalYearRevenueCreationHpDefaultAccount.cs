/*
 * Stores, through the SQLite attribute mapping, one row that ties a FiscalYearRevenueCreationHp
 * record to an account by way of an eHpDefaultAccountType value. The overridden base members Id,
 * TimeStamp, TimeStampDatas and UserStamp read and write this type's own Id, Dt, Ts and Us
 * columns, so code that sees only the base class works on the same values. The copy constructor,
 * InitWith, Merge and IsSame all handle the same columns. The Ts byte array is compared by
 * content, and Dt is compared with its millisecond part dropped. NavigationProperties pairs each
 * object reference with a setter for its foreign key, so setting Account or
 * FiscalYearRevenueCreationHp can also update the stored Guid.
 */
using SQLite;
using System;
using System.Collections.Generic;
using System.Linq;
using Selvolia.Data.Entity;


namespace Selvolia.Medical.Objects
{
    /// <summary> Ergänzung um Konten für den fixen Deckungsansatz </summary>
    [TableAttribute("FiscalYearRevenueCreationHpDefaultAccount")]
    public class FiscalYearRevenueCreationHpDefaultAccount : EvbeTecMobileObject<FiscalYearRevenueCreationHpDefaultAccount>
    {

        #region MobileObject members

        /// <summary>
        /// The Ignore attribute keeps these base-class aliases out of the table, so each value is
        /// stored only once, under its own column name.
        /// </summary>
        [Ignore]
        public override Guid Id
        {
            get { return FiscalYearRevenueCreationHpDefaultAccountId; }
            set { FiscalYearRevenueCreationHpDefaultAccountId = value; }
        }

        [Ignore]
        public override DateTime TimeStamp
        {
            get { return FiscalYearRevenueCreationHpDefaultAccountDt; }
            set { FiscalYearRevenueCreationHpDefaultAccountDt = value; }
        }

        [Ignore]
        public override byte[] TimeStampDatas
        {
            get { return FiscalYearRevenueCreationHpDefaultAccountTs; }
            set { FiscalYearRevenueCreationHpDefaultAccountTs = value; }
        }

        [Ignore]
        public override Guid UserStamp
        {
            get { return FiscalYearRevenueCreationHpDefaultAccountUs; }
            set { FiscalYearRevenueCreationHpDefaultAccountUs = value; }
        }

        /// <summary>
        /// This entity reports that it holds no health data.
        /// </summary>
        [Ignore]
        public override Boolean ContainsHealthData { get { return false; } }

        [Ignore]
        public override eMedicalType MedicalType { get { return eMedicalType.FiscalYearRevenueCreationHpDefaultAccount; } }

        #endregion MobileObject members

        public FiscalYearRevenueCreationHpDefaultAccount() : base() { }

        /// <summary>
        /// Copies every stored column from _rhs, but not the Account or FiscalYearRevenueCreationHp
        /// references. The Ts branches take _rhs's array only when exactly one side is null or the
        /// contents differ. In those cases the array is shared by reference, not cloned, so
        /// changing its bytes later affects both objects.
        /// </summary>
        public FiscalYearRevenueCreationHpDefaultAccount(FiscalYearRevenueCreationHpDefaultAccount _rhs)
            : this()
        {
            FiscalYearRevenueCreationHpDefaultAccountId = _rhs.FiscalYearRevenueCreationHpDefaultAccountId;
            if (FiscalYearRevenueCreationHpDefaultAccountTs == null && _rhs.FiscalYearRevenueCreationHpDefaultAccountTs != null ||
                FiscalYearRevenueCreationHpDefaultAccountTs != null && _rhs.FiscalYearRevenueCreationHpDefaultAccountTs == null)
                FiscalYearRevenueCreationHpDefaultAccountTs = _rhs.FiscalYearRevenueCreationHpDefaultAccountTs;
            else
                if (_rhs.FiscalYearRevenueCreationHpDefaultAccountTs != null && FiscalYearRevenueCreationHpDefaultAccountTs != null &&
                    !FiscalYearRevenueCreationHpDefaultAccountTs.SequenceEqual(_rhs.FiscalYearRevenueCreationHpDefaultAccountTs))
                FiscalYearRevenueCreationHpDefaultAccountTs = _rhs.FiscalYearRevenueCreationHpDefaultAccountTs;
            FiscalYearRevenueCreationHpDefaultAccountUs = _rhs.FiscalYearRevenueCreationHpDefaultAccountUs;
            FiscalYearRevenueCreationHpDefaultAccountDt = _rhs.FiscalYearRevenueCreationHpDefaultAccountDt;
            FiscalYearRevenueCreationHpId = _rhs.FiscalYearRevenueCreationHpId;
            HpDefaultAccountType = _rhs.HpDefaultAccountType;
            HpDefaultAccountId = _rhs.HpDefaultAccountId;
        }

        /// <summary>
        /// Copies _rhs into this instance and returns true if anything counted as a change,
        /// starting from the base result. Id, Ts, Us and Dt are copied only when
        /// _includeMedicalProperties is set. A Ts difference is still copied, but it sets the
        /// result only when _includeTimeStampChanges is true.
        /// </summary>
        protected override Boolean InitWith(FiscalYearRevenueCreationHpDefaultAccount _rhs, Boolean _includeNavigationProperties, Boolean _includeMedicalProperties, Boolean _includeTimeStampChanges)
        {
            var res = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);

            if (_includeMedicalProperties)
            {
                if (FiscalYearRevenueCreationHpDefaultAccountId != _rhs.FiscalYearRevenueCreationHpDefaultAccountId)
                {
                    FiscalYearRevenueCreationHpDefaultAccountId = _rhs.FiscalYearRevenueCreationHpDefaultAccountId;
                    res = true;
                }
                if (FiscalYearRevenueCreationHpDefaultAccountTs == null && _rhs.FiscalYearRevenueCreationHpDefaultAccountTs != null ||
                FiscalYearRevenueCreationHpDefaultAccountTs != null && _rhs.FiscalYearRevenueCreationHpDefaultAccountTs == null)
                {
                    FiscalYearRevenueCreationHpDefaultAccountTs = _rhs.FiscalYearRevenueCreationHpDefaultAccountTs;
                    res |= _includeTimeStampChanges;
                }
                else
                    if (_rhs.FiscalYearRevenueCreationHpDefaultAccountTs != null && FiscalYearRevenueCreationHpDefaultAccountTs != null &&
                    !FiscalYearRevenueCreationHpDefaultAccountTs.SequenceEqual(_rhs.FiscalYearRevenueCreationHpDefaultAccountTs))
                {
                    FiscalYearRevenueCreationHpDefaultAccountTs = _rhs.FiscalYearRevenueCreationHpDefaultAccountTs;
                    res |= _includeTimeStampChanges;
                }
                // An empty Guid in _rhs never overwrites the user stamp, so a source with no user
                // recorded leaves the current value in place.
                if (FiscalYearRevenueCreationHpDefaultAccountUs != _rhs.FiscalYearRevenueCreationHpDefaultAccountUs &&
                    _rhs.FiscalYearRevenueCreationHpDefaultAccountUs != System.Guid.Empty)
                {
                    FiscalYearRevenueCreationHpDefaultAccountUs = _rhs.FiscalYearRevenueCreationHpDefaultAccountUs;
                    res = true;
                }
                // Each side has its millisecond part subtracted before comparing. For example,
                // 10:00:00.250 and 10:00:00.900 both become 10:00:00 and count as equal, so no
                // copy is made. 10:00:00.900 and 10:00:01.100 differ. Ticks below one millisecond
                // are not removed.
                if (FiscalYearRevenueCreationHpDefaultAccountDt.AddMilliseconds(-FiscalYearRevenueCreationHpDefaultAccountDt.Millisecond) !=
                    _rhs.FiscalYearRevenueCreationHpDefaultAccountDt.AddMilliseconds(-_rhs.FiscalYearRevenueCreationHpDefaultAccountDt.Millisecond))
                {
                    FiscalYearRevenueCreationHpDefaultAccountDt = _rhs.FiscalYearRevenueCreationHpDefaultAccountDt;
                    res = true;
                }
            }
            // The key and type fields are compared and copied whatever flags are passed.
            if (FiscalYearRevenueCreationHpId != _rhs.FiscalYearRevenueCreationHpId)
            {
                FiscalYearRevenueCreationHpId = _rhs.FiscalYearRevenueCreationHpId;
                res = true;
            }
            if (HpDefaultAccountType != _rhs.HpDefaultAccountType)
            {
                HpDefaultAccountType = _rhs.HpDefaultAccountType;
                res = true;
            }
            if (HpDefaultAccountId != _rhs.HpDefaultAccountId)
            {
                HpDefaultAccountId = _rhs.HpDefaultAccountId;
                res = true;
            }
            // When navigation properties are included, both references are copied and the result
            // is true even if they were already the same objects.
            if (_includeNavigationProperties)
            {
                res = true;
                Account = _rhs.Account;
                FiscalYearRevenueCreationHp = _rhs.FiscalYearRevenueCreationHp;
            }

            return res;
        }

        /// <summary>
        /// Three-way merge per field. If the edited value differs from the historical one and the
        /// updated value still equals the historical one, the edit is kept. Otherwise the updated
        /// value wins. Example: historical A, edited B, updated A gives B; updated C gives C, so
        /// updated wins on a conflict. If edited still equals historical, updated is taken.
        /// </summary>
        protected override void Merge(FiscalYearRevenueCreationHpDefaultAccount _historycalEntity, FiscalYearRevenueCreationHpDefaultAccount _updatedEntity, FiscalYearRevenueCreationHpDefaultAccount _editedEntity)
        {
            base.Merge(_historycalEntity, _updatedEntity, _editedEntity);
            if (_historycalEntity.FiscalYearRevenueCreationHpId != _editedEntity.FiscalYearRevenueCreationHpId)
            {
                if (_historycalEntity.FiscalYearRevenueCreationHpId == _updatedEntity.FiscalYearRevenueCreationHpId)
                    FiscalYearRevenueCreationHpId = _editedEntity.FiscalYearRevenueCreationHpId;
                else
                    FiscalYearRevenueCreationHpId = _updatedEntity.FiscalYearRevenueCreationHpId;
            }
            else
                FiscalYearRevenueCreationHpId = _updatedEntity.FiscalYearRevenueCreationHpId;
            if (_historycalEntity.HpDefaultAccountType != _editedEntity.HpDefaultAccountType)
            {
                if (_historycalEntity.HpDefaultAccountType == _updatedEntity.HpDefaultAccountType)
                    HpDefaultAccountType = _editedEntity.HpDefaultAccountType;
                else
                    HpDefaultAccountType = _updatedEntity.HpDefaultAccountType;
            }
            else
                HpDefaultAccountType = _updatedEntity.HpDefaultAccountType;
            if (_historycalEntity.HpDefaultAccountId != _editedEntity.HpDefaultAccountId)
            {
                if (_historycalEntity.HpDefaultAccountId == _updatedEntity.HpDefaultAccountId)
                    HpDefaultAccountId = _editedEntity.HpDefaultAccountId;
                else
                    HpDefaultAccountId = _updatedEntity.HpDefaultAccountId;
            }
            else
                HpDefaultAccountId = _updatedEntity.HpDefaultAccountId;
        }

        /// <summary>
        /// Returns false at the first field that differs, after the base check. Unlike InitWith,
        /// the user stamp is compared strictly here, so an empty Guid on one side counts as a
        /// difference.
        /// </summary>
        public override Boolean IsSame(FiscalYearRevenueCreationHpDefaultAccount _rhs, Boolean _includeMedicalProperties)
        {
            if (!base.IsSame(_rhs, _includeMedicalProperties)) return false;
            if (_includeMedicalProperties)
            {
                if (FiscalYearRevenueCreationHpDefaultAccountId != _rhs.FiscalYearRevenueCreationHpDefaultAccountId) return false;
                // Ts values are equal when both are null, or when both are non-null with the same
                // byte sequence.
                if (FiscalYearRevenueCreationHpDefaultAccountTs == null && _rhs.FiscalYearRevenueCreationHpDefaultAccountTs != null ||
                FiscalYearRevenueCreationHpDefaultAccountTs != null && _rhs.FiscalYearRevenueCreationHpDefaultAccountTs == null ||
                    FiscalYearRevenueCreationHpDefaultAccountTs != null && _rhs.FiscalYearRevenueCreationHpDefaultAccountTs != null &&
                    !FiscalYearRevenueCreationHpDefaultAccountTs.SequenceEqual(_rhs.FiscalYearRevenueCreationHpDefaultAccountTs)) return false;
                if (FiscalYearRevenueCreationHpDefaultAccountUs != _rhs.FiscalYearRevenueCreationHpDefaultAccountUs) return false;
                // The same comparison with milliseconds dropped that InitWith uses, so instances
                // whose times differ only in the millisecond part are the same.
                if (FiscalYearRevenueCreationHpDefaultAccountDt.AddMilliseconds(-FiscalYearRevenueCreationHpDefaultAccountDt.Millisecond) !=
                    _rhs.FiscalYearRevenueCreationHpDefaultAccountDt.AddMilliseconds(-_rhs.FiscalYearRevenueCreationHpDefaultAccountDt.Millisecond)) return false;
            }
                // These three fields are always compared, even when medical properties are
                // excluded.
                if (FiscalYearRevenueCreationHpId != _rhs.FiscalYearRevenueCreationHpId) return false;
                if (HpDefaultAccountType != _rhs.HpDefaultAccountType) return false;
                if (HpDefaultAccountId != _rhs.HpDefaultAccountId) return false;
            return true;
        }

        /// <summary>
        /// Primary key of the row; the base Id property reads and writes it.
        /// </summary>
        public System.Guid FiscalYearRevenueCreationHpDefaultAccountId { get; set; }

        /// <summary>
        /// Row version bytes, exposed to the base class as TimeStampDatas and compared by content.
        /// </summary>
        public Byte[] FiscalYearRevenueCreationHpDefaultAccountTs { get; set; }

        /// <summary>
        /// Guid of the user who last changed the row, exposed as UserStamp.
        /// </summary>
        public System.Guid FiscalYearRevenueCreationHpDefaultAccountUs { get; set; }

        /// <summary>
        /// Last change time, exposed as TimeStamp.
        /// </summary>
        public System.DateTime FiscalYearRevenueCreationHpDefaultAccountDt { get; set; }

        /// <summary>
        /// Foreign key filled by SetFiscalYearRevenueCreationHpId when the navigation property is
        /// resolved.
        /// </summary>
        public System.Guid FiscalYearRevenueCreationHpId { get; set; }

        /// <summary>
        /// Kind of default account this row assigns.
        /// </summary>
        public Objects.eHpDefaultAccountType HpDefaultAccountType { get; set; }

        /// <summary>
        /// Foreign key of Account. SetAccountId writes this column, even though its name does not
        /// match the property.
        /// </summary>
        public System.Guid HpDefaultAccountId { get; set; }

        /// <summary>
        /// A reference in memory only, excluded from the table. It is linked to the row through
        /// HpDefaultAccountId.
        /// </summary>
        [Ignore]
        public Account Account { get; set; }

        /// <summary>
        /// A reference in memory only, linked through FiscalYearRevenueCreationHpId.
        /// </summary>
        [Ignore]
        public FiscalYearRevenueCreationHp FiscalYearRevenueCreationHp { get; set; }

        #region Structured entity default implementation

        /// <summary>
        /// This entity has no child collections, so an empty array is returned.
        /// </summary>
        protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections { get { return new IEnumerable<IStructuredEntity>[0]; } }

        protected override IEnumerable<NavigationProperty> NavigationProperties
        {
            get
            {
                // Each entry pairs a setter for the reference, a getter, and a setter for the
                // matching foreign key Guid. A new array is built on every read.
                return new NavigationProperty[] 
				{  
				    new NavigationProperty(SetAccount, () => Account, SetAccountId), 
				    new NavigationProperty(SetFiscalYearRevenueCreationHp, () => FiscalYearRevenueCreationHp, SetFiscalYearRevenueCreationHpId), 
				}; 
            }
        }

        /// <summary>
        /// Sets the Navigation Property
        /// </summary>
        /// <param name="e">Interface representing the type of the navigation property</param>
        private void SetAccount(IStructuredEntity e) { Account = (Account)e; }

        /// <summary>
        /// Sets the foreign key of the navigation property
        /// </summary>
        /// <param name="id">Id that is used as the FK of the property</param>
        private void SetAccountId(System.Guid id) { HpDefaultAccountId = id; }

        /// <summary>
        /// Sets the Navigation Property
        /// </summary>
        /// <param name="e">Interface representing the type of the navigation property</param>
        private void SetFiscalYearRevenueCreationHp(IStructuredEntity e) { FiscalYearRevenueCreationHp = (FiscalYearRevenueCreationHp)e; }

        /// <summary>
        /// Sets the foreign key of the navigation property
        /// </summary>
        /// <param name="id">Id that is used as the FK of the property</param>
        private void SetFiscalYearRevenueCreationHpId(System.Guid id) { FiscalYearRevenueCreationHpId = id; }
        #endregion
    }
}
