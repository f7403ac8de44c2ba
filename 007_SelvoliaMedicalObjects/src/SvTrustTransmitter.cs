/*
 * Defines a stored trust-transmitter record that holds a name and email, and owns two child
 * collections: one of a related transmitter type and one of standardized incoming files that point
 * back to it through their nullable transmitter key. The overrides map the base entity's key and
 * stamp members onto this table's columns. InitWith copies values and reports whether anything
 * changed, Merge resolves three versions for the two text fields, and IsSame compares instances.
 * Collections start empty and are exposed through NavigationCollections, while this type declares
 * no single navigation references.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Selvolia.Data.Entity;
using SQLite;

namespace Selvolia.Medical.Objects
{

    /// <summary>
    /// Stored in the SvTrustTransmitter table; as with the file record, the Id, timestamp and stamp
    /// overrides are ignored by the mapper and pass through to the Sv…Id, Ts, Dt and Us columns.
    /// </summary>
    [Table("SvTrustTransmitter")]
    public class SvTrustTransmitter : EvbeTecMobileObject<SvTrustTransmitter>
    {
        #region Medical Properties


        [SQLite.Ignore]
        public override Guid Id
        {
            get { return SvTrustTransmitterId; }
            set { SvTrustTransmitterId = value; }
        }

        [SQLite.Ignore]
        public override byte[] TimeStampDatas
        {
            get { return SvTrustTransmitterTs; }
            set { SvTrustTransmitterTs = value; }
        }

        [SQLite.Ignore]
        public override DateTime TimeStamp
        {
            get { return SvTrustTransmitterDt; }
            set { SvTrustTransmitterDt = value; }
        }

        [SQLite.Ignore]
        public override Guid UserStamp
        {
            get { return SvTrustTransmitterUs; }
            set { SvTrustTransmitterUs = value; }
        }

        [SQLite.Ignore]
        public override eMedicalType MedicalType
        {
            get { return eMedicalType.SvTrustTransmitter; }
        }

        [SQLite.Ignore]
        public override bool ContainsHealthData
        {
            get { return false; }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Name and Email start as "" and both collections start empty, so neither strings nor
        /// collections are null on a new instance.
        /// </summary>
        public SvTrustTransmitter()
        {
            Name = "";
            Email = "";

            SvTrustTransmitterHps = new HashSet<SvTrustTransmitterHp>();
            SvStandardizedFileIns = new HashSet<SvStandardizedFileIn>();
        }

        /// <summary>
        /// The copy receives fresh empty collections from this(), not the children of _rhs. As in
        /// the file record, the Ts branch simply shares _rhs's array or leaves Ts null.
        /// </summary>
        public SvTrustTransmitter(SvTrustTransmitter _rhs)
            : this()
        {
            SvTrustTransmitterId = _rhs.SvTrustTransmitterId;
            if ((SvTrustTransmitterTs == null && _rhs.SvTrustTransmitterTs != null) ||
                (SvTrustTransmitterTs != null && _rhs.SvTrustTransmitterTs == null))
            {
                SvTrustTransmitterTs = _rhs.SvTrustTransmitterTs;
            }
            else
            {
                if (_rhs.SvTrustTransmitterTs != null &&
                   SvTrustTransmitterTs != null &&
                   !SvTrustTransmitterTs.SequenceEqual(_rhs.SvTrustTransmitterTs))
                {
                    SvTrustTransmitterTs = _rhs.SvTrustTransmitterTs;
                }
            }

            SvTrustTransmitterUs = _rhs.SvTrustTransmitterUs;
            SvTrustTransmitterDt = _rhs.SvTrustTransmitterDt;
            Name = _rhs.Name;
            Email = _rhs.Email;

        }

        /// <summary>
        /// Same change-tracking rules as the file record's InitWith: bookkeeping columns only when
        /// _includeMedicalProperties is set, timestamp bytes counted only when
        /// _includeTimeStampChanges is set, and millisecond-truncated Dt comparison.
        /// </summary>
        protected override bool InitWith(SvTrustTransmitter _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges)
        {
            var result = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);

            if (_includeMedicalProperties)
            {
                if (SvTrustTransmitterId != _rhs.SvTrustTransmitterId)
                {
                    SvTrustTransmitterId = _rhs.SvTrustTransmitterId;
                    result = true;
                }

                if ((SvTrustTransmitterTs == null && _rhs.SvTrustTransmitterTs != null) ||
                    (SvTrustTransmitterTs != null && _rhs.SvTrustTransmitterTs == null))
                {
                    SvTrustTransmitterTs = _rhs.SvTrustTransmitterTs;
                    result |= _includeTimeStampChanges;
                }
                else
                {
                    if (_rhs.SvTrustTransmitterTs != null &&
                       SvTrustTransmitterTs != null &&
                       !SvTrustTransmitterTs.SequenceEqual(_rhs.SvTrustTransmitterTs))
                    {
                        SvTrustTransmitterTs = _rhs.SvTrustTransmitterTs;
                        result |= _includeTimeStampChanges;
                    }
                }

                // An empty user stamp in _rhs is ignored rather than copied.
                if (SvTrustTransmitterUs != _rhs.SvTrustTransmitterUs &&
                    _rhs.SvTrustTransmitterUs != Guid.Empty)
                {
                    SvTrustTransmitterUs = _rhs.SvTrustTransmitterUs;
                    result = true;
                }

                if ((SvTrustTransmitterDt.AddMilliseconds(-SvTrustTransmitterDt.Millisecond) !=
                     _rhs.SvTrustTransmitterDt.AddMilliseconds(-_rhs.SvTrustTransmitterDt.Millisecond)))
                {
                    SvTrustTransmitterDt = _rhs.SvTrustTransmitterDt;
                    result = true;
                }
            }


            if (Name != _rhs.Name)
            {
                Name = _rhs.Name;
                result = true;
            }

            if (Email != _rhs.Email)
            {
                Email = _rhs.Email;
                result = true;
            }



            // Replaces both collection references with _rhs's instances, so afterwards the two
            // objects share the same collection objects, and the result is true regardless of
            // contents.
            if (_includeNavigationProperties)
            {
                result = true;

                SvTrustTransmitterHps = _rhs.SvTrustTransmitterHps;
                SvStandardizedFileIns = _rhs.SvStandardizedFileIns;

            }
            return result;
        }

        /// <summary>
        /// For Name and Email, a local edit survives only when the update left the field at its
        /// historical value; otherwise the updated value is taken.
        /// </summary>
        protected override void Merge(SvTrustTransmitter _historycalEntity, SvTrustTransmitter _updatedEntity, SvTrustTransmitter _editedEntity)
        {
            base.Merge(_historycalEntity, _updatedEntity, _editedEntity);

            // For example, with historical "Lab", edited "Lab 2" and updated "Lab", Name becomes
            // "Lab 2". If updated is "Clinic", Name becomes "Clinic".
            if (_historycalEntity.Name != _editedEntity.Name)
            {
                if (_historycalEntity.Name == _updatedEntity.Name) Name = _editedEntity.Name; else Name = _updatedEntity.Name;
            }
            else Name = _updatedEntity.Name;

            if (_historycalEntity.Email != _editedEntity.Email)
            {
                if (_historycalEntity.Email == _updatedEntity.Email) Email = _editedEntity.Email; else Email = _updatedEntity.Email;
            }
            else Email = _updatedEntity.Email;

        }

        /// <summary>
        /// Checks the base first, then the optional bookkeeping columns, then Name and Email. The
        /// child collections take no part in the comparison.
        /// </summary>
        public override bool IsSame(SvTrustTransmitter _rhs, bool _includeMedicalProperties)
        {
            if (!base.IsSame(_rhs, _includeMedicalProperties))
                return false;

            if (_includeMedicalProperties)
            {
                if (SvTrustTransmitterId != _rhs.SvTrustTransmitterId)
                    return false;


                if ((SvTrustTransmitterTs == null && _rhs.SvTrustTransmitterTs != null) ||
                    (SvTrustTransmitterTs != null && _rhs.SvTrustTransmitterTs == null) ||
                    (SvTrustTransmitterTs != null && _rhs.SvTrustTransmitterTs != null &&
                    !SvTrustTransmitterTs.SequenceEqual(_rhs.SvTrustTransmitterTs)))
                    return false;


                // A strict comparison, stricter than InitWith, which keeps the current stamp when
                // _rhs's is empty.
                if (SvTrustTransmitterUs != _rhs.SvTrustTransmitterUs)
                    return false;

                if (SvTrustTransmitterDt.AddMilliseconds(-SvTrustTransmitterDt.Millisecond) !=
                     _rhs.SvTrustTransmitterDt.AddMilliseconds(-_rhs.SvTrustTransmitterDt.Millisecond))
                    return false;

            }

            if (Name != _rhs.Name)
                return false;

            if (Email != _rhs.Email)
                return false;



            return true;

        }


        #endregion

        #region Public Properties


        public Guid SvTrustTransmitterId { get; set; }

        public Byte[] SvTrustTransmitterTs { get; set; }

        public Guid SvTrustTransmitterUs { get; set; }

        public DateTime SvTrustTransmitterDt { get; set; }

        /// <summary>
        /// Empty text stays "" rather than becoming null under data-annotation binding.
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string Name { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string Email { get; set; }

        #endregion

        #region Navigation Properties
        #region Single Properties

        #endregion
        #region Collection Properties

        /// <summary>
        /// The private setter means only this class replaces the collection, through the
        /// constructor or InitWith; callers change its contents instead.
        /// </summary>
        [SQLite.Ignore]
        public ICollection<SvTrustTransmitterHp> SvTrustTransmitterHps { get; private set; }

        /// <summary>
        /// Holds the files whose SvTrustTransmitterId points to this record; not stored as a
        /// column.
        /// </summary>
        [SQLite.Ignore]
        public ICollection<SvStandardizedFileIn> SvStandardizedFileIns { get; private set; }


        #endregion
		
        /// <summary>
        /// Returns both child collections in a fixed order: transmitter entries first, then
        /// standardized files.
        /// </summary>
        protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections
        {
            get
            {
                return new IEnumerable<IStructuredEntity>[]
                {
					SvTrustTransmitterHps,
					SvStandardizedFileIns
                };
            }
        }

        /// <summary>
        /// No single navigation references, so an empty array is returned.
        /// </summary>
        protected override IEnumerable<NavigationProperty> NavigationProperties
        {
            get
            {
                return new NavigationProperty[0];
            }
        }

        #endregion
    }

}
