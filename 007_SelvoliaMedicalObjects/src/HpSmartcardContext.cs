/*
 * Defines a record stored in the SQLite table "HpSmartcardContext": a set of short codes, strings
 * and two flags, plus an identity, a byte-array timestamp, a user stamp and a date. The base-class
 * identity and stamp properties are routed onto this class's own columns. A copy constructor,
 * `InitWith` (copy with change tracking), `Merge` (three-way merge) and `IsSame` (comparison) all
 * walk the same field list in the same order. A field added to the database map must therefore be
 * added to all four of them. The only linked object is `HpSmartcard`, which is reached through the
 * one entry in `NavigationProperties`.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Collections.Generic;
using System.Linq;
using Selvolia.Data.Entity;

namespace Selvolia.Medical.Objects
{
  /// <summary>
  /// Maps the class to its table and passes itself as the base class's type argument, so the base's
  /// `InitWith`, `Merge` and `IsSame` overrides receive this exact type.
  /// </summary>
  [SQLite.Table( "HpSmartcardContext" )]
  public class HpSmartcardContext : EvbeTecMobileObject<HpSmartcardContext>
  {
    #region IMedicalObject implementation
    /// <summary>
    /// Aliases the base identity onto `HpSmartcardContextId`. It is marked `Ignore` so the value is
    /// persisted once, through the mapped column, and not as a second column.
    /// </summary>
    [SQLite.Ignore]
    public override Guid Id
    {
      get { return HpSmartcardContextId; }
      set { HpSmartcardContextId = value; }
    }

    /// <summary>
    /// Hands out and stores the same array reference as `HpSmartcardContextTs`; no copy is made, so
    /// changing the returned array's contents changes this entity.
    /// </summary>
    [SQLite.Ignore]
    public override byte[] TimeStampDatas
    {
      get { return HpSmartcardContextTs; }
      set { HpSmartcardContextTs = value; }
    }
    
    [SQLite.Ignore]
    public override DateTime TimeStamp
    {
      get { return HpSmartcardContextDt; }
      set { HpSmartcardContextDt = value; }
    } 
    
    [SQLite.Ignore]
    public override Guid UserStamp
    {
      get { return HpSmartcardContextUs; }
      set { HpSmartcardContextUs = value; }
    }
    
    [SQLite.Ignore]
    public override eMedicalType MedicalType
    {
      // A fixed type tag; it has no setter, so every instance reports the same kind.
      get { return eMedicalType.HpSmartcardContext; }
    }
    
    [SQLite.Ignore]
    public override bool ContainsHealthData
    {
      // Always false for this type, whatever the field values are.
      get { return false; }
    }

    public string GetInvoicingNumber(  )
    {
      // Appends the key's decimal text to the number string. For example, "12345678" with key 9
      // gives "123456789", and key -1 gives "12345678-1". If `InvoicingNumber` is null, C#
      // concatenation treats it as empty, so the result is just "9".
      return InvoicingNumber + InvoicingNumberKey.ToString(  );
    }


    #endregion
    
    #region Cycle of life
    public HpSmartcardContext() 
      : base()
    {
      // Starts the four string columns as empty, not null, so that the `!=` comparisons and the
      // concatenation in `GetInvoicingNumber` see "" on a fresh object.
      this.StructureIdentifier = "";
      this.StructureName = "";
      this.InvoicingNumber = "";
      this.SubstituteIdentifier = "";

    }

    /// <summary>
    /// Copy constructor. It runs the parameterless constructor first, so string defaults exist
    /// before they are overwritten. The navigation property `HpSmartcard` is not copied; only the
    /// mapped columns are.
    /// </summary>
    public HpSmartcardContext( HpSmartcardContext _rhs )
      : this(  )
    {
      HpSmartcardContextId = _rhs.HpSmartcardContextId;
      // Because `&&` binds tighter than `||`, this is true when exactly one side is null. The
      // `else if` handles two non-null arrays with different contents. If both are null or their
      // bytes match, the field is left as it is. When assigned, the array reference is shared with
      // `_rhs`, not cloned.
      if( HpSmartcardContextTs is null && _rhs.HpSmartcardContextTs is object || HpSmartcardContextTs is object && _rhs.HpSmartcardContextTs is null )
      {
        HpSmartcardContextTs = _rhs.HpSmartcardContextTs;
      }
      else if( _rhs.HpSmartcardContextTs != null && this.HpSmartcardContextTs != null && !this.HpSmartcardContextTs.SequenceEqual( _rhs.HpSmartcardContextTs ) )
      {
        HpSmartcardContextTs = _rhs.HpSmartcardContextTs;
      }
      HpSmartcardContextUs = _rhs.HpSmartcardContextUs;
      HpSmartcardContextDt = _rhs.HpSmartcardContextDt;
      LogicalContextNumber = _rhs.LogicalContextNumber;
      PracticeMode = _rhs.PracticeMode;
      PracticeStatus = _rhs.PracticeStatus;
      PracticeSector = _rhs.PracticeSector;
      StructureIdentifierType = _rhs.StructureIdentifierType;
      StructureIdentifier = _rhs.StructureIdentifier;
      StructureIdentifierKey = _rhs.StructureIdentifierKey;
      StructureName = _rhs.StructureName;
      InvoicingNumber = _rhs.InvoicingNumber;
      InvoicingNumberKey = _rhs.InvoicingNumberKey;
      SubstituteIdentifier = _rhs.SubstituteIdentifier;
      SubstituteIdentifierKey = _rhs.SubstituteIdentifierKey;
      ConventionalCode = _rhs.ConventionalCode;
      SpecialityCode = _rhs.SpecialityCode;
      ZidCode = _rhs.ZidCode;
      ZikCode = _rhs.ZikCode;
      AgreementCode1 = _rhs.AgreementCode1;
      AgreementCode2 = _rhs.AgreementCode2;
      AgreementCode3 = _rhs.AgreementCode3;
      InvoiceSignatureAllowed = _rhs.InvoiceSignatureAllowed;
      LotSignatureAllowed = _rhs.LotSignatureAllowed;
    }
    #endregion

    #region Misc methods
    /// <summary>
    /// Copies values from `_rhs` and returns true if anything counted as changed. The base class
    /// runs first, and its result seeds `hasChanged`. Identity and stamp fields are touched only
    /// when `_includeMedicalProperties` is set. Every other column is always compared and copied.
    /// </summary>
    protected override bool InitWith( HpSmartcardContext _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges )
    {
      bool hasChanged = base.InitWith( _rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges );

      // Properties 
      if( _includeMedicalProperties )
      {
        if( HpSmartcardContextId != _rhs.HpSmartcardContextId )
        {
          HpSmartcardContextId = _rhs.HpSmartcardContextId;
          hasChanged = true;
        }
        // Uses the same null/content test as the copy constructor. A differing timestamp is always
        // copied, but it only sets `hasChanged` when `_includeTimeStampChanges` is true. This lets
        // callers ignore timestamp-only updates.
        if( HpSmartcardContextTs is null && _rhs.HpSmartcardContextTs is object || HpSmartcardContextTs is object && _rhs.HpSmartcardContextTs is null )
        {
          HpSmartcardContextTs = _rhs.HpSmartcardContextTs;
          hasChanged |= _includeTimeStampChanges;
        }
        else if( _rhs.HpSmartcardContextTs != null && this.HpSmartcardContextTs != null && !this.HpSmartcardContextTs.SequenceEqual( _rhs.HpSmartcardContextTs ) )
        {
          HpSmartcardContextTs = _rhs.HpSmartcardContextTs;
          hasChanged |= _includeTimeStampChanges;
        }
        // An empty GUID in `_rhs` never overwrites this side's user stamp, so an incoming object
        // without a user stamp cannot clear an existing one.
        if( HpSmartcardContextUs != _rhs.HpSmartcardContextUs && _rhs.HpSmartcardContextUs != Guid.Empty )
        {
          HpSmartcardContextUs = _rhs.HpSmartcardContextUs;
          hasChanged = true;
        }

        // Compares the dates with their millisecond part removed. For example, 10:00:00.250 and
        // 10:00:00.900 both reduce to 10:00:00 and count as equal, so no copy happens. Ticks finer
        // than one millisecond are not removed and still count as a difference.
        if( (HpSmartcardContextDt - TimeSpan.FromMilliseconds( HpSmartcardContextDt.Millisecond )) != (_rhs.HpSmartcardContextDt - TimeSpan.FromMilliseconds( _rhs.HpSmartcardContextDt.Millisecond )) )
        {
         HpSmartcardContextDt = _rhs.HpSmartcardContextDt;
         hasChanged = true;
        }
      }
      // From here on, each column is compared by value (strings use `==`, which is value
      // equality). A difference copies the value and marks the object changed.
      if( LogicalContextNumber != _rhs.LogicalContextNumber )
      {
        LogicalContextNumber = _rhs.LogicalContextNumber;
        hasChanged = true;
      }
      if( PracticeMode != _rhs.PracticeMode )
      {
        PracticeMode = _rhs.PracticeMode;
        hasChanged = true;
      }
      if( PracticeStatus != _rhs.PracticeStatus )
      {
        PracticeStatus = _rhs.PracticeStatus;
        hasChanged = true;
      }
      if( PracticeSector != _rhs.PracticeSector )
      {
        PracticeSector = _rhs.PracticeSector;
        hasChanged = true;
      }
      if( StructureIdentifierType != _rhs.StructureIdentifierType )
      {
        StructureIdentifierType = _rhs.StructureIdentifierType;
        hasChanged = true;
      }
      if( StructureIdentifier != _rhs.StructureIdentifier )
      {
        StructureIdentifier = _rhs.StructureIdentifier;
        hasChanged = true;
      }
      if( StructureIdentifierKey != _rhs.StructureIdentifierKey )
      {
        StructureIdentifierKey = _rhs.StructureIdentifierKey;
        hasChanged = true;
      }
      if( StructureName != _rhs.StructureName )
      {
        StructureName = _rhs.StructureName;
        hasChanged = true;
      }
      if( InvoicingNumber != _rhs.InvoicingNumber )
      {
        InvoicingNumber = _rhs.InvoicingNumber;
        hasChanged = true;
      }
      if( InvoicingNumberKey != _rhs.InvoicingNumberKey )
      {
        InvoicingNumberKey = _rhs.InvoicingNumberKey;
        hasChanged = true;
      }
      if( SubstituteIdentifier != _rhs.SubstituteIdentifier )
      {
        SubstituteIdentifier = _rhs.SubstituteIdentifier;
        hasChanged = true;
      }
      if( SubstituteIdentifierKey != _rhs.SubstituteIdentifierKey )
      {
        SubstituteIdentifierKey = _rhs.SubstituteIdentifierKey;
        hasChanged = true;
      }
      if( ConventionalCode != _rhs.ConventionalCode )
      {
        ConventionalCode = _rhs.ConventionalCode;
        hasChanged = true;
      }
      if( SpecialityCode != _rhs.SpecialityCode )
      {
        SpecialityCode = _rhs.SpecialityCode;
        hasChanged = true;
      }
      if( ZidCode != _rhs.ZidCode )
      {
        ZidCode = _rhs.ZidCode;
        hasChanged = true;
      }
      if( ZikCode != _rhs.ZikCode )
      {
        ZikCode = _rhs.ZikCode;
        hasChanged = true;
      }
      if( AgreementCode1 != _rhs.AgreementCode1 )
      {
        AgreementCode1 = _rhs.AgreementCode1;
        hasChanged = true;
      }
      if( AgreementCode2 != _rhs.AgreementCode2 )
      {
        AgreementCode2 = _rhs.AgreementCode2;
        hasChanged = true;
      }
      if( AgreementCode3 != _rhs.AgreementCode3 )
      {
        AgreementCode3 = _rhs.AgreementCode3;
        hasChanged = true;
      }
      if( InvoiceSignatureAllowed != _rhs.InvoiceSignatureAllowed )
      {
        InvoiceSignatureAllowed = _rhs.InvoiceSignatureAllowed;
        hasChanged = true;
      }
      if( LotSignatureAllowed != _rhs.LotSignatureAllowed )
      {
        LotSignatureAllowed = _rhs.LotSignatureAllowed;
        hasChanged = true;
      }

      // Navigation properties
      if( _includeNavigationProperties )
      {
        hasChanged = true;
        this.HpSmartcard = _rhs.HpSmartcard;
      }

      return hasChanged;
    }

    /// <summary>
    /// Three-way merge into this instance after `base.Merge`. For each column, the local edit is
    /// kept only when it differs from the historical value and the updated value still equals the
    /// historical one. In every other case the updated value wins, including when both sides
    /// changed. Identity, stamps and `HpSmartcard` are not handled here.
    /// </summary>
    protected override void Merge( HpSmartcardContext _historycalEntity, HpSmartcardContext _updatedEntity, HpSmartcardContext _editedEntity )
    {
      base.Merge( _historycalEntity, _updatedEntity, _editedEntity );
      // Example: historical 1, edited 2, updated 1 gives 2 (only the edit changed). Historical 1,
      // edited 2, updated 3 gives 3 (conflict, updated wins). Historical 1, edited 1, updated 3
      // gives 3.
      if( _historycalEntity.LogicalContextNumber != _editedEntity.LogicalContextNumber )
      {
        if( _historycalEntity.LogicalContextNumber == _updatedEntity.LogicalContextNumber ) this.LogicalContextNumber = _editedEntity.LogicalContextNumber; else this.LogicalContextNumber = _updatedEntity.LogicalContextNumber;
      }
      else
      {
        this.LogicalContextNumber = _updatedEntity.LogicalContextNumber;
      }

      // Same rule as above, applied in turn to each remaining column through to
      // `LotSignatureAllowed`.
      if( _historycalEntity.PracticeMode != _editedEntity.PracticeMode )
      {
        if( _historycalEntity.PracticeMode == _updatedEntity.PracticeMode ) this.PracticeMode = _editedEntity.PracticeMode; else this.PracticeMode = _updatedEntity.PracticeMode;
      }
      else
      {
        this.PracticeMode = _updatedEntity.PracticeMode;
      }

      if( _historycalEntity.PracticeStatus != _editedEntity.PracticeStatus )
      {
        if( _historycalEntity.PracticeStatus == _updatedEntity.PracticeStatus ) this.PracticeStatus = _editedEntity.PracticeStatus; else this.PracticeStatus = _updatedEntity.PracticeStatus;
      }
      else
      {
        this.PracticeStatus = _updatedEntity.PracticeStatus;
      }

      if( _historycalEntity.PracticeSector != _editedEntity.PracticeSector )
      {
        if( _historycalEntity.PracticeSector == _updatedEntity.PracticeSector ) this.PracticeSector = _editedEntity.PracticeSector; else this.PracticeSector = _updatedEntity.PracticeSector;
      }
      else
      {
        this.PracticeSector = _updatedEntity.PracticeSector;
      }

      if( _historycalEntity.StructureIdentifierType != _editedEntity.StructureIdentifierType )
      {
        if( _historycalEntity.StructureIdentifierType == _updatedEntity.StructureIdentifierType ) this.StructureIdentifierType = _editedEntity.StructureIdentifierType; else this.StructureIdentifierType = _updatedEntity.StructureIdentifierType;
      }
      else
      {
        this.StructureIdentifierType = _updatedEntity.StructureIdentifierType;
      }

      if( _historycalEntity.StructureIdentifier != _editedEntity.StructureIdentifier )
      {
        if( _historycalEntity.StructureIdentifier == _updatedEntity.StructureIdentifier ) this.StructureIdentifier = _editedEntity.StructureIdentifier; else this.StructureIdentifier = _updatedEntity.StructureIdentifier;
      }
      else
      {
        this.StructureIdentifier = _updatedEntity.StructureIdentifier;
      }

      if( _historycalEntity.StructureIdentifierKey != _editedEntity.StructureIdentifierKey )
      {
        if( _historycalEntity.StructureIdentifierKey == _updatedEntity.StructureIdentifierKey ) this.StructureIdentifierKey = _editedEntity.StructureIdentifierKey; else this.StructureIdentifierKey = _updatedEntity.StructureIdentifierKey;
      }
      else
      {
        this.StructureIdentifierKey = _updatedEntity.StructureIdentifierKey;
      }

      if( _historycalEntity.StructureName != _editedEntity.StructureName )
      {
        if( _historycalEntity.StructureName == _updatedEntity.StructureName ) this.StructureName = _editedEntity.StructureName; else this.StructureName = _updatedEntity.StructureName;
      }
      else
      {
        this.StructureName = _updatedEntity.StructureName;
      }

      if( _historycalEntity.InvoicingNumber != _editedEntity.InvoicingNumber )
      {
        if( _historycalEntity.InvoicingNumber == _updatedEntity.InvoicingNumber ) this.InvoicingNumber = _editedEntity.InvoicingNumber; else this.InvoicingNumber = _updatedEntity.InvoicingNumber;
      }
      else
      {
        this.InvoicingNumber = _updatedEntity.InvoicingNumber;
      }

      if( _historycalEntity.InvoicingNumberKey != _editedEntity.InvoicingNumberKey )
      {
        if( _historycalEntity.InvoicingNumberKey == _updatedEntity.InvoicingNumberKey ) this.InvoicingNumberKey = _editedEntity.InvoicingNumberKey; else this.InvoicingNumberKey = _updatedEntity.InvoicingNumberKey;
      }
      else
      {
        this.InvoicingNumberKey = _updatedEntity.InvoicingNumberKey;
      }

      if( _historycalEntity.SubstituteIdentifier != _editedEntity.SubstituteIdentifier )
      {
        if( _historycalEntity.SubstituteIdentifier == _updatedEntity.SubstituteIdentifier ) this.SubstituteIdentifier = _editedEntity.SubstituteIdentifier; else this.SubstituteIdentifier = _updatedEntity.SubstituteIdentifier;
      }
      else
      {
        this.SubstituteIdentifier = _updatedEntity.SubstituteIdentifier;
      }

      if( _historycalEntity.SubstituteIdentifierKey != _editedEntity.SubstituteIdentifierKey )
      {
        if( _historycalEntity.SubstituteIdentifierKey == _updatedEntity.SubstituteIdentifierKey ) this.SubstituteIdentifierKey = _editedEntity.SubstituteIdentifierKey; else this.SubstituteIdentifierKey = _updatedEntity.SubstituteIdentifierKey;
      }
      else
      {
        this.SubstituteIdentifierKey = _updatedEntity.SubstituteIdentifierKey;
      }

      if( _historycalEntity.ConventionalCode != _editedEntity.ConventionalCode )
      {
        if( _historycalEntity.ConventionalCode == _updatedEntity.ConventionalCode ) this.ConventionalCode = _editedEntity.ConventionalCode; else this.ConventionalCode = _updatedEntity.ConventionalCode;
      }
      else
      {
        this.ConventionalCode = _updatedEntity.ConventionalCode;
      }

      if( _historycalEntity.SpecialityCode != _editedEntity.SpecialityCode )
      {
        if( _historycalEntity.SpecialityCode == _updatedEntity.SpecialityCode ) this.SpecialityCode = _editedEntity.SpecialityCode; else this.SpecialityCode = _updatedEntity.SpecialityCode;
      }
      else
      {
        this.SpecialityCode = _updatedEntity.SpecialityCode;
      }

      if( _historycalEntity.ZidCode != _editedEntity.ZidCode )
      {
        if( _historycalEntity.ZidCode == _updatedEntity.ZidCode ) this.ZidCode = _editedEntity.ZidCode; else this.ZidCode = _updatedEntity.ZidCode;
      }
      else
      {
        this.ZidCode = _updatedEntity.ZidCode;
      }

      if( _historycalEntity.ZikCode != _editedEntity.ZikCode )
      {
        if( _historycalEntity.ZikCode == _updatedEntity.ZikCode ) this.ZikCode = _editedEntity.ZikCode; else this.ZikCode = _updatedEntity.ZikCode;
      }
      else
      {
        this.ZikCode = _updatedEntity.ZikCode;
      }

      if( _historycalEntity.AgreementCode1 != _editedEntity.AgreementCode1 )
      {
        if( _historycalEntity.AgreementCode1 == _updatedEntity.AgreementCode1 ) this.AgreementCode1 = _editedEntity.AgreementCode1; else this.AgreementCode1 = _updatedEntity.AgreementCode1;
      }
      else
      {
        this.AgreementCode1 = _updatedEntity.AgreementCode1;
      }

      if( _historycalEntity.AgreementCode2 != _editedEntity.AgreementCode2 )
      {
        if( _historycalEntity.AgreementCode2 == _updatedEntity.AgreementCode2 ) this.AgreementCode2 = _editedEntity.AgreementCode2; else this.AgreementCode2 = _updatedEntity.AgreementCode2;
      }
      else
      {
        this.AgreementCode2 = _updatedEntity.AgreementCode2;
      }

      if( _historycalEntity.AgreementCode3 != _editedEntity.AgreementCode3 )
      {
        if( _historycalEntity.AgreementCode3 == _updatedEntity.AgreementCode3 ) this.AgreementCode3 = _editedEntity.AgreementCode3; else this.AgreementCode3 = _updatedEntity.AgreementCode3;
      }
      else
      {
        this.AgreementCode3 = _updatedEntity.AgreementCode3;
      }

      if( _historycalEntity.InvoiceSignatureAllowed != _editedEntity.InvoiceSignatureAllowed )
      {
        if( _historycalEntity.InvoiceSignatureAllowed == _updatedEntity.InvoiceSignatureAllowed ) this.InvoiceSignatureAllowed = _editedEntity.InvoiceSignatureAllowed; else this.InvoiceSignatureAllowed = _updatedEntity.InvoiceSignatureAllowed;
      }
      else
      {
        this.InvoiceSignatureAllowed = _updatedEntity.InvoiceSignatureAllowed;
      }

      if( _historycalEntity.LotSignatureAllowed != _editedEntity.LotSignatureAllowed )
      {
        if( _historycalEntity.LotSignatureAllowed == _updatedEntity.LotSignatureAllowed ) this.LotSignatureAllowed = _editedEntity.LotSignatureAllowed; else this.LotSignatureAllowed = _updatedEntity.LotSignatureAllowed;
      }
      else
      {
        this.LotSignatureAllowed = _updatedEntity.LotSignatureAllowed;
      }
    }

    /// <summary>
    /// Returns false at the first difference. The base comparison runs first and can end the check
    /// early. The navigation property is not compared.
    /// </summary>
    public override bool IsSame( HpSmartcardContext _rhs, bool _includeMedicalProperties )
    {
      if( !base.IsSame( _rhs, _includeMedicalProperties ) ) return false;

      // Properties
      if( _includeMedicalProperties )
      {
        if( HpSmartcardContextId != _rhs.HpSmartcardContextId )
        {
          return false;
        }
        // Treats two null arrays as equal. Exactly one null, or two arrays with different byte
        // contents, makes the objects differ.
        if( ( HpSmartcardContextTs is null && _rhs.HpSmartcardContextTs is object || HpSmartcardContextTs is object && _rhs.HpSmartcardContextTs is null ) || ( this.HpSmartcardContextTs != null && _rhs.HpSmartcardContextTs != null && !this.HpSmartcardContextTs.SequenceEqual( _rhs.HpSmartcardContextTs ) ) )
        {
          return false;
        }
        // Unlike `InitWith`, an empty GUID is not skipped here. An empty stamp against a set one
        // counts as a difference.
        if( HpSmartcardContextUs != _rhs.HpSmartcardContextUs )
        {
          return false;
        }
        // Uses the same millisecond-stripping comparison as `InitWith`, so values that `InitWith`
        // would not copy also compare as the same here.
        if( (HpSmartcardContextDt - TimeSpan.FromMilliseconds( HpSmartcardContextDt.Millisecond )) != (_rhs.HpSmartcardContextDt - TimeSpan.FromMilliseconds( _rhs.HpSmartcardContextDt.Millisecond )) ) return false;
      }

      // Non-identity columns are checked whatever `_includeMedicalProperties` is, in the same
      // order as `InitWith`.
      if( LogicalContextNumber != _rhs.LogicalContextNumber ) return false;
      if( PracticeMode != _rhs.PracticeMode ) return false;
      if( PracticeStatus != _rhs.PracticeStatus ) return false;
      if( PracticeSector != _rhs.PracticeSector ) return false;
      if( StructureIdentifierType != _rhs.StructureIdentifierType ) return false;
      if( StructureIdentifier != _rhs.StructureIdentifier ) return false;
      if( StructureIdentifierKey != _rhs.StructureIdentifierKey ) return false;
      if( StructureName != _rhs.StructureName ) return false;
      if( InvoicingNumber != _rhs.InvoicingNumber ) return false;
      if( InvoicingNumberKey != _rhs.InvoicingNumberKey ) return false;
      if( SubstituteIdentifier != _rhs.SubstituteIdentifier ) return false;
      if( SubstituteIdentifierKey != _rhs.SubstituteIdentifierKey ) return false;
      if( ConventionalCode != _rhs.ConventionalCode ) return false;
      if( SpecialityCode != _rhs.SpecialityCode ) return false;
      if( ZidCode != _rhs.ZidCode ) return false;
      if( ZikCode != _rhs.ZikCode ) return false;
      if( AgreementCode1 != _rhs.AgreementCode1 ) return false;
      if( AgreementCode2 != _rhs.AgreementCode2 ) return false;
      if( AgreementCode3 != _rhs.AgreementCode3 ) return false;
      if( InvoiceSignatureAllowed != _rhs.InvoiceSignatureAllowed ) return false;
      if( LotSignatureAllowed != _rhs.LotSignatureAllowed ) return false;

      return true;
    }
    #endregion

    #region Database map
    /// <summary>
    /// Persisted columns. The identity and stamp columns at the top are also exposed through the
    /// ignored base-class overrides above.
    /// </summary>
    public System.Guid HpSmartcardContextId { get; set; }
    /// <summary>
    /// Compared by content in `InitWith` and `IsSame`, but assigned by reference.
    /// </summary>
    public byte[] HpSmartcardContextTs { get; set; }
    public System.Guid HpSmartcardContextUs { get; set; }
    public System.DateTime HpSmartcardContextDt { get; set; }
    /// <summary>
    /// Plain numeric codes. Their meaning is not interpreted anywhere in this class; they are only
    /// copied, merged and compared.
    /// </summary>
    public short LogicalContextNumber { get; set; }
    public short PracticeMode { get; set; }
    public short PracticeStatus { get; set; }
    public short PracticeSector { get; set; }
    public short StructureIdentifierType { get; set; }
    /// <summary>
    /// Asks binding code to keep "" instead of turning it into null, matching the empty-string
    /// defaults set in the constructor.
    /// </summary>
    [DisplayFormat(ConvertEmptyStringToNull=false)]
    public string StructureIdentifier { get; set; }
    public short StructureIdentifierKey { get; set; }
    [DisplayFormat(ConvertEmptyStringToNull=false)]
    public string StructureName { get; set; }
    [DisplayFormat(ConvertEmptyStringToNull=false)]
    public string InvoicingNumber { get; set; }
    public short InvoicingNumberKey { get; set; }
    [DisplayFormat(ConvertEmptyStringToNull=false)]
    public string SubstituteIdentifier { get; set; }
    public short SubstituteIdentifierKey { get; set; }
    public short ConventionalCode { get; set; }
    public short SpecialityCode { get; set; }
    public short ZidCode { get; set; }
    public short ZikCode { get; set; }
    public short AgreementCode1 { get; set; }
    public short AgreementCode2 { get; set; }
    public short AgreementCode3 { get; set; }
    public bool InvoiceSignatureAllowed { get; set; }
    public bool LotSignatureAllowed { get; set; }

    #endregion



    /// <summary>
    /// Not stored in the table. It is filled and read through `NavigationProperties` and copied by
    /// `InitWith` only when navigation properties are requested.
    /// </summary>
    [SQLite.Ignore]
    public HpSmartcard HpSmartcard { get; set; }

    protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections
    {
      // Returns an empty array, so this entity exposes no child collections.
      get { return new IEnumerable<IStructuredEntity>[0]; }
    }

    protected override IEnumerable<NavigationProperty> NavigationProperties
    {
      get
      {
        // Builds a new one-element array on each access. The first lambda casts and assigns the
        // linked object, and the second reads it back. The third writes the given id into this
        // entity's own `HpSmartcardContextId`.
        return new[] {
          new NavigationProperty((e) => this.HpSmartcard = (HpSmartcard)e, () => this.HpSmartcard, (id) => HpSmartcardContextId = id)
        };
      }
    }
  }
}
