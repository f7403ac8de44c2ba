/*
 * Represents a persisted link row that joins one SvTrustTransmitter to one Hp through two Guid
 * foreign keys, stored in a SQLite table of the same name. The base-class overrides route the
 * generic Id, timestamp bytes, time and user stamp onto this type's own columns, so code that
 * works through the base type reads and writes them without knowing this type. Copying, change
 * detection, three-way merging and equality each handle the same columns. The navigation
 * references are kept in memory only and are exposed to the base type through the
 * NavigationProperties table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SQLite;

namespace Selvolia.Medical.Objects
{
    [TableAttribute( "SvTrustTransmitterHp" )]
    public class SvTrustTransmitterHp : EvbeTecMobileObject<SvTrustTransmitterHp>
    {
        #region Boilerplate code

        /// <summary>
        /// Alias of SvTrustTransmitterHpId. [Ignore] keeps SQLite from mapping it as a second
        /// column, and the same holds for the other alias overrides in this region.
        /// </summary>
        [IgnoreAttribute]
        public override Guid Id
        {
            get { return SvTrustTransmitterHpId; }
            set { SvTrustTransmitterHpId = value; }
        }

        [IgnoreAttribute]
        public override byte[] TimeStampDatas
        {
            get { return SvTrustTransmitterHpTs; }
            set { SvTrustTransmitterHpTs = value; }
        }

        [IgnoreAttribute]
        public override DateTime TimeStamp
        {
            get { return SvTrustTransmitterHpDt; }
            set { SvTrustTransmitterHpDt = value; }
        }

        [IgnoreAttribute]
        public override Guid UserStamp
        {
            get { return SvTrustTransmitterHpUs; }
            set { SvTrustTransmitterHpUs = value; }
        }

        /// <summary>
        /// Fixed for this type and read-only, so it never comes from storage or from another
        /// instance.
        /// </summary>
        [IgnoreAttribute]
        public override eMedicalType MedicalType
        {
            get { return eMedicalType.SvTrustTransmitterHP; }
        }

        [IgnoreAttribute]
        public override bool ContainsHealthData { get { return false; } }


        #endregion

        #region Constructors

        /// <summary>Initializes a new instance of the <see cref="SvTrustTransmitterHp"/> class.</summary>
        public SvTrustTransmitterHp()
        {
        }

        /// <summary>
        /// Copy constructor. Whichever timestamp branch runs, the timestamp ends up with the same
        /// contents as rhs's. The array is shared by reference, not cloned. The navigation
        /// references Hp and SvTrustTransmitter are not copied here.
        /// </summary>
        public SvTrustTransmitterHp(SvTrustTransmitterHp _rhs)
            : this()
        {
            this.SvTrustTransmitterHpId = _rhs.SvTrustTransmitterHpId;
            if( ( this.SvTrustTransmitterHpTs == null && _rhs.SvTrustTransmitterHpTs != null ) || ( this.SvTrustTransmitterHpTs != null && _rhs.SvTrustTransmitterHpTs == null ) )
            {
                this.SvTrustTransmitterHpTs = _rhs.SvTrustTransmitterHpTs;
            }
            else if( _rhs.SvTrustTransmitterHpTs != null && this.SvTrustTransmitterHpTs != null && !this.SvTrustTransmitterHpTs.SequenceEqual( _rhs.SvTrustTransmitterHpTs ) )
            {
                this.SvTrustTransmitterHpTs = _rhs.SvTrustTransmitterHpTs;
            }
            this.SvTrustTransmitterHpUs = _rhs.SvTrustTransmitterHpUs;
            this.SvTrustTransmitterHpDt = _rhs.SvTrustTransmitterHpDt;
            this.SvTrustTransmitterId = _rhs.SvTrustTransmitterId;
            this.HpId = _rhs.HpId;
        }

        /// <summary>
        /// Copies rhs's values into this instance and returns true when anything it copied
        /// differed, ORed onto the base result. The identity and stamp columns are touched only
        /// with _includeMedicalProperties, while the two foreign keys are always compared and
        /// copied.
        /// </summary>
        protected override Boolean InitWith(SvTrustTransmitterHp _rhs, Boolean _includeNavigationProperties, Boolean _includeMedicalProperties, Boolean _includeTimeStampChanges)
        {
            var retVal = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);
            if( _includeMedicalProperties )
            {
                if( this.SvTrustTransmitterHpId != _rhs.SvTrustTransmitterHpId )
                {
                    this.SvTrustTransmitterHpId = _rhs.SvTrustTransmitterHpId;
                    retVal = true;
                }
                // A timestamp change, whether null on one side or differing bytes, sets the result
                // only when _includeTimeStampChanges is true. A caller can therefore sync stamps
                // without that counting as a change.
                if( ( this.SvTrustTransmitterHpTs == null && _rhs.SvTrustTransmitterHpTs != null ) || ( this.SvTrustTransmitterHpTs != null && _rhs.SvTrustTransmitterHpTs == null ) )
                {
                    this.SvTrustTransmitterHpTs = _rhs.SvTrustTransmitterHpTs;
                    retVal |= _includeTimeStampChanges;
                }
                else if( _rhs.SvTrustTransmitterHpTs != null && this.SvTrustTransmitterHpTs != null && !this.SvTrustTransmitterHpTs.SequenceEqual( _rhs.SvTrustTransmitterHpTs ) )
                {
                    this.SvTrustTransmitterHpTs = _rhs.SvTrustTransmitterHpTs;
                    retVal |= _includeTimeStampChanges;
                }
                // An empty user stamp in rhs never overwrites the current one and never counts as
                // a change.
                if( this.SvTrustTransmitterHpUs != _rhs.SvTrustTransmitterHpUs && _rhs.SvTrustTransmitterHpUs != Guid.Empty )
                {
                    this.SvTrustTransmitterHpUs = _rhs.SvTrustTransmitterHpUs;
                    retVal = true;
                }
                // Whole milliseconds are subtracted from both sides before comparing. So
                // 10:00:00.250 and 10:00:00.900 compare equal and this keeps its own value, while
                // 10:00:01.000 against 10:00:00.900 differs and is copied.
                if( this.SvTrustTransmitterHpDt.AddMilliseconds( -this.SvTrustTransmitterHpDt.Millisecond ) != _rhs.SvTrustTransmitterHpDt.AddMilliseconds( -_rhs.SvTrustTransmitterHpDt.Millisecond ) )
                {
                    this.SvTrustTransmitterHpDt = _rhs.SvTrustTransmitterHpDt;
                    retVal = true;
                }
            }
            if( this.SvTrustTransmitterId != _rhs.SvTrustTransmitterId )
            {
                this.SvTrustTransmitterId = _rhs.SvTrustTransmitterId;
                retVal = true;
            }
            if( this.HpId != _rhs.HpId )
            {
                this.HpId = _rhs.HpId;
                retVal = true;
            }
            
            // Navigation references are copied as references and always mark the result true, even
            // when they were already the same objects.
            if( _includeNavigationProperties )
            {
				retVal = true;
				this.Hp = _rhs.Hp;
				this.SvTrustTransmitter = _rhs.SvTrustTransmitter;
            }
            return retVal;
        }

        /// <summary>
        /// Three-way merge of the two foreign keys. _historycalEntity is the common starting point,
        /// _editedEntity the local change and _updatedEntity the incoming one. The edited value
        /// wins only when it changed and the updated one did not; in every other case, including
        /// both changing, the updated value is taken. Example: historical A, edited B, updated A
        /// gives B; historical A, edited B, updated C gives C.
        /// </summary>
        protected override void Merge(SvTrustTransmitterHp _historycalEntity, SvTrustTransmitterHp _updatedEntity, SvTrustTransmitterHp _editedEntity)
        {
            base.Merge(_historycalEntity, _updatedEntity, _editedEntity);
            if( _historycalEntity.SvTrustTransmitterId != _editedEntity.SvTrustTransmitterId )
            {                 if( _historycalEntity.SvTrustTransmitterId == _updatedEntity.SvTrustTransmitterId )                     this.SvTrustTransmitterId = _editedEntity.SvTrustTransmitterId;                 else                     this.SvTrustTransmitterId = _updatedEntity.SvTrustTransmitterId;             }             else                 this.SvTrustTransmitterId = _updatedEntity.SvTrustTransmitterId; 
            if( _historycalEntity.HpId != _editedEntity.HpId )
            {                 if( _historycalEntity.HpId == _updatedEntity.HpId )                     this.HpId = _editedEntity.HpId;                 else                     this.HpId = _updatedEntity.HpId;             }             else                 this.HpId = _updatedEntity.HpId; 
        }

        /// <summary>
        /// Checks the same columns as InitWith. Unlike InitWith, the user stamp is compared
        /// strictly, so an empty Guid on one side makes the objects differ; times again ignore
        /// whole milliseconds.
        /// </summary>
        public override Boolean IsSame( SvTrustTransmitterHp _rhs, Boolean _includeMedicalProperties )
        {
            if( !base.IsSame( _rhs, _includeMedicalProperties ) ) return false;
            if( _includeMedicalProperties )
            {
                if( this.SvTrustTransmitterHpId != _rhs.SvTrustTransmitterHpId ) return false;
                if( ( this.SvTrustTransmitterHpTs == null && _rhs.SvTrustTransmitterHpTs != null ) || ( this.SvTrustTransmitterHpTs != null && _rhs.SvTrustTransmitterHpTs == null ) || ( this.SvTrustTransmitterHpTs != null && _rhs.SvTrustTransmitterHpTs != null && !this.SvTrustTransmitterHpTs.SequenceEqual( _rhs.SvTrustTransmitterHpTs ) ) )
                    return false;
                if( this.SvTrustTransmitterHpUs != _rhs.SvTrustTransmitterHpUs ) return false;
                if( this.SvTrustTransmitterHpDt.AddMilliseconds( -this.SvTrustTransmitterHpDt.Millisecond ) != _rhs.SvTrustTransmitterHpDt.AddMilliseconds( -_rhs.SvTrustTransmitterHpDt.Millisecond ) ) return false;
            }
            if( this.SvTrustTransmitterId != _rhs.SvTrustTransmitterId ) return false;
            if( this.HpId != _rhs.HpId ) return false;
            return true;
        }

        #endregion

        #region Properties

        public Guid SvTrustTransmitterHpId
        { get; set; }

        public byte[] SvTrustTransmitterHpTs
        { get; set; }

        public Guid SvTrustTransmitterHpUs
        { get; set; }

        public DateTime SvTrustTransmitterHpDt
        { get; set; }

        /// <summary>
        /// Foreign key, written directly or through the id callback in NavigationProperties.
        /// </summary>
        public Guid SvTrustTransmitterId
        { get; set; }

        public Guid HpId
        { get; set; }


        #endregion

        #region Navigation properties


        /// <summary>
        /// Navigation references are [Ignore]d and held only in memory. Assigning one does not by
        /// itself change HpId or SvTrustTransmitterId.
        /// </summary>
        [IgnoreAttribute]
        public Hp Hp
        { get; set; }

        [IgnoreAttribute]
        public SvTrustTransmitter SvTrustTransmitter
        { get; set; }


        #endregion

        #region NavigationCollections

        /// <summary>
        /// This link type exposes no child collections, so the outer array is empty.
        /// </summary>
        protected override IEnumerable<IEnumerable<Selvolia.Data.Entity.IStructuredEntity>> NavigationCollections
        {
            get
            {
                return new Selvolia.Data.Entity.IStructuredEntity[][]
                {
                    };
            }
        }

        /// <summary>
        /// Each entry pairs three parts: a setter that casts the given entity to the target type
        /// (throwing InvalidCastException for any other type), a getter, and a callback that writes
        /// the matching Guid foreign key. The reference or the key can thus be set per relation.
        /// </summary>
        protected override IEnumerable<Selvolia.Data.Entity.NavigationProperty> NavigationProperties
        {
            get
            {
                return new Selvolia.Data.Entity.NavigationProperty[]
                {
                        new Selvolia.Data.Entity.NavigationProperty( e => Hp = (Selvolia.Medical.Objects.Hp)e, () => Hp, id =>{HpId = id;}),
                        new Selvolia.Data.Entity.NavigationProperty( e => SvTrustTransmitter = (Selvolia.Medical.Objects.SvTrustTransmitter)e, () => SvTrustTransmitter, id =>{SvTrustTransmitterId = id;})
                };
            }
        }
        #endregion
    }
}
