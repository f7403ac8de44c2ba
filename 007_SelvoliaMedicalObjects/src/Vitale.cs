/*
 * Defines the Vitale record stored in the SQLite table "Vitale": a key, a byte-array timestamp, a
 * user stamp, a date stamp, a link to a Patient, and a set of string, short and date fields. The
 * two constructors build an empty or copied instance. InitWith pulls values from another instance
 * and reports whether anything changed. Merge resolves a three-way edit conflict, and IsSame
 * compares two instances, both field by field. Setting Id pushes the key down to three child
 * entities, and NavigationProperties exposes the Patient and those children to the base class as
 * delegates.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Selvolia.Data.Entity;
using Selvolia.Medical.Objects;
using SQLite;


namespace Selvolia.Medical.Objects {

/// <summary>
/// The sqlite-net Table attribute names the table; every property marked IgnoreAttribute below is
/// left out of the table's columns.
/// </summary>
[TableAttribute("Vitale")]
public class Vitale : EvbeTecMobileObject<Vitale> {
    /// <summary>
    /// Every string property starts as "" rather than null, so a fresh instance compares equal to
    /// another fresh one in InitWith, IsSame and Merge. The short fields start at 0 and ValidityEnd
    /// starts as null. RightDate gets a fixed sentinel date here instead of DateTime.MinValue.
    /// </summary>
    public Vitale() {
        VitaleType = "";
        SerialNumber = "";
        RufAdministrationData2 = "";
        RufAdministrationData = "";
        HolderIdentifierType = "";
        SocialSecurityNumber = "";
        RegimeCode = "";
        CaisseCode = "";
        CentreCode = "";
        ManagementCode = "";
        RufFamilyData = "";
        RightDate = new System.DateTime(1899, 12, 31);
    }

    /// <summary>
    /// Copy constructor: this() runs first, so any field that _rhs leaves unset keeps the defaults
    /// above. It copies only the properties listed here; Patient and the three child entities are
    /// not copied. A null _rhs throws on the first access.
    /// </summary>
    public Vitale(Vitale _rhs) : this() {
        VitaleId = _rhs.VitaleId;
        // Assigns the timestamp when exactly one side is null, or when both hold different bytes.
        // The byte array reference is shared with _rhs, not cloned, so changing its contents
        // affects both objects.
        if(VitaleTs == null && _rhs.VitaleTs != null || VitaleTs != null && _rhs.VitaleTs == null) {
            VitaleTs = _rhs.VitaleTs;
        } else if(_rhs.VitaleTs != null && this.VitaleTs != null && !System.Linq.Enumerable.SequenceEqual(this.VitaleTs, _rhs.VitaleTs)) {
            VitaleTs = _rhs.VitaleTs;
        }
        VitaleUs = _rhs.VitaleUs;
        this.VitaleDt = _rhs.VitaleDt;
        PatientId = _rhs.PatientId;
        this.RightDate = _rhs.RightDate;
        VitaleCdcFormat = _rhs.VitaleCdcFormat;
        VitaleType = _rhs.VitaleType;
        SerialNumber = _rhs.SerialNumber;
        this.ValidityEnd = _rhs.ValidityEnd;
        RufAdministrationData1 = _rhs.RufAdministrationData1;
        RufAdministrationData2 = _rhs.RufAdministrationData2;
        RufAdministrationData = _rhs.RufAdministrationData;
        HolderIdentifierType = _rhs.HolderIdentifierType;
        SocialSecurityNumber = _rhs.SocialSecurityNumber;
        SocialSecurityNumberKey = _rhs.SocialSecurityNumberKey;
        RegimeCode = _rhs.RegimeCode;
        CaisseCode = _rhs.CaisseCode;
        CentreCode = _rhs.CentreCode;
        ManagementCode = _rhs.ManagementCode;
        RufFamilyData = _rhs.RufFamilyData;
    }

    /// <summary>
    /// Starts from the base result and sets rval to true for every property whose value differs
    /// from _rhs, copying that value. The key, timestamp, user stamp and date stamp are only
    /// touched when _includeMedicalProperties is set. The remaining properties are always compared
    /// and copied. The result tells the caller whether this instance changed.
    /// </summary>
    protected override bool InitWith(Vitale _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges) {
        bool rval = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);
        if(_includeMedicalProperties) {
            if(VitaleId != _rhs.VitaleId) {
                VitaleId = _rhs.VitaleId;
                rval = true;
            }
            // A timestamp change is always copied, but it only makes the result true when
            // _includeTimeStampChanges is set. This lets a caller refresh the timestamp without
            // that alone counting as a modification.
            if(VitaleTs == null && _rhs.VitaleTs != null || VitaleTs != null && _rhs.VitaleTs == null) {
                VitaleTs = _rhs.VitaleTs;
                rval |= _includeTimeStampChanges;
            } else if(_rhs.VitaleTs != null && this.VitaleTs != null && !System.Linq.Enumerable.SequenceEqual(this.VitaleTs, _rhs.VitaleTs)) {
                VitaleTs = _rhs.VitaleTs;
                rval |= _includeTimeStampChanges;
            }
            // An empty incoming user stamp never overwrites the current one, so a source without a
            // stamp cannot clear it.
            if(VitaleUs != _rhs.VitaleUs && _rhs.VitaleUs != System.Guid.Empty) {
                VitaleUs = _rhs.VitaleUs;
                rval = true;
            }
            // Subtracting the Millisecond component makes the two values compare without whole
            // milliseconds. For example, 10:00:00.250 and 10:00:00.900 are equal here, while
            // 10:00:00.900 and 10:00:01.100 are not. Ticks finer than one millisecond are not
            // removed and still take part in the comparison.
            if(VitaleDt.AddMilliseconds(-VitaleDt.Millisecond) != _rhs.VitaleDt.AddMilliseconds(-_rhs.VitaleDt.Millisecond)) {
                this.VitaleDt = _rhs.VitaleDt;
                rval = true;
            }
        }
        if(PatientId != _rhs.PatientId) {
            PatientId = _rhs.PatientId;
            rval = true;
        }
        if(RightDate.AddMilliseconds(-RightDate.Millisecond) != _rhs.RightDate.AddMilliseconds(-_rhs.RightDate.Millisecond)) {
            this.RightDate = _rhs.RightDate;
            rval = true;
        }
        if(VitaleCdcFormat != _rhs.VitaleCdcFormat) {
            VitaleCdcFormat = _rhs.VitaleCdcFormat;
            rval = true;
        }
        if(VitaleType != _rhs.VitaleType) {
            VitaleType = _rhs.VitaleType;
            rval = true;
        }
        if(SerialNumber != _rhs.SerialNumber) {
            SerialNumber = _rhs.SerialNumber;
            rval = true;
        }
        // Applies the same millisecond trimming to the nullable date. Two nulls are equal, and
        // null against any value differs, so clearing or setting ValidityEnd counts as a change.
        if((ValidityEnd.HasValue ? ValidityEnd.Value.AddMilliseconds(-ValidityEnd.Value.Millisecond) : (DateTime?)null) != (_rhs.ValidityEnd.HasValue ? _rhs.ValidityEnd.Value.AddMilliseconds(-_rhs.ValidityEnd.Value.Millisecond) : (DateTime?)null)) {
            ValidityEnd = _rhs.ValidityEnd;
            rval = true;
        }
        if(RufAdministrationData1 != _rhs.RufAdministrationData1) {
            RufAdministrationData1 = _rhs.RufAdministrationData1;
            rval = true;
        }
        if(RufAdministrationData2 != _rhs.RufAdministrationData2) {
            RufAdministrationData2 = _rhs.RufAdministrationData2;
            rval = true;
        }
        if(RufAdministrationData != _rhs.RufAdministrationData) {
            RufAdministrationData = _rhs.RufAdministrationData;
            rval = true;
        }
        if(HolderIdentifierType != _rhs.HolderIdentifierType) {
            HolderIdentifierType = _rhs.HolderIdentifierType;
            rval = true;
        }
        if(SocialSecurityNumber != _rhs.SocialSecurityNumber) {
            SocialSecurityNumber = _rhs.SocialSecurityNumber;
            rval = true;
        }
        if(SocialSecurityNumberKey != _rhs.SocialSecurityNumberKey) {
            SocialSecurityNumberKey = _rhs.SocialSecurityNumberKey;
            rval = true;
        }
        if(RegimeCode != _rhs.RegimeCode) {
            RegimeCode = _rhs.RegimeCode;
            rval = true;
        }
        if(CaisseCode != _rhs.CaisseCode) {
            CaisseCode = _rhs.CaisseCode;
            rval = true;
        }
        if(CentreCode != _rhs.CentreCode) {
            CentreCode = _rhs.CentreCode;
            rval = true;
        }
        if(ManagementCode != _rhs.ManagementCode) {
            ManagementCode = _rhs.ManagementCode;
            rval = true;
        }
        if(RufFamilyData != _rhs.RufFamilyData) {
            RufFamilyData = _rhs.RufFamilyData;
            rval = true;
        }
        // When navigation properties are included, the result is always true, even if the
        // references are unchanged. The four references are taken from _rhs as shared objects, not
        // copies.
        if(_includeNavigationProperties) {
            rval = true;
            this.Patient = _rhs.Patient;
            this.VitaleFamilyAmoService = _rhs.VitaleFamilyAmoService;
            this.VitaleWorkAccident = _rhs.VitaleWorkAccident;
            this.VitaleBeneficiary = _rhs.VitaleBeneficiary;
        }
        return rval;
    }

    /// <summary>
    /// Three-way merge after the base merge. If the edited value differs from the historical one (a
    /// local edit), the updated value wins only when it also changed from the historical one;
    /// otherwise the edit is kept. Without a local edit, the updated value is taken. Example:
    /// historical "A", edited "B", updated "A" gives "B"; with updated "C" it gives "C".
    /// Comparisons here are exact, without the millisecond trimming used in InitWith and IsSame.
    /// </summary>
    protected override void Merge(Vitale _historycalEntity, Vitale _updatedEntity, Vitale _editedEntity) {
        base.Merge(_historycalEntity, _updatedEntity, _editedEntity);
        if(_historycalEntity.PatientId != _editedEntity.PatientId) {
            PatientId = (_historycalEntity.PatientId != _updatedEntity.PatientId ? _updatedEntity.PatientId : _editedEntity.PatientId);
        } else {
            PatientId = _updatedEntity.PatientId;
        }
        if(_historycalEntity.RightDate != _editedEntity.RightDate) {
            RightDate = (_historycalEntity.RightDate != _updatedEntity.RightDate ? _updatedEntity.RightDate : _editedEntity.RightDate);
        } else {
            RightDate = _updatedEntity.RightDate;
        }
        if(_historycalEntity.VitaleCdcFormat != _editedEntity.VitaleCdcFormat) {
            VitaleCdcFormat = (_historycalEntity.VitaleCdcFormat != _updatedEntity.VitaleCdcFormat ? _updatedEntity.VitaleCdcFormat : _editedEntity.VitaleCdcFormat);
        } else {
            VitaleCdcFormat = _updatedEntity.VitaleCdcFormat;
        }
        if(_historycalEntity.VitaleType != _editedEntity.VitaleType) {
            VitaleType = (_historycalEntity.VitaleType != _updatedEntity.VitaleType ? _updatedEntity.VitaleType : _editedEntity.VitaleType);
        } else {
            VitaleType = _updatedEntity.VitaleType;
        }
        if(_historycalEntity.SerialNumber != _editedEntity.SerialNumber) {
            SerialNumber = (_historycalEntity.SerialNumber != _updatedEntity.SerialNumber ? _updatedEntity.SerialNumber : _editedEntity.SerialNumber);
        } else {
            SerialNumber = _updatedEntity.SerialNumber;
        }
        // ValidityEnd uses the lifted nullable comparison, so a change between null and a date
        // counts as an edit on either side.
        if(_historycalEntity.ValidityEnd != _editedEntity.ValidityEnd) {
            ValidityEnd = (_historycalEntity.ValidityEnd != _updatedEntity.ValidityEnd ? _updatedEntity.ValidityEnd : _editedEntity.ValidityEnd);
        } else {
            ValidityEnd = _updatedEntity.ValidityEnd;
        }
        if(_historycalEntity.RufAdministrationData1 != _editedEntity.RufAdministrationData1) {
            RufAdministrationData1 = (_historycalEntity.RufAdministrationData1 != _updatedEntity.RufAdministrationData1 ? _updatedEntity.RufAdministrationData1 : _editedEntity.RufAdministrationData1);
        } else {
            RufAdministrationData1 = _updatedEntity.RufAdministrationData1;
        }
        if(_historycalEntity.RufAdministrationData2 != _editedEntity.RufAdministrationData2) {
            RufAdministrationData2 = (_historycalEntity.RufAdministrationData2 != _updatedEntity.RufAdministrationData2 ? _updatedEntity.RufAdministrationData2 : _editedEntity.RufAdministrationData2);
        } else {
            RufAdministrationData2 = _updatedEntity.RufAdministrationData2;
        }
        if(_historycalEntity.RufAdministrationData != _editedEntity.RufAdministrationData) {
            RufAdministrationData = (_historycalEntity.RufAdministrationData != _updatedEntity.RufAdministrationData ? _updatedEntity.RufAdministrationData : _editedEntity.RufAdministrationData);
        } else {
            RufAdministrationData = _updatedEntity.RufAdministrationData;
        }
        if(_historycalEntity.HolderIdentifierType != _editedEntity.HolderIdentifierType) {
            HolderIdentifierType = (_historycalEntity.HolderIdentifierType != _updatedEntity.HolderIdentifierType ? _updatedEntity.HolderIdentifierType : _editedEntity.HolderIdentifierType);
        } else {
            HolderIdentifierType = _updatedEntity.HolderIdentifierType;
        }
        if(_historycalEntity.SocialSecurityNumber != _editedEntity.SocialSecurityNumber) {
            SocialSecurityNumber = (_historycalEntity.SocialSecurityNumber != _updatedEntity.SocialSecurityNumber ? _updatedEntity.SocialSecurityNumber : _editedEntity.SocialSecurityNumber);
        } else {
            SocialSecurityNumber = _updatedEntity.SocialSecurityNumber;
        }
        if(_historycalEntity.SocialSecurityNumberKey != _editedEntity.SocialSecurityNumberKey) {
            SocialSecurityNumberKey = (_historycalEntity.SocialSecurityNumberKey != _updatedEntity.SocialSecurityNumberKey ? _updatedEntity.SocialSecurityNumberKey : _editedEntity.SocialSecurityNumberKey);
        } else {
            SocialSecurityNumberKey = _updatedEntity.SocialSecurityNumberKey;
        }
        if(_historycalEntity.RegimeCode != _editedEntity.RegimeCode) {
            RegimeCode = (_historycalEntity.RegimeCode != _updatedEntity.RegimeCode ? _updatedEntity.RegimeCode : _editedEntity.RegimeCode);
        } else {
            RegimeCode = _updatedEntity.RegimeCode;
        }
        if(_historycalEntity.CaisseCode != _editedEntity.CaisseCode) {
            CaisseCode = (_historycalEntity.CaisseCode != _updatedEntity.CaisseCode ? _updatedEntity.CaisseCode : _editedEntity.CaisseCode);
        } else {
            CaisseCode = _updatedEntity.CaisseCode;
        }
        if(_historycalEntity.CentreCode != _editedEntity.CentreCode) {
            CentreCode = (_historycalEntity.CentreCode != _updatedEntity.CentreCode ? _updatedEntity.CentreCode : _editedEntity.CentreCode);
        } else {
            CentreCode = _updatedEntity.CentreCode;
        }
        if(_historycalEntity.ManagementCode != _editedEntity.ManagementCode) {
            ManagementCode = (_historycalEntity.ManagementCode != _updatedEntity.ManagementCode ? _updatedEntity.ManagementCode : _editedEntity.ManagementCode);
        } else {
            ManagementCode = _updatedEntity.ManagementCode;
        }
        if(_historycalEntity.RufFamilyData != _editedEntity.RufFamilyData) {
            RufFamilyData = (_historycalEntity.RufFamilyData != _updatedEntity.RufFamilyData ? _updatedEntity.RufFamilyData : _editedEntity.RufFamilyData);
        } else {
            RufFamilyData = _updatedEntity.RufFamilyData;
        }
    }

    /// <summary>
    /// Returns false at the first property that differs, checking the base class first. The key and
    /// stamp properties are only compared when _includeMedicalProperties is set. Dates use the same
    /// millisecond trimming as InitWith, so two instances that InitWith would leave unchanged are
    /// also reported as the same here.
    /// </summary>
    public override bool IsSame(Vitale _rhs, bool _includeMedicalProperties) {
        if(!base.IsSame(_rhs, _includeMedicalProperties)) {
            return false;
        }
        if(_includeMedicalProperties) {
            if(VitaleId != _rhs.VitaleId) {
                return false;
            }
            // Both null counts as equal, exactly one null as different, and two arrays are
            // compared byte by byte, so equal contents in distinct arrays count as the same.
            if(!(VitaleTs == null && _rhs.VitaleTs == null) && (VitaleTs == null || _rhs.VitaleTs == null || (VitaleTs != null && _rhs.VitaleTs != null && !System.Linq.Enumerable.SequenceEqual(this.VitaleTs, _rhs.VitaleTs)))) {
                return false;
            }
            if(VitaleUs != _rhs.VitaleUs) {
                return false;
            }
            if(VitaleDt.AddMilliseconds(-VitaleDt.Millisecond) != _rhs.VitaleDt.AddMilliseconds(-_rhs.VitaleDt.Millisecond)) {
                return false;
            }
        }
        if(PatientId != _rhs.PatientId) {
            return false;
        }
        if(RightDate.AddMilliseconds(-RightDate.Millisecond) != _rhs.RightDate.AddMilliseconds(-_rhs.RightDate.Millisecond)) {
            return false;
        }
        if(VitaleCdcFormat != _rhs.VitaleCdcFormat) {
            return false;
        }
        if(VitaleType != _rhs.VitaleType) {
            return false;
        }
        if(SerialNumber != _rhs.SerialNumber) {
            return false;
        }
        if((ValidityEnd.HasValue ? ValidityEnd.Value.AddMilliseconds(-ValidityEnd.Value.Millisecond) : (DateTime?)null) != (_rhs.ValidityEnd.HasValue ? _rhs.ValidityEnd.Value.AddMilliseconds(-_rhs.ValidityEnd.Value.Millisecond) : (DateTime?)null)) {
            return false;
        }
        if(RufAdministrationData1 != _rhs.RufAdministrationData1) {
            return false;
        }
        if(RufAdministrationData2 != _rhs.RufAdministrationData2) {
            return false;
        }
        if(RufAdministrationData != _rhs.RufAdministrationData) {
            return false;
        }
        if(HolderIdentifierType != _rhs.HolderIdentifierType) {
            return false;
        }
        if(SocialSecurityNumber != _rhs.SocialSecurityNumber) {
            return false;
        }
        if(SocialSecurityNumberKey != _rhs.SocialSecurityNumberKey) {
            return false;
        }
        if(RegimeCode != _rhs.RegimeCode) {
            return false;
        }
        if(CaisseCode != _rhs.CaisseCode) {
            return false;
        }
        if(CentreCode != _rhs.CentreCode) {
            return false;
        }
        if(ManagementCode != _rhs.ManagementCode) {
            return false;
        }
        if(RufFamilyData != _rhs.RufFamilyData) {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Id is not stored as its own column; it reads and writes VitaleId. The setter also assigns
    /// the same key to each child entity that is present, through its StructuredEntityCore base.
    /// This keeps the children keyed identically to this record, so set Id after attaching the
    /// children or they will not receive it.
    /// </summary>
    [IgnoreAttribute]
    public override Guid Id {
        get { return VitaleId; }
        set {
            VitaleId = value;
            if(VitaleFamilyAmoService != null) ((StructuredEntityCore<VitaleFamilyAmoService>)VitaleFamilyAmoService).Id = value;
            if(VitaleWorkAccident != null) ((StructuredEntityCore<VitaleWorkAccident>)VitaleWorkAccident).Id = value;
            if(VitaleBeneficiary != null) ((StructuredEntityCore<VitaleBeneficiary>)VitaleBeneficiary).Id = value;
        }
    }

    /// <summary>
    /// Stored column behind Id; the child entities receive the same value through the Id setter.
    /// </summary>
    public Guid VitaleId { get; set; }
    /// <summary>
    /// Base-class view of the timestamp bytes, mapped onto the stored VitaleTs column so only one
    /// column exists.
    /// </summary>
    [IgnoreAttribute]
    public override byte[] TimeStampDatas {
        get { return VitaleTs; }
        set { VitaleTs = value; }
    }

    public byte[] VitaleTs { get; set; }
    /// <summary>
    /// Base-class view of the user stamp, stored in VitaleUs; InitWith ignores an empty Guid coming
    /// in here.
    /// </summary>
    [IgnoreAttribute]
    public override Guid UserStamp {
        get { return VitaleUs; }
        set { VitaleUs = value; }
    }

    public Guid VitaleUs { get; set; }
    /// <summary>
    /// Base-class view of the date stamp, stored in VitaleDt and compared without whole
    /// milliseconds.
    /// </summary>
    [IgnoreAttribute]
    public override DateTime TimeStamp {
        get { return VitaleDt; }
        set { VitaleDt = value; }
    }

    public DateTime VitaleDt { get; set; }
    /// <summary>
    /// Stored foreign value for Patient; NavigationProperties writes it when an id is supplied for
    /// the Patient link.
    /// </summary>
    public Guid PatientId { get; set; }
    /// <summary>
    /// Fixed type tag; every instance reports eMedicalType.Vitale and the value is not stored.
    /// </summary>
    [IgnoreAttribute]
    public override eMedicalType MedicalType { get { return eMedicalType.Vitale; } }
    /// <summary>
    /// In-memory reference only; the stored link is PatientId. InitWith copies it only when
    /// navigation properties are included.
    /// </summary>
    [IgnoreAttribute]
    public Patient Patient { get; set; }
    public DateTime RightDate { get; set; }
    public short VitaleCdcFormat { get; set; }
    /// <summary>
    /// ConvertEmptyStringToNull = false tells data-annotation-aware binding to keep "" instead of
    /// turning it into null. This matches the empty-string defaults set in the constructor.
    /// </summary>
    [DisplayFormat(ConvertEmptyStringToNull = false)]
    public string VitaleType { get; set; }
    [DisplayFormat(ConvertEmptyStringToNull = false)]
    public string SerialNumber { get; set; }
    /// <summary>
    /// Nullable, so null means no value; it is the only date field here without a constructor
    /// default.
    /// </summary>
    public DateTime? ValidityEnd { get; set; }
    public short RufAdministrationData1 { get; set; }
    [DisplayFormat(ConvertEmptyStringToNull = false)]
    public string RufAdministrationData2 { get; set; }
    [DisplayFormat(ConvertEmptyStringToNull = false)]
    public string RufAdministrationData { get; set; }
    [DisplayFormat(ConvertEmptyStringToNull = false)]
    public string HolderIdentifierType { get; set; }
    [DisplayFormat(ConvertEmptyStringToNull = false)]
    public string SocialSecurityNumber { get; set; }
    public short SocialSecurityNumberKey { get; set; }
    [DisplayFormat(ConvertEmptyStringToNull = false)]
    public string RegimeCode { get; set; }
    [DisplayFormat(ConvertEmptyStringToNull = false)]
    public string CaisseCode { get; set; }
    [DisplayFormat(ConvertEmptyStringToNull = false)]
    public string CentreCode { get; set; }
    [DisplayFormat(ConvertEmptyStringToNull = false)]
    public string ManagementCode { get; set; }
    [DisplayFormat(ConvertEmptyStringToNull = false)]
    public string RufFamilyData { get; set; }
    /// <summary>
    /// Child entities are not columns of this table. They share this record's key through the Id
    /// setter and are not handled by Merge or IsSame.
    /// </summary>
    [IgnoreAttribute]
    public VitaleFamilyAmoService VitaleFamilyAmoService { get; set; }
    [IgnoreAttribute]
    public VitaleWorkAccident VitaleWorkAccident { get; set; }
    [IgnoreAttribute]
    public VitaleBeneficiary VitaleBeneficiary { get; set; }
    /// <summary>
    /// Always true for this type, regardless of which fields are filled.
    /// </summary>
    public override bool ContainsHealthData { get { return true; } }

    /// <summary>
    /// This record has no collection-valued navigations, so an empty set of collections is
    /// returned.
    /// </summary>
    protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections {
        get {
            return new IEnumerable<IStructuredEntity>[] {
            };
        }
    }

    /// <summary>
    /// Each NavigationProperty takes three delegates: one that assigns the entity, one that reads
    /// it, and one that receives an id. Only the Patient entry stores the id, in PatientId. The
    /// child entries ignore it because those children take their key from the Id setter. A new
    /// array is built on every read.
    /// </summary>
    protected override IEnumerable<NavigationProperty> NavigationProperties {
        get {
            return new [] {
                new NavigationProperty(e => Patient = (Patient)e, () => Patient, id => PatientId = id),
                new NavigationProperty(e => VitaleFamilyAmoService = (VitaleFamilyAmoService)e, () => VitaleFamilyAmoService, id => {
                }
                ),
                new NavigationProperty(e => VitaleWorkAccident = (VitaleWorkAccident)e, () => VitaleWorkAccident, id => {
                }
                ),
                new NavigationProperty(e => VitaleBeneficiary = (VitaleBeneficiary)e, () => VitaleBeneficiary, id => {
                }
                )
            };
        }
    }

}

}
