/*
 * SvSession is an entity stored in the SQLite table "SvSession". It holds a session's begin and
 * end times, a result text, the LotsScorSended count, the ScorError text, a success flag, and two
 * navigation sets of SvMessageIn and SvMessageOut. The base-class Id, TimeStampDatas, TimeStamp
 * and UserStamp members are views on the SvSession* stamp columns. InitWith copies another
 * instance's values and reports whether anything changed. Merge resolves a three-way edit field by
 * field, and IsSame compares two instances. InitWith and IsSame compare dates after dropping their
 * millisecond component.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Xml.Serialization;
using Newtonsoft.Json;
using SQLite;
using Selvolia.Compta;
using Selvolia.Dmp.Contract;
using Selvolia.Data.Entity;
using Selvolia.Medical.Contract;
namespace Selvolia.Medical.Objects
{
    [TableAttribute("SvSession")]
    public class SvSession : EvbeTecMobileObject<SvSession>
    {
        #region EvbeTecObject
        /// <summary>
        /// Marked Ignore so the SQLite mapping stores the key only once, under SvSessionId; reads
        /// and writes go straight through to that property.
        /// </summary>
        [Ignore]
        public override System.Guid Id 
			{ 
				get { return SvSessionId; } 
				set { SvSessionId = value; }
			}

        [Ignore]
        public override byte[] TimeStampDatas 
			{ 
				get { return SvSessionTs; } 
				set { SvSessionTs = value; }
			}
        
		/// <summary>
		/// Fixed type tag for this entity; it is not stored, so it does not depend on any column.
		/// </summary>
		[Ignore]
        public override eMedicalType MedicalType { get { return eMedicalType.SvSession; } }
		
        /// <summary>
        /// Always false for this type.
        /// </summary>
        [Ignore]
        public override bool ContainsHealthData { get { return false; } }
        #endregion

        #region EvbeTecMobileObject<SvSession>
        [Ignore]
        public override System.DateTime TimeStamp 
			{ 
				get { return SvSessionDt; } 
				set { SvSessionDt = value; }
			}
		
        [Ignore]
        public override System.Guid UserStamp 
			{ 
				get { return SvSessionUs; } 
				set { SvSessionUs = value; }
			}
        #endregion

        #region Initialization
        /// <summary>
        /// Begin and End start at 31 December 1899 and Result starts empty, while ScorError stays
        /// null. The two message sets start as empty HashSets, so a new instance never has null
        /// navigation collections.
        /// </summary>
        public SvSession()
        {
			#region default values init
			SvSessionResult = "";
			SvSessionBegin = new System.DateTime(1899, 12, 31);
			SvSessionEnd = new System.DateTime(1899, 12, 31);
			#endregion

			#region collection initialization
			SvMessageIns = new HashSet<SvMessageIn>();
			SvMessageOuts = new HashSet<SvMessageOut>();
			#endregion
        }
        
        /// <summary>
        /// Copies stamps and scalar properties but not the navigation sets, so the copy keeps the
        /// empty sets created by this(). Because this() leaves SvSessionTs null, the first branch
        /// copies the source's array reference whenever it is non-null, so both objects then share
        /// that byte array.
        /// </summary>
        public SvSession(SvSession _rhs)
            : this()
        {
            // Id
            SvSessionId = _rhs.SvSessionId;

            // TimeStampDatas
            if ((SvSessionTs == null && _rhs.SvSessionTs != null) || (SvSessionTs != null && _rhs.SvSessionTs == null))
            {
                SvSessionTs = _rhs.SvSessionTs;
            }
            else if (_rhs.SvSessionTs != null && SvSessionTs != null && !SvSessionTs.SequenceEqual(_rhs.SvSessionTs))
            {
                SvSessionTs = _rhs.SvSessionTs;
            }

            // UserStamp
            SvSessionUs = _rhs.SvSessionUs;

            // TimeStamp
            SvSessionDt = _rhs.SvSessionDt;

            // properties
            SvSessionBegin = _rhs.SvSessionBegin;
            SvSessionEnd = _rhs.SvSessionEnd;
            SvSessionResult = _rhs.SvSessionResult;
            LotsScorSended = _rhs.LotsScorSended;
            ScorError = _rhs.ScorError;
            Success = _rhs.Success;
        }

        /// <summary>
        /// Returns true when at least one copied value differed from this instance. The key and
        /// stamp fields are only touched when _includeMedicalProperties is set, and the navigation
        /// sets only when _includeNavigationProperties is set. The plain properties are always
        /// synced.
        /// </summary>
        protected override bool InitWith(SvSession _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges)
        {
            bool result = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);

            if (_includeMedicalProperties)
            {
                if (SvSessionId != _rhs.SvSessionId)
                {
                    SvSessionId = _rhs.SvSessionId;
                    result = true;
                }

                // timestamp data
                if ((SvSessionTs == null && _rhs.SvSessionTs != null) || (SvSessionTs != null && _rhs.SvSessionTs == null))
                {
                    SvSessionTs = _rhs.SvSessionTs;
                    // A changed timestamp is still copied, but it counts as a change only when
                    // _includeTimeStampChanges is true.
                    result |= _includeTimeStampChanges;
                }
                else if (SvSessionTs != null && _rhs.SvSessionTs != null && !SvSessionTs.SequenceEqual(_rhs.SvSessionTs))
                {
                    SvSessionTs = _rhs.SvSessionTs;
                    result |= _includeTimeStampChanges;
                }

                // UserStamp
                if (SvSessionUs != _rhs.SvSessionUs && _rhs.SvSessionUs != System.Guid.Empty)
                {
                    // Reached only when the source's user stamp is not Guid.Empty, so an empty
                    // value on the source never clears the stamp here.
                    SvSessionUs = _rhs.SvSessionUs;
                    result = true;
                }

                // Timestamp
                if (SvSessionDt.AddMilliseconds(-SvSessionDt.Millisecond) != _rhs.SvSessionDt.AddMilliseconds(-_rhs.SvSessionDt.Millisecond))
                {
                    // Reached only when the dates differ after their milliseconds are removed. For
                    // example, 10:00:00.250 and 10:00:00.900 both reduce to 10:00:00, so no copy
                    // happens and result stays unchanged.
                    SvSessionDt = _rhs.SvSessionDt;
                    result = true;
                }
            }

			// properties
			if(SvSessionBegin.AddMilliseconds(-SvSessionBegin.Millisecond) != _rhs.SvSessionBegin.AddMilliseconds(-_rhs.SvSessionBegin.Millisecond)) 
                			{ SvSessionBegin = _rhs.SvSessionBegin; result=true; }
			if(SvSessionEnd.AddMilliseconds(-SvSessionEnd.Millisecond) != _rhs.SvSessionEnd.AddMilliseconds(-_rhs.SvSessionEnd.Millisecond)) 
                			{ SvSessionEnd = _rhs.SvSessionEnd; result=true; }
			// String != compares values, so equal text in different string instances is not
			// counted as a change.
			if(SvSessionResult != _rhs.SvSessionResult) { SvSessionResult = _rhs.SvSessionResult; result=true; }
			if(LotsScorSended != _rhs.LotsScorSended) { LotsScorSended = _rhs.LotsScorSended; result=true; }
			if(ScorError != _rhs.ScorError) { ScorError = _rhs.ScorError; result=true; }
			if(Success != _rhs.Success) { Success = _rhs.Success; result=true; }

            // When the navigation flag is set, the result is true even if the sets hold the same
            // items. The sets are taken by reference, so afterwards both entities share the same
            // collection objects.
            if (_includeNavigationProperties)
            {
				result = true;
                SvMessageIns = _rhs.SvMessageIns;
                SvMessageOuts = _rhs.SvMessageOuts;
            }

            return result;
        }
        #endregion

        #region Editing
        ///<summary>
        /// Merge 3-way the entity
        ///</summary>
        protected override void Merge(SvSession _historycalEntity, SvSession _updatedEntity, SvSession _editedEntity)
        {
            // For each field, the edited value wins only if it differs from the historical value
            // and the updated value still equals the historical one. Every other case takes the
            // updated value. Example for Success: historical false, edited true, updated false
            // gives true. If updated is also true, the result is updated's true. If edited stays
            // false and updated is true, the result is true. Date fields here are compared
            // exactly, including milliseconds.
            base.Merge(_historycalEntity, _updatedEntity, _editedEntity);

			if(_historycalEntity.SvSessionBegin != _editedEntity.SvSessionBegin) { if(_historycalEntity.SvSessionBegin == _updatedEntity.SvSessionBegin) SvSessionBegin = _editedEntity.SvSessionBegin; else SvSessionBegin = _updatedEntity.SvSessionBegin; }
			else SvSessionBegin = _updatedEntity.SvSessionBegin;
            
			if(_historycalEntity.SvSessionEnd != _editedEntity.SvSessionEnd) { if(_historycalEntity.SvSessionEnd == _updatedEntity.SvSessionEnd) SvSessionEnd = _editedEntity.SvSessionEnd; else SvSessionEnd = _updatedEntity.SvSessionEnd; }
			else SvSessionEnd = _updatedEntity.SvSessionEnd;
            
			if(_historycalEntity.SvSessionResult != _editedEntity.SvSessionResult) { if(_historycalEntity.SvSessionResult == _updatedEntity.SvSessionResult) SvSessionResult = _editedEntity.SvSessionResult; else SvSessionResult = _updatedEntity.SvSessionResult; }
			else SvSessionResult = _updatedEntity.SvSessionResult;
            
			if(_historycalEntity.LotsScorSended != _editedEntity.LotsScorSended) { if(_historycalEntity.LotsScorSended == _updatedEntity.LotsScorSended) LotsScorSended = _editedEntity.LotsScorSended; else LotsScorSended = _updatedEntity.LotsScorSended; }
			else LotsScorSended = _updatedEntity.LotsScorSended;
            
			if(_historycalEntity.ScorError != _editedEntity.ScorError) { if(_historycalEntity.ScorError == _updatedEntity.ScorError) ScorError = _editedEntity.ScorError; else ScorError = _updatedEntity.ScorError; }
			else ScorError = _updatedEntity.ScorError;
            
			if(_historycalEntity.Success != _editedEntity.Success) { if(_historycalEntity.Success == _updatedEntity.Success) Success = _editedEntity.Success; else Success = _updatedEntity.Success; }
			else Success = _updatedEntity.Success;
            
        }
        #endregion

        #region Comparing
        /// <summary>
        /// Returns false at the first difference, after the base comparison. Unlike InitWith, an
        /// empty user stamp on either side is still compared strictly here. Begin, End and Dt are
        /// equal when they match after their milliseconds are dropped.
        /// </summary>
        public override bool IsSame(SvSession _rhs, bool _includeMedicalProperties)
        {
			if(!base.IsSame(_rhs, _includeMedicalProperties))
				return false;

            if (_includeMedicalProperties)
            {
                if (SvSessionId != _rhs.SvSessionId) return false;

                // A null stamp equals only another null stamp, and two non-null stamps must match
                // byte for byte.
                if ((SvSessionTs == null && _rhs.SvSessionTs != null) || (SvSessionTs != null && _rhs.SvSessionTs == null))
                {
                    return false;
                }
                else if (SvSessionTs != null && _rhs.SvSessionTs != null && !SvSessionTs.SequenceEqual(_rhs.SvSessionTs))
                {
                    return false;
                }

                if (SvSessionUs != _rhs.SvSessionUs) return false;

                if (SvSessionDt.AddMilliseconds(-SvSessionDt.Millisecond) != _rhs.SvSessionDt.AddMilliseconds(-_rhs.SvSessionDt.Millisecond)) return false;
            }

            if (SvSessionBegin.AddMilliseconds(-SvSessionBegin.Millisecond) != _rhs.SvSessionBegin.AddMilliseconds(-_rhs.SvSessionBegin.Millisecond)) return false;
            if (SvSessionEnd.AddMilliseconds(-SvSessionEnd.Millisecond) != _rhs.SvSessionEnd.AddMilliseconds(-_rhs.SvSessionEnd.Millisecond)) return false;
            if (SvSessionResult != _rhs.SvSessionResult) return false;
            if (LotsScorSended != _rhs.LotsScorSended) return false;
            if (ScorError != _rhs.ScorError) return false;
            if (Success != _rhs.Success) return false;
            return true;
        }
        #endregion

        #region Properties

       /// <summary>
        /// Gets or sets the SvSessionId.
        /// </summary>
        public System.Guid SvSessionId { get; set; } 

       /// <summary>
        /// Gets or sets the SvSessionTs.
        /// </summary>
        public byte[] SvSessionTs { get; set; } 

       /// <summary>
        /// Gets or sets the SvSessionUs.
        /// </summary>
        public System.Guid SvSessionUs { get; set; } 

       /// <summary>
        /// Gets or sets the SvSessionDt.
        /// </summary>
        public System.DateTime SvSessionDt { get; set; } 

       /// <summary>
        /// Gets or sets the SvSessionBegin.
        /// </summary>
        public System.DateTime SvSessionBegin { get; set; } 

       /// <summary>
        /// Gets or sets the SvSessionEnd.
        /// </summary>
        public System.DateTime SvSessionEnd { get; set; } 

       /// <summary>
        /// Gets or sets the SvSessionResult.
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string SvSessionResult { get; set; } 

       /// <summary>
        /// Gets or sets the LotsScorSended.
        /// </summary>
        public short LotsScorSended { get; set; } 

       /// <summary>
        /// Gets or sets the ScorError.
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string ScorError { get; set; } 

       /// <summary>
        /// Gets or sets the Success.
        /// </summary>
        public bool Success { get; set; } 
        #endregion

        #region Navigation
        /// <summary>
        /// Not stored as a column. The setter is private, so outside the constructor these sets are
        /// replaced only by InitWith when navigation properties are included.
        /// </summary>
        [Ignore]
        public ICollection<SvMessageIn> SvMessageIns { get; private set; }

        [Ignore]
        public ICollection<SvMessageOut> SvMessageOuts { get; private set; }
        #endregion

        #region Navigation collection accessor

        /// <summary>
        /// Hands the two message sets to the base class, incoming first and outgoing second, so it
        /// can walk the child entities.
        /// </summary>
        protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections
        {
            get { 
                return new IEnumerable<IStructuredEntity>[]
                {
                    SvMessageIns,
                    SvMessageOuts
                }; 
            }
        }
        #endregion

        #region Navigation property accessor

        /// <summary>
        /// Returns an empty array, so the base class sees no single-reference navigation properties
        /// on this entity.
        /// </summary>
        protected override IEnumerable<NavigationProperty> NavigationProperties
        {
            get
            { 
                return new NavigationProperty[]
                {
                };
            }
        }
        #endregion
    }
}
