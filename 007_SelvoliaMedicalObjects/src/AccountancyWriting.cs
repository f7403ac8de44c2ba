/*
 * Models one accounting entry stored in the SQLite table AccountancyWriting. It holds scalar
 * columns for identity and stamps, fiscal year, number, type, payer links, payment details, lock
 * date and two more links, plus navigation collections and references that SQLite-net does not
 * map. The copy constructor copies scalar columns only. InitWith copies differing values from
 * another instance and reports whether anything changed. Merge resolves each column from
 * historical, updated and edited snapshots, and IsSame compares columns field by field. Overrides
 * expose the class's own columns and navigation members to the base class under generic names.
 */
using Newtonsoft.Json;
using SQLite;
using Selvolia.Compta;
using Selvolia.Data.Entity;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace Selvolia.Medical.Objects
{
    /// <summary>
    /// The Table attribute fixes the SQLite-net table name, so renaming the class does not change
    /// the table it reads and writes.
    /// </summary>
    [Table("AccountancyWriting")]
    public class AccountancyWriting : EvbeTecMobileObject<AccountancyWriting>
    {
        #region AccountancyWriting Constructors
        /// <summary>
        /// Starts all six collections as empty HashSets, so they are non-null on a new instance.
        /// Their setters are private, so after construction only code in this class can replace
        /// them.
        /// </summary>
        public AccountancyWriting()
        {
            // HashSet rejects duplicates by the element's own equality, so adding the same writing
            // or line twice keeps one entry.
            this.InternalTransferSourceAccountancyWritings = new HashSet<AccountancyWriting>();
            this.AccountancyWritingLines = new HashSet<AccountancyWritingLine>();
            this.NextFiscalYearAccountancyWritingLines = new HashSet<AccountancyWritingLine>();
            this.OutputAssets = new HashSet<Asset>();
            this.SaleAssets = new HashSet<Asset>();
            this.AssetDepreciations = new HashSet<AssetDepreciation>();
        }
        /// <summary>
        /// Chaining to this() gives the copy its own empty collections instead of sharing the
        /// source's. Navigation references stay null and collections stay empty; only scalar
        /// columns are copied.
        /// </summary>
        public AccountancyWriting(AccountancyWriting _rhs)
            : this()
        {
            this.AccountancyWritingId = _rhs.AccountancyWritingId;
            // At this point AccountancyWritingTs is still null, because this() does not set it, so
            // a non-null source array is taken and a null one leaves it null. The array reference
            // is assigned, not cloned, so both instances then point at the same bytes.
            if ((this.AccountancyWritingTs == null && _rhs.AccountancyWritingTs != null) || (this.AccountancyWritingTs != null && _rhs.AccountancyWritingTs == null))
            {   
                this.AccountancyWritingTs = _rhs.AccountancyWritingTs;
            }
            else if (_rhs.AccountancyWritingTs != null && this.AccountancyWritingTs != null && !this.AccountancyWritingTs.SequenceEqual(_rhs.AccountancyWritingTs))
            {
                this.AccountancyWritingTs = _rhs.AccountancyWritingTs;
            }
            this.AccountancyWritingUs = _rhs.AccountancyWritingUs;
            this.AccountancyWritingDt = _rhs.AccountancyWritingDt;
            this.FiscalYearId = _rhs.FiscalYearId;
            this.Number = _rhs.Number;
            this.AccountancyWritingType = _rhs.AccountancyWritingType;
            this.PayerType = _rhs.PayerType;
            this.PayerAmoId = _rhs.PayerAmoId;
            this.PayerAmcId = _rhs.PayerAmcId;
            this.PayerPatientId = _rhs.PayerPatientId;
            this.PayerPrescriberId = _rhs.PayerPrescriberId;
            this.PayerName = _rhs.PayerName;
            this.PaymentMode = _rhs.PaymentMode;
            this.CheckReference = _rhs.CheckReference;
            this.Voucher = _rhs.Voucher;
            this.LockDate = _rhs.LockDate;
            this.RevenueCreationHpId = _rhs.RevenueCreationHpId;
            this.InternalTransferTargetAccountancyWritingId = _rhs.InternalTransferTargetAccountancyWritingId;
        }
        #endregion
        #region IUniqueId<AccountancyWriting> Implementation
        /// <summary>
        /// Returns true when the base class or any compared value here changed. The identity and
        /// stamp group (Id, Ts, Us, Dt) is touched only when _includeMedicalProperties is set. The
        /// business columns are always compared, and navigation members are taken only with
        /// _includeNavigationProperties.
        /// </summary>
        protected override bool InitWith(AccountancyWriting _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges)
        {
            // Seeding _resu with the base result means a change reported by the base class is
            // never lost by the checks below.
            var _resu = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);
            if (_includeMedicalProperties)
            {
                if (this.AccountancyWritingId != _rhs.AccountancyWritingId)
                {
                    this.AccountancyWritingId = _rhs.AccountancyWritingId;
                    _resu = true;
                }
                // Handles the cases where one array is null and the other is not. The else-branch
                // compares contents with SequenceEqual, so equal bytes in different arrays count
                // as no change.
                if ((this.AccountancyWritingTs == null && _rhs.AccountancyWritingTs != null) || (this.AccountancyWritingTs != null && _rhs.AccountancyWritingTs == null))
                {   
                    this.AccountancyWritingTs = _rhs.AccountancyWritingTs;
                    // The new stamp is stored either way, but it raises the result only when
                    // _includeTimeStampChanges is true. The |= keeps an earlier true, for example
                    // from an Id change.
                    _resu |= _includeTimeStampChanges;
                }
                else if (_rhs.AccountancyWritingTs != null && this.AccountancyWritingTs != null && !this.AccountancyWritingTs.SequenceEqual(_rhs.AccountancyWritingTs))
                {
                    this.AccountancyWritingTs = _rhs.AccountancyWritingTs;
                    _resu |= _includeTimeStampChanges;
                }
                // A source value of Guid.Empty never overwrites a user stamp here, so a blank
                // source keeps the current one.
                if (this.AccountancyWritingUs != _rhs.AccountancyWritingUs &&
                    _rhs.AccountancyWritingUs != Guid.Empty)
                {
                    this.AccountancyWritingUs = _rhs.AccountancyWritingUs;
                    _resu = true;
                }
                // Both sides drop their whole milliseconds before comparing. For example,
                // 10:00:00.250 and 10:00:00.900 both become 10:00:00.000, so nothing is copied.
                // Ticks finer than one millisecond are not removed and still count.
                if (this.AccountancyWritingDt.AddMilliseconds(-this.AccountancyWritingDt.Millisecond) !=
                    _rhs.AccountancyWritingDt.AddMilliseconds(-_rhs.AccountancyWritingDt.Millisecond))
                {
                    this.AccountancyWritingDt = _rhs.AccountancyWritingDt;
                    _resu = true;
                }
            }
            // The business columns below are compared whatever the flags are. Each differing value
            // is copied and marks a change.
            if (this.FiscalYearId != _rhs.FiscalYearId)
            {
                this.FiscalYearId = _rhs.FiscalYearId;
                _resu = true;
            }
            if (this.Number != _rhs.Number)
            {
                this.Number = _rhs.Number;
                _resu = true;
            }
            if (this.AccountancyWritingType != _rhs.AccountancyWritingType)
            {
                this.AccountancyWritingType = _rhs.AccountancyWritingType;
                _resu = true;
            }
            if (this.PayerType != _rhs.PayerType)
            {
                this.PayerType = _rhs.PayerType;
                _resu = true;
            }
            if (this.PayerAmoId != _rhs.PayerAmoId)
            {
                this.PayerAmoId = _rhs.PayerAmoId;
                _resu = true;
            }
            if (this.PayerAmcId != _rhs.PayerAmcId)
            {
                this.PayerAmcId = _rhs.PayerAmcId;
                _resu = true;
            }
            if (this.PayerPatientId != _rhs.PayerPatientId)
            {
                this.PayerPatientId = _rhs.PayerPatientId;
                _resu = true;
            }
            if (this.PayerPrescriberId != _rhs.PayerPrescriberId)
            {
                this.PayerPrescriberId = _rhs.PayerPrescriberId;
                _resu = true;
            }
            // String == compares values, and null differs from "", so an empty name replacing null
            // counts as a change.
            if (this.PayerName != _rhs.PayerName)
            {
                this.PayerName = _rhs.PayerName;
                _resu = true;
            }
            if (this.PaymentMode != _rhs.PaymentMode)
            {
                this.PaymentMode = _rhs.PaymentMode;
                _resu = true;
            }
            if (this.CheckReference != _rhs.CheckReference)
            {
                this.CheckReference = _rhs.CheckReference;
                _resu = true;
            }
            if (this.Voucher != _rhs.Voucher)
            {
                this.Voucher = _rhs.Voucher;
                _resu = true;
            }
            // Two nulls are equal and null against a date differs. Two dates are compared after
            // the same millisecond removal as AccountancyWritingDt.
            if ((this.LockDate.HasValue ? this.LockDate.Value.AddMilliseconds(-this.LockDate.Value.Millisecond) : (DateTime?)null) !=
                (_rhs.LockDate.HasValue ? _rhs.LockDate.Value.AddMilliseconds(-_rhs.LockDate.Value.Millisecond) : (DateTime?)null))
            {
                this.LockDate = _rhs.LockDate;
                _resu = true;
            }
            if (this.RevenueCreationHpId != _rhs.RevenueCreationHpId)
            {
                this.RevenueCreationHpId = _rhs.RevenueCreationHpId;
                _resu = true;
            }
            if (this.InternalTransferTargetAccountancyWritingId != _rhs.InternalTransferTargetAccountancyWritingId)
            {
                this.InternalTransferTargetAccountancyWritingId = _rhs.InternalTransferTargetAccountancyWritingId;
                _resu = true;
            }
            // Sets the result to true whenever navigation is included, even if every reference is
            // already identical. Collections are assigned by reference, so this instance and _rhs
            // then share the same collection objects.
            if (_includeNavigationProperties)
            {
                _resu = true;
                this.InternalTransferSourceAccountancyWritings = _rhs.InternalTransferSourceAccountancyWritings;
                this.InternalTransferTargetAccountancyWriting = _rhs.InternalTransferTargetAccountancyWriting;
                this.AccountancyWritingLines = _rhs.AccountancyWritingLines;
                this.NextFiscalYearAccountancyWritingLines = _rhs.NextFiscalYearAccountancyWritingLines;
                this.RevenueCreationHp = _rhs.RevenueCreationHp;
                this.OutputAssets = _rhs.OutputAssets;
                this.SaleAssets = _rhs.SaleAssets;
                this.AssetDepreciations = _rhs.AssetDepreciations;
                this.FiscalYear = _rhs.FiscalYear;
                this.PayerAmc = _rhs.PayerAmc;
                this.PayerAmo = _rhs.PayerAmo;
                this.PayerPatient = _rhs.PayerPatient;
                this.PayerPrescriber = _rhs.PayerPrescriber;
            }
            return _resu;
        }
        /// <summary>
        /// Three-way merge per column. If the local edit left a value as it was in the history, the
        /// updated value is taken. If the edit changed it, the edit wins only while the update left
        /// it untouched; otherwise the update wins. Example for Number: history 5, edited 6,
        /// updated 5 gives 6; history 5, edited 6, updated 7 gives 7. Id, Ts, Us, Dt and navigation
        /// members are not handled in this method.
        /// </summary>
        protected override void Merge(AccountancyWriting _historycalEntity, AccountancyWriting _updatedEntity, AccountancyWriting _editedEntity)
        {
            // Runs first, so the base class's merge is applied before the columns below are set.
            base.Merge(_historycalEntity, _updatedEntity, _editedEntity);
            if (_historycalEntity.FiscalYearId != _editedEntity.FiscalYearId)
            {
                if (_historycalEntity.FiscalYearId == _updatedEntity.FiscalYearId)
                    this.FiscalYearId = _editedEntity.FiscalYearId;
                else
                    this.FiscalYearId = _updatedEntity.FiscalYearId;
            }
            else
                this.FiscalYearId = _updatedEntity.FiscalYearId;
            if (_historycalEntity.Number != _editedEntity.Number)
            {
                if (_historycalEntity.Number == _updatedEntity.Number)
                    this.Number = _editedEntity.Number;
                else
                    this.Number = _updatedEntity.Number;
            }
            else
                this.Number = _updatedEntity.Number;
            if (_historycalEntity.AccountancyWritingType != _editedEntity.AccountancyWritingType)
            {
                if (_historycalEntity.AccountancyWritingType == _updatedEntity.AccountancyWritingType)
                    this.AccountancyWritingType = _editedEntity.AccountancyWritingType;
                else
                    this.AccountancyWritingType = _updatedEntity.AccountancyWritingType;
            }
            else
                this.AccountancyWritingType = _updatedEntity.AccountancyWritingType;
            if (_historycalEntity.PayerType != _editedEntity.PayerType)
            {
                if (_historycalEntity.PayerType == _updatedEntity.PayerType)
                    this.PayerType = _editedEntity.PayerType;
                else
                    this.PayerType = _updatedEntity.PayerType;
            }
            else
                this.PayerType = _updatedEntity.PayerType;
            if (_historycalEntity.PayerAmoId != _editedEntity.PayerAmoId)
            {
                if (_historycalEntity.PayerAmoId == _updatedEntity.PayerAmoId)
                    this.PayerAmoId = _editedEntity.PayerAmoId;
                else
                    this.PayerAmoId = _updatedEntity.PayerAmoId;
            }
            else
                this.PayerAmoId = _updatedEntity.PayerAmoId;
            if (_historycalEntity.PayerAmcId != _editedEntity.PayerAmcId)
            {
                if (_historycalEntity.PayerAmcId == _updatedEntity.PayerAmcId)
                    this.PayerAmcId = _editedEntity.PayerAmcId;
                else
                    this.PayerAmcId = _updatedEntity.PayerAmcId;
            }
            else
                this.PayerAmcId = _updatedEntity.PayerAmcId;
            if (_historycalEntity.PayerPatientId != _editedEntity.PayerPatientId)
            {
                if (_historycalEntity.PayerPatientId == _updatedEntity.PayerPatientId)
                    this.PayerPatientId = _editedEntity.PayerPatientId;
                else
                    this.PayerPatientId = _updatedEntity.PayerPatientId;
            }
            else
                this.PayerPatientId = _updatedEntity.PayerPatientId;
            if (_historycalEntity.PayerPrescriberId != _editedEntity.PayerPrescriberId)
            {
                if (_historycalEntity.PayerPrescriberId == _updatedEntity.PayerPrescriberId)
                    this.PayerPrescriberId = _editedEntity.PayerPrescriberId;
                else
                    this.PayerPrescriberId = _updatedEntity.PayerPrescriberId;
            }
            else
                this.PayerPrescriberId = _updatedEntity.PayerPrescriberId;
            if (_historycalEntity.PayerName != _editedEntity.PayerName)
            {
                if (_historycalEntity.PayerName == _updatedEntity.PayerName)
                    this.PayerName = _editedEntity.PayerName;
                else
                    this.PayerName = _updatedEntity.PayerName;
            }
            else
                this.PayerName = _updatedEntity.PayerName;
            if (_historycalEntity.PaymentMode != _editedEntity.PaymentMode)
            {
                if (_historycalEntity.PaymentMode == _updatedEntity.PaymentMode)
                    this.PaymentMode = _editedEntity.PaymentMode;
                else
                    this.PaymentMode = _updatedEntity.PaymentMode;
            }
            else
                this.PaymentMode = _updatedEntity.PaymentMode;
            if (_historycalEntity.CheckReference != _editedEntity.CheckReference)
            {
                if (_historycalEntity.CheckReference == _updatedEntity.CheckReference)
                    this.CheckReference = _editedEntity.CheckReference;
                else
                    this.CheckReference = _updatedEntity.CheckReference;
            }
            else
                this.CheckReference = _updatedEntity.CheckReference;
            if (_historycalEntity.Voucher != _editedEntity.Voucher)
            {
                if (_historycalEntity.Voucher == _updatedEntity.Voucher)
                    this.Voucher = _editedEntity.Voucher;
                else
                    this.Voucher = _updatedEntity.Voucher;
            }
            else
                this.Voucher = _updatedEntity.Voucher;
            // Unlike InitWith and IsSame, LockDate is compared exactly here, milliseconds
            // included, so a millisecond-only difference counts as an edit.
            if (_historycalEntity.LockDate != _editedEntity.LockDate)
            {
                if (_historycalEntity.LockDate == _updatedEntity.LockDate)
                    this.LockDate = _editedEntity.LockDate;
                else
                    this.LockDate = _updatedEntity.LockDate;
            }
            else
                this.LockDate = _updatedEntity.LockDate;
            if (_historycalEntity.RevenueCreationHpId != _editedEntity.RevenueCreationHpId)
            {
                if (_historycalEntity.RevenueCreationHpId == _updatedEntity.RevenueCreationHpId)
                    this.RevenueCreationHpId = _editedEntity.RevenueCreationHpId;
                else
                    this.RevenueCreationHpId = _updatedEntity.RevenueCreationHpId;
            }
            else
                this.RevenueCreationHpId = _updatedEntity.RevenueCreationHpId;
            if (_historycalEntity.InternalTransferTargetAccountancyWritingId != _editedEntity.InternalTransferTargetAccountancyWritingId)
            {
                if (_historycalEntity.InternalTransferTargetAccountancyWritingId == _updatedEntity.InternalTransferTargetAccountancyWritingId)
                    this.InternalTransferTargetAccountancyWritingId = _editedEntity.InternalTransferTargetAccountancyWritingId;
                else
                    this.InternalTransferTargetAccountancyWritingId = _updatedEntity.InternalTransferTargetAccountancyWritingId;
            }
            else
                this.InternalTransferTargetAccountancyWritingId = _updatedEntity.InternalTransferTargetAccountancyWritingId;
        }
        /// <summary>
        /// Returns false at the first differing value. The identity and stamp group is checked only
        /// when _includeMedicalProperties is set. Navigation members are never compared.
        /// </summary>
        public override bool IsSame(AccountancyWriting _rhs, bool _includeMedicalProperties)
        {
            if (!base.IsSame(_rhs, _includeMedicalProperties)) return false;

            if (_includeMedicalProperties)
            {
                if (this.AccountancyWritingId != _rhs.AccountancyWritingId) return false;
                // && binds tighter than ||, so this is false in three cases: null on one side
                // only, or both non-null with different bytes.
                if (this.AccountancyWritingTs == null && _rhs.AccountancyWritingTs != null || this.AccountancyWritingTs != null && _rhs.AccountancyWritingTs == null || this.AccountancyWritingTs != null && _rhs.AccountancyWritingTs != null && !this.AccountancyWritingTs.SequenceEqual(_rhs.AccountancyWritingTs)) return false;
                // Compared strictly here, so Guid.Empty against a real stamp counts as different
                // even though InitWith would not copy it.
                if (this.AccountancyWritingUs != _rhs.AccountancyWritingUs) return false;
                if (this.AccountancyWritingDt.AddMilliseconds(-this.AccountancyWritingDt.Millisecond) !=
                    _rhs.AccountancyWritingDt.AddMilliseconds(-_rhs.AccountancyWritingDt.Millisecond)) return false;
            }
            if (this.FiscalYearId != _rhs.FiscalYearId) return false;
            if (this.Number != _rhs.Number) return false;
            if (this.AccountancyWritingType != _rhs.AccountancyWritingType) return false;
            if (this.PayerType != _rhs.PayerType) return false;
            if (this.PayerAmoId != _rhs.PayerAmoId) return false;
            if (this.PayerAmcId != _rhs.PayerAmcId) return false;
            if (this.PayerPatientId != _rhs.PayerPatientId) return false;
            if (this.PayerPrescriberId != _rhs.PayerPrescriberId) return false;
            if (this.PayerName != _rhs.PayerName) return false;
            if (this.PaymentMode != _rhs.PaymentMode) return false;
            if (this.CheckReference != _rhs.CheckReference) return false;
            if (this.Voucher != _rhs.Voucher) return false;
            if ((this.LockDate.HasValue ? this.LockDate.Value.AddMilliseconds(-this.LockDate.Value.Millisecond) : (DateTime?)null) !=
                (_rhs.LockDate.HasValue ? _rhs.LockDate.Value.AddMilliseconds(-_rhs.LockDate.Value.Millisecond) : (DateTime?)null)) return false;
            if (this.RevenueCreationHpId != _rhs.RevenueCreationHpId) return false;
            if (this.InternalTransferTargetAccountancyWritingId != _rhs.InternalTransferTargetAccountancyWritingId) return false;
            return true;
        }
        #endregion
        /// <summary>
        /// Backs the overridden Id property.
        /// </summary>
        public Guid AccountancyWritingId { get; set; }
        /// <summary>
        /// Stamp bytes are compared by content everywhere in this class, never by reference.
        /// </summary>
        public byte[] AccountancyWritingTs { get; set; }
        /// <summary>
        /// InitWith treats Guid.Empty here as "no stamp".
        /// </summary>
        public Guid AccountancyWritingUs { get; set; }
        /// <summary>
        /// Compared with milliseconds removed in InitWith and IsSame.
        /// </summary>
        public DateTime AccountancyWritingDt { get; set; }
        public Guid FiscalYearId { get; set; }
        public Int32 Number { get; set; }
        public eAccountancyWritingType AccountancyWritingType { get; set; }
        public ePayerType PayerType { get; set; }
        /// <summary>
        /// Each payer id pairs with a navigation reference through NavigationProperties, so setting
        /// the entity there can also write its id.
        /// </summary>
        public Guid? PayerAmoId { get; set; }
        public Guid? PayerAmcId { get; set; }
        public Guid? PayerPatientId { get; set; }
        public Guid? PayerPrescriberId { get; set; }

        /// <summary>
        /// Data annotations keep an empty string as "" instead of turning it into null. This
        /// matters because the comparisons here treat null and "" as different.
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public String PayerName { get; set; }

        public ePaymentMode PaymentMode { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public String CheckReference { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public String Voucher { get; set; }
        /// <summary>
        /// A null lock date is a valid state and is handled explicitly in every comparison.
        /// </summary>
        public DateTime? LockDate { get; set; }
        public Guid? RevenueCreationHpId { get; set; }
        /// <summary>
        /// Points at another writing of this same class; the other side of that link is
        /// InternalTransferSourceAccountancyWritings.
        /// </summary>
        public Guid? InternalTransferTargetAccountancyWritingId { get; set; }
        #region Navigation properties

		/// <summary>
		/// Ignore keeps SQLite-net from mapping this member to a column; the same applies to every
		/// navigation member below.
		/// </summary>
		[Ignore]
        public ICollection<AccountancyWriting> InternalTransferSourceAccountancyWritings { get; private set; }

		[Ignore]
        public AccountancyWriting InternalTransferTargetAccountancyWriting { get; set; }

		[Ignore]
        public ICollection<AccountancyWritingLine> AccountancyWritingLines { get; private set; }

		[Ignore]
        public ICollection<AccountancyWritingLine> NextFiscalYearAccountancyWritingLines { get; private set; }

		[Ignore]
        public Hp RevenueCreationHp { get; set; }

		[Ignore]
        public ICollection<Asset> OutputAssets { get; private set; }

		[Ignore]
        public ICollection<Asset> SaleAssets { get; private set; }

		[Ignore]
        public ICollection<AssetDepreciation> AssetDepreciations { get; private set; }

		[Ignore]
        public FiscalYear FiscalYear { get; set; }

		[Ignore]
        public Amc PayerAmc { get; set; }

		[Ignore]
        public Amo PayerAmo { get; set; }

		[Ignore]
        public Patient PayerPatient { get; set; }

		[Ignore]
        public Prescriber PayerPrescriber { get; set; }

		#endregion
        #region IStructuredEntity Contract

        /// <summary>
        /// Builds a new array on each read, so it always holds the collection objects currently
        /// assigned, including ones InitWith replaced. It covers the six collections in a fixed
        /// order; single references live in NavigationProperties instead.
        /// </summary>
        protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections
        {
            get
            {
                return new IEnumerable<IStructuredEntity>[] 
				{
	                this.InternalTransferSourceAccountancyWritings, 
	                this.AccountancyWritingLines, 
	                this.NextFiscalYearAccountancyWritingLines, 
	                this.OutputAssets, 
	                this.SaleAssets, 
	                this.AssetDepreciations
	            };
            }
        }

        /// <summary>
        /// Seven entries, one per single-valued reference. Each gives a setter that casts the
        /// entity to the concrete type, a getter, and a setter for the matching id column. A wrong
        /// entity type fails at the cast.
        /// </summary>
        protected override IEnumerable<NavigationProperty> NavigationProperties
        {
            get
            {
                return new [] 
                {
                    new NavigationProperty((e) => this.InternalTransferTargetAccountancyWriting = (AccountancyWriting)e,
                                                () => this.InternalTransferTargetAccountancyWriting,
                                                (id) => this.InternalTransferTargetAccountancyWritingId = id),
                    new NavigationProperty((e) => this.RevenueCreationHp = (Hp)e,
                                                () => this.RevenueCreationHp,
                                                (id) => this.RevenueCreationHpId = id),
                    new NavigationProperty((e) => this.FiscalYear = (FiscalYear)e,
                                                () => this.FiscalYear,
                                                (id) => this.FiscalYearId = id),
                    new NavigationProperty((e) => this.PayerAmc = (Amc)e,
                                                () => this.PayerAmc,
                                                (id) => this.PayerAmcId = id),
                    new NavigationProperty((e) => this.PayerAmo = (Amo)e,
                                                () => this.PayerAmo,
                                                (id) => this.PayerAmoId = id),
                    new NavigationProperty((e) => this.PayerPatient = (Patient)e,
                                                () => this.PayerPatient,
                                                (id) => this.PayerPatientId = id),
                    new NavigationProperty((e) => this.PayerPrescriber = (Prescriber)e,
                                                () => this.PayerPrescriber,
                                                (id) => this.PayerPrescriberId = id)
                };
            }
        }

		/// <summary>
		/// Maps the generic Id to AccountancyWritingId; Ignore stops it from becoming a second
		/// column holding the same value.
		/// </summary>
		[Ignore]
        public override Guid Id
        {
            get { return this.AccountancyWritingId; }
            set { this.AccountancyWritingId = value; }
        }

		/// <summary>
		/// Maps the generic TimeStamp to AccountancyWritingDt.
		/// </summary>
		[Ignore]
        public override DateTime TimeStamp
        {
            get { return this.AccountancyWritingDt; }
            set { this.AccountancyWritingDt = value; }
        }

		/// <summary>
		/// Maps the generic stamp bytes to AccountancyWritingTs, sharing the same array.
		/// </summary>
		[Ignore]
        public override byte[] TimeStampDatas
        {
            get { return this.AccountancyWritingTs; }
            set { this.AccountancyWritingTs = value; }
        }

		/// <summary>
		/// Maps the generic UserStamp to AccountancyWritingUs.
		/// </summary>
		[Ignore]
        public override Guid UserStamp
        {
            get { return this.AccountancyWritingUs; }
            set { this.AccountancyWritingUs = value; }
        }

		/// <summary>
		/// Returns false, a constant for every instance of this class.
		/// </summary>
		[Ignore]
        public override bool ContainsHealthData { get { return false; } }

		/// <summary>
		/// Returns the constant AccountancyWriting value of eMedicalType for every instance.
		/// </summary>
		[Ignore]
        public override eMedicalType MedicalType { get { return eMedicalType.AccountancyWriting; } }
		#endregion
    }
}
