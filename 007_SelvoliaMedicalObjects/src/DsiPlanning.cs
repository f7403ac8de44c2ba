/*
 * Stores one planning line that belongs to a Dsi record: a line number, six text fields and a
 * DsiId, plus an identifier, a byte timestamp, a user stamp and a date kept for bookkeeping.
 * InitWith overwrites this instance from another one field by field and reports whether anything
 * changed. Merge resolves three versions of the same row field by field. IsSame compares two
 * instances over the same fields. The bookkeeping fields are copied or compared only when the
 * medical-properties flag is set, while the line number, texts and DsiId always are; the overrides
 * at the end expose those fields under generic names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.DataAnnotations;

using SQLite;

using Selvolia.Data.Entity;

namespace Selvolia.Medical.Objects
{
    /// <summary>
    /// Stored in the SQLite table DsiPlanning; members marked Ignore below get no column.
    /// </summary>
    [Table("DsiPlanning")]
    public class DsiPlanning : EvbeTecMobileObject<DsiPlanning>
    {
        /// <summary>
        /// Only Need starts as an empty string; the other text fields stay null until set.
        /// </summary>
        public DsiPlanning()
        {
            Need = "";
        }

        /// <summary>
        /// Copies every stored field and leaves Dsi unset. Because this() has just run,
        /// DsiPlanningTs is still null here, so the first branch takes the other instance's array
        /// when it has one and the second branch is not reached; either way the array reference is
        /// shared, not cloned.
        /// </summary>
        public DsiPlanning(DsiPlanning _rhs)
            : this()
        {
            DsiPlanningId = _rhs.DsiPlanningId;
            if ((DsiPlanningTs == null && _rhs.DsiPlanningTs != null) || (DsiPlanningTs != null && _rhs.DsiPlanningTs == null))
            {
                DsiPlanningTs = _rhs.DsiPlanningTs;
            }
            else if (_rhs.DsiPlanningTs != null && DsiPlanningTs != null && !this.DsiPlanningTs.SequenceEqual(_rhs.DsiPlanningTs))
            {
                DsiPlanningTs = _rhs.DsiPlanningTs;
            }
            DsiPlanningUs = _rhs.DsiPlanningUs;
            DsiPlanningDt = _rhs.DsiPlanningDt;
            LineNumber = _rhs.LineNumber;
            Need = _rhs.Need;
            Diagnostic = _rhs.Diagnostic;
            Etiology = _rhs.Etiology;
            ClinicalManifestation = _rhs.ClinicalManifestation;
            Goal = _rhs.Goal;
            Action = _rhs.Action;
            DsiId = _rhs.DsiId;
        }

        /// <summary>
        /// Returns true when a counted field changed, starting from the base result. Identifier,
        /// timestamp, user stamp and date are touched only with _includeMedicalProperties. A
        /// timestamp change is applied even when _includeTimeStampChanges is false, but it then
        /// does not count as a change.
        /// </summary>
        protected override bool InitWith(DsiPlanning _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges)
        {
            bool hasChange = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);
            if (_includeMedicalProperties)
            {
                if (DsiPlanningId != _rhs.DsiPlanningId)
                {
                    DsiPlanningId = _rhs.DsiPlanningId;
                    hasChange = true;
                }
                if ((DsiPlanningTs == null && _rhs.DsiPlanningTs != null) || (DsiPlanningTs != null && _rhs.DsiPlanningTs == null))
                {
                    DsiPlanningTs = _rhs.DsiPlanningTs;
                    hasChange |= _includeTimeStampChanges;
                }
                else if (_rhs.DsiPlanningTs != null && DsiPlanningTs != null && !this.DsiPlanningTs.SequenceEqual(_rhs.DsiPlanningTs))
                {
                    DsiPlanningTs = _rhs.DsiPlanningTs;
                    hasChange |= _includeTimeStampChanges;
                }
                // An empty user stamp on _rhs never overwrites the current one, so a source
                // without a stamp keeps the local value.
                if (DsiPlanningUs != _rhs.DsiPlanningUs && _rhs.DsiPlanningUs != Guid.Empty)
                {
                    DsiPlanningUs = _rhs.DsiPlanningUs;
                    hasChange = true;
                }
                // Dates are compared with their millisecond part removed: 10:00:00.250 against
                // 10:00:00.900 counts as equal, and the stored date is kept.
                if (DsiPlanningDt.AddMilliseconds(-DsiPlanningDt.Millisecond) != _rhs.DsiPlanningDt.AddMilliseconds(-_rhs.DsiPlanningDt.Millisecond))
                {
                    DsiPlanningDt = _rhs.DsiPlanningDt;
                    hasChange = true;
                }
            }
            if (LineNumber != _rhs.LineNumber)
            {
                LineNumber = _rhs.LineNumber;
                hasChange = true;
            }
            if (Need != _rhs.Need)
            {
                Need = _rhs.Need;
                hasChange = true;
            }
            if (Diagnostic != _rhs.Diagnostic)
            {
                Diagnostic = _rhs.Diagnostic;
                hasChange = true;
            }
            if (Etiology != _rhs.Etiology)
            {
                Etiology = _rhs.Etiology;
                hasChange = true;
            }
            if (ClinicalManifestation != _rhs.ClinicalManifestation)
            {
                ClinicalManifestation = _rhs.ClinicalManifestation;
                hasChange = true;
            }
            if (Goal != _rhs.Goal)
            {
                Goal = _rhs.Goal;
                hasChange = true;
            }
            if (Action != _rhs.Action)
            {
                Action = _rhs.Action;
                hasChange = true;
            }
            if (DsiId != _rhs.DsiId)
            {
                DsiId = _rhs.DsiId;
                hasChange = true;
            }
            // With navigation included, the Dsi reference is taken from _rhs and the result is
            // true even when both already point to the same object.
            if (_includeNavigationProperties)
            {
                hasChange = true;
                this.Dsi = _rhs.Dsi;
            }
            return hasChange;
        }

        /// <summary>
        /// Three-way merge: _historycalEntity is the common starting version, and _editedEntity and
        /// _updatedEntity are two later versions. For each field the edited value wins only when it
        /// differs from the historical one and the updated value still equals it; in every other
        /// case the updated value is taken. Example: historical Goal "A", edited "B" and updated
        /// "A" give "B"; if updated is "C" the result is "C". Identifier, stamps, date and Dsi are
        /// not merged here.
        /// </summary>
        protected override void Merge(DsiPlanning _historycalEntity, DsiPlanning _updatedEntity, DsiPlanning _editedEntity)
        {
            base.Merge(_historycalEntity, _updatedEntity, _editedEntity);
            if (_historycalEntity.LineNumber != _editedEntity.LineNumber)
            {
                if (_historycalEntity.LineNumber == _updatedEntity.LineNumber)
                    LineNumber = _editedEntity.LineNumber;
                else
                    LineNumber = _updatedEntity.LineNumber;
            }
            else
                LineNumber = _updatedEntity.LineNumber;

            if (_historycalEntity.Need != _editedEntity.Need)
            {
                if (_historycalEntity.Need == _updatedEntity.Need)
                    Need = _editedEntity.Need;
                else
                    Need = _updatedEntity.Need;
            }
            else
                Need = _updatedEntity.Need;

            if (_historycalEntity.Diagnostic != _editedEntity.Diagnostic)
            {
                if (_historycalEntity.Diagnostic == _updatedEntity.Diagnostic)
                    Diagnostic = _editedEntity.Diagnostic;
                else
                    Diagnostic = _updatedEntity.Diagnostic;
            }
            else
                Diagnostic = _updatedEntity.Diagnostic;

            if (_historycalEntity.Etiology != _editedEntity.Etiology)
            {
                if (_historycalEntity.Etiology == _updatedEntity.Etiology)
                    Etiology = _editedEntity.Etiology;
                else
                    Etiology = _updatedEntity.Etiology;
            }
            else
                Etiology = _updatedEntity.Etiology;

            if (_historycalEntity.ClinicalManifestation != _editedEntity.ClinicalManifestation)
            {
                if (_historycalEntity.ClinicalManifestation == _updatedEntity.ClinicalManifestation)
                    ClinicalManifestation = _editedEntity.ClinicalManifestation;
                else
                    ClinicalManifestation = _updatedEntity.ClinicalManifestation;
            }
            else
                ClinicalManifestation = _updatedEntity.ClinicalManifestation;

            if (_historycalEntity.Goal != _editedEntity.Goal)
            {
                if (_historycalEntity.Goal == _updatedEntity.Goal)
                    Goal = _editedEntity.Goal;
                else
                    Goal = _updatedEntity.Goal;
            }
            else
                Goal = _updatedEntity.Goal;

            if (_historycalEntity.Action != _editedEntity.Action)
            {
                if (_historycalEntity.Action == _updatedEntity.Action)
                    Action = _editedEntity.Action;
                else
                    Action = _updatedEntity.Action;
            }
            else
                Action = _updatedEntity.Action;

            if (_historycalEntity.DsiId != _editedEntity.DsiId)
            {
                if (_historycalEntity.DsiId == _updatedEntity.DsiId)
                    DsiId = _editedEntity.DsiId;
                else
                    DsiId = _updatedEntity.DsiId;
            }
            else
                DsiId = _updatedEntity.DsiId;
        }

        /// <summary>
        /// Once the base comparison passes, returns false at the first differing field. Unlike
        /// InitWith, an empty user stamp counts as a difference, and a timestamp present on one
        /// side only is unequal; dates again ignore milliseconds.
        /// </summary>
        public override bool IsSame(DsiPlanning _rhs, bool _includeMedicalProperties)
        {
            if (!base.IsSame(_rhs, _includeMedicalProperties))
                return false;
            else
            {
                if (_includeMedicalProperties)
                {
                    if (DsiPlanningId != _rhs.DsiPlanningId)
                        return false;
                    if ((DsiPlanningTs == null && _rhs.DsiPlanningTs != null) || (DsiPlanningTs != null && _rhs.DsiPlanningTs == null) || (_rhs.DsiPlanningTs != null && DsiPlanningTs != null && !this.DsiPlanningTs.SequenceEqual(_rhs.DsiPlanningTs)))
                        return false;
                    if (DsiPlanningUs != _rhs.DsiPlanningUs)
                        return false;
                    if (DsiPlanningDt.AddMilliseconds(-DsiPlanningDt.Millisecond) != _rhs.DsiPlanningDt.AddMilliseconds(-_rhs.DsiPlanningDt.Millisecond))
                        return false;
                }
                if (LineNumber != _rhs.LineNumber)
                    return false;
                if (Need != _rhs.Need)
                    return false;
                if (Diagnostic != _rhs.Diagnostic)
                    return false;
                if (Etiology != _rhs.Etiology)
                    return false;
                if (ClinicalManifestation != _rhs.ClinicalManifestation)
                    return false;
                if (Goal != _rhs.Goal)
                    return false;
                if (Action != _rhs.Action)
                    return false;
                if (DsiId != _rhs.DsiId)
                    return false;

                return true;
            }
        }

        /// <summary>
        /// Bookkeeping fields: key, byte timestamp, user stamp and date. The overrides in the
        /// IItemId and ITimeStampItem regions read and write them.
        /// </summary>
        public Guid DsiPlanningId { get; set; }
        public Byte[] DsiPlanningTs { get; set; }
        public Guid DsiPlanningUs { get; set; }
        public DateTime DsiPlanningDt { get; set; }

        public int LineNumber { get; set; }

        /// <summary>
        /// ConvertEmptyStringToNull = false keeps an empty input as an empty string instead of null
        /// when bound through data annotations; the same holds for the five text fields below.
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public String Need { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public String Diagnostic { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public String Etiology { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public String ClinicalManifestation { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public String Goal { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public String Action { get; set; }

        /// <summary>
        /// Key of the parent Dsi; the third delegate of the navigation entry below sets it.
        /// </summary>
        public Guid DsiId { get; set; }

        #region Navigation

        /// <summary>
        /// Not stored as a column; reached through the navigation entry instead.
        /// </summary>
        [Ignore]
        public Dsi Dsi { get; set; }

        /// <summary>
        /// Returns an empty sequence: this type declares no child collections.
        /// </summary>
        protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections
        {
            get
            {
                return (new IEnumerable<IStructuredEntity>[] {
                });
            }
        }

        /// <summary>
        /// A single navigation entry for Dsi, built from a setter that casts the entity to Dsi, a
        /// getter, and a setter for DsiId.
        /// </summary>
        protected override IEnumerable<NavigationProperty> NavigationProperties
        {
            get
            {
                return new NavigationProperty[] { new NavigationProperty(e => this.Dsi = (Dsi)e, () => this.Dsi, (id) => this.DsiId = id) };
            }
        }

        #endregion

        #region IMedicalObject members

        [Ignore]
        public override eMedicalType MedicalType
        {
            get
            {
                return eMedicalType.DsiPlanning;
            }
        }

        /// <summary>
        /// Reported as carrying no health data, whatever the text fields contain.
        /// </summary>
        [Ignore]
        public override bool ContainsHealthData
        {
            get
            {
                return false;
            }
        }

        #endregion

        #region IItemId

        /// <summary>
        /// Maps the generic identifier onto DsiPlanningId in both directions.
        /// </summary>
        [Ignore]
        public override Guid Id
        {
            get
            {
                return DsiPlanningId;
            }
            set
            {
                DsiPlanningId = value;
            }
        }

        #endregion

        #region ITimeStampItem

        /// <summary>
        /// The three ITimeStampItem overrides alias DsiPlanningTs, DsiPlanningDt and DsiPlanningUs,
        /// so generic code and the named properties share one value.
        /// </summary>
        [Ignore]
        public override byte[] TimeStampDatas
        {
            get
            {
                return DsiPlanningTs;
            }
            set
            {
                DsiPlanningTs = value;
            }
        }

        [Ignore]
        public override DateTime TimeStamp
        {
            get
            {
                return DsiPlanningDt;
            }
            set
            {
                DsiPlanningDt = value;
            }
        }

        [Ignore]
        public override Guid UserStamp
        {
            get
            {
                return DsiPlanningUs;
            }
            set
            {
                DsiPlanningUs = value;
            }
        }

        #endregion

    }
}
