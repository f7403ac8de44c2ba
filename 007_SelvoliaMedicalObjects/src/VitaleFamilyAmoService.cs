/*
 * Defines a database-mapped entity with a Guid key, a byte-array timestamp, a user stamp, an
 * application date stamp and three service fields, a code plus optional begin and end dates, tied
 * to one parent Vitale. The base-class Id, TimeStampDatas, TimeStamp and UserStamp overrides read
 * and write these own columns, so base logic works on them without knowing their names. The copy
 * constructor clones field values, InitWith copies from another instance and reports whether
 * anything changed, Merge resolves a three-way update conflict, and IsSame compares two instances.
 * All dates are compared after removing their millisecond component.
 */
using SQLite;
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Collections.Generic;
using Selvolia.Data.Entity;

namespace Selvolia.Medical.Objects
{
    ///<summary>
    /// VitaleFamilyAmoService
    ///</summary> 
    [Table("VitaleFamilyAmoService")]
    public class VitaleFamilyAmoService : EvbeTecMobileObject<VitaleFamilyAmoService>
    {
        /// <summary> 
        /// see base.Id for documentation
        /// </summary> 
        [Ignore]
        override public System.Guid Id
        {
            // Marked Ignore so SQLite does not map it as a second column; reading or writing Id
            // goes straight to the VitaleFamilyAmoServiceId column.
            get { return VitaleFamilyAmoServiceId; }
            set { VitaleFamilyAmoServiceId = value; }
        }
        /// <summary> 
        /// see base.TimeStampDatas for documentation
        /// </summary> 
        [Ignore]
        override public byte[] TimeStampDatas
        {
            get { return VitaleFamilyAmoServiceTs; }
            set { VitaleFamilyAmoServiceTs = value; }
        }
        /// <summary> 
        /// see base.TimeStamp for documentation
        /// </summary> 
        [Ignore]
        override public System.DateTime TimeStamp
        {
            get { return VitaleFamilyAmoServiceDt; }
            set { VitaleFamilyAmoServiceDt = value; }
        }
        /// <summary> 
        /// see base.UserStamp for documentation
        /// </summary> 
        [Ignore]
        override public System.Guid UserStamp
        {
            get { return VitaleFamilyAmoServiceUs; }
            set { VitaleFamilyAmoServiceUs = value; }
        }
        /// <summary> 
        /// see base.MedicalType for documentation
        /// </summary> 
        [Ignore]
        override public eMedicalType MedicalType
        {
            // Read-only constant, so every instance of this class reports the same medical type
            // whatever its data.
            get { return eMedicalType.VitaleFamilyAmoService; }
        }
        /// <summary> 
        /// see base.ContainsHealthData for documentation
        /// </summary> 
        [Ignore]
        public override bool ContainsHealthData { get { return true; } }

        /// <summary>
        /// NavigationPropertyPath.VitaleFamilyAmoServiceId : Id
        /// </summary> 
        public System.Guid VitaleFamilyAmoServiceId { get; set; }
        /// <summary>
        /// Timestamp (updated by database)
        /// </summary> 
        public byte[] VitaleFamilyAmoServiceTs { get; set; }
        /// <summary>
        /// Responsible (updated by database)
        /// </summary> 
        public System.Guid VitaleFamilyAmoServiceUs { get; set; }
        /// <summary>
        /// Timestamp (in application)
        /// </summary> 
        public System.DateTime VitaleFamilyAmoServiceDt { get; set; }

        /// <summary>
        /// code prestation prise en charge par l'AMO
        /// </summary> 
        public System.Int16 ServiceCode { get; set; }
        /// <summary>
        /// date debut validite prestation
        /// </summary> 
        public System.DateTime? ServiceBegin { get; set; }
        /// <summary>
        /// date fin validite prestation
        /// </summary> 
        public System.DateTime? ServiceEnd { get; set; }

        /// <summary>
        /// Vitale parent
        /// </summary> 
        [Ignore]
        public Vitale Vitale { get; set; }

        /// <summary>
        /// Leaves every field at its default: empty Guid key, null timestamp, DateTime.MinValue
        /// date, ServiceCode 0 and null service dates; the copy constructor starts from this state.
        /// </summary>
        public VitaleFamilyAmoService()
        {
        }

        /// <param name="_rhs"> right hand side</param>
        /// <returns> nothing </returns>
        ///<summary>
        /// Copy constructor
        ///</summary>
        public VitaleFamilyAmoService(VitaleFamilyAmoService _rhs)
            : this()
        {
            VitaleFamilyAmoServiceId = _rhs.VitaleFamilyAmoServiceId;
            // Right after this(), the local timestamp is always null, so this branch runs exactly
            // when the source timestamp is non-null, and a null source leaves it null.
            if ((VitaleFamilyAmoServiceTs == null && _rhs.VitaleFamilyAmoServiceTs != null) ||
                (VitaleFamilyAmoServiceTs != null && _rhs.VitaleFamilyAmoServiceTs == null))
            {
                // Assigns the array reference, so the copy and the source share one timestamp
                // array; changing its bytes in place affects both.
                VitaleFamilyAmoServiceTs = _rhs.VitaleFamilyAmoServiceTs;
            }
            else if (_rhs.VitaleFamilyAmoServiceTs != null && VitaleFamilyAmoServiceTs != null)
            {
                if (!VitaleFamilyAmoServiceTs.SequenceEqual(_rhs.VitaleFamilyAmoServiceTs))
                {
                    VitaleFamilyAmoServiceTs = _rhs.VitaleFamilyAmoServiceTs;
                }
            }

            VitaleFamilyAmoServiceUs = _rhs.VitaleFamilyAmoServiceUs;
            VitaleFamilyAmoServiceDt = _rhs.VitaleFamilyAmoServiceDt;

            // Only scalar and nullable values are copied; the Vitale parent link is not copied
            // here.
            ServiceCode = _rhs.ServiceCode;
            ServiceBegin = _rhs.ServiceBegin;
            ServiceEnd = _rhs.ServiceEnd;
        }
        /// <summary>
        /// Init from right VitaleFamilyAmoService
        /// </summary>
        /// <param name="_rhs">right hand sid</param>
        /// <param name="_includeNavigationProperties">set if want navigation properties to be initialized</param>
        /// <param name="_includeMedicalProperties">set if want medical properties to be initialized (false is OK)</param>
        /// <param name="_includeTimeStampChanges">set if medical changes must change Timestamps of object</param>
        /// <returns name="returnValue">true if current object has been modfied</returns> 
        protected override bool InitWith(VitaleFamilyAmoService _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges)
        {
            // Starts from the base result so a change found in base fields is kept even if none of
            // the fields below differ.
            var returnValue = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);
            // Key and stamp columns are only synchronised when medical properties are requested;
            // the service fields below are synchronised in every call.
            if (_includeMedicalProperties)
            {
                if (VitaleFamilyAmoServiceId != _rhs.VitaleFamilyAmoServiceId)
                {
                    VitaleFamilyAmoServiceId = _rhs.VitaleFamilyAmoServiceId; returnValue = true;
                }
                // A null-to-array or array-to-null change is treated like differing bytes: the
                // reference is taken from the source.
                if ((VitaleFamilyAmoServiceTs == null && _rhs.VitaleFamilyAmoServiceTs != null) ||
                    (VitaleFamilyAmoServiceTs != null && _rhs.VitaleFamilyAmoServiceTs == null))
                {
                    VitaleFamilyAmoServiceTs = _rhs.VitaleFamilyAmoServiceTs;
                    // A timestamp change only flags the object as modified when
                    // _includeTimeStampChanges is set, so a refresh of database timestamps alone
                    // can report no change.
                    returnValue |= _includeTimeStampChanges;
                }
                else if (_rhs.VitaleFamilyAmoServiceTs != null && VitaleFamilyAmoServiceTs != null)
                {
                    if (!VitaleFamilyAmoServiceTs.SequenceEqual(_rhs.VitaleFamilyAmoServiceTs))
                    {
                        VitaleFamilyAmoServiceTs = _rhs.VitaleFamilyAmoServiceTs;
                        returnValue |= _includeTimeStampChanges;
                    }
                }
                // An empty Guid in the source never overwrites an existing user stamp; a non-empty
                // differing one does and marks the object modified.
                if (VitaleFamilyAmoServiceUs != _rhs.VitaleFamilyAmoServiceUs &&
                    _rhs.VitaleFamilyAmoServiceUs != System.Guid.Empty)
                {
                    VitaleFamilyAmoServiceUs = _rhs.VitaleFamilyAmoServiceUs; returnValue = true;
                }
                // Removes the millisecond component before comparing, e.g. 10:00:05.250 and
                // 10:00:05.900 both become 10:00:05, count as equal and leave the local value
                // untouched.
                if (VitaleFamilyAmoServiceDt.AddMilliseconds(-VitaleFamilyAmoServiceDt.Millisecond) != _rhs.VitaleFamilyAmoServiceDt.AddMilliseconds(-_rhs.VitaleFamilyAmoServiceDt.Millisecond))
                {
                    VitaleFamilyAmoServiceDt = _rhs.VitaleFamilyAmoServiceDt; returnValue = true;
                }
            }
            if (ServiceCode != _rhs.ServiceCode)
            {
                ServiceCode = _rhs.ServiceCode; returnValue = true;
            }

            // Differs when only one side has a value, or both do and their dates differ beyond the
            // millisecond component; both null counts as equal.
            if (ServiceBegin.HasValue != _rhs.ServiceBegin.HasValue ||
                ServiceBegin.HasValue && _rhs.ServiceBegin.HasValue &&
                ServiceBegin.Value.AddMilliseconds(-ServiceBegin.Value.Millisecond) != _rhs.ServiceBegin.Value.AddMilliseconds(-_rhs.ServiceBegin.Value.Millisecond))
            {
                ServiceBegin = _rhs.ServiceBegin; returnValue = true;
            }
            if (ServiceEnd.HasValue != _rhs.ServiceEnd.HasValue ||
                ServiceEnd.HasValue && _rhs.ServiceEnd.HasValue &&
                ServiceEnd.Value.AddMilliseconds(-ServiceEnd.Value.Millisecond) != _rhs.ServiceEnd.Value.AddMilliseconds(-_rhs.ServiceEnd.Value.Millisecond))
            {
                ServiceEnd = _rhs.ServiceEnd; returnValue = true;
            }

            // Including navigation properties always marks the object modified, even if the parent
            // reference was already the same.
            if (_includeNavigationProperties)
            {
                returnValue = true;
                Vitale = _rhs.Vitale;
            }

            return returnValue;
        }

        /// <summary>
        /// Merge for non conflicting properties
        /// </summary>
        /// <param name="_historycalEntity" >original entity before update in database</param>
        /// <param name="_updatedEntity" >entity fetched from database just before update</param>
        /// <param name="_editedEntity" >entity to update (on this) with updated and confliting items from _latestEntity</param>
        protected override void Merge(VitaleFamilyAmoService _historycalEntity,
                VitaleFamilyAmoService _updatedEntity,
                VitaleFamilyAmoService _editedEntity)
        {
            // Rule for each field: if this edit changed it from the historical value, the edit
            // wins unless the database also changed it; otherwise the database value is taken.
            base.Merge(_historycalEntity, _updatedEntity, _editedEntity);

            // Example with historical 5, edited 7: database still 5 gives 7 from the edit,
            // database 9 gives 9; with edited 5 the database value is used whatever it is.
            if (_historycalEntity.ServiceCode != _editedEntity.ServiceCode)
            {
                if (_historycalEntity.ServiceCode == _updatedEntity.ServiceCode)
                    ServiceCode = _editedEntity.ServiceCode;
                else ServiceCode = _updatedEntity.ServiceCode;
            }
            else ServiceCode = _updatedEntity.ServiceCode; if (_historycalEntity.ServiceBegin != _editedEntity.ServiceBegin)
            {
                // Nullable dates use the lifted == here, which compares full values including
                // milliseconds, unlike InitWith and IsSame.
                if (_historycalEntity.ServiceBegin == _updatedEntity.ServiceBegin)
                    ServiceBegin = _editedEntity.ServiceBegin;
                else ServiceBegin = _updatedEntity.ServiceBegin;
            }
            else ServiceBegin = _updatedEntity.ServiceBegin; if (_historycalEntity.ServiceEnd != _editedEntity.ServiceEnd)
            {
                if (_historycalEntity.ServiceEnd == _updatedEntity.ServiceEnd)
                    ServiceEnd = _editedEntity.ServiceEnd;
                else ServiceEnd = _updatedEntity.ServiceEnd;
            }
            else ServiceEnd = _updatedEntity.ServiceEnd;
        }
        /// <param name="_rhs"> object to compare with</param>
        /// <param name="_includeMedicalProperties">set to compare medical properties</param>
        /// <returns name="returnValue">true if current object has same contents</returns> 
        public override bool IsSame(VitaleFamilyAmoService _rhs, bool _includeMedicalProperties)
        {
            // Stops at the first difference, so later fields are not examined once base or an
            // earlier field differs.
            if (!base.IsSame(_rhs, _includeMedicalProperties))
                return false;
            if (_includeMedicalProperties)
            {
                if (VitaleFamilyAmoServiceId != _rhs.VitaleFamilyAmoServiceId)
                    return false;
                // A null timestamp matches only a null one; two non-null arrays are equal only if
                // their bytes match in sequence.
                if ((VitaleFamilyAmoServiceTs == null && _rhs.VitaleFamilyAmoServiceTs != null) ||
                    (VitaleFamilyAmoServiceTs != null && _rhs.VitaleFamilyAmoServiceTs == null))
                        return false;
                else if (_rhs.VitaleFamilyAmoServiceTs != null &&  VitaleFamilyAmoServiceTs != null &&
                            !VitaleFamilyAmoServiceTs.SequenceEqual(_rhs.VitaleFamilyAmoServiceTs))
                        return false;
            
                // Compared strictly here, so an empty user stamp on one side counts as a
                // difference, whereas InitWith skips copying an empty one.
                if (VitaleFamilyAmoServiceUs != _rhs.VitaleFamilyAmoServiceUs)
                    return false;
                // Same millisecond removal as in InitWith, so a pair that InitWith would not
                // update is also reported as the same here.
                if (VitaleFamilyAmoServiceDt.AddMilliseconds( -VitaleFamilyAmoServiceDt.Millisecond ) != _rhs.VitaleFamilyAmoServiceDt.AddMilliseconds( -_rhs.VitaleFamilyAmoServiceDt.Millisecond) )
                    return false;
            }
            if (  ServiceCode != _rhs.ServiceCode)
                    return false;

            if (ServiceBegin.HasValue != _rhs.ServiceBegin.HasValue ||
                ServiceBegin.HasValue && _rhs.ServiceBegin.HasValue &&
                        ServiceBegin.Value.AddMilliseconds(-ServiceBegin.Value.Millisecond) != _rhs.ServiceBegin.Value.AddMilliseconds(-_rhs.ServiceBegin.Value.Millisecond) )
                return false;

            if (ServiceEnd.HasValue != _rhs.ServiceEnd.HasValue ||
                ServiceEnd.HasValue && _rhs.ServiceEnd.HasValue &&
                        ServiceEnd.Value.AddMilliseconds(-ServiceEnd.Value.Millisecond) != _rhs.ServiceEnd.Value.AddMilliseconds(-_rhs.ServiceEnd.Value.Millisecond) )
                return false;

            return true;
        }

        /// <summary>
        /// NavigationProperties for Server Side operations
        /// </summary> 
        override protected IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections
        {
            get
            {
                // Returns an empty array: this entity has no child collections for server-side
                // operations to walk.
                return new IEnumerable<IStructuredEntity>[]
                {
                };
            }
        }
        /// <summary>
        /// NavigationProperties for Server Side operations
        /// </summary> 
        override protected IEnumerable<NavigationProperty> NavigationProperties
        {
            get
            {
                // One entry for the parent: the setter casts the given entity to Vitale, which
                // throws InvalidCastException for another type, the getter returns the current
                // parent, and the Guid callback writes this entity's own key.
                return new NavigationProperty[]{
                    new NavigationProperty( e => Vitale = (Vitale)e, () => Vitale, id => VitaleFamilyAmoServiceId = id ),
                };
            }
        }
    }
}
