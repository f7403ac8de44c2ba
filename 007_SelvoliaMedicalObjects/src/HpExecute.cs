/*
 * Stores, as a SQLite-mapped row, a link from a PhysicalHp to a HolderHp with a display name and a
 * status, and supplies the change-tracking overrides EvbeTecMobileObject declares. The generic Id,
 * TimeStamp, UserStamp and TimeStampDatas members are aliases of the HpExecute-prefixed columns.
 * InitWith copies fields from another instance and reports whether anything changed, Merge
 * resolves a three-way merge field by field, and IsSame compares two instances; each calls the
 * base implementation before handling this type's own fields. The two Hp links and seven child
 * collections live in memory only and are exposed through NavigationProperties and
 * NavigationCollections.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;
using SQLite;
using Selvolia.Data.Entity;

namespace Selvolia.Medical.Objects
{
    [Table("HpExecute")]
    public class HpExecute : EvbeTecMobileObject<HpExecute>
    {
        #region Constructors
        /// <summary>
        /// Name starts as an empty string and every collection as an empty HashSet, so a newly
        /// built instance has no null collection; the stamp array stays null.
        /// </summary>
        public HpExecute()
        {
            Name = "";

            Rdvs = new HashSet<Rdv>();
            InvoiceItems = new HashSet<InvoiceItem>();
            TreatmentCareAgreements = new HashSet<TreatmentCareAgreement>();
            Plannings = new HashSet<Planning>();
            Treatments = new HashSet<Treatment>();
            InvoicedRdvs = new HashSet<Rdv>();
            Replacements = new HashSet<Replacement>();
        }

        /// <summary>
        /// Copies the stored columns only: the Hp links stay null and the collections stay the
        /// fresh empty ones from this(), so a copy carries no navigation data.
        /// </summary>
        public HpExecute(HpExecute _rhs)
            : this()
        {
            this.HpExecuteId = _rhs.HpExecuteId;
            // Right after this() the local stamp is null, so the first branch assigns _rhs's array
            // whenever it has one; the array reference is shared, not cloned, and a null source
            // leaves the stamp null.
            if ((HpExecuteTs == null) && (_rhs.HpExecuteTs != null)
                || (HpExecuteTs != null) && (_rhs.HpExecuteTs == null))
            {
                this.HpExecuteTs = _rhs.HpExecuteTs;
            }
            else if ((_rhs.HpExecuteTs != null) && (HpExecuteTs != null) && (!HpExecuteTs.SequenceEqual(_rhs.HpExecuteTs)))
            {
                this.HpExecuteTs = _rhs.HpExecuteTs;
            }
            this.HpExecuteUs = _rhs.HpExecuteUs;
            this.HpExecuteDt = _rhs.HpExecuteDt;
            this.PhysicalHpId = _rhs.PhysicalHpId;
            this.HolderHpId = _rhs.HolderHpId;
            this.Name = _rhs.Name;
            this.SubstituteWithCpsSessionStatus = _rhs.SubstituteWithCpsSessionStatus;
        }
        #endregion

        #region Mobile
        [Ignore]
        public override Guid Id
        {
            get { return HpExecuteId; }
            set { HpExecuteId = value; }
        }
        [Ignore]
        public override byte[] TimeStampDatas
        {
            get { return HpExecuteTs; }
            set { HpExecuteTs = value; }
        }
        [Ignore]
        public override DateTime TimeStamp
        {
            get { return HpExecuteDt; }
            set { HpExecuteDt = value; }
        }
        [Ignore]
        public override Guid UserStamp
        {
            get { return HpExecuteUs; }
            set { HpExecuteUs = value; }
        }
        /// <summary>
        /// MedicalType is a fixed tag and ContainsHealthData a fixed false; neither depends on the
        /// instance's data.
        /// </summary>
        [Ignore]
        public override eMedicalType MedicalType
        {
            get { return eMedicalType.HpExecute; }
        }
        [Ignore]
        public override bool ContainsHealthData
        {
            get { return false; }
        }
        #endregion

        #region Exended
        /// <summary>
        /// Needs PhysicalHp loaded. The branch compares ids, not loaded objects, so matching ids
        /// return the physical name even when HolderHp is null; with different ids HolderHp must be
        /// loaded too, and the result is "X rpl. Y" with X the physical and Y the holder name.
        /// </summary>
        public string FullName
        {
            get
            {
                if (PhysicalHp == null)
                    return null;
                else if (HolderHpId == PhysicalHpId)
                    return PhysicalHpFullName;
                else if (HolderHp == null)
                    return null;
                else
                    return String.Format("{0} rpl. {1}", PhysicalHpFullName, HolderHpFullName);
            }
        }
        /// <summary>
        /// Same branching as FullName, built from each Hp's Initials instead of the full names.
        /// </summary>
        public string Initials
        {
            get
            {
                if (PhysicalHp == null)
                    return null;
                else if (HolderHpId == PhysicalHpId)
                    return PhysicalHp.Initials;
                else if (HolderHp == null)
                    return null;
                else
                    return String.Format("{0} rpl. {1}", PhysicalHp.Initials, HolderHp.Initials);
            }
        }
        /// <summary>
        /// Both name helpers return null, not an exception, when the matching Hp link has not been
        /// loaded.
        /// </summary>
        public string PhysicalHpFullName
        {
            get
            {
                return (PhysicalHp == null) ? null : PhysicalHp.GetFullNameFriendly();
            }
        }
        public string HolderHpFullName
        {
            get
            {
                return (HolderHp == null) ? null : HolderHp.GetFullNameFriendly();
            }
        }
        #endregion

        #region EvbeTec (Entity)
        public Guid HpExecuteId { get; set; }
        public byte[] HpExecuteTs { get; set; }
        public Guid HpExecuteUs { get; set; }
        public DateTime HpExecuteDt { get; set; }

        public Guid PhysicalHpId { get; set; }
        public Guid HolderHpId { get; set; }

        /// <summary>
        /// Keeps an empty Name as "" instead of converting it to null, matching the default
        /// constructor.
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public String Name { get; set; }

        public eSubstituteWithCpsSessionStatus SubstituteWithCpsSessionStatus { get; set; }

        [Ignore]
        public Hp HolderHp { get; set; }
        [Ignore]
        public Hp PhysicalHp { get; set; }

        /// <summary>
        /// The private setters leave InitWith as the only code that swaps a whole collection; other
        /// code can only change the contents of the existing set.
        /// </summary>
        [Ignore]
        public ICollection<Rdv> Rdvs { get; private set; }
        [Ignore]
        public ICollection<InvoiceItem> InvoiceItems { get; private set; }
        [Ignore]
        public ICollection<TreatmentCareAgreement> TreatmentCareAgreements { get; private set; }
        [Ignore]
        public ICollection<Planning> Plannings { get; private set; }
        [Ignore]
        public ICollection<Treatment> Treatments { get; private set; }
        [Ignore]
        public ICollection<Rdv> InvoicedRdvs { get; private set; }
        [Ignore]
        public ICollection<Replacement> Replacements { get; private set; }

        /// <summary>
        /// Returns the live collection instances in a fixed order; Rdvs and InvoicedRdvs are
        /// separate sets of the same Rdv type.
        /// </summary>
        protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections
        {
            get
            {
                return new IEnumerable<IStructuredEntity>[] {
                    Rdvs,
                    InvoiceItems,
                    TreatmentCareAgreements,
                    Plannings,
                    Treatments,
                    InvoicedRdvs,
                    Replacements
                };
            }
        }
        /// <summary>
        /// Each entry pairs a setter and a getter for the loaded Hp with a setter for its
        /// foreign-key id.
        /// </summary>
        protected override IEnumerable<NavigationProperty> NavigationProperties
        {
            get
            {
                return new NavigationProperty[] {
                    new NavigationProperty(e => HolderHp = (Hp)e, ()=> HolderHp, id => HolderHpId = id),
                    new NavigationProperty(e => PhysicalHp = (Hp)e, ()=> PhysicalHp, id => PhysicalHpId = id),
                };
            }
        }

        /// <summary>
        /// Returns true when this call changed something worth propagating, starting from the base
        /// result. Identity and stamp columns are compared only when _includeMedicalProperties is
        /// set, the four data columns always, and navigation data is copied only when
        /// _includeNavigationProperties is set.
        /// </summary>
        protected override bool InitWith(HpExecute _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges)
        {
            bool doPropagateChanges = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);

            if (_includeMedicalProperties)
            {
                if (HpExecuteId != _rhs.HpExecuteId)
                {
                    HpExecuteId = _rhs.HpExecuteId;
                    doPropagateChanges = true;
                }
                // A stamp going from null to non-null, from non-null to null, or differing byte by
                // byte is copied, but counts as a change only when _includeTimeStampChanges is
                // set.
                if ((HpExecuteTs == null) && (_rhs.HpExecuteTs != null)
                    || (HpExecuteTs != null) && (_rhs.HpExecuteTs == null))
                {
                    HpExecuteTs = _rhs.HpExecuteTs;
                    doPropagateChanges |= _includeTimeStampChanges;
                }
                else if ((_rhs.HpExecuteTs != null) && (HpExecuteTs != null) && (!HpExecuteTs.SequenceEqual(_rhs.HpExecuteTs)))
                {
                    HpExecuteTs = _rhs.HpExecuteTs;
                    doPropagateChanges |= _includeTimeStampChanges;
                }
                // An empty Guid from _rhs never overwrites the local user stamp, so a source
                // without one keeps the existing value.
                if ((HpExecuteUs != _rhs.HpExecuteUs) && (_rhs.HpExecuteUs != Guid.Empty))
                {
                    HpExecuteUs = _rhs.HpExecuteUs;
                    doPropagateChanges = true;
                }
                // Each side has its Millisecond part subtracted first, so 10:00:00.120 and
                // 10:00:00.950 count as equal and the local value stays; when they differ, the
                // full source value, milliseconds included, is copied.
                if (HpExecuteDt.AddMilliseconds(-HpExecuteDt.Millisecond) != _rhs.HpExecuteDt.AddMilliseconds(-_rhs.HpExecuteDt.Millisecond))
                {
                    HpExecuteDt = _rhs.HpExecuteDt;
                    doPropagateChanges = true;
                }
            }
            if (PhysicalHpId != _rhs.PhysicalHpId)
            {
                PhysicalHpId = _rhs.PhysicalHpId;
                doPropagateChanges = true;
            }
            if (HolderHpId != _rhs.HolderHpId)
            {
                HolderHpId = _rhs.HolderHpId;
                doPropagateChanges = true;
            }
            if (Name != _rhs.Name)
            {
                Name = _rhs.Name;
                doPropagateChanges = true;
            }
            if (SubstituteWithCpsSessionStatus != _rhs.SubstituteWithCpsSessionStatus)
            {
                SubstituteWithCpsSessionStatus = _rhs.SubstituteWithCpsSessionStatus;
                doPropagateChanges = true;
            }
            // Including navigation data always reports a change, even when the same objects are
            // assigned again.
            if (_includeNavigationProperties)
            {
                doPropagateChanges = true;

                HolderHp = _rhs.HolderHp;
                PhysicalHp = _rhs.PhysicalHp;

                // Collections are taken by reference, so both instances then share the same sets
                // and an edit through one shows in the other.
                Rdvs = _rhs.Rdvs;
                InvoiceItems = _rhs.InvoiceItems;
                TreatmentCareAgreements = _rhs.TreatmentCareAgreements;
                Plannings = _rhs.Plannings;
                Treatments = _rhs.Treatments;
                InvoicedRdvs = _rhs.InvoicedRdvs;
                Replacements = _rhs.Replacements;
            }
            return doPropagateChanges;
        }

        /// <summary>
        /// Three-way merge into this instance, per field: when _editedEntity changed a field away
        /// from _historycalEntity and _updatedEntity did not, the edited value is kept; in every
        /// other case, including when both changed it, the updated value wins. Example: Name
        /// historical "A", edited "B", updated "A" gives "B"; updated "C" instead gives "C".
        /// </summary>
        protected override void Merge(HpExecute _historycalEntity, HpExecute _updatedEntity, HpExecute _editedEntity)
        {
            base.Merge(_historycalEntity, _updatedEntity, _editedEntity);

            if (_historycalEntity.PhysicalHpId != _editedEntity.PhysicalHpId)
            {
                if (_historycalEntity.PhysicalHpId == _updatedEntity.PhysicalHpId)
                    this.PhysicalHpId = _editedEntity.PhysicalHpId;
                else
                    this.PhysicalHpId = _updatedEntity.PhysicalHpId;
            }
            else
                this.PhysicalHpId = _updatedEntity.PhysicalHpId;
            if (_historycalEntity.HolderHpId != _editedEntity.HolderHpId)
            {
                if (_historycalEntity.HolderHpId == _updatedEntity.HolderHpId)
                    this.HolderHpId = _editedEntity.HolderHpId;
                else
                    this.HolderHpId = _updatedEntity.HolderHpId;
            }
            else
                this.HolderHpId = _updatedEntity.HolderHpId;
            if (_historycalEntity.Name != _editedEntity.Name)
            {
                if (_historycalEntity.Name == _updatedEntity.Name)
                    this.Name = _editedEntity.Name;
                else
                    this.Name = _updatedEntity.Name;
            }
            else
                this.Name = _updatedEntity.Name;
            // Id, stamps and navigation data are not merged by this method.
            if (_historycalEntity.SubstituteWithCpsSessionStatus != _editedEntity.SubstituteWithCpsSessionStatus)
            {
                if (_historycalEntity.SubstituteWithCpsSessionStatus == _updatedEntity.SubstituteWithCpsSessionStatus)
                    this.SubstituteWithCpsSessionStatus = _editedEntity.SubstituteWithCpsSessionStatus;
                else
                    this.SubstituteWithCpsSessionStatus = _updatedEntity.SubstituteWithCpsSessionStatus;
            }
            else
                this.SubstituteWithCpsSessionStatus = _updatedEntity.SubstituteWithCpsSessionStatus;
        }

        /// <summary>
        /// True only when the base comparison passes and every compared field matches; navigation
        /// data is never compared, and identity and stamp columns only when
        /// _includeMedicalProperties is set.
        /// </summary>
        public override bool IsSame(HpExecute _rhs, bool _includeMedicalProperties)
        {
            if (!base.IsSame(_rhs, _includeMedicalProperties))
                return false;
            if (_includeMedicalProperties)
            {
                if (HpExecuteId != _rhs.HpExecuteId)
                    return false;
                if ((HpExecuteTs == null) && (_rhs.HpExecuteTs != null)
                    || (HpExecuteTs != null) && (_rhs.HpExecuteTs == null))
                {
                    return false;
                }
                if ((_rhs.HpExecuteTs != null) && (HpExecuteTs != null) && (!HpExecuteTs.SequenceEqual(_rhs.HpExecuteTs)))
                    return false;
                // Unlike InitWith, an empty user stamp is not skipped here, so an empty Guid
                // against a set one makes the instances differ.
                if (HpExecuteUs != _rhs.HpExecuteUs)
                    return false;
                if (HpExecuteDt.AddMilliseconds(-HpExecuteDt.Millisecond) != _rhs.HpExecuteDt.AddMilliseconds(-_rhs.HpExecuteDt.Millisecond))
                    return false;
            }
            if (PhysicalHpId != _rhs.PhysicalHpId)
                return false;
            if (HolderHpId != _rhs.HolderHpId)
                return false;
            if (Name != _rhs.Name)
                return false;
            if (SubstituteWithCpsSessionStatus != _rhs.SubstituteWithCpsSessionStatus)
                return false;

            return true;
        }
        #endregion
    }
}
