/*
 * Maps one SQLite row that links a beneficiary, by id, to an optional period given by RightsBegin
 * and RightsEnd. The base class's generic Id and stamp members are redirected to the prefixed
 * properties, which are the stored columns. The copy constructor, InitWith and IsSame share the
 * same comparison rules: the timestamp byte array is compared by content, and DateTime values are
 * compared with their milliseconds dropped. Merge resolves a three-way conflict field by field.
 * The beneficiary object itself is not stored; it is tied to VitaleBeneficiaryId through the
 * single navigation property.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using SQLite;

using Selvolia.Compta;
using Selvolia.Data.Entity;
using Selvolia.Dmp.Contract;
using Selvolia.Web;

namespace Selvolia.Medical.Objects
{
  [Table( "VitaleAmoRight" )]
  public class VitaleAmoRight : EvbeTecMobileObject< VitaleAmoRight >
  {
    /// <summary>
    /// Marked [Ignore] so that SQLite stores only the prefixed property behind each override, not a
    /// second column for the same value.
    /// </summary>
    [Ignore]
    public override Guid      Id                   { get {return VitaleAmoRightId;}           set { VitaleAmoRightId = value; } }
    [Ignore]
    public override byte[]    TimeStampDatas       { get {return VitaleAmoRightTs;}           set { VitaleAmoRightTs = value; } }
    [Ignore]
    public override DateTime  TimeStamp            { get {return VitaleAmoRightDt;}           set { VitaleAmoRightDt = value; } }
    [Ignore]
    public override Guid      UserStamp            { get {return VitaleAmoRightUs;}           set { VitaleAmoRightUs = value; } }
    
    [Ignore]
    public override eMedicalType MedicalType       { get { return eMedicalType.VitaleAmoRight; } }
    /// <summary>
    /// Always true for this type, whatever the field values.
    /// </summary>
    [Ignore]
    public override bool      ContainsHealthData   { get {return true;} }

    public VitaleAmoRight () : base ()
    {
    }

    /// <summary>
    /// Copies every stored field but not the VitaleBeneficiary object. The timestamp is assigned
    /// only when it differs from the current one in null-ness or content, so an equal array is kept
    /// and a different one is shared by reference with _rhs.
    /// </summary>
    public VitaleAmoRight ( VitaleAmoRight _rhs ) : this ()
    {
      VitaleAmoRightId                  = _rhs.VitaleAmoRightId;
      if  (    ( VitaleAmoRightTs == null && _rhs.VitaleAmoRightTs != null )
            || ( VitaleAmoRightTs != null && _rhs.VitaleAmoRightTs == null ) )
        VitaleAmoRightTs                = _rhs.VitaleAmoRightTs;
      else if ( _rhs.VitaleAmoRightTs != null
            && VitaleAmoRightTs != null 
            && !VitaleAmoRightTs.SequenceEqual( _rhs.VitaleAmoRightTs ) )
        VitaleAmoRightTs                = _rhs.VitaleAmoRightTs;
      VitaleAmoRightUs                  = _rhs.VitaleAmoRightUs;
      VitaleAmoRightDt                  = _rhs.VitaleAmoRightDt;
      VitaleBeneficiaryId               = _rhs.VitaleBeneficiaryId;
      RightsBegin                       = _rhs.RightsBegin;
      RightsEnd                         = _rhs.RightsEnd;
    }

    /// <summary>
    /// Returns true when any compared value was copied from _rhs. The id and stamp fields are
    /// handled only when _includeMedicalProperties is set, and a timestamp change counts toward the
    /// result only when _includeTimeStampChanges is set.
    /// </summary>
    protected override bool InitWith ( VitaleAmoRight _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges )
    {
      bool res = base.InitWith( _rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges );
        
      if ( _includeMedicalProperties )
      {
        if ( VitaleAmoRightId != _rhs.VitaleAmoRightId )
        {
          VitaleAmoRightId              = _rhs.VitaleAmoRightId;
          res = true;
        }

        if  (    ( VitaleAmoRightTs == null && _rhs.VitaleAmoRightTs != null )
              || ( VitaleAmoRightTs != null && _rhs.VitaleAmoRightTs == null ) )
        {
          VitaleAmoRightTs              = _rhs.VitaleAmoRightTs;
          res |= _includeTimeStampChanges;
        }
        else if ( _rhs.VitaleAmoRightTs != null
              && VitaleAmoRightTs != null 
              && !VitaleAmoRightTs.SequenceEqual( _rhs.VitaleAmoRightTs ) )
        {
          VitaleAmoRightTs              = _rhs.VitaleAmoRightTs;
          res |= _includeTimeStampChanges;
        }

        // An empty Guid from _rhs never overwrites the current user stamp.
        if ( VitaleAmoRightUs != _rhs.VitaleAmoRightUs && _rhs.VitaleAmoRightUs != Guid.Empty )
        {
          VitaleAmoRightUs              = _rhs.VitaleAmoRightUs;
          res = true;
        }

        // Drops milliseconds before comparing, so 10:00:00.250 and 10:00:00.900 count as equal and
        // nothing is copied.
        if ( VitaleAmoRightDt.AddMilliseconds( -VitaleAmoRightDt.Millisecond ) != _rhs.VitaleAmoRightDt.AddMilliseconds( -_rhs.VitaleAmoRightDt.Millisecond ) )
        {
          VitaleAmoRightDt              = _rhs.VitaleAmoRightDt;
          res = true;
        }
      }

      // The beneficiary id and the rights dates are compared whatever the flags are.
      if ( VitaleBeneficiaryId != _rhs.VitaleBeneficiaryId )
      {
        VitaleBeneficiaryId             = _rhs.VitaleBeneficiaryId;
        res = true;
      }
      
      // A null and a non-null date differ, two nulls are equal, and otherwise the values are
      // compared with milliseconds dropped.
      if (  (   ( RightsBegin.HasValue ? (DateTime?)RightsBegin.Value.AddMilliseconds( -RightsBegin.Value.Millisecond ) : null )
            != (( _rhs.RightsBegin.HasValue ? (DateTime?)_rhs.RightsBegin.Value.AddMilliseconds( -_rhs.RightsBegin.Value.Millisecond ) : null ) ) )
         )
      {
        RightsBegin                     = _rhs.RightsBegin;
        res = true;
      }

      if (  (   ( RightsEnd.HasValue ? (DateTime?)RightsEnd.Value.AddMilliseconds( -RightsEnd.Value.Millisecond ) : null )
            != (( _rhs.RightsEnd.HasValue ? (DateTime?)_rhs.RightsEnd.Value.AddMilliseconds( -_rhs.RightsEnd.Value.Millisecond ) : null ) ) )
         )
      {
        RightsEnd                       = _rhs.RightsEnd;
        res = true;
      }

      // Reports a change whenever navigation properties are included, even if the same object is
      // already set.
      if ( _includeNavigationProperties )
      {
        res = true;

        VitaleBeneficiary               = _rhs.VitaleBeneficiary;
      }


      return res;
    }    
    
    /// <summary>
    /// Three-way merge for each field. If the edited value differs from the historical one and the
    /// updated value still equals the historical one, the edit is kept; in every other case the
    /// updated value wins. For example, with historical RightsEnd null, edited set to a date and
    /// updated null, the edited date is kept. Comparisons here are exact, so milliseconds count,
    /// unlike in InitWith.
    /// </summary>
    protected override void  Merge ( VitaleAmoRight _historycalEntity, VitaleAmoRight _updatedEntity, VitaleAmoRight _editedEntity )
    {
      base.Merge( _historycalEntity, _updatedEntity, _editedEntity );

      if  ( _historycalEntity.VitaleBeneficiaryId != _editedEntity.VitaleBeneficiaryId )
      {
        if ( _historycalEntity.VitaleBeneficiaryId == _updatedEntity.VitaleBeneficiaryId )
          VitaleBeneficiaryId           = _editedEntity.VitaleBeneficiaryId;
        else
          VitaleBeneficiaryId           = _updatedEntity.VitaleBeneficiaryId;
      }
      else
        VitaleBeneficiaryId             = _updatedEntity.VitaleBeneficiaryId;

      if  (  _historycalEntity.RightsBegin != _editedEntity.RightsBegin )
      {
        if ( _historycalEntity.RightsBegin == _updatedEntity.RightsBegin )
          RightsBegin                   = _editedEntity.RightsBegin;
        else
          RightsBegin                   = _updatedEntity.RightsBegin;
      }
      else
        RightsBegin                     = _updatedEntity.RightsBegin;

      if  (  _historycalEntity.RightsEnd != _editedEntity.RightsEnd )
      {
        if ( _historycalEntity.RightsEnd == _updatedEntity.RightsEnd )
          RightsEnd                     = _editedEntity.RightsEnd;
        else
          RightsEnd                     = _updatedEntity.RightsEnd;
      }
      else
        RightsEnd                       = _updatedEntity.RightsEnd;
    }

    /// <summary>
    /// Applies the same rules as InitWith but only reports equality. One difference: a user stamp
    /// differing from an empty Guid in _rhs makes the two unequal here, while InitWith would ignore
    /// it.
    /// </summary>
    public override bool  IsSame( VitaleAmoRight _rhs, bool _includeMedicalProperties )
    {
      if ( !base.IsSame( _rhs, _includeMedicalProperties ) )
        return false;

      if ( _includeMedicalProperties )
      {

        if  ( VitaleAmoRightId != _rhs.VitaleAmoRightId		  )                     return false;

        // Any difference in timestamp null-ness or content counts, because this method has no flag
        // to leave timestamp changes out.
        if  ( ( ( VitaleAmoRightTs == null && _rhs.VitaleAmoRightTs != null ) || ( VitaleAmoRightTs != null && _rhs.VitaleAmoRightTs == null ) )
              || ( VitaleAmoRightTs != null && _rhs.VitaleAmoRightTs != null && !VitaleAmoRightTs.SequenceEqual( _rhs.VitaleAmoRightTs ) ) )
                                                                                return false;
        if  ( VitaleAmoRightUs != _rhs.VitaleAmoRightUs		  )                       return false;

        if  ( VitaleAmoRightDt.AddMilliseconds( -VitaleAmoRightDt.Millisecond ) != _rhs.VitaleAmoRightDt.AddMilliseconds( -_rhs.VitaleAmoRightDt.Millisecond ) )            return false;
      }

      if  ( VitaleBeneficiaryId != _rhs.VitaleBeneficiaryId )                     return false;

      if  ( (   RightsBegin.HasValue ? (DateTime?)RightsBegin.Value.AddMilliseconds( -RightsBegin.Value.Millisecond ) : null ) 
            != ( _rhs.RightsBegin.HasValue ? (DateTime?)_rhs.RightsBegin.Value.AddMilliseconds( -_rhs.RightsBegin.Value.Millisecond ) : null ) )               return false;

      if  ( (   RightsEnd.HasValue ? (DateTime?)RightsEnd.Value.AddMilliseconds( -RightsEnd.Value.Millisecond ) : null ) 
            != ( _rhs.RightsEnd.HasValue ? (DateTime?)_rhs.RightsEnd.Value.AddMilliseconds( -_rhs.RightsEnd.Value.Millisecond ) : null ) )               return false;
   
      return true;
    }
    
    public Guid	          		  VitaleAmoRightId		        {	get;	set;	}
    public byte[]     		    VitaleAmoRightTs	      	  {	get;	set;	}
    public Guid	        		  VitaleAmoRightUs		        {	get;	set;	}
    /// <summary>
    /// Stored with full precision, but every comparison in this type drops the milliseconds.
    /// </summary>
    public DateTime	    		  VitaleAmoRightDt		        {	get;	set;	}
    /// <summary>
    /// Foreign key to the beneficiary. It is also written by the navigation property's id setter.
    /// </summary>
    public Guid	        		  VitaleBeneficiaryId   		  {	get;	set;	}
    public DateTime?	      	RightsBegin	    	            { get; set; }
    public DateTime?	        RightsEnd		                  { get; set; }

    /// <summary>
    /// Not a column; it is filled and read only through NavigationProperties.
    /// </summary>
    [Ignore]
    public VitaleBeneficiary  VitaleBeneficiary             {	get;	set;	}

    /// <summary>
    /// Returns an empty array because this type has no child collections.
    /// </summary>
    protected override IEnumerable<IEnumerable<IStructuredEntity>>  NavigationCollections
    {
      get 
      { 
        return new IEnumerable<IStructuredEntity>[] 
        { 
          };
      }
    }

    /// <summary>
    /// One entry holding a setter that casts the entity, a getter, and an id setter that writes
    /// VitaleBeneficiaryId.
    /// </summary>
    protected override IEnumerable<NavigationProperty> NavigationProperties
    {
      get
      {
        return new NavigationProperty[] { 
      
          new NavigationProperty( e => VitaleBeneficiary = (VitaleBeneficiary)e, () => VitaleBeneficiary, id => VitaleBeneficiaryId = id )		  
         };
      }
    }
  }
}
