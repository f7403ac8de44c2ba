/*
 * Maps one row of health data to a SQLite table and keeps it in step with other copies of the same
 * record. The base class's generic identity, timestamp and user-stamp members are redirected to
 * the VitaleAmc* auto-properties, and one navigation link points to a VitaleBeneficiary. InitWith
 * copies another instance field by field and reports whether anything changed, IsSame runs the
 * same comparisons without writing, and Merge settles a three-way conflict between a historical,
 * an updated and an edited copy. Each override calls its base version first, and date comparisons
 * in InitWith and IsSame ignore the millisecond component.
 */
#region INCLUDES
using Selvolia.Data.Entity;
using Selvolia.Medical.Contract;
using Selvolia.Dmp.Contract;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using SQLite;

#endregion

namespace Selvolia.Medical.Objects
{
    /// <summary>
    /// The SQLite attribute names the table. Each [Ignore] property below is left out of the column
    /// mapping, so identity and stamps are stored only once, through the VitaleAmc*
    /// auto-properties.
    /// </summary>
    [Table("VitaleAmc")]
    public class VitaleAmc : EvbeTecMobileObject<VitaleAmc>
    {
        /// <summary>
        /// Id reads and writes VitaleAmcId, so setting either one changes both. The id callback in
        /// NavigationProperties writes that same property.
        /// </summary>
        [Ignore]
        public override Guid Id
        {
            get { return VitaleAmcId; }
            set { VitaleAmcId = value; }
        }

        /// <summary>
        /// The base's timestamp bytes live in VitaleAmcTs; the getter returns the stored array
        /// itself, not a clone.
        /// </summary>
        [Ignore]
        public override byte[] TimeStampDatas
        {
            get { return VitaleAmcTs; }
            set { VitaleAmcTs = value; }
        }
        
        /// <summary>
        /// The base's DateTime stamp is stored in VitaleAmcDt.
        /// </summary>
        [Ignore]
        public override DateTime TimeStamp
        {
            get { return VitaleAmcDt; }
            set { VitaleAmcDt = value; }
        }

        /// <summary>
        /// The base's user stamp is stored in VitaleAmcUs.
        /// </summary>
        [Ignore]
        public override Guid UserStamp
        {
            get { return VitaleAmcUs; }
            set { VitaleAmcUs = value; }
        }

        
        /// <summary>
        /// Read-only constant: every instance reports eMedicalType.VitaleAmc, and there is no
        /// setter to change it.
        /// </summary>
        [Ignore]
        public override eMedicalType MedicalType
        {
            get { return eMedicalType.VitaleAmc; }
        }

        
        /// <summary>
        /// Returns true for every instance, with no per-object condition.
        /// </summary>
        [Ignore]
        public override bool ContainsHealthData
        {
            get { return true; }
        }
        

        /// <summary>
        /// Sets each string column to an empty string rather than null. ValidityBegin, ValidityEnd
        /// and VitaleBeneficiary are not assigned here.
        /// </summary>
        public VitaleAmc()
            : base()
        {
            AmcCode = System.String.Empty;
            VitaleEdi = System.String.Empty;
            MembershipNumber = System.String.Empty;
            ProcessingIndicator = System.String.Empty;
            RoutingCode = System.String.Empty;
            HostIdentifier = System.String.Empty;
            DomainName = System.String.Empty;
            StsSwitchCode = System.String.Empty;
            AssociatedServicesType = System.String.Empty;
            AssociatedServicesContract = System.String.Empty;
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so every string starts empty before _rhs
        /// values overwrite it. It copies the stored columns but not VitaleBeneficiary, and a null
        /// _rhs makes the first member access throw.
        /// </summary>
        public VitaleAmc(VitaleAmc _rhs)
            : this()
        {
            this.VitaleAmcId = _rhs.VitaleAmcId;
            // Whenever the two arrays differ (one null, or contents unequal), the _rhs array
            // reference is assigned and then shared by both objects. When they already match, the
            // current array is kept.
            if (this.VitaleAmcTs == null && _rhs.VitaleAmcTs != null || this.VitaleAmcTs != null && _rhs.VitaleAmcTs == null)
            {
                this.VitaleAmcTs = _rhs.VitaleAmcTs;
            }
            else if (_rhs.VitaleAmcTs != null && this.VitaleAmcTs != null && !this.VitaleAmcTs.SequenceEqual(_rhs.VitaleAmcTs))
            {
                this.VitaleAmcTs = _rhs.VitaleAmcTs;
            }
            this.VitaleAmcUs = _rhs.VitaleAmcUs;
            this.VitaleAmcDt = _rhs.VitaleAmcDt;
            this.AmcCode = _rhs.AmcCode;
            this.VitaleEdi = _rhs.VitaleEdi;
            this.MembershipNumber = _rhs.MembershipNumber;
            this.ProcessingIndicator = _rhs.ProcessingIndicator;
            this.ValidityBegin = _rhs.ValidityBegin;
            this.ValidityEnd = _rhs.ValidityEnd;
            this.RoutingCode = _rhs.RoutingCode;
            this.HostIdentifier = _rhs.HostIdentifier;
            this.DomainName = _rhs.DomainName;
            this.StsSwitchCode = _rhs.StsSwitchCode;
            this.AssociatedServicesType = _rhs.AssociatedServicesType;
            this.AssociatedServicesContract = _rhs.AssociatedServicesContract;
        }

        /// <summary>
        /// Pulls values from _rhs into this instance and returns true if at least one counted
        /// change was made. Identity and stamp fields are copied only when
        /// _includeMedicalProperties is set, while the business strings and validity dates are
        /// always compared and copied.
        /// </summary>
        protected override bool InitWith(VitaleAmc _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges)
        {
            // The base result seeds lModified, so a change reported by the base keeps the return
            // value true even when nothing below differs.
            var lModified = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);
            if (_includeMedicalProperties)
            {
                if (this.VitaleAmcId != _rhs.VitaleAmcId)
                {
                    this.VitaleAmcId = _rhs.VitaleAmcId;
                    lModified = true;
                }
                // A differing timestamp is always copied, but it sets lModified only when
                // _includeTimeStampChanges is true. With the flag false, a timestamp-only
                // difference returns false while still updating VitaleAmcTs.
                if (this.VitaleAmcTs == null && _rhs.VitaleAmcTs != null || this.VitaleAmcTs != null && _rhs.VitaleAmcTs == null)
                {
                    this.VitaleAmcTs = _rhs.VitaleAmcTs;
                    lModified |= _includeTimeStampChanges;
                }
                else if (_rhs.VitaleAmcTs != null && this.VitaleAmcTs != null && !this.VitaleAmcTs.SequenceEqual(_rhs.VitaleAmcTs))
                {
                    this.VitaleAmcTs = _rhs.VitaleAmcTs;
                    lModified |= _includeTimeStampChanges;
                }
                // An empty Guid in _rhs never overwrites the current user stamp, so a source
                // without a user stamp leaves the existing one in place.
                if (this.VitaleAmcUs != _rhs.VitaleAmcUs && _rhs.VitaleAmcUs != Guid.Empty)
                {
                    this.VitaleAmcUs = _rhs.VitaleAmcUs;
                    lModified = true;
                }
                // AddMilliseconds(-Millisecond) drops the millisecond component. For example,
                // 10:00:00.750 and 10:00:00.120 both become 10:00:00.000 and are treated as equal,
                // so no copy is made. Ticks finer than one millisecond are not removed.
                if (this.VitaleAmcDt.AddMilliseconds(-this.VitaleAmcDt.Millisecond) != _rhs.VitaleAmcDt.AddMilliseconds(-_rhs.VitaleAmcDt.Millisecond))
                {
                    this.VitaleAmcDt = _rhs.VitaleAmcDt;
                    lModified = true;
                }
            }
            if (this.AmcCode != _rhs.AmcCode)
            {
                this.AmcCode = _rhs.AmcCode;
                lModified = true;
            }
            if (this.VitaleEdi != _rhs.VitaleEdi)
            {
                this.VitaleEdi = _rhs.VitaleEdi;
                lModified = true;
            }
            if (this.MembershipNumber != _rhs.MembershipNumber)
            {
                this.MembershipNumber = _rhs.MembershipNumber;
                lModified = true;
            }
            if (this.ProcessingIndicator != _rhs.ProcessingIndicator)
            {
                this.ProcessingIndicator = _rhs.ProcessingIndicator;
                lModified = true;
            }
            {
                // Same millisecond truncation for the nullable dates. Two nulls compare equal,
                // while null against a value compares unequal and copies the value, null included.
                var left = (ValidityBegin.HasValue) ? (DateTime?)(ValidityBegin.Value.AddMilliseconds(-ValidityBegin.Value.Millisecond)) : null;
                var right = (_rhs.ValidityBegin.HasValue) ? (DateTime?)(_rhs.ValidityBegin.Value.AddMilliseconds(-_rhs.ValidityBegin.Value.Millisecond)) : null;
                if (left != right)
                {
                    this.ValidityBegin = _rhs.ValidityBegin;
                    lModified = true;
                }
            }
            {
                var left = (ValidityEnd.HasValue) ? (DateTime?)(ValidityEnd.Value.AddMilliseconds(-ValidityEnd.Value.Millisecond)) : null;
                var right = (_rhs.ValidityEnd.HasValue) ? (DateTime?)(_rhs.ValidityEnd.Value.AddMilliseconds(-_rhs.ValidityEnd.Value.Millisecond)) : null;
                if (left != right)
                {
                    this.ValidityEnd = _rhs.ValidityEnd;
                    lModified = true;
                }
            }
            if (this.RoutingCode != _rhs.RoutingCode)
            {
                this.RoutingCode = _rhs.RoutingCode;
                lModified = true;
            }
            if (this.HostIdentifier != _rhs.HostIdentifier)
            {
                this.HostIdentifier = _rhs.HostIdentifier;
                lModified = true;
            }
            if (this.DomainName != _rhs.DomainName)
            {
                this.DomainName = _rhs.DomainName;
                lModified = true;
            }
            if (this.StsSwitchCode != _rhs.StsSwitchCode)
            {
                this.StsSwitchCode = _rhs.StsSwitchCode;
                lModified = true;
            }
            if (this.AssociatedServicesType != _rhs.AssociatedServicesType)
            {
                this.AssociatedServicesType = _rhs.AssociatedServicesType;
                lModified = true;
            }
            if (this.AssociatedServicesContract != _rhs.AssociatedServicesContract)
            {
                this.AssociatedServicesContract = _rhs.AssociatedServicesContract;
                lModified = true;
            }
            // With navigation properties requested, the beneficiary reference is copied and
            // lModified is forced to true even if it was already the same object.
            if (_includeNavigationProperties)
            {
                lModified = true;
                this.VitaleBeneficiary = _rhs.VitaleBeneficiary;
            }
            return (lModified);
        }

        /// <summary>
        /// Three-way merge per field. If the edited copy did not change a field from the historical
        /// one, the updated value is taken. If it did change it and the updated copy did not, the
        /// edit wins. If both changed it, the updated value wins. Identity and stamp fields are not
        /// handled here.
        /// </summary>
        protected override void Merge(VitaleAmc _historycalEntity, VitaleAmc _updatedEntity, VitaleAmc _editedEntity)
        {
            base.Merge(_historycalEntity, _updatedEntity, _editedEntity);
            // Trace: historical "A", edited "B", updated "A" gives "B". Historical "A", edited
            // "B", updated "C" gives "C". Historical "A", edited "A", updated "C" gives "C".
            if (_historycalEntity.AmcCode != _editedEntity.AmcCode)
            {
                if (_historycalEntity.AmcCode == _updatedEntity.AmcCode)
                    this.AmcCode = _editedEntity.AmcCode;
                else
                    this.AmcCode = _updatedEntity.AmcCode;
            }
            else
                this.AmcCode = _updatedEntity.AmcCode;
            if (_historycalEntity.VitaleEdi != _editedEntity.VitaleEdi)
            {
                if (_historycalEntity.VitaleEdi == _updatedEntity.VitaleEdi)
                    this.VitaleEdi = _editedEntity.VitaleEdi;
                else
                    this.VitaleEdi = _updatedEntity.VitaleEdi;
            }
            else
                this.VitaleEdi = _updatedEntity.VitaleEdi;
            if (_historycalEntity.MembershipNumber != _editedEntity.MembershipNumber)
            {
                if (_historycalEntity.MembershipNumber == _updatedEntity.MembershipNumber)
                    this.MembershipNumber = _editedEntity.MembershipNumber;
                else
                    this.MembershipNumber = _updatedEntity.MembershipNumber;
            }
            else
                this.MembershipNumber = _updatedEntity.MembershipNumber;
            if (_historycalEntity.ProcessingIndicator != _editedEntity.ProcessingIndicator)
            {
                if (_historycalEntity.ProcessingIndicator == _updatedEntity.ProcessingIndicator)
                    this.ProcessingIndicator = _editedEntity.ProcessingIndicator;
                else
                    this.ProcessingIndicator = _updatedEntity.ProcessingIndicator;
            }
            else
                this.ProcessingIndicator = _updatedEntity.ProcessingIndicator;
            // Unlike InitWith and IsSame, the validity dates are compared at full precision here,
            // so a millisecond-only difference counts as an edit.
            if (_historycalEntity.ValidityBegin != _editedEntity.ValidityBegin)
            {
                if (_historycalEntity.ValidityBegin == _updatedEntity.ValidityBegin)
                    this.ValidityBegin = _editedEntity.ValidityBegin;
                else
                    this.ValidityBegin = _updatedEntity.ValidityBegin;
            }
            else
                this.ValidityBegin = _updatedEntity.ValidityBegin;
            if (_historycalEntity.ValidityEnd != _editedEntity.ValidityEnd)
            {
                if (_historycalEntity.ValidityEnd == _updatedEntity.ValidityEnd)
                    this.ValidityEnd = _editedEntity.ValidityEnd;
                else
                    this.ValidityEnd = _updatedEntity.ValidityEnd;
            }
            else
                this.ValidityEnd = _updatedEntity.ValidityEnd;
            if (_historycalEntity.RoutingCode != _editedEntity.RoutingCode)
            {
                if (_historycalEntity.RoutingCode == _updatedEntity.RoutingCode)
                    this.RoutingCode = _editedEntity.RoutingCode;
                else
                    this.RoutingCode = _updatedEntity.RoutingCode;
            }
            else
                this.RoutingCode = _updatedEntity.RoutingCode;
            if (_historycalEntity.HostIdentifier != _editedEntity.HostIdentifier)
            {
                if (_historycalEntity.HostIdentifier == _updatedEntity.HostIdentifier)
                    this.HostIdentifier = _editedEntity.HostIdentifier;
                else
                    this.HostIdentifier = _updatedEntity.HostIdentifier;
            }
            else
                this.HostIdentifier = _updatedEntity.HostIdentifier;
            if (_historycalEntity.DomainName != _editedEntity.DomainName)
            {
                if (_historycalEntity.DomainName == _updatedEntity.DomainName)
                    this.DomainName = _editedEntity.DomainName;
                else
                    this.DomainName = _updatedEntity.DomainName;
            }
            else
                this.DomainName = _updatedEntity.DomainName;
            if (_historycalEntity.StsSwitchCode != _editedEntity.StsSwitchCode)
            {
                if (_historycalEntity.StsSwitchCode == _updatedEntity.StsSwitchCode)
                    this.StsSwitchCode = _editedEntity.StsSwitchCode;
                else
                    this.StsSwitchCode = _updatedEntity.StsSwitchCode;
            }
            else
                this.StsSwitchCode = _updatedEntity.StsSwitchCode;
            if (_historycalEntity.AssociatedServicesType != _editedEntity.AssociatedServicesType)
            {
                if (_historycalEntity.AssociatedServicesType == _updatedEntity.AssociatedServicesType)
                    this.AssociatedServicesType = _editedEntity.AssociatedServicesType;
                else
                    this.AssociatedServicesType = _updatedEntity.AssociatedServicesType;
            }
            else
                this.AssociatedServicesType = _updatedEntity.AssociatedServicesType;
            if (_historycalEntity.AssociatedServicesContract != _editedEntity.AssociatedServicesContract)
            {
                if (_historycalEntity.AssociatedServicesContract == _updatedEntity.AssociatedServicesContract)
                    this.AssociatedServicesContract = _editedEntity.AssociatedServicesContract;
                else
                    this.AssociatedServicesContract = _updatedEntity.AssociatedServicesContract;
            }
            else
                this.AssociatedServicesContract = _updatedEntity.AssociatedServicesContract;
        }

        /// <summary>
        /// Runs the InitWith comparisons without assigning anything and returns false at the first
        /// mismatch. VitaleBeneficiary is never compared.
        /// </summary>
        public override bool IsSame(VitaleAmc _rhs, bool _includeMedicalProperties)
        {
            // A mismatch found by the base ends the check before any field of this class is
            // compared.
            if (!base.IsSame(_rhs, _includeMedicalProperties))
                return false;
            if (_includeMedicalProperties)
            {
                if (this.VitaleAmcId != _rhs.VitaleAmcId)
                    return false;
                // The timestamps match when both are null or both hold equal byte sequences. A
                // null array against a non-null one, including an empty one, is a mismatch.
                if (this.VitaleAmcTs == null && _rhs.VitaleAmcTs != null || this.VitaleAmcTs != null && _rhs.VitaleAmcTs == null || this.VitaleAmcTs != null && _rhs.VitaleAmcTs != null && !this.VitaleAmcTs.SequenceEqual(_rhs.VitaleAmcTs))
                    return false;
                // An empty Guid on _rhs is not skipped here as it is in InitWith, so after
                // InitWith from a source with an empty user stamp this check can still return
                // false.
                if (this.VitaleAmcUs != _rhs.VitaleAmcUs)
                    return false;
                // Same millisecond truncation as InitWith, so both methods agree on when the stamp
                // date counts as equal.
                if (this.VitaleAmcDt.AddMilliseconds(-this.VitaleAmcDt.Millisecond) != _rhs.VitaleAmcDt.AddMilliseconds(-_rhs.VitaleAmcDt.Millisecond))
                    return false;
            }
            if (this.AmcCode != _rhs.AmcCode)
                return false;
            if (this.VitaleEdi != _rhs.VitaleEdi)
                return false;
            if (this.MembershipNumber != _rhs.MembershipNumber)
                return false;
            if (this.ProcessingIndicator != _rhs.ProcessingIndicator)
                return false;
            {
                // Nullable validity dates are truncated to the second before comparing, and two
                // nulls count as equal.
                var left = (ValidityBegin.HasValue) ? (DateTime?)(ValidityBegin.Value.AddMilliseconds(-ValidityBegin.Value.Millisecond)) : null;
                var right = (_rhs.ValidityBegin.HasValue) ? (DateTime?)(_rhs.ValidityBegin.Value.AddMilliseconds(-_rhs.ValidityBegin.Value.Millisecond)) : null;
                if (left != right)
                    return false;
            }
            {
                var left = (ValidityEnd.HasValue) ? (DateTime?)(ValidityEnd.Value.AddMilliseconds(-ValidityEnd.Value.Millisecond)) : null;
                var right = (_rhs.ValidityEnd.HasValue) ? (DateTime?)(_rhs.ValidityEnd.Value.AddMilliseconds(-_rhs.ValidityEnd.Value.Millisecond)) : null;
                if (left != right)
                    return false;
            }
            if (this.RoutingCode != _rhs.RoutingCode)
                return false;
            if (this.HostIdentifier != _rhs.HostIdentifier)
                return false;
            if (this.DomainName != _rhs.DomainName)
                return false;
            if (this.StsSwitchCode != _rhs.StsSwitchCode)
                return false;
            if (this.AssociatedServicesType != _rhs.AssociatedServicesType)
                return false;
            if (this.AssociatedServicesContract != _rhs.AssociatedServicesContract)
                return false;
            return (true);
        }

        /// <summary>
        /// Backing column for Id and for the id callback in NavigationProperties.
        /// </summary>
        public Guid VitaleAmcId { get; set; }
        /// <summary>
        /// Backing column for TimeStampDatas. It may be null, and the copy and compare logic
        /// handles null on either side.
        /// </summary>
        public byte[] VitaleAmcTs { get; set; }
        public Guid VitaleAmcUs { get; set; }
        public DateTime VitaleAmcDt { get; set; }

        /// <summary>
        /// ConvertEmptyStringToNull = false keeps empty strings as empty during data-annotation
        /// binding, matching the constructor's empty defaults.
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string AmcCode { get; set; }
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string VitaleEdi { get; set; }
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string MembershipNumber { get; set; }
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string ProcessingIndicator { get; set; }
        /// <summary>
        /// Validity dates are optional. InitWith and IsSame ignore differences in milliseconds, but
        /// Merge does not.
        /// </summary>
        public Nullable<System.DateTime> ValidityBegin { get; set; }
        public Nullable<System.DateTime> ValidityEnd { get; set; }
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string RoutingCode { get; set; }
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string HostIdentifier { get; set; }
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string DomainName { get; set; }
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string StsSwitchCode { get; set; }
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string AssociatedServicesType { get; set; }
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string AssociatedServicesContract { get; set; }
        /// <summary>
        /// Not stored as a column. It is set through InitWith, when navigation properties are
        /// included, or through the setter callback in NavigationProperties.
        /// </summary>
        [Ignore]
        public VitaleBeneficiary VitaleBeneficiary { get; set; }

        /// <summary>
        /// Returns an empty array, so this type exposes no child collections to the base.
        /// </summary>
        protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections
        {
            get
            {
                return (new IEnumerable<IStructuredEntity>[] {
                });
            }
        }

        /// <summary>
        /// A single navigation entry. Its first lambda stores the given entity as
        /// VitaleBeneficiary, the second reads it back, and the third writes the given id into
        /// VitaleAmcId.
        /// </summary>
        protected override IEnumerable<NavigationProperty> NavigationProperties
        {
            get
            {
                return (new NavigationProperty[] {
                    new NavigationProperty(
                    e => this.VitaleBeneficiary = ((VitaleBeneficiary) e),
                    () => this.VitaleBeneficiary, id => this.VitaleAmcId = id),
                });
            }
        }
    }
}
