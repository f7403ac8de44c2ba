/*
 * Defines a stored parameter record mapped to the SQLite table Parameter, holding a type, a value
 * type name, a serialized value, an optional owner and a machine name. The base-class members Id,
 * TimeStampDatas, UserStamp and TimeStamp only forward to the prefixed columns, so both names read
 * and write one stored value. InitWith copies another instance into this one and reports whether
 * anything counted as a change, Merge resolves three versions field by field, and IsSame compares
 * two instances; each calls its base version first. The record exposes no navigation links, so
 * both navigation lists are empty.
 */
using Selvolia.Data.Entity;
using Selvolia.Medical.Contract;
using SQLite;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace Selvolia.Medical.Objects
{
    [Table("Parameter")]
    public class Parameter : EvbeTecMobileObject<Parameter>
    {
        #region IMedicalEntity Members

        /// <summary>
        /// Ignored by the SQLite mapping because it only forwards to ParameterId, which is the
        /// stored column; the three forwarding overrides below follow the same pattern.
        /// </summary>
        [Ignore]
        public override Guid Id 
        {
            get { return ParameterId; }
            set { ParameterId = value; }
        }

        [Ignore]
        public override byte[] TimeStampDatas
        {
            get { return ParameterTs; }
            set { ParameterTs = value; }
        }

        [Ignore]
        public override Guid UserStamp
        {
            get { return ParameterUs; }
            set { ParameterUs = value; }
        }

        [Ignore]
        public override DateTime TimeStamp
        {
            get { return ParameterDt; }
            set { ParameterDt = value; }
        }

        [Ignore]
        public override eMedicalType MedicalType 
        {
            get { return eMedicalType.Parameter; }
        }

        [Ignore]
        public override bool ContainsHealthData
        {
            get
            {
                // Parameter records always report that they hold no health data.
                return false;
            }
        }

        #endregion

        /// <summary>
        /// Starts the two string fields as empty rather than null, so later string comparisons see
        /// a value; MachineName is left null.
        /// </summary>
        public Parameter()
        {
            ParameterValueType = "";
            SerializedValue = "";
        }

        /// <summary>
        /// Copies every column from _rhs. Because this() leaves ParameterTs null, the timestamp
        /// branches reduce to taking _rhs.ParameterTs when it is non-null, and the array reference
        /// is shared rather than cloned.
        /// </summary>
        public Parameter(Parameter _rhs)
            : this()
        {
            ParameterId = _rhs.ParameterId;
            if ((ParameterTs == null && _rhs.ParameterTs != null) || (ParameterTs != null && _rhs.ParameterTs == null))
            {
                ParameterTs = _rhs.ParameterTs;
            }
            else if (_rhs.ParameterTs != null && ParameterTs != null && !ParameterTs.SequenceEqual(_rhs.ParameterTs))
            {
                ParameterTs = _rhs.ParameterTs;
            }
            ParameterUs = _rhs.ParameterUs;
            ParameterDt = _rhs.ParameterDt;
            ParameterType = _rhs.ParameterType;
            ParameterValueType = _rhs.ParameterValueType;
            SerializedValue = _rhs.SerializedValue;
            ParameterOwner = _rhs.ParameterOwner;
            MachineName = _rhs.MachineName;
            
        }

        /// <summary>
        /// Pulls values from _rhs into this instance and returns true when something counted as a
        /// change. Key, timestamp, user stamp and date are only touched when
        /// _includeMedicalProperties is set; the five data fields are always compared and copied.
        /// </summary>
        protected override bool InitWith(Parameter _rhs,
                                         bool _includeNavigationProperties,
                                         bool _includeMedicalProperties,
                                         bool _includeTimeStampChanges)
        {
            bool _modified = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);

            {//medical properties
                if (_includeMedicalProperties)
                {
                    if (ParameterId != _rhs.ParameterId)
                    {
                        ParameterId = _rhs.ParameterId;
                        _modified = true;
                    }
                    if ((ParameterTs == null && _rhs.ParameterTs != null) || (ParameterTs != null && _rhs.ParameterTs == null))
                    {
                        ParameterTs = _rhs.ParameterTs;
                        // A differing timestamp is always copied but only marks the record
                        // modified when _includeTimeStampChanges is set, so a sync that only
                        // refreshes the row version can report no change.
                        _modified |= _includeTimeStampChanges;
                    }
                    else if (_rhs.ParameterTs != null && ParameterTs != null && !ParameterTs.SequenceEqual(_rhs.ParameterTs))
                    {
                        ParameterTs = _rhs.ParameterTs;
                        _modified |= _includeTimeStampChanges;
                    }
                    // An empty incoming user stamp never overwrites the current one, so the
                    // existing stamp is kept.
                    if (ParameterUs != _rhs.ParameterUs && _rhs.ParameterUs != Guid.Empty)
                    {
                        ParameterUs = _rhs.ParameterUs;
                        _modified = true;
                    }
                    // Dates are compared with milliseconds removed: 10:00:00.250 and 10:00:00.900
                    // both become 10:00:00.000, count as equal and are not copied.
                    if (ParameterDt.AddMilliseconds(-ParameterDt.Millisecond) != _rhs.ParameterDt.AddMilliseconds(-_rhs.ParameterDt.Millisecond))
                    {
                        ParameterDt = _rhs.ParameterDt;
                        _modified = true;
                    }
                }
                if (ParameterType != _rhs.ParameterType)
                {
                    ParameterType = _rhs.ParameterType;
                    _modified = true;
                }
                if (ParameterValueType != _rhs.ParameterValueType)
                {
                    ParameterValueType = _rhs.ParameterValueType;
                    _modified = true;
                }
                if (SerializedValue != _rhs.SerializedValue)
                {
                    SerializedValue = _rhs.SerializedValue;
                    _modified = true;
                }
                if (ParameterOwner != _rhs.ParameterOwner)
                {
                    ParameterOwner = _rhs.ParameterOwner;
                    _modified = true;
                }
                if (MachineName != _rhs.MachineName)
                {
                    MachineName = _rhs.MachineName;
                    _modified = true;
                }
            }//medical properties

            //nav properties
            if (_includeNavigationProperties)
            {
                // Parameter has no navigation members, yet asking for them still forces the result
                // to true.
                _modified = true;
            }
            
            return _modified;
        }

        /// <summary>
        /// Three-way merge into this instance, with _historycalEntity as the common base. For each
        /// field the edited value wins only when it differs from the base and the updated one does
        /// not; otherwise the updated value is taken. Example: base A, edited B, updated A gives B;
        /// with updated C the result is C, so a conflict favours the updated version. Key and stamp
        /// columns are not handled in this override.
        /// </summary>
        protected override void Merge(Parameter _historycalEntity, Parameter _updatedEntity, Parameter _editedEntity)
        {
            base.Merge(_historycalEntity, _updatedEntity, _editedEntity);

            if (_historycalEntity.ParameterType != _editedEntity.ParameterType)
            {
                if (_historycalEntity.ParameterType == _updatedEntity.ParameterType)
                    ParameterType = _editedEntity.ParameterType;
                else
                    ParameterType = _updatedEntity.ParameterType;
            }
            else
                ParameterType = _updatedEntity.ParameterType;
            if (_historycalEntity.ParameterValueType != _editedEntity.ParameterValueType)
            {
                if (_historycalEntity.ParameterValueType == _updatedEntity.ParameterValueType)
                    ParameterValueType = _editedEntity.ParameterValueType;
                else
                    ParameterValueType = _updatedEntity.ParameterValueType;
            }
            else
                ParameterValueType = _updatedEntity.ParameterValueType;
            if (_historycalEntity.SerializedValue != _editedEntity.SerializedValue)
            {
                if (_historycalEntity.SerializedValue == _updatedEntity.SerializedValue)
                    SerializedValue = _editedEntity.SerializedValue;
                else
                    SerializedValue = _updatedEntity.SerializedValue;
            }
            else
                SerializedValue = _updatedEntity.SerializedValue;
            if (_historycalEntity.ParameterOwner != _editedEntity.ParameterOwner)
            {
                if (_historycalEntity.ParameterOwner == _updatedEntity.ParameterOwner)
                    ParameterOwner = _editedEntity.ParameterOwner;
                else
                    ParameterOwner = _updatedEntity.ParameterOwner;
            }
            else
                ParameterOwner = _updatedEntity.ParameterOwner;
            if (_historycalEntity.MachineName != _editedEntity.MachineName)
            {
                if (_historycalEntity.MachineName == _updatedEntity.MachineName)
                    MachineName = _editedEntity.MachineName;
                else
                    MachineName = _updatedEntity.MachineName;
            }
            else
                MachineName = _updatedEntity.MachineName;
        }

        /// <summary>
        /// Returns false at the first difference. With _includeMedicalProperties the key, timestamp
        /// bytes, user stamp and date to the second are checked too; unlike InitWith, an empty user
        /// stamp is compared like any other value.
        /// </summary>
        public override bool IsSame(Parameter _rhs, bool _includeMedicalProperties)
        {
            if (!base.IsSame(_rhs, _includeMedicalProperties))
                return false;

            if (_includeMedicalProperties)
            {
                if (ParameterId != _rhs.ParameterId)
                    return false;

                if ((ParameterTs == null && _rhs.ParameterTs != null) || (ParameterTs != null && _rhs.ParameterTs == null))
                    return false;
                else if (ParameterTs != null && _rhs.ParameterTs != null && !ParameterTs.SequenceEqual(_rhs.ParameterTs))
                    return false;
                if (ParameterUs != _rhs.ParameterUs)
                    return false;
                if (ParameterDt.AddMilliseconds(-ParameterDt.Millisecond) != _rhs.ParameterDt.AddMilliseconds(-_rhs.ParameterDt.Millisecond))
                    return false;
            }
            if (ParameterType != _rhs.ParameterType)
                return false;
            if (ParameterValueType != _rhs.ParameterValueType)
                return false;
            if (SerializedValue != _rhs.SerializedValue)
                return false;
            if (ParameterOwner != _rhs.ParameterOwner)
                return false;
            if (MachineName != _rhs.MachineName)
                return false;

            return true;
        }

        #region Table Members

        public Guid ParameterId { get; set; }

        public byte[] ParameterTs { get; set; }

        public Guid ParameterUs { get; set; }

        public DateTime ParameterDt { get; set; }

        public eParameterType ParameterType { get; set; }

        /// <summary>
        /// Keeps an empty string from being turned into null when the value passes through
        /// data-annotation aware binding; the same applies to MachineName.
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public String ParameterValueType { get; set; }

        public Guid? ParameterOwner { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public String MachineName { get; set; }

        #endregion

        #region Refs

        /// <summary>
        /// Yields no collections because this record owns no child entities.
        /// </summary>
        protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections
        {
            get
            {
                return new IEnumerable<IStructuredEntity>[] {
                };
            }
        }

        protected override IEnumerable<NavigationProperty> NavigationProperties
        {
            get
            {                
                return new NavigationProperty[] { };
            }
        }

        #endregion

        /// <summary>
        /// Mapped as a column like the members above even though it sits outside that region, since
        /// it carries no Ignore attribute; the constructor defaults it to an empty string.
        /// </summary>
        public String SerializedValue { get; set; }
    }
}
