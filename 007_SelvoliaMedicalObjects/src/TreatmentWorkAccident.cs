/*
 * A work-accident treatment record stored in a SQLite table, whose base-class identity and stamp
 * members read and write its own prefixed columns. Copies flow in three ways: the copy constructor
 * takes scalar fields; InitWith overwrites only differing fields and reports whether anything
 * changed; Merge resolves each business field from a historical, an updated and an edited copy.
 * IsSame mirrors InitWith's comparisons. The Prescriptions, Invoices and Amo links are exposed to
 * the base class through NavigationCollections and NavigationProperties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace Selvolia.Medical.Objects
{
    /// <summary>
    /// The overriding base members below carry SQLite.Ignore because they only alias the prefixed
    /// properties, so each value is mapped to one column.
    /// </summary>
    [global::SQLite.Table("TreatmentWorkAccident")]
    public class TreatmentWorkAccident : EvbeTecMobileObject<TreatmentWorkAccident>
    {
        #region EvbeTecMobileObject override
        #region ReadOnly properties

        /// <summary>
        /// Reads and writes the TreatmentWorkAccidentId column value under the base-class name.
        /// </summary>
        [global::SQLite.Ignore]
        public override Guid Id
        {
            get { return TreatmentWorkAccidentId; }
            set { TreatmentWorkAccidentId = value; }
        }

        /// <summary>
        /// Row version bytes; null is a valid state and is handled explicitly by every comparison
        /// below.
        /// </summary>
        [global::SQLite.Ignore]
        public override byte[] TimeStampDatas
        {
            get { return TreatmentWorkAccidentTs; }
            set { TreatmentWorkAccidentTs = value; }
        }

        [global::SQLite.Ignore]
        public override DateTime TimeStamp
        {
            get { return TreatmentWorkAccidentDt; }
            set { TreatmentWorkAccidentDt = value; }
        }

        [global::SQLite.Ignore]
        public override Guid UserStamp
        {
            get { return TreatmentWorkAccidentUs; }
            set { TreatmentWorkAccidentUs = value; }
        }

        [global::SQLite.Ignore]
        public override eMedicalType MedicalType
        {
            // Fixed type tag; it has no setter and is not stored.
            get { return eMedicalType.TreatmentWorkAccident; }
        }

        [global::SQLite.Ignore]
        public override bool ContainsHealthData
        {
            // Always true, so every instance reports that it holds health data.
            get { return true; }
        }

        #endregion

        #endregion

        #region Constructors

        /// <summary>
        /// Strings start as "" rather than null, so the != comparisons in InitWith, IsSame and
        /// Merge compare values without null cases. AccidentDate starts at a fixed date instead of
        /// DateTime's default. The collections start empty, so NavigationCollections yields no null
        /// sequence on a new object.
        /// </summary>
        public TreatmentWorkAccident()
        {
            AmoCode = "";
            AccidentNumber = "";
            AccidentDate = new DateTime(1899, 12, 31);
            Prescriptions = new HashSet<Prescription>();
            Invoices = new HashSet<Invoice>();
        }

        /// <summary>
        /// Copies scalar fields only. The new instance keeps its own empty Prescriptions and
        /// Invoices sets, and Amo stays unset.
        /// </summary>
        public TreatmentWorkAccident(TreatmentWorkAccident _rhs)
            : this()
        {
            TreatmentWorkAccidentId = _rhs.TreatmentWorkAccidentId;
            // this() leaves the timestamp null, so this reduces to taking _rhs's array whenever it
            // is non-null. The array reference is shared with _rhs, not cloned.
            if (((TreatmentWorkAccidentTs == null) && (_rhs.TreatmentWorkAccidentTs != null))
                    || ((TreatmentWorkAccidentTs != null) && (_rhs.TreatmentWorkAccidentTs == null)))
            {
                TreatmentWorkAccidentTs = _rhs.TreatmentWorkAccidentTs;
            }
            else if ((_rhs.TreatmentWorkAccidentTs != null) && (TreatmentWorkAccidentTs != null)
                    && !TreatmentWorkAccidentTs.SequenceEqual(_rhs.TreatmentWorkAccidentTs))
            {
                TreatmentWorkAccidentTs = _rhs.TreatmentWorkAccidentTs;
            }
            TreatmentWorkAccidentUs = _rhs.TreatmentWorkAccidentUs;
            TreatmentWorkAccidentDt = _rhs.TreatmentWorkAccidentDt;
            DeclarationSupportType = _rhs.DeclarationSupportType;
            AmoCode = _rhs.AmoCode;
            AmoId = _rhs.AmoId;
            AccidentDate = _rhs.AccidentDate;
            AccidentNumber = _rhs.AccidentNumber;
            AccidentCoveredByShipOwner = _rhs.AccidentCoveredByShipOwner;
            ADRiRightsSupportCode = _rhs.ADRiRightsSupportCode;
        }


        #endregion

        #region TreatmentWaccident initialization

        /// <summary>
        /// The base class runs first, then each field of _rhs is copied only if it differs, and the
        /// return value says whether anything did. Key and stamp fields are touched only when
        /// _includeMedicalProperties is set; the business fields are always compared.
        /// </summary>
        protected override bool InitWith(TreatmentWorkAccident _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges)
        {
            bool _changed = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);
            if (_includeMedicalProperties)
            {
                #region TreatmentWorkAccident primary key
                if (TreatmentWorkAccidentId != _rhs.TreatmentWorkAccidentId)
                {
                    TreatmentWorkAccidentId = _rhs.TreatmentWorkAccidentId;
                    _changed = true;
                }
                // The timestamp is replaced when exactly one side is null or the bytes differ. It
                // counts as a change only if _includeTimeStampChanges is set, so a refresh that
                // only moves the row version can return false.
                if (((TreatmentWorkAccidentTs == null) && (_rhs.TreatmentWorkAccidentTs != null))
                        || ((TreatmentWorkAccidentTs != null) && (_rhs.TreatmentWorkAccidentTs == null)))
                {
                    TreatmentWorkAccidentTs = _rhs.TreatmentWorkAccidentTs;
                    _changed |= _includeTimeStampChanges;
                }
                else if ((_rhs.TreatmentWorkAccidentTs != null) && (TreatmentWorkAccidentTs != null)
                        && !TreatmentWorkAccidentTs.SequenceEqual(_rhs.TreatmentWorkAccidentTs))
                {
                    TreatmentWorkAccidentTs = _rhs.TreatmentWorkAccidentTs;
                    _changed |= _includeTimeStampChanges;
                }
                // An empty user stamp on the source never overwrites a known one. IsSame, by
                // contrast, treats such a pair as different.
                if (TreatmentWorkAccidentUs != _rhs.TreatmentWorkAccidentUs
                        && _rhs.TreatmentWorkAccidentUs != Guid.Empty)
                {
                    TreatmentWorkAccidentUs = _rhs.TreatmentWorkAccidentUs;
                    _changed = true;
                }
                // The whole-millisecond part is stripped before comparing. For example,
                // 10:00:00.250 and 10:00:00.900 both become 10:00:00 and count as equal. When they
                // differ, the full value, milliseconds included, is copied.
                if (TreatmentWorkAccidentDt.AddMilliseconds(-TreatmentWorkAccidentDt.Millisecond)
                        != _rhs.TreatmentWorkAccidentDt.AddMilliseconds(-_rhs.TreatmentWorkAccidentDt.Millisecond))
                {
                    TreatmentWorkAccidentDt = _rhs.TreatmentWorkAccidentDt;
                    _changed = true;
                }
                #endregion
            }

            if (DeclarationSupportType != _rhs.DeclarationSupportType)
            {
                DeclarationSupportType = _rhs.DeclarationSupportType;
                _changed = true;
            }
            if (AmoCode != _rhs.AmoCode)
            {
                AmoCode = _rhs.AmoCode;
                _changed = true;
            }
            if (AmoId != _rhs.AmoId)
            {
                AmoId = _rhs.AmoId;
                _changed = true;
            }
            // Same millisecond-insensitive comparison as the stamp date above.
            if (AccidentDate.AddMilliseconds(-AccidentDate.Millisecond)
                    != _rhs.AccidentDate.AddMilliseconds(-_rhs.AccidentDate.Millisecond))
            {
                AccidentDate = _rhs.AccidentDate;
                _changed = true;
            }
            if (AccidentNumber != _rhs.AccidentNumber)
            {
                AccidentNumber = _rhs.AccidentNumber;
                _changed = true;
            }
            if (AccidentCoveredByShipOwner != _rhs.AccidentCoveredByShipOwner)
            {
                AccidentCoveredByShipOwner = _rhs.AccidentCoveredByShipOwner;
                _changed = true;
            }
            if (ADRiRightsSupportCode != _rhs.ADRiRightsSupportCode)
            {
                ADRiRightsSupportCode = _rhs.ADRiRightsSupportCode;
                _changed = true;
            }
            // Navigation data is taken over by reference from _rhs, not copied, and is reported as
            // a change without comparing contents.
            if (_includeNavigationProperties)
            {
                // We replace older data by new ones
                _changed = true;

                Prescriptions = _rhs.Prescriptions;
                Invoices = _rhs.Invoices;
                Amo = _rhs.Amo;
            }

            return _changed;
        }

        /// <summary>
        /// Three-way merge of the business fields. An edit survives only when the edited value
        /// differs from the historical one and the updated value still equals it; otherwise the
        /// updated value wins, including when both sides changed. Example: historical AmoCode "A",
        /// edited "B", updated "A" gives "B"; with updated "C" it gives "C". Key, stamps and
        /// navigation are not merged here.
        /// </summary>
        protected override void Merge(TreatmentWorkAccident _historycalEntity, TreatmentWorkAccident _updatedEntity, TreatmentWorkAccident _editedEntity)
        {
            base.Merge(_historycalEntity, _updatedEntity, _editedEntity);
            if (_historycalEntity.DeclarationSupportType != _editedEntity.DeclarationSupportType)
            {
                if (_historycalEntity.DeclarationSupportType == _updatedEntity.DeclarationSupportType)
                    DeclarationSupportType = _editedEntity.DeclarationSupportType;
                else
                    DeclarationSupportType = _updatedEntity.DeclarationSupportType;
            }
            else
                DeclarationSupportType = _updatedEntity.DeclarationSupportType;
            if (_historycalEntity.AmoCode != _editedEntity.AmoCode)
            {
                if (_historycalEntity.AmoCode == _updatedEntity.AmoCode)
                    AmoCode = _editedEntity.AmoCode;
                else
                    AmoCode = _updatedEntity.AmoCode;
            }
            else
                AmoCode = _updatedEntity.AmoCode;
            if (_historycalEntity.AmoId != _editedEntity.AmoId)
            {
                if (_historycalEntity.AmoId == _updatedEntity.AmoId)
                    AmoId = _editedEntity.AmoId;
                else
                    AmoId = _updatedEntity.AmoId;
            }
            else
                AmoId = _updatedEntity.AmoId;
            // Unlike InitWith and IsSame, this compares dates with full precision, so a
            // millisecond-only difference counts as an edit.
            if (_historycalEntity.AccidentDate != _editedEntity.AccidentDate)
            {
                if (_historycalEntity.AccidentDate == _updatedEntity.AccidentDate)
                    AccidentDate = _editedEntity.AccidentDate;
                else
                    AccidentDate = _updatedEntity.AccidentDate;
            }
            else
                AccidentDate = _updatedEntity.AccidentDate;
            if (_historycalEntity.AccidentNumber != _editedEntity.AccidentNumber)
            {
                if (_historycalEntity.AccidentNumber == _updatedEntity.AccidentNumber)
                    AccidentNumber = _editedEntity.AccidentNumber;
                else
                    AccidentNumber = _updatedEntity.AccidentNumber;
            }
            else
                AccidentNumber = _updatedEntity.AccidentNumber;
            if (_historycalEntity.AccidentCoveredByShipOwner != _editedEntity.AccidentCoveredByShipOwner)
            {
                if (_historycalEntity.AccidentCoveredByShipOwner == _updatedEntity.AccidentCoveredByShipOwner)
                    AccidentCoveredByShipOwner = _editedEntity.AccidentCoveredByShipOwner;
                else
                    AccidentCoveredByShipOwner = _updatedEntity.AccidentCoveredByShipOwner;
            }
            else
                AccidentCoveredByShipOwner = _updatedEntity.AccidentCoveredByShipOwner;
            if (_historycalEntity.ADRiRightsSupportCode != _editedEntity.ADRiRightsSupportCode)
            {
                if (_historycalEntity.ADRiRightsSupportCode == _updatedEntity.ADRiRightsSupportCode)
                    ADRiRightsSupportCode = _editedEntity.ADRiRightsSupportCode;
                else
                    ADRiRightsSupportCode = _updatedEntity.ADRiRightsSupportCode;
            }
            else
                ADRiRightsSupportCode = _updatedEntity.ADRiRightsSupportCode;
        }


        #endregion

        #region Data comparison

        /// <summary>
        /// Returns false at the first difference, starting with the base class check. Key and stamp
        /// fields are compared only with _includeMedicalProperties. Navigation data is never
        /// compared.
        /// </summary>
        public override Boolean IsSame(TreatmentWorkAccident _rhs, bool _includeMedicalProperties)
        {
            if (base.IsSame(_rhs, _includeMedicalProperties) == false)
                return false;
            if(_includeMedicalProperties)
            {
                if (TreatmentWorkAccidentId != _rhs.TreatmentWorkAccidentId)
                    return false;
                // Two null timestamps are equal, a single null is a difference, and otherwise the
                // bytes are compared in order.
                if ((((TreatmentWorkAccidentTs == null) && (_rhs.TreatmentWorkAccidentTs != null))
                        || ((TreatmentWorkAccidentTs != null) && (_rhs.TreatmentWorkAccidentTs == null))
                        || ((TreatmentWorkAccidentTs != null) && (_rhs.TreatmentWorkAccidentTs != null)
                        && !TreatmentWorkAccidentTs.SequenceEqual(_rhs.TreatmentWorkAccidentTs))))
                    return false;
                // Compared strictly, so Guid.Empty against a set stamp is a difference even though
                // InitWith would not copy the empty value.
                if (TreatmentWorkAccidentUs != _rhs.TreatmentWorkAccidentUs)
                    return false;
                if (TreatmentWorkAccidentDt.AddMilliseconds(-TreatmentWorkAccidentDt.Millisecond)
                        != _rhs.TreatmentWorkAccidentDt.AddMilliseconds(-_rhs.TreatmentWorkAccidentDt.Millisecond))
                    return false;
            }
            if (DeclarationSupportType != _rhs.DeclarationSupportType)
                return false;
            if (AmoCode != _rhs.AmoCode)
                return false;
            if (AmoId != _rhs.AmoId)
                return false;
            if (AccidentDate.AddMilliseconds(-AccidentDate.Millisecond)
                    != _rhs.AccidentDate.AddMilliseconds(-_rhs.AccidentDate.Millisecond))
                return false;
            if (AccidentNumber != _rhs.AccidentNumber)
                return false;
            if (AccidentCoveredByShipOwner != _rhs.AccidentCoveredByShipOwner)
                return false;
            if (ADRiRightsSupportCode != _rhs.ADRiRightsSupportCode)
                return false;

            return true;
        }
        #endregion

        #region Data variables

        /// <summary>
        /// Persisted key. The base Id override reads and writes it.
        /// </summary>
        public Guid TreatmentWorkAccidentId { get; set; }
        /// <summary>
        /// Persisted row version, exposed to the base as TimeStampDatas.
        /// </summary>
        public byte[] TreatmentWorkAccidentTs { get; set; }
        /// <summary>
        /// Persisted user stamp, exposed to the base as UserStamp.
        /// </summary>
        public Guid TreatmentWorkAccidentUs { get; set; }
        /// <summary>
        /// Persisted stamp date, exposed to the base as TimeStamp.
        /// </summary>
        public DateTime TreatmentWorkAccidentDt { get; set; }
        public eWorkAccidentSupportType DeclarationSupportType { get; set; }
        /// <summary>
        /// ConvertEmptyStringToNull = false keeps "" from being turned into null by
        /// data-annotation-aware binding, which preserves the empty-string default.
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string AmoCode { get; set; }

        /// <summary>
        /// Nullable foreign key for Amo. Besides direct assignment, it is also written through the
        /// id setter in NavigationProperties.
        /// </summary>
        public Guid? AmoId { get; set; }
        public DateTime AccidentDate { get; set; }
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string AccidentNumber { get; set; }
        public Boolean AccidentCoveredByShipOwner { get; set; }
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string ADRiRightsSupportCode { get; set; }

        #endregion

        #region Navigation properties

        /// <summary>
        /// The private setter means the collection reference is replaced only by InitWith, which
        /// takes _rhs's collection by reference.
        /// </summary>
        [global::SQLite.Ignore]
        public ICollection<Prescription> Prescriptions { get; private set; }

        [global::SQLite.Ignore]
        public ICollection<Invoice> Invoices { get; private set; }

        [global::SQLite.Ignore]
        public Amo Amo { get; set; }

        /// <summary>
        /// Yields Prescriptions and then Invoices as structured-entity sequences.
        /// </summary>
        protected override IEnumerable<IEnumerable<Selvolia.Data.Entity.IStructuredEntity>> NavigationCollections
        {
            get
            {
                return new IEnumerable<Selvolia.Data.Entity.IStructuredEntity>[] { Prescriptions, Invoices };
            }
        }
        protected override IEnumerable<Selvolia.Data.Entity.NavigationProperty> NavigationProperties
        {
            get
            {
                // The single Amo link is described by three lambdas: one assigns Amo, casting the
                // entity to Amo (a cast that throws for any other type), one reads Amo, and one
                // writes AmoId.
                return new Selvolia.Data.Entity.NavigationProperty[]
                {
                    new Selvolia.Data.Entity.NavigationProperty(_e=>Amo=(Amo)_e,()=>Amo,_id=>AmoId=_id),
                };
            }
        }


        #endregion
    }
}
