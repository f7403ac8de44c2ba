/*
 * Holds one article row of the NgapArticle table: a speciality code, a chapter, an optional
 * article number and a designation, plus a collection of Ngap items. The Id, TimeStampDatas,
 * TimeStamp and UserStamp overrides forward to the class's own four NgapArticle-prefixed
 * properties, so code working through those members reads and writes the same values. InitWith
 * copies differing values from another instance and reports whether anything changed. Merge
 * settles each business field from three versions, and IsSame compares field by field. Each of the
 * three calls the base implementation first and then handles this class's fields.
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
    /// Stored in the SQLite table NgapArticle; members marked SQLite.Ignore get no column.
    /// </summary>
    [SQLite.Table("NgapArticle")]
    public class NgapArticle : EvbeTecMobileObject<NgapArticle>
    {
        #region IDataObject redirections
        override public Guid Id
        {
            get { return NgapArticleId; }
            set { NgapArticleId = value; }
        }

        override public byte[] TimeStampDatas
        {
            get { return NgapArticleTs; }
            set { NgapArticleTs = value; }
        }

        override public DateTime TimeStamp
        {
            get { return NgapArticleDt; }
            set { NgapArticleDt = value; }
        }

        override public Guid UserStamp
        {
            get { return NgapArticleUs; }
            set { NgapArticleUs = value; }
        }

        /// <summary>
        /// Fixed per type: MedicalType is NgapArticle for every instance, and ContainsHealthData
        /// always reports false.
        /// </summary>
        override public eMedicalType MedicalType { get { return eMedicalType.NgapArticle; } }
        override public bool ContainsHealthData { get { return false; } }

        #endregion IDataObject redirections


        #region Constructors
        /// <summary>
        /// Strings start as empty rather than null and Ngaps as an empty HashSet, so code reading
        /// them right after construction need not test for null.
        /// </summary>
        public NgapArticle() : base()
        {
            // Default initialisations
            NgapChapter = "";
            Designation = "";
            Ngaps = new HashSet<Ngap>();
        }

        /// <summary>
        /// Copies the stamp and business fields from _rhs; Ngaps is not copied and stays the empty
        /// set created by this().
        /// </summary>
        public NgapArticle(NgapArticle _rhs)
            : this()
        {
            #region DataObject
            NgapArticleId = _rhs.NgapArticleId;
            // Together the two tests assign only when exactly one side is null or both hold
            // different bytes; the assignment shares _rhs's array reference rather than copying
            // its contents.
            if ((null == NgapArticleTs) && (null != _rhs.NgapArticleTs) || (null != NgapArticleTs) && (null == _rhs.NgapArticleTs))
            {
                NgapArticleTs = _rhs.NgapArticleTs;
            }
            else if ((null != _rhs.NgapArticleTs) && (null != NgapArticleTs) && !NgapArticleTs.SequenceEqual(_rhs.NgapArticleTs))
            {
                NgapArticleTs = _rhs.NgapArticleTs;
            }
            NgapArticleUs = _rhs.NgapArticleUs;
            NgapArticleDt = _rhs.NgapArticleDt;
            #endregion DataObject

            #region NgapArticle
            SpecialityCode = _rhs.SpecialityCode;
            NgapChapter = _rhs.NgapChapter;
            NgapArticleNumber = _rhs.NgapArticleNumber;
            Designation = _rhs.Designation;
            #endregion NgapArticle
        }
        #endregion Constructors

        #region IInitializable
        /// <summary>
        /// Returns true when any value was taken from _rhs. The flag starts from base.InitWith and
        /// is afterwards only set to true or OR-ed, never cleared, so a change reported by the base
        /// is kept.
        /// </summary>
        protected override bool InitWith(NgapArticle _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges)
        {
            bool bNeedsToBeMerged = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);

            #region DataObject
            // Id and stamp fields are synced only when _includeMedicalProperties is set; the
            // business fields below are synced in every case.
            if (_includeMedicalProperties)
            {
                if (NgapArticleId != _rhs.NgapArticleId)
                {
                    NgapArticleId = _rhs.NgapArticleId;
                    bNeedsToBeMerged = true;
                }
                // A timestamp difference is always copied, but it marks the entity for merging
                // only when _includeTimeStampChanges is true.
                if ((null == NgapArticleTs) && (null != _rhs.NgapArticleTs) || (null != NgapArticleTs) && (null == _rhs.NgapArticleTs))
                {
                    NgapArticleTs = _rhs.NgapArticleTs;
                    bNeedsToBeMerged |= _includeTimeStampChanges;
                }
                else if ((null != _rhs.NgapArticleTs) && (null != NgapArticleTs) && !NgapArticleTs.SequenceEqual(_rhs.NgapArticleTs))
                {
                    NgapArticleTs = _rhs.NgapArticleTs;
                    bNeedsToBeMerged |= _includeTimeStampChanges;
                }
                // An empty Guid in _rhs never overwrites the current user stamp and never raises
                // the flag.
                if ((NgapArticleUs != _rhs.NgapArticleUs) && (Guid.Empty != _rhs.NgapArticleUs))
                {
                    NgapArticleUs = _rhs.NgapArticleUs;
                    bNeedsToBeMerged = true;
                }
                // Subtracting each value's Millisecond component drops the milliseconds before
                // comparing. For example, 10:00:00.250 and 10:00:00.900 both become 10:00:00.000
                // and count as equal. Ticks below one millisecond are not removed and still count
                // as a difference.
                if (NgapArticleDt.AddMilliseconds(-NgapArticleDt.Millisecond) != _rhs.NgapArticleDt.AddMilliseconds(-_rhs.NgapArticleDt.Millisecond))
                {
                    NgapArticleDt = _rhs.NgapArticleDt;
                    bNeedsToBeMerged = true;
                }
            }
            #endregion DataObject

            #region NgapArticle
            if (SpecialityCode != _rhs.SpecialityCode)
            {
                SpecialityCode = _rhs.SpecialityCode;
                bNeedsToBeMerged = true;
            }
            if (NgapChapter != _rhs.NgapChapter)
            {
                NgapChapter = _rhs.NgapChapter;
                bNeedsToBeMerged = true;
            }
            // Both sides are cast to int?, so two nulls compare equal, while null against any
            // value (for example, null against 3) counts as a change.
            if ((int?)NgapArticleNumber != (int?)_rhs.NgapArticleNumber)
            {
                NgapArticleNumber = _rhs.NgapArticleNumber;
                bNeedsToBeMerged = true;
            }
            if (Designation != _rhs.Designation)
            {
                Designation = _rhs.Designation;
                bNeedsToBeMerged = true;
            }
            #endregion NgapArticle

            #region Navigation properties
            // Including navigation properties always flags a merge, even when nothing differs, and
            // Ngaps then refers to the same collection object as _rhs.
            if (_includeNavigationProperties)
            {
                bNeedsToBeMerged = true;
                Ngaps = _rhs.Ngaps;
            }
            #endregion Navigation properties

            return bNeedsToBeMerged;
        }

        #endregion IInitializable

        #region IMergeable
        /// <summary>
        /// Three-way merge per field. When the edited value differs from the historical one and the
        /// updated value still matches history, the edit is kept; otherwise the updated value wins.
        /// Example: history "A", edited "B" and updated "A" give "B", while an updated "C" gives
        /// "C", so a change on both sides favours _updatedEntity.
        /// </summary>
        protected override void Merge(NgapArticle _historycalEntity, NgapArticle _updatedEntity, NgapArticle _editedEntity)
        {
            base.Merge(_historycalEntity, _updatedEntity, _editedEntity);

            #region NgapArticle
            if (_historycalEntity.SpecialityCode != _editedEntity.SpecialityCode)
            {
                if (_historycalEntity.SpecialityCode == _updatedEntity.SpecialityCode)
                    SpecialityCode = _editedEntity.SpecialityCode;
                else
                    SpecialityCode = _updatedEntity.SpecialityCode;
            }
            else
                SpecialityCode = _updatedEntity.SpecialityCode;
            if (_historycalEntity.NgapChapter != _editedEntity.NgapChapter)
            {
                if (_historycalEntity.NgapChapter == _updatedEntity.NgapChapter)
                    NgapChapter = _editedEntity.NgapChapter;
                else
                    NgapChapter = _updatedEntity.NgapChapter;
            }
            else
                NgapChapter = _updatedEntity.NgapChapter;
            if ((int?)_historycalEntity.NgapArticleNumber != (int?)_editedEntity.NgapArticleNumber)
            {
                if ((int?)_historycalEntity.NgapArticleNumber == (int?)_updatedEntity.NgapArticleNumber)
                    NgapArticleNumber = _editedEntity.NgapArticleNumber;
                else
                    NgapArticleNumber = _updatedEntity.NgapArticleNumber;
            }
            else
                NgapArticleNumber = _updatedEntity.NgapArticleNumber;
            if (_historycalEntity.Designation != _editedEntity.Designation)
            {
                if (_historycalEntity.Designation == _updatedEntity.Designation)
                    Designation = _editedEntity.Designation;
                else
                    Designation = _updatedEntity.Designation;
            }
            else
                Designation = _updatedEntity.Designation;
            #endregion NgapArticle
        }
        #endregion IMergeable

        #region IEquatable
        /// <summary>
        /// Returns false at the first difference. Timestamps match when both are null or hold the
        /// same bytes, and dates ignore milliseconds as in InitWith. Unlike InitWith, an empty user
        /// stamp on _rhs still counts as a difference. Ngaps is not compared.
        /// </summary>
        public override bool IsSame(NgapArticle _rhs, bool _includeMedicalProperties)
        {
            if (!base.IsSame(_rhs, _includeMedicalProperties))
                return false;

            #region DataObject
            if (_includeMedicalProperties)
            {
                if (NgapArticleId != _rhs.NgapArticleId)
                    return false;
                if ((null != NgapArticleTs) || (null != _rhs.NgapArticleTs))
                {
                    if ((null == NgapArticleTs) || (null == _rhs.NgapArticleTs) || !NgapArticleTs.SequenceEqual(_rhs.NgapArticleTs))
                        return false;
                }
                if (NgapArticleUs != _rhs.NgapArticleUs)
                    return false;
                if (NgapArticleDt.AddMilliseconds(-NgapArticleDt.Millisecond) != _rhs.NgapArticleDt.AddMilliseconds(-_rhs.NgapArticleDt.Millisecond))
                    return false;
            }
            #endregion DataObject

            #region NgapArticle
            if (SpecialityCode != _rhs.SpecialityCode)
                return false;
            if (NgapChapter != _rhs.NgapChapter)
                return false;
            if ((int?)NgapArticleNumber != (int?)_rhs.NgapArticleNumber)
                return false;
            if (Designation != _rhs.Designation)
                return false;
            #endregion NgapArticle

            return true;
        }
        #endregion IEquatable

        #region Normal fields

        public Guid NgapArticleId { get; set; }

        public byte[] NgapArticleTs { get; set; }

        public Guid NgapArticleUs { get; set; }

        public DateTime NgapArticleDt { get; set; }

        public eSpecialityCode SpecialityCode { get; set; }

        /// <summary>
        /// ConvertEmptyStringToNull = false keeps an empty string as empty instead of turning it
        /// into null where data annotations are applied.
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string NgapChapter { get; set; }

        /// <summary>
        /// Nullable, so an article can have no number.
        /// </summary>
        public short? NgapArticleNumber { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string Designation { get; set; }

        /// <summary>
        /// The private setter means outside code can change the set's contents, while only the
        /// constructor and InitWith replace the collection itself.
        /// </summary>
        [SQLite.Ignore]
        public ICollection<Ngap> Ngaps { get; private set; }

        #endregion Normal fields
        #region Navigation properties


        /// <summary>
        /// Ngaps is the only child collection; NavigationProperties below is empty because the
        /// article holds no single-entity references.
        /// </summary>
        override protected IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections
        {
            get
            {
                return new IEnumerable<IStructuredEntity>[] 
                { 
                    Ngaps
                };
            }
        }

        override protected IEnumerable<NavigationProperty> NavigationProperties
        {
            get
            {
                return new NavigationProperty[]
                {
                };
            }
        }
        #endregion Navigation properties
    }
}
