/*
 * Holds one row of the NgapCouple table, which links a parent Ngap to a child Ngap through their
 * Guid ids and carries a short CoupleFunction value. The four data-object overrides forward to the
 * NgapCouple-prefixed id and stamp properties. InitWith syncs differing values from another
 * instance and reports whether a merge is needed. Merge settles each link field from three
 * versions, and IsSame compares them. The two Ngap object references sit beside their ids and are
 * exposed through NavigationProperties as delegate triples.
 */
using Newtonsoft.Json;
using Selvolia.Data.Entity;
using Selvolia.Medical.Contract;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace Selvolia.Medical.Objects
{
    /// <summary>
    /// Stored in the SQLite table NgapCouple; ParentNgap and ChildNgap are marked SQLite.Ignore and
    /// get no column.
    /// </summary>
    [SQLite.Table("NgapCouple")]
    public class NgapCouple : EvbeTecMobileObject<NgapCouple>
    {
        #region IDataObject redirections
        override public Guid Id
        {
            get { return NgapCoupleId; }
            set { NgapCoupleId = value; }
        }

        override public byte[] TimeStampDatas
        {
            get { return NgapCoupleTs; }
            set { NgapCoupleTs = value; }
        }

        override public DateTime TimeStamp
        {
            get { return NgapCoupleDt; }
            set { NgapCoupleDt = value; }
        }

        override public Guid UserStamp
        {
            get { return NgapCoupleUs; }
            set { NgapCoupleUs = value; }
        }

        /// <summary>
        /// Fixed per type: MedicalType is NgapCouple for every instance, and ContainsHealthData
        /// always reports false.
        /// </summary>
        override public eMedicalType MedicalType { get { return eMedicalType.NgapCouple; } }
        override public bool ContainsHealthData { get { return false; } }

        #endregion IDataObject redirections


        #region Constructors
        public NgapCouple() : base()
        {
        }

        /// <summary>
        /// Copies the stamp and link fields from _rhs; ParentNgap and ChildNgap are not copied and
        /// keep whatever this() left them as.
        /// </summary>
        public NgapCouple(NgapCouple _rhs)
            : this()
        {
            #region DataObject
            NgapCoupleId = _rhs.NgapCoupleId;
            // Assigns only when exactly one side is null or both hold different bytes; the
            // assignment shares _rhs's array reference rather than copying its bytes.
            if ((null == NgapCoupleTs) && (null != _rhs.NgapCoupleTs) || (null != NgapCoupleTs) && (null == _rhs.NgapCoupleTs))
            {
                NgapCoupleTs = _rhs.NgapCoupleTs;
            }
            else if ((null != _rhs.NgapCoupleTs) && (null != NgapCoupleTs) && !NgapCoupleTs.SequenceEqual(_rhs.NgapCoupleTs))
            {
                NgapCoupleTs = _rhs.NgapCoupleTs;
            }
            NgapCoupleUs = _rhs.NgapCoupleUs;
            NgapCoupleDt = _rhs.NgapCoupleDt;
            #endregion DataObject

            #region NgapCouple
            ParentNgapId = _rhs.ParentNgapId;
            CoupleFunction = _rhs.CoupleFunction;
            ChildNgapId = _rhs.ChildNgapId;
            #endregion NgapCouple
        }
        #endregion Constructors

        #region IInitializable
        /// <summary>
        /// Returns true when any value was taken from _rhs. The flag is seeded by base.InitWith and
        /// later only set to true or OR-ed, so a change reported by the base is never lost.
        /// </summary>
        protected override bool InitWith(NgapCouple _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges)
        {
            bool bNeedsToBeMerged = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);

            #region DataObject
            if (_includeMedicalProperties)
            {
                if (NgapCoupleId != _rhs.NgapCoupleId)
                {
                    NgapCoupleId = _rhs.NgapCoupleId;
                    bNeedsToBeMerged = true;
                }
                // A timestamp difference is always copied but raises the flag only when
                // _includeTimeStampChanges is true.
                if ((null == NgapCoupleTs) && (null != _rhs.NgapCoupleTs) || (null != NgapCoupleTs) && (null == _rhs.NgapCoupleTs))
                {
                    NgapCoupleTs = _rhs.NgapCoupleTs;
                    bNeedsToBeMerged |= _includeTimeStampChanges;
                }
                else if ((null != _rhs.NgapCoupleTs) && (null != NgapCoupleTs) && !NgapCoupleTs.SequenceEqual(_rhs.NgapCoupleTs))
                {
                    NgapCoupleTs = _rhs.NgapCoupleTs;
                    bNeedsToBeMerged |= _includeTimeStampChanges;
                }
                // An empty Guid in _rhs never replaces the current user stamp.
                if ((NgapCoupleUs != _rhs.NgapCoupleUs) && (Guid.Empty != _rhs.NgapCoupleUs))
                {
                    NgapCoupleUs = _rhs.NgapCoupleUs;
                    bNeedsToBeMerged = true;
                }
                // Milliseconds are stripped from both sides before comparing, so 08:15:30.100 and
                // 08:15:30.700 are treated as equal and nothing is copied; sub-millisecond ticks
                // still count.
                if (NgapCoupleDt.AddMilliseconds(-NgapCoupleDt.Millisecond) != _rhs.NgapCoupleDt.AddMilliseconds(-_rhs.NgapCoupleDt.Millisecond))
                {
                    NgapCoupleDt = _rhs.NgapCoupleDt;
                    bNeedsToBeMerged = true;
                }
            }
            #endregion DataObject

            #region NgapCouple
            // The link fields are synced whether or not _includeMedicalProperties is set.
            if (ParentNgapId != _rhs.ParentNgapId)
            {
                ParentNgapId = _rhs.ParentNgapId;
                bNeedsToBeMerged = true;
            }
            if (CoupleFunction != _rhs.CoupleFunction)
            {
                CoupleFunction = _rhs.CoupleFunction;
                bNeedsToBeMerged = true;
            }
            if (ChildNgapId != _rhs.ChildNgapId)
            {
                ChildNgapId = _rhs.ChildNgapId;
                bNeedsToBeMerged = true;
            }
            #endregion NgapCouple

            #region Navigation properties
            // Always flags a merge when navigation properties are included, and both references
            // then point to the same Ngap objects as in _rhs.
            if (_includeNavigationProperties)
            {
                bNeedsToBeMerged = true;
                ParentNgap = _rhs.ParentNgap;
                ChildNgap = _rhs.ChildNgap;
            }
            #endregion Navigation properties

            return bNeedsToBeMerged;
        }

        #endregion IInitializable

        #region IMergeable
        /// <summary>
        /// Three-way merge per field: an edit is kept only when the updated value still equals the
        /// historical one; otherwise the updated value is taken. Example for CoupleFunction:
        /// history 1, edited 2 and updated 1 give 2, while history 1, edited 2 and updated 3 give
        /// 3.
        /// </summary>
        protected override void Merge(NgapCouple _historycalEntity, NgapCouple _updatedEntity, NgapCouple _editedEntity)
        {
            base.Merge(_historycalEntity, _updatedEntity, _editedEntity);

            #region NgapCouple
            if (_historycalEntity.ParentNgapId != _editedEntity.ParentNgapId)
            {
                if (_historycalEntity.ParentNgapId == _updatedEntity.ParentNgapId)
                    ParentNgapId = _editedEntity.ParentNgapId;
                else
                    ParentNgapId = _updatedEntity.ParentNgapId;
            }
            else
                ParentNgapId = _updatedEntity.ParentNgapId;
            if (_historycalEntity.CoupleFunction != _editedEntity.CoupleFunction)
            {
                if (_historycalEntity.CoupleFunction == _updatedEntity.CoupleFunction)
                    CoupleFunction = _editedEntity.CoupleFunction;
                else
                    CoupleFunction = _updatedEntity.CoupleFunction;
            }
            else
                CoupleFunction = _updatedEntity.CoupleFunction;
            if (_historycalEntity.ChildNgapId != _editedEntity.ChildNgapId)
            {
                if (_historycalEntity.ChildNgapId == _updatedEntity.ChildNgapId)
                    ChildNgapId = _editedEntity.ChildNgapId;
                else
                    ChildNgapId = _updatedEntity.ChildNgapId;
            }
            else
                ChildNgapId = _updatedEntity.ChildNgapId;
            #endregion NgapCouple
        }
        #endregion IMergeable

        #region IEquatable
        /// <summary>
        /// Stops at the first difference. Stamps are compared only with _includeMedicalProperties;
        /// equal timestamps are both null or byte-for-byte equal, and dates ignore milliseconds.
        /// The ParentNgap and ChildNgap objects are not compared, only their ids.
        /// </summary>
        public override bool IsSame(NgapCouple _rhs, bool _includeMedicalProperties)
        {
            if (!base.IsSame(_rhs, _includeMedicalProperties))
                return false;

            #region DataObject
            if (_includeMedicalProperties)
            {
                if (NgapCoupleId != _rhs.NgapCoupleId)
                    return false;
                if ((null != NgapCoupleTs) || (null != _rhs.NgapCoupleTs))
                {
                    if ((null == NgapCoupleTs) || (null == _rhs.NgapCoupleTs) || !NgapCoupleTs.SequenceEqual(_rhs.NgapCoupleTs))
                        return false;
                }
                if (NgapCoupleUs != _rhs.NgapCoupleUs)
                    return false;
                if (NgapCoupleDt.AddMilliseconds(-NgapCoupleDt.Millisecond) != _rhs.NgapCoupleDt.AddMilliseconds(-_rhs.NgapCoupleDt.Millisecond))
                    return false;
            }
            #endregion DataObject

            #region NgapCouple
            if (ParentNgapId != _rhs.ParentNgapId)
                return false;
            if (CoupleFunction != _rhs.CoupleFunction)
                return false;
            if (ChildNgapId != _rhs.ChildNgapId)
                return false;
            #endregion NgapCouple

            return true;
        }
        #endregion IEquatable

        #region Normal fields

        public Guid NgapCoupleId { get; set; }

        public byte[] NgapCoupleTs { get; set; }

        public Guid NgapCoupleUs { get; set; }

        public DateTime NgapCoupleDt { get; set; }

        /// <summary>
        /// ParentNgapId and ChildNgapId are the stored keys of the two linked Ngap rows; the object
        /// properties below mirror them without being stored.
        /// </summary>
        public Guid ParentNgapId { get; set; }

        public short CoupleFunction { get; set; }

        public Guid ChildNgapId { get; set; }

        [SQLite.Ignore]
        public Ngap ParentNgap { get; set; }

        [SQLite.Ignore]
        public Ngap ChildNgap { get; set; }

        #endregion Normal fields
        #region Navigation properties


        /// <summary>
        /// Returns an empty set of collections because a couple owns no child lists, only the two
        /// single references below.
        /// </summary>
        override protected IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections
        {
            get
            {
                return new IEnumerable<IStructuredEntity>[] 
                { 
                };
            }
        }

        override protected IEnumerable<NavigationProperty> NavigationProperties
        {
            get
            {
                // Each entry bundles three delegates for one reference: assign the object, read it
                // back and set its id. The assign delegate casts to Ngap, which passes null
                // through and throws InvalidCastException for any other type. ParentNgap is listed
                // before ChildNgap.
                return new NavigationProperty[]
                {
                    new NavigationProperty(
                        e => ParentNgap = (Ngap)e,
                        () => ParentNgap,
                        id => ParentNgapId = id
                    ),
                    new NavigationProperty(
                        e => ChildNgap = (Ngap)e,
                        () => ChildNgap,
                        id => ChildNgapId = id
                    )
                };
            }
        }
        #endregion Navigation properties
    }
}
