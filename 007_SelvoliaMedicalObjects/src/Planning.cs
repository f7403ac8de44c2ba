/*
 * Defines the Planning record as stored in the SQLite "Planning" table. The base-class Id,
 * timestamp and user-stamp members are redirected onto the PlanningId, PlanningTs, PlanningUs and
 * PlanningDt columns. A copy constructor and InitWith copy field values from another instance, and
 * InitWith reports whether anything changed. Merge does a three-way merge of the editable fields,
 * and IsSame compares two instances while ignoring the millisecond part of dates. The HpExecute
 * and Zone objects are not stored as columns; they are exposed as navigation properties linked to
 * their id columns.
 */
using System.Linq;

namespace Selvolia.Medical.Objects
{
    [SQLite.Table("Planning")]
    public class Planning : EvbeTecMobileObject<Objects.Planning>
    {
        /// <summary>
        /// Each overridden base member below only forwards to a Planning-prefixed column property,
        /// and Ignore keeps SQLite from mapping it a second time.
        /// </summary>
        [SQLite.Ignore]
        public override System.Guid Id
        {
            get => this.PlanningId;
            set => this.PlanningId = value;
        }
        [SQLite.Ignore]
        public override byte[] TimeStampDatas
        {
            get => this.PlanningTs;
            set => this.PlanningTs = value;
        }
        [SQLite.Ignore]
        public override System.Guid UserStamp
        {
            get => this.PlanningUs;
            set => this.PlanningUs = value;
        }
        [SQLite.Ignore]
        public override System.DateTime TimeStamp
        {
            get => this.PlanningDt;
            set => this.PlanningDt = value;
        }

        /// <summary>
        /// Fixed for every instance; it does not depend on any field.
        /// </summary>
        [SQLite.Ignore]
        public override Selvolia.Medical.Objects.eMedicalType MedicalType
        {
            get
            {
                return Selvolia.Medical.Objects.eMedicalType.Planning;
            }
        }

        /// <summary>
        /// Always false for this type, whatever the field values.
        /// </summary>
        [SQLite.Ignore]
        public override bool ContainsHealthData
        {
            get
            {
                return false;
            }
        }

        public Planning()
            :
            base()
        {
            // Date starts at a fixed value set here, not at default(DateTime), so an unset
            // planning still has this value.
            this.Date = new System.DateTime(1899, 12, 31);
        }

        /// <summary>
        /// Chains to this() first, so Date gets its default before being overwritten; the
        /// PlanningTs array reference is shared with _rhs, not cloned.
        /// </summary>
        public Planning(Planning _rhs)
            :
            this()
        {
            this.PlanningId = _rhs.PlanningId;
            // PlanningTs is replaced only when exactly one side is null or both hold different
            // bytes; when both are null or byte-equal, the existing array is kept.
            if (((this.PlanningTs == null) && (_rhs.PlanningTs != null)) ||
                ((this.PlanningTs != null) && (_rhs.PlanningTs == null)))
            {
                this.PlanningTs = _rhs.PlanningTs;
            }
            else if ((_rhs.PlanningTs != null) && (this.PlanningTs != null) && !(_rhs.PlanningTs.SequenceEqual<byte>(this.PlanningTs)))
            {
                this.PlanningTs = _rhs.PlanningTs;
            }
            this.PlanningUs = _rhs.PlanningUs;
            this.PlanningDt = _rhs.PlanningDt;
            this.Date = _rhs.Date;
            this.Type = _rhs.Type;
            this.HpExecuteId = _rhs.HpExecuteId;
            this.ZoneId = _rhs.ZoneId;
            this.AllZone = _rhs.AllZone;
        }
        /// <summary>
        /// Copies _rhs into this instance and returns true if any copied value differed. Identity
        /// and stamp columns are touched only when _includeMedicalProperties is set, and navigation
        /// objects only when _includeNavigationProperties is set.
        /// </summary>
        protected override bool InitWith(Planning _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges)
        {
            bool isChanged = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);

            if (_includeMedicalProperties)
            {
                if (this.PlanningId != _rhs.PlanningId)
                {
                    this.PlanningId = _rhs.PlanningId;
                    isChanged = true;
                }
                if (((this.PlanningTs == null) && (_rhs.PlanningTs != null)) ||
                    ((this.PlanningTs != null) && (_rhs.PlanningTs == null)))
                {
                    this.PlanningTs = _rhs.PlanningTs;
                    // A timestamp difference is still copied, but it marks the instance changed
                    // only when _includeTimeStampChanges is true.
                    isChanged |= _includeTimeStampChanges;
                }
                else if ((_rhs.PlanningTs != null) && (this.PlanningTs != null) && !(_rhs.PlanningTs.SequenceEqual<byte>(this.PlanningTs)))
                {
                    this.PlanningTs = _rhs.PlanningTs;
                    isChanged |= _includeTimeStampChanges;
                }
                // An empty Guid from _rhs never overwrites a set PlanningUs and never counts as a
                // change.
                if ((this.PlanningUs != _rhs.PlanningUs) && (_rhs.PlanningUs != System.Guid.Empty))
                {
                    this.PlanningUs = _rhs.PlanningUs;
                    isChanged = true;
                }
                // The millisecond component is subtracted from both sides before comparing. For
                // example, 10:00:00.250 and 10:00:00.900 both reduce to 10:00:00, so they count as
                // equal and are not copied. Sub-millisecond ticks still take part in the
                // comparison.
                if ((this.PlanningDt.AddMilliseconds(-this.PlanningDt.Millisecond) != _rhs.PlanningDt.AddMilliseconds(-_rhs.PlanningDt.Millisecond)))
                {
                    this.PlanningDt = _rhs.PlanningDt;
                    isChanged = true;
                }
            }
            // Date uses the same millisecond-insensitive comparison, whatever the value of
            // _includeMedicalProperties.
            if (this.Date.AddMilliseconds(-this.Date.Millisecond) != _rhs.Date.AddMilliseconds(-_rhs.Date.Millisecond))
            {
                this.Date = _rhs.Date;
                isChanged = true;
            }
            if (this.Type != _rhs.Type)
            {
                this.Type = _rhs.Type;
                isChanged = true;
            }
            if (this.HpExecuteId != _rhs.HpExecuteId)
            {
                this.HpExecuteId = _rhs.HpExecuteId;
                isChanged = true;
            }
            if (this.ZoneId != _rhs.ZoneId)
            {
                this.ZoneId = _rhs.ZoneId;
                isChanged = true;
            }
            if (this.AllZone != _rhs.AllZone)
            {
                this.AllZone = _rhs.AllZone;
                isChanged = true;
            }
            // Reports a change whenever navigation objects are included, even if the references
            // are already the same.
            if (_includeNavigationProperties)
            {
                isChanged = true;
                this.HpExecute = _rhs.HpExecute;
                this.Zone = _rhs.Zone;
            }
            return isChanged;
        }
        /// <summary>
        /// Three-way merge of each editable field. If the edited value differs from the historical
        /// one and the updated value still equals the historical one, the edited value wins; in
        /// every other case the updated value is taken. Example: historical Type A, edited B,
        /// updated A gives B; with updated C it gives C. Stamp columns are left to the base Merge.
        /// </summary>
        protected override void Merge(Planning _historycalEntity, Planning _updatedEntity, Planning _editedEntity)
        {
            base.Merge(_historycalEntity, _updatedEntity, _editedEntity);

            // Unlike InitWith and IsSame, this comparison is exact, so a difference of only
            // milliseconds counts as an edit.
            if (_historycalEntity.Date != _editedEntity.Date)
            {
                if (_historycalEntity.Date == _updatedEntity.Date)
                    this.Date = _editedEntity.Date;
                else
                    this.Date = _updatedEntity.Date;
            }
            else
                this.Date = _updatedEntity.Date;

            if (_historycalEntity.Type != _editedEntity.Type)
            {
                if (_historycalEntity.Type == _updatedEntity.Type)
                    this.Type = _editedEntity.Type;
                else
                    this.Type = _updatedEntity.Type;
            }
            else
                this.Type = _updatedEntity.Type;

            if (_historycalEntity.HpExecuteId != _editedEntity.HpExecuteId)
            {
                if (_historycalEntity.HpExecuteId == _updatedEntity.HpExecuteId)
                    this.HpExecuteId = _editedEntity.HpExecuteId;
                else
                    this.HpExecuteId = _updatedEntity.HpExecuteId;
            }
            else
                this.HpExecuteId = _updatedEntity.HpExecuteId;

            if (_historycalEntity.ZoneId != _editedEntity.ZoneId)
            {
                if (_historycalEntity.ZoneId == _updatedEntity.ZoneId)
                    this.ZoneId = _editedEntity.ZoneId;
                else
                    this.ZoneId = _updatedEntity.ZoneId;
            }
            else
                this.ZoneId = _updatedEntity.ZoneId;

            if (_historycalEntity.AllZone != _editedEntity.AllZone)
            {
                if (_historycalEntity.AllZone == _updatedEntity.AllZone)
                    this.AllZone = _editedEntity.AllZone;
                else
                    this.AllZone = _updatedEntity.AllZone;
            }
            else
                this.AllZone = _updatedEntity.AllZone;
        }
        /// <summary>
        /// Returns false at the first differing field, after the base comparison. Stamp columns are
        /// compared only with _includeMedicalProperties, and PlanningTs is compared by content,
        /// with null differing from non-null.
        /// </summary>
        public override bool IsSame(Planning _rhs, bool _includeMedicalProperties)
        {
            if (!base.IsSame(_rhs, _includeMedicalProperties))
                return false;
            if (_includeMedicalProperties)
            {
                if (this.PlanningId != _rhs.PlanningId)
                    return false;
                if ((this.PlanningTs == null) && (_rhs.PlanningTs != null) ||
                    (this.PlanningTs != null) && (_rhs.PlanningTs == null) ||
                    (this.PlanningTs != null) && (_rhs.PlanningTs != null) && !(_rhs.PlanningTs.SequenceEqual<byte>(this.PlanningTs)))
                    return false;
                // Here an empty PlanningUs is a real difference, although InitWith never copies an
                // empty value.
                if (this.PlanningUs != _rhs.PlanningUs)
                    return false;
                if (this.PlanningDt.AddMilliseconds(-this.PlanningDt.Millisecond) != _rhs.PlanningDt.AddMilliseconds(-_rhs.PlanningDt.Millisecond))
                    return false;

            }
            // Milliseconds are ignored, matching InitWith, so two instances differing only in the
            // millisecond part still match.
            if (this.Date.AddMilliseconds(-this.Date.Millisecond) != _rhs.Date.AddMilliseconds(-_rhs.Date.Millisecond))
                return false;
            if (this.Type != _rhs.Type)
                return false;
            if (this.HpExecuteId != _rhs.HpExecuteId)
                return false;
            if (this.ZoneId != _rhs.ZoneId)
                return false;
            if (this.AllZone != _rhs.AllZone)
                return false;

            return true;
        }

        /// <summary>
        /// Columns that back the overridden Id, TimeStampDatas, UserStamp and TimeStamp members
        /// above.
        /// </summary>
        public System.Guid PlanningId { get; set; }
        public byte[] PlanningTs { get; set; }
        public System.Guid PlanningUs { get; set; }
        public System.DateTime PlanningDt { get; set; }

        /// <summary>
        /// Editable fields; these are the ones handled by InitWith, Merge and IsSame.
        /// </summary>
        public System.DateTime Date { get; set; }
        public Selvolia.Medical.Objects.ePlanningType Type { get; set; }
        public System.Guid HpExecuteId { get; set; }
        /// <summary>
        /// Loaded object only; the link is persisted through HpExecuteId.
        /// </summary>
        [SQLite.Ignore]
        public Objects.HpExecute HpExecute { get; set; }
        /// <summary>
        /// Nullable, so a planning may have no zone.
        /// </summary>
        public System.Guid? ZoneId { get; set; }
        [SQLite.Ignore]
        public Objects.Zone Zone { get; set; }
        public bool AllZone { get; set; }
        /// <summary>
        /// No child collections: the array is empty.
        /// </summary>
        protected override System.Collections.Generic.IEnumerable<System.Collections.Generic.IEnumerable<Selvolia.Data.Entity.IStructuredEntity>> NavigationCollections
        {
            get
            {
                return new System.Collections.Generic.IEnumerable<Selvolia.Data.Entity.IStructuredEntity>[]
                {
                };
            }
        }
        /// <summary>
        /// Each entry pairs a setter and a getter for the loaded object with a setter for its id
        /// column, so code that uses NavigationProperties can keep HpExecuteId and ZoneId in step
        /// with the objects.
        /// </summary>
        protected override System.Collections.Generic.IEnumerable<Selvolia.Data.Entity.NavigationProperty> NavigationProperties
        {
            get
            {
                return new Selvolia.Data.Entity.NavigationProperty[]
                {
                    new Selvolia.Data.Entity.NavigationProperty((e) => this.HpExecute = (HpExecute)e, () => this.HpExecute, (id) => this.HpExecuteId = id),
                    new Selvolia.Data.Entity.NavigationProperty((e) => this.Zone = (Zone)e, () => this.Zone, (id) => this.ZoneId = id)
                };
            }
        }
    }
}
