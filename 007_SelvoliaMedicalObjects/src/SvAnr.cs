/*
 * Maps one row of the SQLite table SvAnr onto an object handled by the generic
 * EvbeTecMobileObject<SvAnr> machinery. The overridden Id, TimeStampDatas, TimeStamp and UserStamp
 * members forward to the SvAnrId, SvAnrTs, SvAnrDt and SvAnrUs columns, so the base class works on
 * those columns through common names. InitWith copies another instance's values and reports
 * whether any changed, Merge resolves each field from a historical, an updated and an edited copy,
 * and IsSame compares content. Besides text columns the record holds a raw byte payload,
 * ComplementaryText, compared by content, and two references, SvFileIn and SvMessageOut, each
 * paired with a key column.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Selvolia.Data.Entity;
using MedicalType = Selvolia.Medical.Objects.eMedicalType;

namespace Selvolia.Medical.Objects
{
    /// <summary>
    /// SvAnr (SQLite-mobile version).
    /// </summary>
	[SQLite.Table("SvAnr")]
    public class SvAnr : EvbeTecMobileObject<SvAnr>
    {
        #region EvbeTecMobileObject<SvAnr> overrides

        /// <summary>
        /// SQLite.Ignore keeps this alias out of the table so the key is stored once, under
        /// SvAnrId.
        /// </summary>
        [SQLite.Ignore]
        public override Guid Id
        {
            get { return SvAnrId; }
            set { SvAnrId = value; }
        }

        /// <summary>
        /// Alias of SvAnrTs; getting it returns the stored array itself.
        /// </summary>
        [SQLite.Ignore]
        public override Byte[] TimeStampDatas
        {
            get { return SvAnrTs; }
            set { SvAnrTs = value; }
        }

        /// <summary>
        /// Alias of SvAnrDt, not mapped as its own column.
        /// </summary>
        [SQLite.Ignore]
        public override DateTime TimeStamp
        {
            get { return SvAnrDt; }
            set { SvAnrDt = value; }
        }

        /// <summary>
        /// Alias of SvAnrUs, not mapped as its own column.
        /// </summary>
        [SQLite.Ignore]
        public override Guid UserStamp
        {
            get { return SvAnrUs; }
            set { SvAnrUs = value; }
        }

        [SQLite.Ignore]
        public override MedicalType MedicalType
        {
            // Fixed type tag for every SvAnr instance, with no setter or column.
            get { return MedicalType.SvAnr; }
        }

        [SQLite.Ignore]
        public override bool ContainsHealthData
        {
            // Always false for this type, so any caller checking this flag sees false for every
            // SvAnr.
            get { return false; }
        }

        #endregion

        /// <summary>
        /// Default constructor
        /// </summary>
        public SvAnr()
        {
            // All six text columns start as empty strings; ComplementaryText stays null, which the
            // comparisons below treat as different from an empty array.
            Mta = "";
            OriginalSubject = "";
            OriginalRecipient = "";
            FinalRecipient = "";
            Action = "";
            Status = "";
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        public SvAnr(SvAnr _rhs)
            : this()
        {

            // Runs after the default constructor, so text fields are empty before the source
            // values overwrite them.
            SvAnrId = _rhs.SvAnrId;

            // The source's stamp array is assigned itself, not cloned, when exactly one side is
            // null or the contents differ, so both objects then share it.
            if ((null == SvAnrTs && null != _rhs.SvAnrTs) ||
                (null != SvAnrTs && null == _rhs.SvAnrTs))
            {
                SvAnrTs = _rhs.SvAnrTs;
            }
            else if ((null != _rhs.SvAnrTs && null != SvAnrTs) &&
                !SvAnrTs.SequenceEqual(_rhs.SvAnrTs))
            {
                SvAnrTs = _rhs.SvAnrTs;
            }

            SvAnrUs = _rhs.SvAnrUs;
            SvAnrDt = _rhs.SvAnrDt;
            // Both key columns are copied, but the SvFileIn and SvMessageOut references are not,
            // so the copy starts with both references null.
            SvFileInId = _rhs.SvFileInId;
            SvMessageOutId = _rhs.SvMessageOutId;
            Mta = _rhs.Mta;
            OriginalSubject = _rhs.OriginalSubject;
            OriginalRecipient = _rhs.OriginalRecipient;
            FinalRecipient = _rhs.FinalRecipient;
            Action = _rhs.Action;
            Status = _rhs.Status;
            // The payload array is shared with the source, not duplicated.
            ComplementaryText = _rhs.ComplementaryText;
        }

        #region Methods

        /// <summary>
        /// Initialize the the current object with supplied source values.
        /// Please notice that this method doesn't copy values from
        /// TimeStampDatas and TimeStamp fields when _includeMedicalProperties equals false.
        /// </summary>
        /// <param name="_rhs">Object to copy from.</param>
        /// <param name="_includeNavigationProperties">Copy the navigation properties or not.</param>
        /// <param name="_includeMedicalProperties">Copy the medical data properties or not.</param>
        /// <param name="_includeTimeStampChanges">Consider time-stamp fields in returned value ("true" value).</param>
        /// <returns>"True" if some properties have changed, "false" otherwise.</returns>
        protected override bool InitWith(SvAnr _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges)
        {

            // The base result is the starting flag; each check below can only set it to true.
            bool bRetVal = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);

            // Key, stamp, user stamp and date are updated only when medical properties are
            // requested; otherwise they keep their current values.
            if (_includeMedicalProperties)
            {
                if (SvAnrId != _rhs.SvAnrId)
                {
                    SvAnrId = _rhs.SvAnrId;
                    bRetVal = true;
                }

                // Stamp bytes are compared by content; a difference is copied but raises the
                // result only when _includeTimeStampChanges is true.
                if ((null == SvAnrTs && null != _rhs.SvAnrTs) ||
                    (null != SvAnrTs && null == _rhs.SvAnrTs))
                {
                    SvAnrTs = _rhs.SvAnrTs;
                    // Systematically consider Time Stamp evolution?
                    bRetVal |= _includeTimeStampChanges;
                }
                else if ((null != _rhs.SvAnrTs && null != SvAnrTs) &&
                          !SvAnrTs.SequenceEqual(_rhs.SvAnrTs))
                {
                    SvAnrTs = _rhs.SvAnrTs;
                    // Systematically consider Time Stamp evolution?
                    bRetVal |= _includeTimeStampChanges;
                }

                // An empty user stamp in the source never replaces the current one and never
                // counts as a change.
                if ((SvAnrUs != _rhs.SvAnrUs) &&
                    (Guid.Empty != _rhs.SvAnrUs))
                {
                    SvAnrUs = _rhs.SvAnrUs;
                    bRetVal = true;
                }
                // Each date loses its millisecond component before the comparison, so 08:00:01.100
                // and 08:00:01.999 count as equal; a real difference always sets the result.
                if (SvAnrDt.AddMilliseconds(-SvAnrDt.Millisecond) !=
                    _rhs.SvAnrDt.AddMilliseconds(-_rhs.SvAnrDt.Millisecond))
                {

                    SvAnrDt = _rhs.SvAnrDt;
                    // Do not consider Time Stamp evolution?
                    bRetVal = true;
                }
            }

            // SvFileInId is compared as a plain Guid, while SvMessageOutId is nullable and two
            // nulls count as equal.
            if (SvFileInId != _rhs.SvFileInId)
            {
                SvFileInId = _rhs.SvFileInId;
                bRetVal = true;
            }
            if (SvMessageOutId != _rhs.SvMessageOutId)
            {
                SvMessageOutId = _rhs.SvMessageOutId;
                bRetVal = true;
            }
            if (Mta != _rhs.Mta)
            {
                Mta = _rhs.Mta;
                bRetVal = true;
            }
            if (OriginalSubject != _rhs.OriginalSubject)
            {
                OriginalSubject = _rhs.OriginalSubject;
                bRetVal = true;
            }
            if (OriginalRecipient != _rhs.OriginalRecipient)
            {
                OriginalRecipient = _rhs.OriginalRecipient;
                bRetVal = true;
            }
            if (FinalRecipient != _rhs.FinalRecipient)
            {
                FinalRecipient = _rhs.FinalRecipient;
                bRetVal = true;
            }
            if (Action != _rhs.Action)
            {
                Action = _rhs.Action;
                bRetVal = true;
            }
            if (Status != _rhs.Status)
            {
                Status = _rhs.Status;
                bRetVal = true;
            }
            // The payload is compared by content: null against non-null differs, two nulls match,
            // otherwise arrays of equal bytes match even if they are different objects.
            if ((null == ComplementaryText && null != _rhs.ComplementaryText) ||
                (null != ComplementaryText && null == _rhs.ComplementaryText) ||
                ((null != _rhs.ComplementaryText && null != ComplementaryText) &&
                 !ComplementaryText.SequenceEqual(_rhs.ComplementaryText)))
            {
                ComplementaryText = _rhs.ComplementaryText;
                bRetVal = true;
            }

            // References are assigned, not copied, and requesting them always reports a change,
            // even when both sides already hold the same references.
            if (_includeNavigationProperties)
            {
                bRetVal = true;
                SvFileIn = _rhs.SvFileIn;
                SvMessageOut = _rhs.SvMessageOut;
            }
            return bRetVal;
        }

       /// <summary>
       /// Per field, the historical copy is the common base: the edited value is taken only when
       /// the edit changed the field and the updated copy did not; otherwise the updated value
       /// wins, so it also wins when both sides changed the field. Example: base Status "x",
       /// updated "x", edited "y" gives "y"; base "x", updated "z", edited "y" gives "z". Key,
       /// stamp, user and date columns and the two references are not merged here.
       /// </summary>
       protected override void Merge(SvAnr _historycalEntity, SvAnr _updatedEntity, SvAnr _editedEntity)
        {
            // Base merge
            base.Merge(_historycalEntity, _updatedEntity, _editedEntity);
            
            // Merge mapping
            if (_historycalEntity.SvFileInId != _editedEntity.SvFileInId)
            {  
                if(_historycalEntity.SvFileInId == _updatedEntity.SvFileInId)
                {
                    SvFileInId = _editedEntity.SvFileInId;
                }
                else
                {
                    SvFileInId = _updatedEntity.SvFileInId;
                }
            }
            else
            {
                // The edit left the field unchanged, so the updated value is taken.
                SvFileInId = _updatedEntity.SvFileInId ;
            }
            
            if (_historycalEntity.SvMessageOutId != _editedEntity.SvMessageOutId)
            {  
                if(_historycalEntity.SvMessageOutId == _updatedEntity.SvMessageOutId)
                {
                    SvMessageOutId = _editedEntity.SvMessageOutId;
                }
                else
                {
                    SvMessageOutId = _updatedEntity.SvMessageOutId;
                }
            }
            else
            {
                SvMessageOutId = _updatedEntity.SvMessageOutId ;
            }
            
            if (_historycalEntity.Mta != _editedEntity.Mta)
            {  
                if(_historycalEntity.Mta == _updatedEntity.Mta)
                {
                    Mta = _editedEntity.Mta;
                }
                else
                {
                    Mta = _updatedEntity.Mta;
                }
            }
            else
            {
                Mta = _updatedEntity.Mta ;
            }
            
            if (_historycalEntity.OriginalSubject != _editedEntity.OriginalSubject)
            {  
                if(_historycalEntity.OriginalSubject == _updatedEntity.OriginalSubject)
                {
                    OriginalSubject = _editedEntity.OriginalSubject;
                }
                else
                {
                    OriginalSubject = _updatedEntity.OriginalSubject;
                }
            }
            else
            {
                OriginalSubject = _updatedEntity.OriginalSubject ;
            }
            
            if (_historycalEntity.OriginalRecipient != _editedEntity.OriginalRecipient)
            {  
                if(_historycalEntity.OriginalRecipient == _updatedEntity.OriginalRecipient)
                {
                    OriginalRecipient = _editedEntity.OriginalRecipient;
                }
                else
                {
                    OriginalRecipient = _updatedEntity.OriginalRecipient;
                }
            }
            else
            {
                OriginalRecipient = _updatedEntity.OriginalRecipient ;
            }
            
            if (_historycalEntity.FinalRecipient != _editedEntity.FinalRecipient)
            {  
                if(_historycalEntity.FinalRecipient == _updatedEntity.FinalRecipient)
                {
                    FinalRecipient = _editedEntity.FinalRecipient;
                }
                else
                {
                    FinalRecipient = _updatedEntity.FinalRecipient;
                }
            }
            else
            {
                FinalRecipient = _updatedEntity.FinalRecipient ;
            }
            
            if (_historycalEntity.Action != _editedEntity.Action)
            {  
                if(_historycalEntity.Action == _updatedEntity.Action)
                {
                    Action = _editedEntity.Action;
                }
                else
                {
                    Action = _updatedEntity.Action;
                }
            }
            else
            {
                Action = _updatedEntity.Action ;
            }
            
            if (_historycalEntity.Status != _editedEntity.Status)
            {  
                if(_historycalEntity.Status == _updatedEntity.Status)
                {
                    Status = _editedEntity.Status;
                }
                else
                {
                    Status = _updatedEntity.Status;
                }
            }
            else
            {
                Status = _updatedEntity.Status ;
            }
            
            // ComplementaryText is an array, so equality uses StructuralEqualityComparer, which
            // compares element by element and treats two nulls as equal; the != used for the other
            // fields would compare array references instead.
            if (!System.Collections.StructuralComparisons.StructuralEqualityComparer.Equals(_historycalEntity.ComplementaryText, _editedEntity.ComplementaryText))
            {  
                if(System.Collections.StructuralComparisons.StructuralEqualityComparer.Equals(_historycalEntity.ComplementaryText, _updatedEntity.ComplementaryText))
                {
                    ComplementaryText = _editedEntity.ComplementaryText;
                }
                else
                {
                    ComplementaryText = _updatedEntity.ComplementaryText;
                }
            }
            else
            {
                // The edited payload matches the base, so the updated array is assigned, shared
                // rather than cloned.
                ComplementaryText = _updatedEntity.ComplementaryText ;
            }
		}

        /// <summary>
        /// Returns "True" if both object have the same content, ignoring the reference or not.
        /// </summary>
        /// <param name="_rhs">Object to compare with.</param>
        /// <param name="_includeMedicalProperties">Check medical properties or not. This parameter
        /// doesn't take into account the particular resynchonization time stamp properties.</param>
        public override bool IsSame(SvAnr _rhs, bool _includeMedicalProperties)
        {

            // A base-class mismatch ends the comparison before any field of this class is checked.
            if (!base.IsSame(_rhs, _includeMedicalProperties))
                return false;
            if (_includeMedicalProperties)
            {
                if (SvAnrId != _rhs.SvAnrId)
                    return false;
                // Null against non-null differs, two nulls are equal, otherwise the stamp arrays
                // are compared byte by byte.
                if ((null == SvAnrTs && null != _rhs.SvAnrTs) ||
                    (null != SvAnrTs && null == _rhs.SvAnrTs) ||
                    ((null != _rhs.SvAnrTs && null != SvAnrTs) &&
                     !SvAnrTs.SequenceEqual(_rhs.SvAnrTs)))
                    return false;
                // The user stamp is compared strictly, so an empty Guid on one side makes the
                // objects differ, although InitWith would not copy that empty value.
                if (SvAnrUs != _rhs.SvAnrUs)
                    return false;
                // Same millisecond-stripped comparison as InitWith.
                if (SvAnrDt.AddMilliseconds(-SvAnrDt.Millisecond) !=
                    _rhs.SvAnrDt.AddMilliseconds(-_rhs.SvAnrDt.Millisecond))
                    return false;
            }
            // The two references themselves are not compared, only their key columns.
            if (SvFileInId != _rhs.SvFileInId)
                return false;
            if (SvMessageOutId != _rhs.SvMessageOutId)
                return false;
            if (Mta != _rhs.Mta)
                return false;
            if (OriginalSubject != _rhs.OriginalSubject)
                return false;
            if (OriginalRecipient != _rhs.OriginalRecipient)
                return false;
            if (FinalRecipient != _rhs.FinalRecipient)
                return false;
            if (Action != _rhs.Action)
                return false;
            if (Status != _rhs.Status)
                return false;
            // Same null-aware byte comparison as in InitWith.
            if ((null == ComplementaryText && null != _rhs.ComplementaryText) ||
                (null != ComplementaryText && null == _rhs.ComplementaryText) ||
                ((null != _rhs.ComplementaryText && null != ComplementaryText) &&
                 !ComplementaryText.SequenceEqual(_rhs.ComplementaryText)))
                return false;
            return true;
        }

        #endregion

        #region Properties

        #region Medical properties

        /// <summary>
        /// Primary key column, the value behind Id.
        /// </summary>
        public Guid SvAnrId { get; set; }

        /// <summary>
        /// Row stamp bytes, always compared by content in this class.
        /// </summary>
        public byte[] SvAnrTs { get; set; }

        public Guid SvAnrUs { get; set; }

        /// <summary>
        /// Row date; comparisons in this class ignore its millisecond component.
        /// </summary>
        public DateTime SvAnrDt { get; set; }

        /// <summary>
        /// Non-nullable key of the related SvFileIn, written through NavigationProperties;
        /// SvMessageOutId is nullable, so the SvMessageOut link may be absent.
        /// </summary>
        public Guid        SvFileInId         { get; set; }

        public Guid?       SvMessageOutId     { get; set; }

        /// <summary>
        /// With ConvertEmptyStringToNull false, an empty value stays an empty string when bound
        /// through data annotations.
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
		public string         Mta                   { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
		public string         OriginalSubject       { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
		public string         OriginalRecipient     { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
		public string         FinalRecipient        { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
		public string         Action                { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
		public string         Status                { get; set; }

        /// <summary>
        /// Raw byte payload with no default value, null on a new object; compared by content in
        /// InitWith, IsSame and Merge.
        /// </summary>
        public byte[] ComplementaryText { get; set; }

        #endregion

        #region Navigation properties

        /// <summary>
        /// Not stored; only SvFileInId is persisted for this relation.
        /// </summary>
        [SQLite.Ignore]
        public SvFileIn SvFileIn { get; set; }

        /// <summary>
        /// Not stored; only SvMessageOutId is persisted for this relation.
        /// </summary>
        [SQLite.Ignore]
        public SvMessageOut SvMessageOut { get; set; }

        #endregion

        #endregion

        #region Private methods

        /// <summary>
        /// This type has no collection navigations, so the returned list is always empty.
        /// </summary>
        protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections
        {
            get
            {
                var result = new List<IEnumerable<IStructuredEntity>>();
                return result;
            }
        }

        /// <summary>
        /// Two reference navigations, each described by a delegate that casts an untyped entity and
        /// stores it, one that returns the current reference, and one that writes the matching key
        /// column.
        /// </summary>
        protected override IEnumerable<NavigationProperty> NavigationProperties
        {
            get
            {
                var result = new List<NavigationProperty>();
                result.Add(new NavigationProperty(e => SvFileIn = (SvFileIn) e, 
                                                  () => SvFileIn, 
                                                  id => SvFileInId = id));
                result.Add(new NavigationProperty(e => SvMessageOut = (SvMessageOut) e, 
                                                  () => SvMessageOut, 
                                                  id => SvMessageOutId = id));
                return result;
            }
        }

        #endregion
    }
}
