/*
 * Maps one asset depreciation row onto a SQLite table and supplies the per-field hooks that its
 * generic base type calls for copying, comparing and three-way merging. The copy constructor
 * always copies every column, while InitWith always updates the data columns but touches the stamp
 * columns and navigation references only when its flags ask, and reports whether anything changed.
 * InitWith and IsSame use the same comparison rules for the stamps: the byte timestamp is compared
 * by content, and the date stamp ignores its whole-millisecond part. The overridden Id, TimeStamp,
 * TimeStampDatas and UserStamp members read and write the matching table columns directly.
 */
#region NameSpaces
using System;
using System.Collections.Generic;
using System.Linq;

using Selvolia.Data.Entity;

using SQLite;

using Selvolia.Medical.Contract;
#endregion
namespace Selvolia.Medical.Objects {
  #region AssetDepreciation
  /// <summary>
  /// Only the properties below without [Ignore] are mapped as columns of this table.
  /// </summary>
  [TableAttribute("AssetDepreciation")]
  public class AssetDepreciation: EvbeTecMobileObject<AssetDepreciation>
  { 
    #region ctors

    public AssetDepreciation( ): base( ) { }

    /// <summary>
    /// Copies every column unconditionally; the Asset and DepreciationAccountancyWriting references
    /// are not copied and stay at whatever the base constructor leaves.
    /// </summary>
    public AssetDepreciation(AssetDepreciation _rhs) : this() {
      AssetDepreciationId = _rhs.AssetDepreciationId;
      // Assigns the source array only when the two differ in nullness or content, so afterwards
      // both point at equal bytes; the array reference is shared, not cloned.
      if (( AssetDepreciationTs == null ) && ( _rhs.AssetDepreciationTs != null )
        || ( AssetDepreciationTs != null ) && ( _rhs.AssetDepreciationTs == null ))
        AssetDepreciationTs = _rhs.AssetDepreciationTs;
      else if (( _rhs.AssetDepreciationTs != null ) && ( AssetDepreciationTs != null )
        && !AssetDepreciationTs.SequenceEqual( _rhs.AssetDepreciationTs ))
        AssetDepreciationTs = _rhs.AssetDepreciationTs;
      AssetDepreciationUs = _rhs.AssetDepreciationUs;
      AssetDepreciationDt = _rhs.AssetDepreciationDt;
      AssetId = _rhs.AssetId;
      DepreciationYear = _rhs.DepreciationYear;
      CarryingAmount = _rhs.CarryingAmount;
      DepreciationAmount = _rhs.DepreciationAmount;
      PrivateDepreciationAmount = _rhs.PrivateDepreciationAmount;
      TotalDepreciationAmount = _rhs.TotalDepreciationAmount;
      DepreciationAccountancyWritingId = _rhs.DepreciationAccountancyWritingId;
    }
    #endregion

    #region Entity overrides
    /// <summary>
    /// Starts from the base result and sets changed whenever a field differs from the source. The
    /// caller can therefore tell whether the entity actually moved.
    /// </summary>
    protected override bool InitWith( AssetDepreciation _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges )
    {
      bool changed = base.InitWith( _rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges );
      // Id and stamp columns are synchronised only when the caller asks for them; the data columns
      // below are always synchronised.
      if (_includeMedicalProperties) {
        { // Standard
          if (this.AssetDepreciationId != _rhs.AssetDepreciationId) {
            this.AssetDepreciationId = _rhs.AssetDepreciationId;
            changed = true;
          }
          if (( this.AssetDepreciationTs == null ) && ( _rhs.AssetDepreciationTs != null )
            || ( this.AssetDepreciationTs != null ) && ( _rhs.AssetDepreciationTs == null )) {
            this.AssetDepreciationTs = _rhs.AssetDepreciationTs;
            // A timestamp difference still overwrites the bytes, but it counts as a change only
            // when _includeTimeStampChanges is set.
            changed |= _includeTimeStampChanges;
          } else if (( _rhs.AssetDepreciationTs != null ) && ( this.AssetDepreciationTs != null )
            && !this.AssetDepreciationTs.SequenceEqual( _rhs.AssetDepreciationTs )) {
            this.AssetDepreciationTs = _rhs.AssetDepreciationTs;
            changed |= _includeTimeStampChanges;
          }
          // An empty user stamp on the source never overwrites a known one here.
          if (( this.AssetDepreciationUs != _rhs.AssetDepreciationUs ) && ( _rhs.AssetDepreciationUs != Guid.Empty )) {
            this.AssetDepreciationUs = _rhs.AssetDepreciationUs;
            changed = true;
          }
          // Both dates have their whole-millisecond part removed before comparing. For example,
          // 12:00:05.250 and 12:00:05.900 both reduce to 12:00:05, so no copy happens and changed
          // stays as it was.
          if (this.AssetDepreciationDt.AddMilliseconds( -this.AssetDepreciationDt.Millisecond ) != _rhs.AssetDepreciationDt.AddMilliseconds( -_rhs.AssetDepreciationDt.Millisecond )) {
            this.AssetDepreciationDt = _rhs.AssetDepreciationDt;
            changed = true;
          }
        }
      }

      if (AssetId != _rhs.AssetId) {
        AssetId = _rhs.AssetId;
        changed = true;
      }

      if (DepreciationYear != _rhs.DepreciationYear) {
        DepreciationYear = _rhs.DepreciationYear;
        changed = true;
      }

      if (CarryingAmount != _rhs.CarryingAmount) {
        CarryingAmount = _rhs.CarryingAmount;
        changed = true;
      }

      if (DepreciationAmount != _rhs.DepreciationAmount) {
        DepreciationAmount = _rhs.DepreciationAmount;
        changed = true;
      }

      if (PrivateDepreciationAmount != _rhs.PrivateDepreciationAmount) {
        PrivateDepreciationAmount = _rhs.PrivateDepreciationAmount;
        changed = true;
      }

      if (TotalDepreciationAmount != _rhs.TotalDepreciationAmount) {
        TotalDepreciationAmount = _rhs.TotalDepreciationAmount;
        changed = true;
      }

      if (DepreciationAccountancyWritingId != _rhs.DepreciationAccountancyWritingId) {
        DepreciationAccountancyWritingId = _rhs.DepreciationAccountancyWritingId;
        changed = true;
      }

      // Navigation references are copied and reported as a change without checking whether they
      // already match.
      if (_includeNavigationProperties) {
        changed = true;
        this.Asset = _rhs.Asset;
        this.DepreciationAccountancyWriting = _rhs.DepreciationAccountancyWriting;
      }

      return changed;
    }

    /// <summary>
    /// Merges three-way for each data column: a value the user edited wins only if the updated copy
    /// still holds the historical value, otherwise the updated value wins. Example for
    /// DepreciationYear with historical 2020 and edited 2021: updated 2020 gives 2021, updated 2022
    /// gives 2022. If the edit left it at 2020, the updated value is taken. Stamp columns are not
    /// merged here.
    /// </summary>
    protected override void Merge( AssetDepreciation _historycalEntity, AssetDepreciation _updatedEntity, AssetDepreciation _editedEntity ) {
      base.Merge( _historycalEntity, _updatedEntity, _editedEntity );

      if (_historycalEntity.AssetId != _editedEntity.AssetId)
        if (_historycalEntity.AssetId == _updatedEntity.AssetId)
          AssetId = _editedEntity.AssetId;
        else 
          AssetId = _updatedEntity.AssetId;
      else
        AssetId = _updatedEntity.AssetId;

      if (_historycalEntity.DepreciationYear != _editedEntity.DepreciationYear)
        if (_historycalEntity.DepreciationYear == _updatedEntity.DepreciationYear)
          DepreciationYear = _editedEntity.DepreciationYear;
        else 
          DepreciationYear = _updatedEntity.DepreciationYear;
      else
        DepreciationYear = _updatedEntity.DepreciationYear;

      if (_historycalEntity.CarryingAmount != _editedEntity.CarryingAmount)
        if (_historycalEntity.CarryingAmount == _updatedEntity.CarryingAmount)
          CarryingAmount = _editedEntity.CarryingAmount;
        else 
          CarryingAmount = _updatedEntity.CarryingAmount;
      else
        CarryingAmount = _updatedEntity.CarryingAmount;

      if (_historycalEntity.DepreciationAmount != _editedEntity.DepreciationAmount)
        if (_historycalEntity.DepreciationAmount == _updatedEntity.DepreciationAmount)
          DepreciationAmount = _editedEntity.DepreciationAmount;
        else 
          DepreciationAmount = _updatedEntity.DepreciationAmount;
      else
        DepreciationAmount = _updatedEntity.DepreciationAmount;

      if (_historycalEntity.PrivateDepreciationAmount != _editedEntity.PrivateDepreciationAmount)
        if (_historycalEntity.PrivateDepreciationAmount == _updatedEntity.PrivateDepreciationAmount)
          PrivateDepreciationAmount = _editedEntity.PrivateDepreciationAmount;
        else 
          PrivateDepreciationAmount = _updatedEntity.PrivateDepreciationAmount;
      else
        PrivateDepreciationAmount = _updatedEntity.PrivateDepreciationAmount;

      if (_historycalEntity.TotalDepreciationAmount != _editedEntity.TotalDepreciationAmount)
        if (_historycalEntity.TotalDepreciationAmount == _updatedEntity.TotalDepreciationAmount)
          TotalDepreciationAmount = _editedEntity.TotalDepreciationAmount;
        else 
          TotalDepreciationAmount = _updatedEntity.TotalDepreciationAmount;
      else
        TotalDepreciationAmount = _updatedEntity.TotalDepreciationAmount;

      if (_historycalEntity.DepreciationAccountancyWritingId != _editedEntity.DepreciationAccountancyWritingId)
        if (_historycalEntity.DepreciationAccountancyWritingId == _updatedEntity.DepreciationAccountancyWritingId)
          DepreciationAccountancyWritingId = _editedEntity.DepreciationAccountancyWritingId;
        else 
          DepreciationAccountancyWritingId = _updatedEntity.DepreciationAccountancyWritingId;
      else
        DepreciationAccountancyWritingId = _updatedEntity.DepreciationAccountancyWritingId;
    }
    /// <summary>
    /// Returns false at the first differing field, after the base check. With
    /// _includeMedicalProperties set, the id and stamp columns must also match under the same rules
    /// InitWith uses.
    /// </summary>
    public override bool IsSame(AssetDepreciation _rhs, bool _includeMedicalProperties) {
      if (!base.IsSame( _rhs, _includeMedicalProperties ))
        return false;

      if (_includeMedicalProperties) {
        if (AssetDepreciationId.CompareTo( _rhs.AssetDepreciationId ) != 0)
          return false;
        // Because && binds tighter than ||, the three alternatives are: only this side is null,
        // only the other side is null, or both are present with different bytes. Two null
        // timestamps count as equal.
        if (( AssetDepreciationTs == null ) && ( _rhs.AssetDepreciationTs != null )
          || ( AssetDepreciationTs != null ) && ( _rhs.AssetDepreciationTs == null )
          || ( _rhs.AssetDepreciationTs != null ) && ( AssetDepreciationTs != null )
          && !AssetDepreciationTs.SequenceEqual( _rhs.AssetDepreciationTs ))
          return false;
        if (AssetDepreciationUs.CompareTo( _rhs.AssetDepreciationUs ) != 0)
          return false;
        // Differences below one second of the whole-millisecond part are ignored, matching
        // InitWith, so values that InitWith would not copy also compare equal here.
        if (AssetDepreciationDt.AddMilliseconds( -AssetDepreciationDt.Millisecond )
          .CompareTo( _rhs.AssetDepreciationDt.AddMilliseconds( -_rhs.AssetDepreciationDt.Millisecond ) ) != 0)
          return false;
      }

      if (AssetId.CompareTo( _rhs.AssetId ) != 0)
        return false;

      if (DepreciationYear != _rhs.DepreciationYear)
        return false;

      if (CarryingAmount != _rhs.CarryingAmount)
        return false;

      if (DepreciationAmount != _rhs.DepreciationAmount)
        return false;

      if (PrivateDepreciationAmount != _rhs.PrivateDepreciationAmount)
        return false;

      if (TotalDepreciationAmount != _rhs.TotalDepreciationAmount)
        return false;

      if (DepreciationAccountancyWritingId != _rhs.DepreciationAccountancyWritingId)
        return false;

      return true;
    }
    /// <summary>
    /// The generic stamp members are [Ignore]d so each value is stored only once, under its own
    /// column name.
    /// </summary>
    [Ignore]
    public override Guid Id { 
      get { return AssetDepreciationId; }
      set { AssetDepreciationId = value; }
    }
    [Ignore]
    public override DateTime TimeStamp { 
      get { return AssetDepreciationDt; }
      set { this.AssetDepreciationDt = value; }
    }
    [Ignore]
    public override Byte[] TimeStampDatas { 
      get { return AssetDepreciationTs; }
      set { this.AssetDepreciationTs = value; }
    }
    [Ignore]
    public override Guid UserStamp { 
      get { return AssetDepreciationUs; }
      set { this.AssetDepreciationUs = value; }
    }
    /// <summary>
    /// This entity never reports health data.
    /// </summary>
    [Ignore]
    public override bool ContainsHealthData {
      get { return false; }
    }
    #endregion

    #region properties
    public Guid AssetDepreciationId { get; set; }
    public Byte[] AssetDepreciationTs { get; set; }
    public Guid AssetDepreciationUs { get; set; }
    public DateTime AssetDepreciationDt { get; set; }
    public Guid AssetId { get; set; }
    public Int16 DepreciationYear { get; set; }
    public Decimal CarryingAmount { get; set; }
    public Decimal DepreciationAmount { get; set; }
    public Decimal PrivateDepreciationAmount { get; set; }
    public Decimal TotalDepreciationAmount { get; set; }
    /// <summary>
    /// Nullable, so a depreciation row can exist without a linked accountancy writing.
    /// </summary>
    public Guid? DepreciationAccountancyWritingId { get; set; }
    /// <summary>
    /// Loaded navigation objects are not columns; only their foreign keys above are stored.
    /// </summary>
    [Ignore]
    public Asset Asset { get; set; }
    [Ignore]
    public AccountancyWriting DepreciationAccountancyWriting { get; set; }
    #endregion

    #region NavigationProperties
    protected override global::System.Collections.Generic.IEnumerable<global::System.Collections.Generic.IEnumerable<global::Selvolia.Data.Entity.IStructuredEntity>> NavigationCollections {
      get {
        // An empty array tells the base type this entity has no child collections.
        return ( new global::System.Collections.Generic.IEnumerable<global::Selvolia.Data.Entity.IStructuredEntity>[0] );
      }
    }
    protected override global::System.Collections.Generic.IEnumerable<global::Selvolia.Data.Entity.NavigationProperty> NavigationProperties {
      get {
        // Two navigation links, one to the Asset and one to the accountancy writing. Each link
        // pairs a setter that casts the entity to the expected type, a getter, and an id setter
        // that writes the matching foreign key column. A wrongly typed entity passed to a setter
        // throws at the cast.
        return ( new global::Selvolia.Data.Entity.NavigationProperty[]{
          new global::Selvolia.Data.Entity.NavigationProperty( ( /* setter */ e => this.Asset = ( Asset )e ), ( /* getter */ () => this.Asset ), /* setter id */ id => this.AssetId = id ),
          new global::Selvolia.Data.Entity.NavigationProperty( ( /* setter */ e => this.DepreciationAccountancyWriting = ( AccountancyWriting )e ), ( /* getter */ () => this.DepreciationAccountancyWriting ), /* setter id */ id => this.DepreciationAccountancyWritingId = id )
        } );
      }
    }
    #endregion

    #region MedicalEntity overrides
    [Ignore]
    public override eMedicalType MedicalType {
      // Fixed type tag that identifies this entity kind to the base type.
      get { return eMedicalType.AssetDepreciation; }
    }
    #endregion

  }
  #endregion
}
