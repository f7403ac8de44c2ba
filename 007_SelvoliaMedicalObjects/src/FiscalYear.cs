/*
 * A fiscal-year row for one accountancy record, stored in SQLite and synchronised through the
 * EvbeTecMobileObject base class. The base's Id, TimeStamp, TimeStampDatas and UserStamp are
 * redirected onto this type's own FiscalYear* columns and marked [Ignore], so each value is stored
 * only once. The copy constructor, InitWith, Merge and IsSame handle the same scalar fields in the
 * same order. Dates are compared at whole-second precision in InitWith and IsSame, but exactly in
 * Merge. The four child collections and the Accountancy reference are reported to the base through
 * NavigationCollections and NavigationProperties.
 */
namespace Selvolia.Medical.Objects
{
	using SQLite;
	using System;
	using System.Collections.Generic;
	using System.ComponentModel.DataAnnotations;
	using System.Linq;
	using Selvolia.Data.Entity;

	/// <summary>
	/// [t_med_fiscalyear_fyr] - .
	/// Exercice fiscal pour un dossier comptable et médecin
	/// </summary>
	[Table("FiscalYear")]
	public class FiscalYear : EvbeTecMobileObject<FiscalYear>
	{
        /// <summary>
        /// Not stored itself: getter and setter forward to FiscalYearId, so Id and FiscalYearId
        /// always read the same value.
        /// </summary>
        [Ignore]
        public override Guid Id
        {
            get { return FiscalYearId; }
            set { FiscalYearId = value; }
        }
        /// <summary>
        /// Forwards to the stored FiscalYearDt column, so setting either property changes both.
        /// </summary>
        [Ignore]
        public override DateTime TimeStamp
        {
            get { return FiscalYearDt; }
            set { FiscalYearDt = value; }
        }
        /// <summary>
        /// Forwards to the stored FiscalYearTs byte array without copying it.
        /// </summary>
        [Ignore]
        public override byte[] TimeStampDatas
        {
            get { return FiscalYearTs; }
            set { FiscalYearTs = value; }
        }
        /// <summary>
        /// Forwards to the stored FiscalYearUs column.
        /// </summary>
        [Ignore]
        public override Guid UserStamp
        {
            get { return FiscalYearUs; }
            set { FiscalYearUs = value; }
        }
        /// <summary>
        /// Constant false: no fiscal year instance ever reports health data to the base class.
        /// </summary>
        [Ignore]
        public override Boolean ContainsHealthData
        {
            get { return false; }
        }
        /// <summary>
        /// Fixed type tag that the base class can read for every fiscal year.
        /// </summary>
        [Ignore]
        public override eMedicalType MedicalType
        {
            get { return eMedicalType.FiscalYear; }
        }

        /// <summary>
        /// Stored key column behind Id; InitWith and IsSame read or copy it only when the
        /// medical-properties flag is set.
        /// </summary>
        public Guid FiscalYearId
        {
            get;
            set;
        }

        /// <summary>
        /// Stored byte timestamp behind TimeStampDatas. Every comparison in this class checks its
        /// content with SequenceEqual, not its reference, and handles a null on either side.
        /// </summary>
        public byte[] FiscalYearTs
        {
            get;
            set;
        }

        /// <summary>
        /// Stored user stamp behind UserStamp; InitWith never lets Guid.Empty from the source
        /// overwrite it, but IsSame compares it exactly.
        /// </summary>
        public Guid FiscalYearUs
        {
            get;
            set;
        }

        /// <summary>
        /// Stored date behind TimeStamp; InitWith and IsSame ignore its millisecond part.
        /// </summary>
        public DateTime FiscalYearDt
        {
            get;
            set;
        }

		/// <summary>
		/// _AccountancyFkey - N/A
		/// Foreign primary key, _AccountancyFkey references Accountancy
		/// </summary>
		public Guid AccountancyId
		{
			// Scalar key that NavigationProperties writes whenever the Accountancy navigation is
			// resolved by id.
			get;
			set;
		}

		/// <summary>
		/// Not nullable: the default constructor sets it to 31 Dec 1899, not DateTime.MinValue.
		/// </summary>
		public DateTime BeginDate
		{
			get;
			set;
		}

		public DateTime EndDate
		{
			get;
			set;
		}

		/// <summary>
		/// Null means no closing date; comparisons treat null as equal only to null.
		/// </summary>
		public Nullable<DateTime> ClosingDate
		{
			get;
			set;
		}

		public Nullable<Boolean> AssetGainTaxExempted
		{
			get;
			set;
		}

		/// <summary>
		/// Int16 value, widened to Int32? before each comparison in InitWith, Merge and IsSame;
		/// null still equals only null.
		/// </summary>
		public Nullable<Int16> AgaJoinYear
		{
			get;
			set;
		}

		public Nullable<Int16> EmployeesCount
		{
			get;
			set;
		}

		public Nullable<Int16> PartnersCount
		{
			get;
			set;
		}

		/// <summary>
		/// Compared directly with the lifted == operator, so null and 0 count as different.
		/// </summary>
		public Nullable<Int32> SalaryReceived
		{
			get;
			set;
		}

		/// <summary>
		/// The attribute asks data binding to keep an empty string as it is rather than turning it
		/// into null. All comparisons use string ==, so "" and null are different values.
		/// </summary>
		[DisplayFormat(ConvertEmptyStringToNull = false)]
		public String AgaNumber
		{
			get;
			set;
		}

		#region Navigation Properties

		/// <summary>
		/// FK_ACCT_FYR
		/// </summary>
		[Ignore]
		public Accountancy Accountancy
		{
			// Marked [Ignore], so it is never stored; its link to AccountancyId comes from
			// NavigationProperties.
			get;
			set;
		}

		/// <summary>
		/// FK_FYA_FYR
		/// </summary>
		[Ignore]
		public ICollection<FiscalYearAccount> FiscalYearAccounts
		{
			// The private setter means only the constructor and InitWith can replace the set. The
			// same holds for the three collections below.
			get;
			private set;
		}

		/// <summary>
		/// FK_ACW_FYR
		/// </summary>
		[Ignore]
		public ICollection<AccountancyWriting> AccountancyWritings
		{
			get;
			private set;
		}

		/// <summary>
		/// FK_FYC_FYR
		/// </summary>
		[Ignore]
		public ICollection<FiscalYearRevenueCreationHp> FiscalYearRevenueCreationHps
		{
			get;
			private set;
		}

		/// <summary>
		/// FK_ACWG_FYR
		/// </summary>
		[Ignore]
		public ICollection<AccountancyWritingGuide> AccountancyWritingGuides
		{
			get;
			private set;
		}

		#endregion

		/// <summary>
		/// Default constructor
		/// </summary>
		public FiscalYear()
            : base()
		{
			// A new object starts with both dates set to 31 Dec 1899 until the caller assigns real
			// dates.
			this.BeginDate = new DateTime(1899, 12, 31);
			this.EndDate = new DateTime(1899, 12, 31);

            // Empty HashSets ensure none of the four collections is null after construction.
            // NavigationCollections returns them as they are.
            this.FiscalYearAccounts = new HashSet<FiscalYearAccount>();
            this.AccountancyWritings = new HashSet<AccountancyWriting>();
            this.FiscalYearRevenueCreationHps = new HashSet<FiscalYearRevenueCreationHp>();
            this.AccountancyWritingGuides = new HashSet<AccountancyWritingGuide>();
		}

		/// <summary>
		/// Copy constructor
		/// </summary>
		public FiscalYear(FiscalYear _rhs)
			: this()
		{
            // Because this() leaves FiscalYearTs null, the first branch below runs whenever the
            // source has a timestamp. The copy then points to the same array as _rhs, not a copy
            // of it. The collections stay new and empty, and Accountancy stays null.
            FiscalYearId = _rhs.FiscalYearId;
            if (FiscalYearTs == null && _rhs.FiscalYearTs != null
                || FiscalYearTs != null && _rhs.FiscalYearTs == null)
            {
                FiscalYearTs = _rhs.FiscalYearTs;
            }
            else if (_rhs.FiscalYearTs != null && FiscalYearTs != null
                && !_rhs.FiscalYearTs.SequenceEqual(FiscalYearTs))
            {
                FiscalYearTs = _rhs.FiscalYearTs;
            }
            FiscalYearUs = _rhs.FiscalYearUs;
            FiscalYearDt = _rhs.FiscalYearDt;
			AccountancyId = _rhs.AccountancyId;
			BeginDate = _rhs.BeginDate;
			EndDate = _rhs.EndDate;
			ClosingDate = _rhs.ClosingDate;
			AssetGainTaxExempted = _rhs.AssetGainTaxExempted;
			AgaJoinYear = _rhs.AgaJoinYear;
			EmployeesCount = _rhs.EmployeesCount;
			PartnersCount = _rhs.PartnersCount;
			SalaryReceived = _rhs.SalaryReceived;
			AgaNumber = _rhs.AgaNumber;
		}

		/// <summary>
		/// Init object with another object argument
		/// </summary>
		protected override Boolean InitWith(FiscalYear _rhs, Boolean _includeNavigationProperties, Boolean _includeMedicalProperties, Boolean _includeTimeStampChanges)
		{
			// Starts from the base class's change flag; each field below can only set it to true,
			// never reset it to false.
			Boolean __changed = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);

            // Id, timestamp, user stamp and date are synchronised only when the caller asks for
            // medical properties.
            if (_includeMedicalProperties)
            {
                if (FiscalYearId != _rhs.FiscalYearId)
                {
                    FiscalYearId = _rhs.FiscalYearId;
                    __changed = true;
                }
                // A new timestamp is always taken, but it counts as a change only when
                // _includeTimeStampChanges is set. For example, with different bytes and that flag
                // false, the array is replaced and __changed stays as it was.
                if (FiscalYearTs == null && _rhs.FiscalYearTs != null
                    || FiscalYearTs != null && _rhs.FiscalYearTs == null)
                {
                    FiscalYearTs = _rhs.FiscalYearTs;
                    __changed |= _includeTimeStampChanges;
                }
                else if (_rhs.FiscalYearTs != null && FiscalYearTs != null
                    && !_rhs.FiscalYearTs.SequenceEqual(FiscalYearTs))
                {
                    FiscalYearTs = _rhs.FiscalYearTs;
                    __changed |= _includeTimeStampChanges;
                }
                // An empty user stamp in the source never overwrites this one.
                if (FiscalYearUs != _rhs.FiscalYearUs && _rhs.FiscalYearUs != Guid.Empty)
                {
                    FiscalYearUs = _rhs.FiscalYearUs;
                    __changed = true;
                }
                // Subtracting each value's Millisecond drops only whole milliseconds. For example,
                // 10:00:00.250 and 10:00:00.900 both become 10:00:00, so nothing is copied and
                // this object keeps its own .250. Ticks below one millisecond still count.
                if (FiscalYearDt.AddMilliseconds(-FiscalYearDt.Millisecond) != _rhs.FiscalYearDt.AddMilliseconds(-_rhs.FiscalYearDt.Millisecond))
                {
                    FiscalYearDt = _rhs.FiscalYearDt;
                    __changed = true;
                }
            }

			if (AccountancyId != _rhs.AccountancyId)
			{
				AccountancyId = _rhs.AccountancyId;
				__changed = true;
			}
			// BeginDate and EndDate use the same second-precision test, so a change only in the
			// milliseconds is neither copied nor reported.
			if (BeginDate.AddMilliseconds(-BeginDate.Millisecond) != _rhs.BeginDate.AddMilliseconds(-_rhs.BeginDate.Millisecond))
			{
				BeginDate = _rhs.BeginDate;
				__changed = true;
			}
			if (EndDate.AddMilliseconds(-EndDate.Millisecond) != _rhs.EndDate.AddMilliseconds(-_rhs.EndDate.Millisecond))
			{
				EndDate = _rhs.EndDate;
				__changed = true;
			}
			// Trims milliseconds only when a value is present. Null against null counts as equal,
			// and null against any date counts as a change.
			if ((ClosingDate != null ? new Nullable<DateTime>(ClosingDate.Value.AddMilliseconds(-ClosingDate.Value.Millisecond)) : default(DateTime?)) != (_rhs.ClosingDate != null ? new Nullable<DateTime>(_rhs.ClosingDate.Value.AddMilliseconds(-_rhs.ClosingDate.Value.Millisecond)) : default(DateTime?)))
			{
				ClosingDate = _rhs.ClosingDate;
				__changed = true;
			}
			if (AssetGainTaxExempted != _rhs.AssetGainTaxExempted)
			{
				AssetGainTaxExempted = _rhs.AssetGainTaxExempted;
				__changed = true;
			}
			// Widening Int16 to Int32? does not change the result: 5 against 5 is equal, and null
			// against 0 is a change.
			if ((AgaJoinYear != null ? new Nullable<Int32>(AgaJoinYear.GetValueOrDefault()) : default(Int32?)) != (_rhs.AgaJoinYear != null ? new Nullable<Int32>(_rhs.AgaJoinYear.GetValueOrDefault()) : default(Int32?)))
			{
				AgaJoinYear = _rhs.AgaJoinYear;
				__changed = true;
			}
			if ((EmployeesCount != null ? new Nullable<Int32>(EmployeesCount.GetValueOrDefault()) : default(Int32?)) != (_rhs.EmployeesCount != null ? new Nullable<Int32>(_rhs.EmployeesCount.GetValueOrDefault()) : default(Int32?)))
			{
				EmployeesCount = _rhs.EmployeesCount;
				__changed = true;
			}
			if ((PartnersCount != null ? new Nullable<Int32>(PartnersCount.GetValueOrDefault()) : default(Int32?)) != (_rhs.PartnersCount != null ? new Nullable<Int32>(_rhs.PartnersCount.GetValueOrDefault()) : default(Int32?)))
			{
				PartnersCount = _rhs.PartnersCount;
				__changed = true;
			}
			if (SalaryReceived != _rhs.SalaryReceived)
			{
				SalaryReceived = _rhs.SalaryReceived;
				__changed = true;
			}
			if (AgaNumber != _rhs.AgaNumber)
			{
				AgaNumber = _rhs.AgaNumber;
				__changed = true;
			}

			// Navigation copying always reports a change, even when the references are already the
			// same. The collections are assigned by reference, so afterwards both objects share
			// the same set instances.
			if (_includeNavigationProperties)
			{
				__changed = true;

				Accountancy = _rhs.Accountancy;

				FiscalYearAccounts = _rhs.FiscalYearAccounts;
				AccountancyWritings = _rhs.AccountancyWritings;
				FiscalYearRevenueCreationHps = _rhs.FiscalYearRevenueCreationHps;
				AccountancyWritingGuides = _rhs.AccountancyWritingGuides;
			}

			return __changed;
		}

		/// <summary>
		/// Merge three
		/// </summary>
		protected override void Merge(FiscalYear _historycalEntity, FiscalYear _updatedEntity, FiscalYear _editedEntity)
		{
			// Three-way rule for every field below: if the edited value differs from the
			// historical one and the updated value still equals it, the edit is kept. Otherwise
			// the updated value wins, including when both sides changed. For example, with
			// BeginDate historical 1 Jan, edited 1 Feb and updated 1 Jan, the result is 1 Feb;
			// with updated 1 Mar, the result is 1 Mar. These comparisons are exact, milliseconds
			// included.
			base.Merge(_historycalEntity, _updatedEntity, _editedEntity);

			if (_historycalEntity.AccountancyId != _editedEntity.AccountancyId)
			{
				if (_historycalEntity.AccountancyId == _updatedEntity.AccountancyId) AccountancyId = _editedEntity.AccountancyId; else AccountancyId = _updatedEntity.AccountancyId;
			}
			else AccountancyId = _updatedEntity.AccountancyId;
			if (_historycalEntity.BeginDate != _editedEntity.BeginDate)
			{
				if (_historycalEntity.BeginDate == _updatedEntity.BeginDate) BeginDate = _editedEntity.BeginDate; else BeginDate = _updatedEntity.BeginDate;
			}
			else BeginDate = _updatedEntity.BeginDate;
			if (_historycalEntity.EndDate != _editedEntity.EndDate)
			{
				if (_historycalEntity.EndDate == _updatedEntity.EndDate) EndDate = _editedEntity.EndDate; else EndDate = _updatedEntity.EndDate;
			}
			else EndDate = _updatedEntity.EndDate;
			if (_historycalEntity.ClosingDate != _editedEntity.ClosingDate)
			{
				if (_historycalEntity.ClosingDate == _updatedEntity.ClosingDate) ClosingDate = _editedEntity.ClosingDate; else ClosingDate = _updatedEntity.ClosingDate;
			}
			else ClosingDate = _updatedEntity.ClosingDate;
			if (_historycalEntity.AssetGainTaxExempted != _editedEntity.AssetGainTaxExempted)
			{
				if (_historycalEntity.AssetGainTaxExempted == _updatedEntity.AssetGainTaxExempted) AssetGainTaxExempted = _editedEntity.AssetGainTaxExempted; else AssetGainTaxExempted = _updatedEntity.AssetGainTaxExempted;
			}
			else AssetGainTaxExempted = _updatedEntity.AssetGainTaxExempted;
			// The same rule for the Int16 fields after widening to Int32?. The FiscalYear*
			// bookkeeping columns and the navigations are not merged here.
			if ((_historycalEntity.AgaJoinYear != null ? new Nullable<Int32>(_historycalEntity.AgaJoinYear.GetValueOrDefault()) : default(Int32?)) != (_editedEntity.AgaJoinYear != null ? new Nullable<Int32>(_editedEntity.AgaJoinYear.GetValueOrDefault()) : default(Int32?)))
			{
				if ((_historycalEntity.AgaJoinYear != null ? new Nullable<Int32>(_historycalEntity.AgaJoinYear.GetValueOrDefault()) : default(Int32?)) == (_updatedEntity.AgaJoinYear != null ? new Nullable<Int32>(_updatedEntity.AgaJoinYear.GetValueOrDefault()) : default(Int32?))) AgaJoinYear = _editedEntity.AgaJoinYear; else AgaJoinYear = _updatedEntity.AgaJoinYear;
			}
			else AgaJoinYear = _updatedEntity.AgaJoinYear;
			if ((_historycalEntity.EmployeesCount != null ? new Nullable<Int32>(_historycalEntity.EmployeesCount.GetValueOrDefault()) : default(Int32?)) != (_editedEntity.EmployeesCount != null ? new Nullable<Int32>(_editedEntity.EmployeesCount.GetValueOrDefault()) : default(Int32?)))
			{
				if ((_historycalEntity.EmployeesCount != null ? new Nullable<Int32>(_historycalEntity.EmployeesCount.GetValueOrDefault()) : default(Int32?)) == (_updatedEntity.EmployeesCount != null ? new Nullable<Int32>(_updatedEntity.EmployeesCount.GetValueOrDefault()) : default(Int32?))) EmployeesCount = _editedEntity.EmployeesCount; else EmployeesCount = _updatedEntity.EmployeesCount;
			}
			else EmployeesCount = _updatedEntity.EmployeesCount;
			if ((_historycalEntity.PartnersCount != null ? new Nullable<Int32>(_historycalEntity.PartnersCount.GetValueOrDefault()) : default(Int32?)) != (_editedEntity.PartnersCount != null ? new Nullable<Int32>(_editedEntity.PartnersCount.GetValueOrDefault()) : default(Int32?)))
			{
				if ((_historycalEntity.PartnersCount != null ? new Nullable<Int32>(_historycalEntity.PartnersCount.GetValueOrDefault()) : default(Int32?)) == (_updatedEntity.PartnersCount != null ? new Nullable<Int32>(_updatedEntity.PartnersCount.GetValueOrDefault()) : default(Int32?))) PartnersCount = _editedEntity.PartnersCount; else PartnersCount = _updatedEntity.PartnersCount;
			}
			else PartnersCount = _updatedEntity.PartnersCount;
			if (_historycalEntity.SalaryReceived != _editedEntity.SalaryReceived)
			{
				if (_historycalEntity.SalaryReceived == _updatedEntity.SalaryReceived) SalaryReceived = _editedEntity.SalaryReceived; else SalaryReceived = _updatedEntity.SalaryReceived;
			}
			else SalaryReceived = _updatedEntity.SalaryReceived;
			if (_historycalEntity.AgaNumber != _editedEntity.AgaNumber)
			{
				if (_historycalEntity.AgaNumber == _updatedEntity.AgaNumber) AgaNumber = _editedEntity.AgaNumber; else AgaNumber = _updatedEntity.AgaNumber;
			}
			else AgaNumber = _updatedEntity.AgaNumber;

		}

		/// <summary>
		/// Checks the base class first and returns false at the first field that differs. It uses
		/// the same second-precision date and Int32? comparisons as InitWith, but here UserStamp
		/// must match exactly even when one side is Guid.Empty.
		/// </summary>
		public override Boolean IsSame(FiscalYear _rhs, Boolean _includeMedicalProperties)
		{
			if (!base.IsSame(_rhs, _includeMedicalProperties)) return false;

            if (_includeMedicalProperties)
            {
                if (FiscalYearId != _rhs.FiscalYearId) return false;
                if (FiscalYearTs == null && _rhs.FiscalYearTs != null
                    || FiscalYearTs != null && _rhs.FiscalYearTs == null
                    || FiscalYearTs != null && _rhs.FiscalYearTs != null && !_rhs.FiscalYearTs.SequenceEqual(FiscalYearTs))
                {
                    return false;
                }
                if (FiscalYearUs != _rhs.FiscalYearUs) return false;
                if (FiscalYearDt.AddMilliseconds(-FiscalYearDt.Millisecond) != _rhs.FiscalYearDt.AddMilliseconds(-_rhs.FiscalYearDt.Millisecond)) return false;
            }

			if (AccountancyId != _rhs.AccountancyId) return false;
			if (BeginDate.AddMilliseconds(-BeginDate.Millisecond) != _rhs.BeginDate.AddMilliseconds(-_rhs.BeginDate.Millisecond)) return false;
			if (EndDate.AddMilliseconds(-EndDate.Millisecond) != _rhs.EndDate.AddMilliseconds(-_rhs.EndDate.Millisecond)) return false;
			if ((ClosingDate != null ? new Nullable<DateTime>(ClosingDate.Value.AddMilliseconds(-ClosingDate.Value.Millisecond)) : default(DateTime?)) != (_rhs.ClosingDate != null ? new Nullable<DateTime>(_rhs.ClosingDate.Value.AddMilliseconds(-_rhs.ClosingDate.Value.Millisecond)) : default(DateTime?))) return false;
			if (AssetGainTaxExempted != _rhs.AssetGainTaxExempted) return false;
			if ((AgaJoinYear != null ? new Nullable<Int32>(AgaJoinYear.GetValueOrDefault()) : default(Int32?)) != (_rhs.AgaJoinYear != null ? new Nullable<Int32>(_rhs.AgaJoinYear.GetValueOrDefault()) : default(Int32?))) return false;
			if ((EmployeesCount != null ? new Nullable<Int32>(EmployeesCount.GetValueOrDefault()) : default(Int32?)) != (_rhs.EmployeesCount != null ? new Nullable<Int32>(_rhs.EmployeesCount.GetValueOrDefault()) : default(Int32?))) return false;
			if ((PartnersCount != null ? new Nullable<Int32>(PartnersCount.GetValueOrDefault()) : default(Int32?)) != (_rhs.PartnersCount != null ? new Nullable<Int32>(_rhs.PartnersCount.GetValueOrDefault()) : default(Int32?))) return false;
			if (SalaryReceived != _rhs.SalaryReceived) return false;
			if (AgaNumber != _rhs.AgaNumber) return false;

			return true;
		}

        /// <summary>
        /// A new array is built on each read, in the fixed order accounts, writings, revenue
        /// creations, guides. It therefore reflects whatever set instances the properties hold at
        /// that moment.
        /// </summary>
        protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections
        {
            get { return new IEnumerable<IStructuredEntity>[] { FiscalYearAccounts, AccountancyWritings, FiscalYearRevenueCreationHps, AccountancyWritingGuides }; }
        }

        protected override IEnumerable<NavigationProperty> NavigationProperties
        {
            get
            {
                // One entry for Accountancy: a setter that casts the object it is given, a getter,
                // and an id setter that writes AccountancyId.
                return new NavigationProperty[] 
                {
                    new NavigationProperty(
                        e => Accountancy = (Accountancy)e,
                        () => Accountancy, 
                        id => AccountancyId = id) 
                };
            }
        }
	}
}
