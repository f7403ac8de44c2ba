/*
 * Maps a SQLite row that links one Tla to one Hp by their ids, and provides the change tracking
 * the base entity builds on. InitWith copies values and reports whether anything changed, IsSame
 * compares two instances, and Merge resolves the link ids from three versions of the same row. The
 * timestamp is compared byte by byte, and the date is compared after dropping its milliseconds.
 * The two navigation references are declared through NavigationProperties, so the base class can
 * set and read them together with their ids.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using SQLite;

using Selvolia.Data.Entity;

namespace Selvolia.Medical.Objects
{
  /// <summary>
  /// Only the plain TlaHp-prefixed properties and the two ids become columns; every [Ignore] member
  /// either aliases one of them or is computed.
  /// </summary>
  [Table( "TlaHp" )]
  public class TlaHp : EvbeTecMobileObject<TlaHp>
  {
    // --------------------------------------------------------------------------------
    // public key and fields
    // --------------------------------------------------------------------------------
    #region public key and fields
    // public key
    [Ignore]
    public override Guid Id { get { return TlaHpId; } set { TlaHpId = value; } }

    // public medical fields
    [Ignore]
    public override byte[] TimeStampDatas { get { return TlaHpTs; } set { TlaHpTs = value; } }
    [Ignore]
    public override DateTime TimeStamp { get { return TlaHpDt; } set { TlaHpDt = value; } }
    [Ignore]
    public override Guid UserStamp { get { return TlaHpUs; } set { TlaHpUs = value; } }

    // public root data entity fields
    [Ignore]
    public override eMedicalType MedicalType { get { return eMedicalType.TlaHp; } }
    [Ignore]
    public override bool ContainsHealthData { get { return false; } }

    // public fields
    public Guid TlaHpId { get; set; }
    /// <summary>
    /// Compared by content with SequenceEqual, not by reference.
    /// </summary>
    public byte[] TlaHpTs { get; set; }
    public Guid TlaHpUs { get; set; }
    public DateTime TlaHpDt { get; set; }
    public Guid TlaId { get; set; }
    public Guid HpId { get; set; }
    #endregion

    // --------------------------------------------------------------------------------
    // navigation properties
    // --------------------------------------------------------------------------------
    #region navigation properties
    // navigation properties
    [Ignore]
    public Hp Hp { get; set; }
    /// <summary>
    /// Hp and Tla are not stored in the table; only HpId and TlaId persist the link.
    /// </summary>
    [Ignore]
    public Tla Tla { get; set; }

    // constructors
    public TlaHp ()
    {
    }

    // copy constructor
    public TlaHp ( TlaHp _rhs ) : this()
    {
      TlaHpId = _rhs.TlaHpId;
      // After this(), TlaHpTs is still null, so this branch takes _rhs.TlaHpTs whenever it is
      // non-null. The array reference is shared, not copied.
      if ( ( TlaHpTs == null && _rhs.TlaHpTs != null ) ||
           ( TlaHpTs != null && _rhs.TlaHpTs == null ) )
      {
        TlaHpTs = _rhs.TlaHpTs;
      }
      else if ( _rhs.TlaHpTs != null && TlaHpTs != null && !TlaHpTs.SequenceEqual( _rhs.TlaHpTs ) )
      {
        TlaHpTs = _rhs.TlaHpTs;
      }
      TlaHpUs = _rhs.TlaHpUs;
      TlaHpDt = _rhs.TlaHpDt;
      TlaId = _rhs.TlaId;
      HpId = _rhs.HpId;
    }

    // init methods
    protected override Boolean InitWith ( TlaHp _rhs, Boolean _includeNavigationProperties, Boolean _includeMedicalProperties, Boolean _includeTimeStampChanges )
    {
      // bRet starts from the base result and becomes true for any field that differs, so the
      // caller learns whether this object changed.
      Boolean bRet = base.InitWith( _rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges );

      // medical properties
      if ( _includeMedicalProperties == true )
      {
        if ( TlaHpId != _rhs.TlaHpId )
        {
          TlaHpId = _rhs.TlaHpId;
          bRet = true;
        }
        if ( (TlaHpTs == null && _rhs.TlaHpTs != null) ||
             (TlaHpTs != null && _rhs.TlaHpTs == null) )
        {
          TlaHpTs = _rhs.TlaHpTs;
          // A timestamp difference counts as a change only when _includeTimeStampChanges is set;
          // the bytes are still copied either way.
          bRet |= _includeTimeStampChanges;
        }
        else if ( _rhs.TlaHpTs != null && TlaHpTs != null && !TlaHpTs.SequenceEqual( _rhs.TlaHpTs ) )
        {
          TlaHpTs = _rhs.TlaHpTs;
          bRet |= _includeTimeStampChanges;
        }
        // An empty user stamp on _rhs never overwrites the current one. IsSame still treats such a
        // pair as different.
        if ( TlaHpUs != _rhs.TlaHpUs && _rhs.TlaHpUs != Guid.Empty ) { TlaHpUs = _rhs.TlaHpUs; bRet = true; }
        // Whole milliseconds are removed before comparing: 10:00:00.250 and 10:00:00.900 both
        // become 10:00:00, so nothing is copied.
        if ( TlaHpDt.AddMilliseconds( -TlaHpDt.Millisecond ) != _rhs.TlaHpDt.AddMilliseconds( -_rhs.TlaHpDt.Millisecond ) ) { TlaHpDt = _rhs.TlaHpDt; bRet = true; }
      }

      // other properties
      if ( TlaId != _rhs.TlaId ) { TlaId = _rhs.TlaId; bRet = true; }
      if ( HpId != _rhs.HpId ) { HpId = _rhs.HpId; bRet = true; }

      // navigation properties
      if ( _includeNavigationProperties == true )
      {
        // Including navigation properties always reports a change, even when the references are
        // already equal.
        bRet = true;
        this.Hp = _rhs.Hp;
        this.Tla = _rhs.Tla;
      }

      return (bRet);
    }

    override protected void Merge ( TlaHp _historycalEntity, TlaHp _updatedEntity, TlaHp _editedEntity )
    {
      base.Merge( _historycalEntity, _updatedEntity, _editedEntity );
      // In this three-way merge, a local edit wins only when the update left the id unchanged
      // since history. With history A, updated A and edited B the result is B. With history A,
      // updated C and edited B the result is C.
      if ( _historycalEntity.TlaId != _editedEntity.TlaId ) { if ( _historycalEntity.TlaId == _updatedEntity.TlaId ) TlaId = _editedEntity.TlaId; else TlaId = _updatedEntity.TlaId; } else TlaId = _updatedEntity.TlaId;
      if ( _historycalEntity.HpId != _editedEntity.HpId ) { if ( _historycalEntity.HpId == _updatedEntity.HpId ) HpId = _editedEntity.HpId; else HpId = _updatedEntity.HpId; } else HpId = _updatedEntity.HpId;
    }

    // compare methods
    public override Boolean IsSame ( TlaHp _rhs, Boolean _includeMedicalProperties )
    {
      if ( !base.IsSame( _rhs, _includeMedicalProperties ) ) return (false);

      // medical properties
      if ( _includeMedicalProperties == true )
      {
        if ( TlaHpId != _rhs.TlaHpId ) return (false);
        if ( ( TlaHpTs == null && _rhs.TlaHpTs != null ) ||
             ( TlaHpTs != null && _rhs.TlaHpTs == null ) ||
             ( TlaHpTs != null && _rhs.TlaHpTs != null && !TlaHpTs.SequenceEqual( _rhs.TlaHpTs ) ) ) return (false);
        if ( TlaHpUs != _rhs.TlaHpUs ) return (false);
        // Uses the same millisecond-dropping comparison as InitWith, so the two methods agree on
        // dates.
        if ( TlaHpDt.AddMilliseconds( -TlaHpDt.Millisecond ) != _rhs.TlaHpDt.AddMilliseconds( -_rhs.TlaHpDt.Millisecond ) ) return (false);
      }

      // other properties
      if ( TlaId != _rhs.TlaId ) return (false);
      if ( HpId != _rhs.HpId ) return (false);

      return (true);
    }
    #endregion

    // --------------------------------------------------------------------------------
    // navigation stuff
    // --------------------------------------------------------------------------------
    #region navigation stuff
    // navigation properties
    protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections
    {
      get
      {
        // TlaHp owns no child collections, so the list is empty.
        return (new List<IEnumerable<IStructuredEntity>>( new IEnumerable<IStructuredEntity>[]
        {
        } ));
      }
    }
    protected override IEnumerable<NavigationProperty> NavigationProperties
    {
      get
      {
        // Each entry pairs a reference setter, a getter and an id setter, so assigning an entity
        // can also keep HpId or TlaId in step.
        return (new List<NavigationProperty>( new NavigationProperty[]
        {
          new NavigationProperty( e => Hp = (Hp) e, () => Hp, id => HpId = id ),
          new NavigationProperty( e => Tla = (Tla) e, () => Tla, id => TlaId = id )
        } ));
      }
    }
    #endregion
  }
}
