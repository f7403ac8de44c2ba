/*
 * Holds one treatment interval row for a SQLite store, made up of an interval type, a day count, a
 * weekday and a passing date tied to one treatment. It supplies the base class's hooks for
 * copying, change-tracked updating, three-way merging and comparing. The copy constructor copies
 * columns only, and InitWith copies from another instance and reports whether anything differed.
 * Merge reconciles historical, updated and edited copies, and IsSame compares using the same rules
 * as InitWith. The only link is a single Treatment reference keyed by TreatmentId, and there are
 * no child collections.
 */
using System;
using System.Linq;
#pragma warning disable 108 // Conflit entre un_élément_hérité' et 'nouveau'
namespace Selvolia.Medical.Objects
{

    /// <summary>
    /// Maps the class to the TreatmentInterval table, and IgnoreAttribute members are not stored.
    /// </summary>
    [SQLite.TableAttribute("TreatmentInterval")]
    public class TreatmentInterval : EvbeTecMobileObject<TreatmentInterval>
    {
        /// <summary>
        /// Id and the stamp members forward to the TreatmentInterval* columns below, so they are
        /// ignored to keep the same value from being mapped twice.
        /// </summary>
        [SQLite.IgnoreAttribute]
        public override System.Guid Id { get { return TreatmentIntervalId; } set { TreatmentIntervalId = value; } }
        [SQLite.IgnoreAttribute]
        public override byte[] TimeStampDatas { get { return TreatmentIntervalTs; } set { TreatmentIntervalTs = value; } }
        [SQLite.IgnoreAttribute]
        public override System.DateTime TimeStamp { get { return TreatmentIntervalDt; } set { TreatmentIntervalDt = value; } }
        [SQLite.IgnoreAttribute]
        public override System.Guid UserStamp { get { return TreatmentIntervalUs; } set { TreatmentIntervalUs = value; } }

        /// <summary>
        /// The type tag is a constant, and the health-data flag below returns false for this
        /// entity.
        /// </summary>
        [SQLite.IgnoreAttribute]
        public override eMedicalType MedicalType { get { return eMedicalType.TreatmentInterval; } }

        /// <summary>
        ///  Returns true if the object contains health data.
        /// </summary>
        [SQLite.IgnoreAttribute]
        public override bool ContainsHealthData { get { return false; } }

        /// <summary>
        /// Initialize the entity
        /// </summary>
        public TreatmentInterval()
        {
            // PassingDate defaults to 31 December 1899 rather than DateTime.MinValue. The other
            // columns keep their CLR defaults: IntervalInDays 0, PassingDayOfWeek Sunday and
            // TreatmentId Guid.Empty.
            PassingDate = new System.DateTime(1899, 12, 31);
        }

        /// <summary>
        /// Initialize the entity
        /// </summary>
        /// <param name="_rhs">The other side entity</param>
        public TreatmentInterval(TreatmentInterval _rhs)
         : this()
        {
            // Copies the columns but not Treatment, which stays null. The stamp is null after
            // this(), so the array is taken by reference only when the source has one.
            TreatmentIntervalId = _rhs.TreatmentIntervalId;
            if ((TreatmentIntervalTs == null && _rhs.TreatmentIntervalTs != null) || (TreatmentIntervalTs != null && _rhs.TreatmentIntervalTs == null))
            {
                TreatmentIntervalTs = _rhs.TreatmentIntervalTs;
            } else if (_rhs.TreatmentIntervalTs != null && TreatmentIntervalTs != null && !TreatmentIntervalTs.SequenceEqual(_rhs.TreatmentIntervalTs))
            {
                TreatmentIntervalTs = _rhs.TreatmentIntervalTs;
            }
            TreatmentIntervalUs = _rhs.TreatmentIntervalUs;
            TreatmentIntervalDt = _rhs.TreatmentIntervalDt;
            TreatmentId = _rhs.TreatmentId;
            IntervalType = _rhs.IntervalType;
            IntervalInDays = _rhs.IntervalInDays;
            PassingDayOfWeek = _rhs.PassingDayOfWeek;
            PassingDate = _rhs.PassingDate;
        }

        /// <summary>
        /// Returns true if any copied value differed, building on the base result. Identity and
        /// stamps are gated by _includeMedicalProperties, and stamp byte changes count only when
        /// _includeTimeStampChanges is true.
        /// </summary>
        protected override bool InitWith(TreatmentInterval _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges)
        {
            var hasChanged = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);

            if (_includeMedicalProperties)
            {
                if (TreatmentIntervalId != _rhs.TreatmentIntervalId)
                {
                    TreatmentIntervalId = _rhs.TreatmentIntervalId;
                    hasChanged = true;
                }
            
                if ((TreatmentIntervalTs == null && _rhs.TreatmentIntervalTs != null) || (TreatmentIntervalTs != null && _rhs.TreatmentIntervalTs == null))
                {
                    TreatmentIntervalTs = _rhs.TreatmentIntervalTs;
                    hasChanged |= _includeTimeStampChanges;
                } else if (_rhs.TreatmentIntervalTs != null && TreatmentIntervalTs != null && !TreatmentIntervalTs.SequenceEqual(_rhs.TreatmentIntervalTs))
                {
                    TreatmentIntervalTs = _rhs.TreatmentIntervalTs;
                    hasChanged |= _includeTimeStampChanges;
                }
                // An incoming Guid.Empty user stamp is ignored, which leaves the local one in
                // place and reports no change.
                if (TreatmentIntervalUs != _rhs.TreatmentIntervalUs && _rhs.TreatmentIntervalUs != Guid.Empty)
                {
                    TreatmentIntervalUs = _rhs.TreatmentIntervalUs;
                    hasChanged = true;
                }
            
                // The millisecond part is dropped on both sides, so 08:15:30.100 and 08:15:30.999
                // are equal and no copy is made.
                if (TreatmentIntervalDt.AddMilliseconds(-TreatmentIntervalDt.Millisecond) != _rhs.TreatmentIntervalDt.AddMilliseconds(-_rhs.TreatmentIntervalDt.Millisecond))
                {
                    TreatmentIntervalDt = _rhs.TreatmentIntervalDt;
                    hasChanged = true;
                }
            }
            // The schedule columns from here on are always synchronised, regardless of the flags.
            if (TreatmentId != _rhs.TreatmentId)
            {
                TreatmentId = _rhs.TreatmentId;
                hasChanged = true;
            }
            if (IntervalType != _rhs.IntervalType)
            {
                IntervalType = _rhs.IntervalType;
                hasChanged = true;
            }
            if (IntervalInDays != _rhs.IntervalInDays)
            {
                IntervalInDays = _rhs.IntervalInDays;
                hasChanged = true;
            }
            if (PassingDayOfWeek != _rhs.PassingDayOfWeek)
            {
                PassingDayOfWeek = _rhs.PassingDayOfWeek;
                hasChanged = true;
            }
            // PassingDate uses the same millisecond-insensitive comparison, so a change only in
            // milliseconds is neither copied nor reported.
            if (PassingDate.AddMilliseconds(-PassingDate.Millisecond) != _rhs.PassingDate.AddMilliseconds(-_rhs.PassingDate.Millisecond))
            {
                PassingDate = _rhs.PassingDate;
                hasChanged = true;
            }
            // Requesting navigation members always reports a change and replaces Treatment with
            // the reference from _rhs, even when it is the same object or null.
            if (_includeNavigationProperties)
            {
                hasChanged = true;
                Treatment = _rhs.Treatment;
            }
            

            return hasChanged;
        }

        /// <summary>
        /// Performs a three-way merge per field. The edited value is taken when only the edited
        /// side moved away from the historical one, and otherwise the updated value is taken, so
        /// the updated side wins conflicts. For example, with IntervalInDays historical 7, edited
        /// 14 and updated 7, the result is 14, but with updated 10 it is 10.
        /// </summary>
        protected override void Merge(TreatmentInterval _historycalEntity, TreatmentInterval _updatedEntity, TreatmentInterval _editedEntity)
        {
            base.Merge(_historycalEntity, _updatedEntity, _editedEntity);      
            if (_historycalEntity.TreatmentId != _editedEntity.TreatmentId)
            {
                if (_historycalEntity.TreatmentId == _updatedEntity.TreatmentId)
                    TreatmentId = _editedEntity.TreatmentId;
                else
                    TreatmentId = _updatedEntity.TreatmentId;
            }
            else
            {
                TreatmentId = _updatedEntity.TreatmentId;
            }            
            if (_historycalEntity.IntervalType != _editedEntity.IntervalType)
            {
                if (_historycalEntity.IntervalType == _updatedEntity.IntervalType)
                    IntervalType = _editedEntity.IntervalType;
                else
                    IntervalType = _updatedEntity.IntervalType;
            }
            else
            {
                IntervalType = _updatedEntity.IntervalType;
            }            
            if (_historycalEntity.IntervalInDays != _editedEntity.IntervalInDays)
            {
                if (_historycalEntity.IntervalInDays == _updatedEntity.IntervalInDays)
                    IntervalInDays = _editedEntity.IntervalInDays;
                else
                    IntervalInDays = _updatedEntity.IntervalInDays;
            }
            else
            {
                IntervalInDays = _updatedEntity.IntervalInDays;
            }            
            if (_historycalEntity.PassingDayOfWeek != _editedEntity.PassingDayOfWeek)
            {
                if (_historycalEntity.PassingDayOfWeek == _updatedEntity.PassingDayOfWeek)
                    PassingDayOfWeek = _editedEntity.PassingDayOfWeek;
                else
                    PassingDayOfWeek = _updatedEntity.PassingDayOfWeek;
            }
            else
            {
                PassingDayOfWeek = _updatedEntity.PassingDayOfWeek;
            }            
            // PassingDate is compared exactly here, milliseconds included, unlike in InitWith and
            // IsSame.
            if (_historycalEntity.PassingDate != _editedEntity.PassingDate)
            {
                if (_historycalEntity.PassingDate == _updatedEntity.PassingDate)
                    PassingDate = _editedEntity.PassingDate;
                else
                    PassingDate = _updatedEntity.PassingDate;
            }
            else
            {
                PassingDate = _updatedEntity.PassingDate;
            }            
        }

        /// <summary>
        /// Compare the entity with an other one
        /// </summary>
        /// <param name="_rhs">The object to compare</param>
        /// <param name="_includeMedicalProperties">True to compare all properties, false to compare only standard properties</param>
        /// <returns>True if are the same</returns>
        public override bool IsSame(TreatmentInterval _rhs, bool _includeMedicalProperties)
        {
            // Returns false at the first differing value, and it compares only TreatmentId, never
            // the Treatment reference itself.
            if (!base.IsSame(_rhs, _includeMedicalProperties))
                return false;
            if (_includeMedicalProperties)
            {
                if (TreatmentIntervalId != _rhs.TreatmentIntervalId)
                    return false;
                if ((TreatmentIntervalTs == null && _rhs.TreatmentIntervalTs != null) || (TreatmentIntervalTs != null && _rhs.TreatmentIntervalTs == null) || (TreatmentIntervalTs != null && _rhs.TreatmentIntervalTs != null && !TreatmentIntervalTs.SequenceEqual(_rhs.TreatmentIntervalTs)))
                    return false;
                // The user stamp must match exactly here, Guid.Empty included, unlike in InitWith.
                if (TreatmentIntervalUs != _rhs.TreatmentIntervalUs)
                    return false;
                if (TreatmentIntervalDt.AddMilliseconds(-TreatmentIntervalDt.Millisecond) != _rhs.TreatmentIntervalDt.AddMilliseconds(-_rhs.TreatmentIntervalDt.Millisecond))
                    return false;
            }
            if (TreatmentId != _rhs.TreatmentId)
                return false;
            if (IntervalType != _rhs.IntervalType)
                return false;
            if (IntervalInDays != _rhs.IntervalInDays)
                return false;
            if (PassingDayOfWeek != _rhs.PassingDayOfWeek)
                return false;
            if (PassingDate.AddMilliseconds(-PassingDate.Millisecond) != _rhs.PassingDate.AddMilliseconds(-_rhs.PassingDate.Millisecond))
                return false;
            return true;
        }
        public Guid TreatmentIntervalId { get; set; }   
        
        public byte[] TreatmentIntervalTs { get; set; }   
        
        public Guid TreatmentIntervalUs { get; set; }   
        
        public System.DateTime TreatmentIntervalDt { get; set; }   
        
        /// <summary>
        /// Required foreign key to the treatment, which holds Guid.Empty on a new object, and
        /// NavigationProperties exposes a setter for it.
        /// </summary>
        public Guid TreatmentId { get; set; }   
        
        public Selvolia.Medical.Objects.eCareIntervalType IntervalType { get; set; }   
        
        public short IntervalInDays { get; set; }   
        
        /// <summary>
        /// Stored as System.DayOfWeek, whose named values run from Sunday (0) through Saturday (6).
        /// </summary>
        public System.DayOfWeek PassingDayOfWeek { get; set; }   
        
        public System.DateTime PassingDate { get; set; }   
        
        [SQLite.IgnoreAttribute]
        public Selvolia.Medical.Objects.Treatment Treatment { get; set; }   
        

        /// <summary>
        /// List the navigation properties
        /// </summary>
        protected override System.Collections.Generic.IEnumerable<System.Collections.Generic.IEnumerable<Selvolia.Data.Entity.IStructuredEntity>> NavigationCollections
        {
            get
            {
                // There are no child collections, so an empty array is returned.
                return new System.Collections.Generic.IEnumerable<Selvolia.Data.Entity.IStructuredEntity>[] {  };
            }
        }

        protected override System.Collections.Generic.IEnumerable<Selvolia.Data.Entity.NavigationProperty> NavigationProperties
        {
            get
            {
                // Declares a single entry for Treatment with three delegates. The first casts the
                // supplied entity and throws InvalidCastException for any other type. The second
                // returns the current reference, and the third writes TreatmentId.
                return new[] { new Selvolia.Data.Entity.NavigationProperty(e => Treatment = (Selvolia.Medical.Objects.Treatment)e, () => Treatment, id => TreatmentId = id)
                           };
            }
        }

    }
}
