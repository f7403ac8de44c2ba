/*
 * Maps one row of the AmcSupportFormula SQLite table to an entity that plugs into the
 * EvbeTecMobileObject base through overrides. The base's Id, TimeStampDatas, TimeStamp and
 * UserStamp are pointed at this table's own columns, and NavigationProperties hands the AmcSupport
 * link to the base. InitWith copies another instance field by field and reports whether anything
 * changed. Merge resolves a historical, an updated and an edited copy into this one, and IsSame
 * compares two instances. Each of these three runs the base version first and then handles the
 * columns declared here.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.ComponentModel.DataAnnotations;

using Selvolia.Web;
using Selvolia.Dmp;
using Selvolia.Data.Entity;
using Selvolia.Medical.Objects;
using Selvolia.Medical.SesamVitale.Objects;


using SQLite;
using Newtonsoft.Json;

namespace Selvolia.Medical.Objects
{
    /// <summary>
    /// The table attribute ties the class to the AmcSupportFormula table; members marked Ignore are
    /// left out of its columns.
    /// </summary>
    [TableAttribute("AmcSupportFormula")]
    public class AmcSupportFormula
        :
        EvbeTecMobileObject<AmcSupportFormula>
    {
        /// <summary>
        /// Three strings start empty rather than null so comparisons and display find a value;
        /// FormulaParamValues is not set here and stays null.
        /// </summary>
        public AmcSupportFormula()
        {
            this.FormulaCode = "";
            this.FormulaLabel = "";
            this.FormulaExpression = "";
        }

        /// <summary>
        /// Copies every stored column from _rhs but not the AmcSupport reference, which stays null.
        /// The timestamp array is assigned rather than copied, so both objects share one byte array
        /// afterwards.
        /// </summary>
        public AmcSupportFormula(AmcSupportFormula _rhs)
            : this()
        {
            this.AmcSupportFormulaId = _rhs.AmcSupportFormulaId;
            this.AmcSupportFormulaTs = _rhs.AmcSupportFormulaTs;
            this.AmcSupportFormulaUs = _rhs.AmcSupportFormulaUs;
            this.AmcSupportFormulaDt = _rhs.AmcSupportFormulaDt;
            this.StsFormula = _rhs.StsFormula;
            this.FormulaCode = _rhs.FormulaCode;
            this.FormulaLabel = _rhs.FormulaLabel;
            this.FormulaExpression = _rhs.FormulaExpression;
            this.FormulaParamCount = _rhs.FormulaParamCount;
            this.FormulaParamValues = _rhs.FormulaParamValues;
        }


        public System.Guid AmcSupportFormulaId { get; set; }

        /// <summary>
        /// Row-version bytes, compared by content rather than by reference in InitWith and IsSame.
        /// </summary>
        public byte[] AmcSupportFormulaTs { get; set; }
        
        /// <summary>
        /// Id of the user behind the last change; InitWith never overwrites it with Guid.Empty.
        /// </summary>
        public System.Guid AmcSupportFormulaUs { get; set; }
        
        public System.DateTime AmcSupportFormulaDt { get; set; }
        
        public bool StsFormula { get; set; }
 
        /// <summary>
        /// ConvertEmptyStringToNull set to false keeps an empty string empty instead of turning it
        /// into null under data-annotation binding; the same holds for the other string columns.
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string FormulaCode { get; set; }
 
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string FormulaLabel { get; set; }
 
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string FormulaExpression { get; set; }

        public short FormulaParamCount { get; set; }
 
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string FormulaParamValues { get; set; }

        /// <summary>
        /// Related object kept outside the table; InitWith copies it only when navigation
        /// properties are requested, and NavigationProperties exposes it to the base.
        /// </summary>
        [Ignore]
        public AmcSupport AmcSupport { get; set; }


        /// <summary>
        /// Copies _rhs into this instance and returns true when at least one copied value differed,
        /// starting from what the base copy reported. Id, timestamp, user stamp and date are only
        /// touched when _includeMedicalProperties is set; the remaining columns are always compared
        /// and copied.
        /// </summary>
        protected override bool InitWith(AmcSupportFormula _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges)
        {
            bool ret = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);

            if (_includeMedicalProperties)
            {
                if (this.AmcSupportFormulaId != _rhs.AmcSupportFormulaId)
                {
                    this.AmcSupportFormulaId = _rhs.AmcSupportFormulaId;
                    ret = true;
                }
                // One side null and the other not: the array is replaced, but this only makes the
                // result true when _includeTimeStampChanges is set, so a timestamp-only refresh
                // can report no change.
                if ((this.AmcSupportFormulaTs != null && _rhs.AmcSupportFormulaTs == null) || (this.AmcSupportFormulaTs == null && _rhs.AmcSupportFormulaTs != null))
                {
                    this.AmcSupportFormulaTs = _rhs.AmcSupportFormulaTs;
                    ret |= _includeTimeStampChanges;
                }
                else if(_rhs.AmcSupportFormulaTs != null && this.AmcSupportFormulaTs != null && !Enumerable.SequenceEqual(this.AmcSupportFormulaTs, _rhs.AmcSupportFormulaTs))
                {
                    this.AmcSupportFormulaTs = _rhs.AmcSupportFormulaTs;
                    ret |= _includeTimeStampChanges;
                }
                // An empty user id on _rhs never replaces a known one.
                if (this.AmcSupportFormulaUs != _rhs.AmcSupportFormulaUs && _rhs.AmcSupportFormulaUs != Guid.Empty)
                {
                    this.AmcSupportFormulaUs = _rhs.AmcSupportFormulaUs;
                    ret = true;
                }
                // Both dates lose their whole milliseconds before comparing, so 10:00:00.250 and
                // 10:00:00.900 count as equal and nothing is copied; ticks below one millisecond
                // still take part.
                if (this.AmcSupportFormulaDt.AddMilliseconds(-this.AmcSupportFormulaDt.Millisecond) != _rhs.AmcSupportFormulaDt.AddMilliseconds(-_rhs.AmcSupportFormulaDt.Millisecond))
                {
                    this.AmcSupportFormulaDt = _rhs.AmcSupportFormulaDt;
                    ret = true;
                }
            }
            if (this.StsFormula != _rhs.StsFormula)
            {
                this.StsFormula = _rhs.StsFormula;
                ret = true;
            }
            if (this.FormulaCode != _rhs.FormulaCode)
            {
                this.FormulaCode = _rhs.FormulaCode;
                ret = true;
            }
            if (this.FormulaLabel != _rhs.FormulaLabel)
            {
                this.FormulaLabel = _rhs.FormulaLabel;
                ret = true;
            }
            if (this.FormulaExpression != _rhs.FormulaExpression)
            {
                this.FormulaExpression = _rhs.FormulaExpression;
                ret = true;
            }
            if (this.FormulaParamCount != _rhs.FormulaParamCount)
            {
                this.FormulaParamCount = _rhs.FormulaParamCount;
                ret = true;
            }
            if (this.FormulaParamValues != _rhs.FormulaParamValues)
            {
                this.FormulaParamValues = _rhs.FormulaParamValues;
                ret = true;
            }

            // Requesting navigation properties always makes the result true, even when the
            // referenced AmcSupport is the same object.
            if (_includeNavigationProperties)
            {
                ret = true;
                this.AmcSupport = _rhs.AmcSupport;
            }

            return ret;
        }

        /// <summary>
        /// Three-way merge into this instance: for each column the edited value is kept only when
        /// it differs from the historical one and the updated value still equals the historical
        /// one; in every other case the updated value wins. Example: historical code "A", updated
        /// "A", edited "B" gives "B"; with updated "C" and edited "B" the result is "C", so
        /// concurrent changes resolve to the updated side.
        /// </summary>
        protected override void Merge(AmcSupportFormula _historycalEntity, AmcSupportFormula _updatedEntity, AmcSupportFormula _editedEntity)
        {
            base.Merge(_historycalEntity, _updatedEntity, _editedEntity);

            if (_historycalEntity.StsFormula != _editedEntity.StsFormula)
            {
                if (_historycalEntity.StsFormula == _updatedEntity.StsFormula)
                    this.StsFormula = _editedEntity.StsFormula;
                else
                    this.StsFormula = _updatedEntity.StsFormula;
            }
            else
                this.StsFormula = _updatedEntity.StsFormula;

            if (_historycalEntity.FormulaCode != _editedEntity.FormulaCode)
            {
                if (_historycalEntity.FormulaCode == _updatedEntity.FormulaCode)
                    this.FormulaCode = _editedEntity.FormulaCode;
                else
                    this.FormulaCode = _updatedEntity.FormulaCode;
            }
            else
                this.FormulaCode = _updatedEntity.FormulaCode;

            if (_historycalEntity.FormulaLabel != _editedEntity.FormulaLabel)
            {
                if (_historycalEntity.FormulaLabel == _updatedEntity.FormulaLabel)
                    this.FormulaLabel = _editedEntity.FormulaLabel;
                else
                    this.FormulaLabel = _updatedEntity.FormulaLabel;
            }
            else
                this.FormulaLabel = _updatedEntity.FormulaLabel;

            if (_historycalEntity.FormulaExpression != _editedEntity.FormulaExpression)
            {
                if (_historycalEntity.FormulaExpression == _updatedEntity.FormulaExpression)
                    this.FormulaExpression = _editedEntity.FormulaExpression;
                else
                    this.FormulaExpression = _updatedEntity.FormulaExpression;
            }
            else
                this.FormulaExpression = _updatedEntity.FormulaExpression;

            if (_historycalEntity.FormulaParamCount != _editedEntity.FormulaParamCount)
            {
                if (_historycalEntity.FormulaParamCount == _updatedEntity.FormulaParamCount)
                    this.FormulaParamCount = _editedEntity.FormulaParamCount;
                else
                    this.FormulaParamCount = _updatedEntity.FormulaParamCount;
            }
            else
                this.FormulaParamCount = _updatedEntity.FormulaParamCount;

            if (_historycalEntity.FormulaParamValues != _editedEntity.FormulaParamValues)
            {
                if (_historycalEntity.FormulaParamValues == _updatedEntity.FormulaParamValues)
                    this.FormulaParamValues = _editedEntity.FormulaParamValues;
                else
                    this.FormulaParamValues = _updatedEntity.FormulaParamValues;
            }
            else
                this.FormulaParamValues = _updatedEntity.FormulaParamValues;
        }

        /// <summary>
        /// Returns false at the first difference, starting with the base comparison. Medical
        /// properties are checked only when requested, with the same null-aware byte comparison and
        /// millisecond-stripped date as InitWith; unlike InitWith, an empty UserStamp on _rhs still
        /// counts as a difference.
        /// </summary>
        public override bool IsSame(AmcSupportFormula _rhs, bool _includeMedicalProperties)
        {
            if (base.IsSame(_rhs, _includeMedicalProperties) == false)
                return false;

            if (_includeMedicalProperties)
            {
                if (this.AmcSupportFormulaId != _rhs.AmcSupportFormulaId)
                    return false;

                if ((this.AmcSupportFormulaTs != null && _rhs.AmcSupportFormulaTs == null) || (this.AmcSupportFormulaTs == null && _rhs.AmcSupportFormulaTs != null))
                    return false;
                else if (this.AmcSupportFormulaTs != null && _rhs.AmcSupportFormulaTs != null && !Enumerable.SequenceEqual(this.AmcSupportFormulaTs, _rhs.AmcSupportFormulaTs))
                    return false;
                if (this.AmcSupportFormulaUs != _rhs.AmcSupportFormulaUs)
                    return false;
                if (this.AmcSupportFormulaDt.AddMilliseconds(-this.AmcSupportFormulaDt.Millisecond) != _rhs.AmcSupportFormulaDt.AddMilliseconds(-_rhs.AmcSupportFormulaDt.Millisecond))
                    return false;
            }

            if (this.StsFormula != _rhs.StsFormula)
                return false;
            else if (this.FormulaCode != _rhs.FormulaCode)
                return false;
            else if (this.FormulaLabel != _rhs.FormulaLabel)
                return false;
            else if (this.FormulaExpression != _rhs.FormulaExpression)
                return false;
            else if (this.FormulaParamCount != _rhs.FormulaParamCount)
                return false;
            else if (this.FormulaParamValues != _rhs.FormulaParamValues)
                return false;


            return true;
        }

        /// <summary>
        /// No child collections, so the base gets an empty sequence.
        /// </summary>
        protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections
        {
            get
            {
                return new IEnumerable<IStructuredEntity>[]{
                };
            }
        }

        protected override IEnumerable<NavigationProperty> NavigationProperties
        {
            get
            {
                // Each entry gives the base a setter for the related object, a getter for it and a
                // delegate that receives an id; here the id delegate writes AmcSupportFormulaId.
                return new NavigationProperty[]{
			        new NavigationProperty((e) => this.AmcSupport = (AmcSupport)e, () => this.AmcSupport,  (id) => this.AmcSupportFormulaId = id)
                };
            }
        }

        /// <summary>
        /// Base-facing alias of AmcSupportFormulaId; Ignore keeps it from becoming a second column
        /// with the same value.
        /// </summary>
        [Ignore]
        public override Guid Id
        {
            get
            {
                return this.AmcSupportFormulaId;
            }
            set
            {
                this.AmcSupportFormulaId = value;
            }
        }
        /// <summary>
        /// Base-facing alias of AmcSupportFormulaTs, likewise not stored twice.
        /// </summary>
        [Ignore]
        public override byte[] TimeStampDatas
        {
            get
            {
                return this.AmcSupportFormulaTs;
            }
            set
            {
                this.AmcSupportFormulaTs = value;
            }
        }
        /// <summary>
        /// Base-facing alias of AmcSupportFormulaDt, the date that InitWith and IsSame compare
        /// without its milliseconds.
        /// </summary>
        [Ignore]
        public override DateTime TimeStamp
        {
            get
            {
                return this.AmcSupportFormulaDt;
            }
            set
            {
                this.AmcSupportFormulaDt = value;
            }
        }
        /// <summary>
        /// Base-facing alias of AmcSupportFormulaUs.
        /// </summary>
        [Ignore]
        public override Guid UserStamp
        {
            get
            {
                return this.AmcSupportFormulaUs;
            }
            set
            {
                this.AmcSupportFormulaUs = value;
            }
        }
        /// <summary>
        /// Constant type tag: every instance reports eMedicalType.AmcSupportFormula.
        /// </summary>
        [Ignore]
        public override eMedicalType MedicalType
        {
            get
            {
                return eMedicalType.AmcSupportFormula;
            }
        }
        /// <summary>
        /// Always false for this type.
        /// </summary>
        [Ignore]
        public override bool ContainsHealthData
        {
            get
            {
                return false;
            }
        }
    }
}
