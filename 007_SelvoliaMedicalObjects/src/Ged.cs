/*
 * Ged is a SQLite-mapped entity for a stored file record. It holds an owner, a file-name Guid, an
 * extension, a nature, a rotation, a send state, a comment, a page number and a creation date. The
 * base-class Id, TimeStampDatas, TimeStamp and UserStamp members are aliases for GedId, GedTs,
 * GedDt and GedUs. InitWith copies another instance into this one and reports whether anything
 * changed, Merge does a three-way merge against a historical copy, and IsSame compares using the
 * same millisecond-truncated date rules. The ScorPjs and RdvAssociations collections are not
 * persisted and reach the base class through NavigationCollections.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Selvolia.Medical.SCOR.Contract;
using Selvolia.Medical.SCOR.Objects;
using SQLite;
using Selvolia.Data.Entity;
using System.Resources;


namespace Selvolia.Medical.Objects
{
    [SQLite.Table("Ged")]
    public class Ged : EvbeTecMobileObject<Ged>, IMediaFile, IMediaFilePath
    {
        #region EvbeTecMobileObject members

        /// <summary>
        /// SQLite.Ignore keeps this alias out of the table, so the value is stored only once, in
        /// the GedId column. The other ignored overrides below work the same way for GedTs, GedDt
        /// and GedUs.
        /// </summary>
        [SQLite.Ignore]
        public override Guid Id
        {
            get { return GedId; }
            set { GedId = value; }
        }
        [SQLite.Ignore]
        public override byte[] TimeStampDatas
        {
            get { return GedTs; }
            set { GedTs = value; }
        }
        [SQLite.Ignore]
        public override DateTime TimeStamp
        {
            get { return GedDt; }
            set { GedDt = value; }
        }
        [SQLite.Ignore]
        public override Guid UserStamp
        {
            get { return GedUs; }
            set { GedUs = value; }
        }
        /// <summary>
        /// Read-only and constant: every Ged reports eMedicalType.Ged.
        /// </summary>
        [SQLite.Ignore]
        public override eMedicalType MedicalType
        {
            get { return eMedicalType.Ged; }
        }
        /// <summary>
        /// Every instance reports that it holds health data, whatever its field values are.
        /// </summary>
        [SQLite.Ignore]
        public override bool ContainsHealthData
        {
            get { return true; }
        }

        #endregion EvbeTecMobileObject members

        #region Construction

        /// <summary>
        /// IsStatic has no SQLite.Ignore, so it is mapped as a column. The copy constructor,
        /// InitWith, Merge and IsSame do not read or write it.
        /// </summary>
        public bool IsStatic { get; set; }

        /// <summary>
        /// Starts the strings as empty rather than null and the collections as empty sets, so a new
        /// instance never exposes null navigation collections. CreationDate starts at a fixed
        /// 1899-12-31 value instead of DateTime.MinValue.
        /// </summary>
        public Ged()
        {
            Extension = "";
            IdentifiantScor = "";
            CreationDate = new DateTime(1899, 12, 31);
            ScorPjs = new HashSet<ScorPj>();
            RdvAssociations = new HashSet<RdvAssociation>();
        }
        /// <summary>
        /// Copies every scalar field from _rhs, but not the navigation collections: the new object
        /// keeps the empty sets created by this().
        /// </summary>
        public Ged(Ged _rhs)
            : this()
        {
            GedId = _rhs.GedId;
            // GedTs is still null after this(), so this branch copies _rhs.GedTs whenever it is
            // non-null. Only the array reference is assigned, so both objects share the same byte
            // array.
            if ((GedTs == null && _rhs.GedTs != null) ||
                (GedTs != null && _rhs.GedTs == null))
            {
                GedTs = _rhs.GedTs;
            }
            else if (_rhs.GedTs != null && GedTs != null &&
                     !GedTs.SequenceEqual(_rhs.GedTs))
            {
                GedTs = _rhs.GedTs;
            }
            GedUs = _rhs.GedUs;
            GedDt = _rhs.GedDt;
            OwnerId = _rhs.OwnerId;
            FileName = _rhs.FileName;
            Extension = _rhs.Extension;
            IdentifiantScor = _rhs.IdentifiantScor;
            Nature = _rhs.Nature;
            Rotation = _rhs.Rotation;
            SendState = _rhs.SendState;
            Comment = _rhs.Comment;
            PageNumber = _rhs.PageNumber;
            CreationDate = _rhs.CreationDate;
        }

        #endregion Construction

        #region EvbeTecMobileObject members

        /// <summary>
        /// Runs the base copy first, then compares field by field and assigns only what differs.
        /// The identity and stamp fields are handled only when _includeMedicalProperties is set. A
        /// timestamp difference counts as a modification only when _includeTimeStampChanges is set.
        /// The return value is true if any counted field changed.
        /// </summary>
        protected override bool InitWith(Ged _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges)
        {
            bool hasBeenModified = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);

            if (_includeMedicalProperties)
            {
                if (GedId != _rhs.GedId)
                {
                    GedId = _rhs.GedId;
                    hasBeenModified = true;
                }
                if ((GedTs == null && _rhs.GedTs != null) ||
                    (GedTs != null && _rhs.GedTs == null))
                {
                    GedTs = _rhs.GedTs;
                    // The |= operator means a timestamp-only difference updates GedTs without
                    // marking the object modified unless _includeTimeStampChanges is true.
                    hasBeenModified |= _includeTimeStampChanges;
                }
                else if (_rhs.GedTs != null && GedTs != null &&
                         !GedTs.SequenceEqual(_rhs.GedTs))
                {
                    GedTs = _rhs.GedTs;
                    hasBeenModified |= _includeTimeStampChanges;
                }
                // An empty GedUs on _rhs never overwrites a local user stamp, so a source without
                // a user stamp leaves the existing one in place.
                if ((GedUs != _rhs.GedUs) &&
                    (_rhs.GedUs != Guid.Empty))
                {
                    GedUs = _rhs.GedUs;
                    hasBeenModified = true;
                }
                // Dates are compared with their milliseconds removed. For example, 10:00:00.120
                // and 10:00:00.980 both become 10:00:00, count as equal, and the local value with
                // its own milliseconds is kept.
                if (GedDt.AddMilliseconds(-GedDt.Millisecond) !=
                    _rhs.GedDt.AddMilliseconds(-_rhs.GedDt.Millisecond))
                {
                    GedDt = _rhs.GedDt;
                    hasBeenModified = true;
                }
            }
            if (OwnerId != _rhs.OwnerId)
            {
                OwnerId = _rhs.OwnerId;
                hasBeenModified = true;
            }
            if (FileName != _rhs.FileName)
            {
                FileName = _rhs.FileName;
                hasBeenModified = true;
            }
            if (Extension != _rhs.Extension)
            {
                Extension = _rhs.Extension;
                hasBeenModified = true;
            }
            if (IdentifiantScor != _rhs.IdentifiantScor)
            {
                IdentifiantScor = _rhs.IdentifiantScor;
                hasBeenModified = true;
            }
            if (Nature != _rhs.Nature)
            {
                Nature = _rhs.Nature;
                hasBeenModified = true;
            }
            if (Rotation != _rhs.Rotation)
            {
                Rotation = _rhs.Rotation;
                hasBeenModified = true;
            }
            if (SendState != _rhs.SendState)
            {
                SendState = _rhs.SendState;
                hasBeenModified = true;
            }
            if (Comment != _rhs.Comment)
            {
                Comment = _rhs.Comment;
                hasBeenModified = true;
            }
            if (PageNumber != _rhs.PageNumber)
            {
                PageNumber = _rhs.PageNumber;
                hasBeenModified = true;
            }
            // Uses the same millisecond truncation as GedDt, so a CreationDate that differs only
            // below one second is neither copied nor reported as a change.
            if (CreationDate.AddMilliseconds(-CreationDate.Millisecond) !=
                _rhs.CreationDate.AddMilliseconds(-_rhs.CreationDate.Millisecond))
            {
                CreationDate = _rhs.CreationDate;
                hasBeenModified = true;
            }

            // The collections are replaced by reference with those of _rhs, so both objects then
            // share the same collection instances. Modification is reported even when the contents
            // are identical.
            if (_includeNavigationProperties)
            {
                ScorPjs = _rhs.ScorPjs;
                RdvAssociations = _rhs.RdvAssociations;

                hasBeenModified = true;

            }
            return hasBeenModified;
        }

        /// <summary>
        /// Three-way merge of the business fields, after the base merge. A field takes the edited
        /// value only when the edit changed it and the update left it as it was in the historical
        /// copy; in every other case the updated value wins. For example, with Rotation historical
        /// 0 and edited 90, an updated value of 0 gives 90, but an updated value of 180 gives 180.
        /// GedId and the stamp fields are left to the base merge.
        /// </summary>
        protected override void Merge(Ged _historycalEntity, Ged _updatedEntity, Ged _editedEntity)
        {
            base.Merge(_historycalEntity, _updatedEntity, _editedEntity);

            if (_historycalEntity.OwnerId != _editedEntity.OwnerId)
            {
                if (_historycalEntity.OwnerId == _updatedEntity.OwnerId) OwnerId = _editedEntity.OwnerId; else OwnerId = _updatedEntity.OwnerId;
            }
            else OwnerId = _updatedEntity.OwnerId;

            if (_historycalEntity.FileName != _editedEntity.FileName)
            {
                if (_historycalEntity.FileName == _updatedEntity.FileName) FileName = _editedEntity.FileName; else FileName = _updatedEntity.FileName;
            }
            else FileName = _updatedEntity.FileName;

            if (_historycalEntity.Extension != _editedEntity.Extension)
            {
                if (_historycalEntity.Extension == _updatedEntity.Extension) Extension = _editedEntity.Extension; else Extension = _updatedEntity.Extension;
            }
            else Extension = _updatedEntity.Extension;

            if (_historycalEntity.IdentifiantScor != _editedEntity.IdentifiantScor)
            {
                if (_historycalEntity.IdentifiantScor == _updatedEntity.IdentifiantScor) IdentifiantScor = _editedEntity.IdentifiantScor; else IdentifiantScor = _updatedEntity.IdentifiantScor;
            }
            else IdentifiantScor = _updatedEntity.IdentifiantScor;

            if (_historycalEntity.Nature != _editedEntity.Nature)
            {
                if (_historycalEntity.Nature == _updatedEntity.Nature) Nature = _editedEntity.Nature; else Nature = _updatedEntity.Nature;
            }
            else Nature = _updatedEntity.Nature;

            if (_historycalEntity.Rotation != _editedEntity.Rotation)
            {
                if (_historycalEntity.Rotation == _updatedEntity.Rotation) Rotation = _editedEntity.Rotation; else Rotation = _updatedEntity.Rotation;
            }
            else Rotation = _updatedEntity.Rotation;

            if (_historycalEntity.SendState != _editedEntity.SendState)
            {
                if (_historycalEntity.SendState == _updatedEntity.SendState) SendState = _editedEntity.SendState; else SendState = _updatedEntity.SendState;
            }
            else SendState = _updatedEntity.SendState;

            if (_historycalEntity.Comment != _editedEntity.Comment)
            {
                if (_historycalEntity.Comment == _updatedEntity.Comment) Comment = _editedEntity.Comment; else Comment = _updatedEntity.Comment;
            }
            else Comment = _updatedEntity.Comment;

            if (_historycalEntity.PageNumber != _editedEntity.PageNumber)
            {
                if (_historycalEntity.PageNumber == _updatedEntity.PageNumber) PageNumber = _editedEntity.PageNumber; else PageNumber = _updatedEntity.PageNumber;
            }
            else PageNumber = _updatedEntity.PageNumber;

            // Unlike InitWith and IsSame, this compares CreationDate exactly, milliseconds
            // included.
            if (_historycalEntity.CreationDate != _editedEntity.CreationDate)
            {
                if (_historycalEntity.CreationDate == _updatedEntity.CreationDate) CreationDate = _editedEntity.CreationDate; else CreationDate = _updatedEntity.CreationDate;
            }
            else CreationDate = _updatedEntity.CreationDate;

        }

        /// <summary>
        /// Uses the same field set and the same millisecond truncation as InitWith. However, GedUs
        /// must match exactly here, even when one side is Guid.Empty, and the navigation
        /// collections are not compared.
        /// </summary>
        public override bool IsSame(Ged _rhs, bool _includeMedicalProperties)
        {
            if (!base.IsSame(_rhs, _includeMedicalProperties)) return false;

            if (_includeMedicalProperties)
            {
                if (GedId != _rhs.GedId) return false;
                // A null GedTs matches only another null one. Two non-null arrays must have equal
                // contents, element by element.
                if ((GedTs == null && _rhs.GedTs != null) ||
                    (GedTs != null && _rhs.GedTs == null) ||
                    (GedTs != null && _rhs.GedTs != null && !GedTs.SequenceEqual(_rhs.GedTs))) return false;
                if (GedUs != _rhs.GedUs) return false;
                if (GedDt.AddMilliseconds(-GedDt.Millisecond) != _rhs.GedDt.AddMilliseconds(-_rhs.GedDt.Millisecond)) return false;
            }
            if (OwnerId != _rhs.OwnerId) return false;
            if (FileName != _rhs.FileName) return false;
            if (Extension != _rhs.Extension) return false;
            if (IdentifiantScor != _rhs.IdentifiantScor) return false;
            if (Nature != _rhs.Nature) return false;
            if (Rotation != _rhs.Rotation) return false;
            if (SendState != _rhs.SendState) return false;
            if (Comment != _rhs.Comment) return false;
            if (PageNumber != _rhs.PageNumber) return false;
            if (CreationDate.AddMilliseconds(-CreationDate.Millisecond) != _rhs.CreationDate.AddMilliseconds(-_rhs.CreationDate.Millisecond)) return false;

            return true;
        }

        #endregion EvbeTecMobileObject members

        #region Ged proper

        /// <summary>
        /// Backing value for Id.
        /// </summary>
        public System.Guid GedId { get; set; }

        /// <summary>
        /// Backing value for TimeStampDatas. It is compared by content rather than by reference
        /// throughout this class.
        /// </summary>
        public byte[] GedTs { get; set; }

        public System.Guid GedUs { get; set; }

        public System.DateTime GedDt { get; set; }

        public System.Guid OwnerId { get; set; }

        /// <summary>
        /// Nullable, so a record with no file has a null FileName, and the != checks treat null as
        /// equal only to null.
        /// </summary>
        public System.Guid? FileName { get; set; }

        /// <summary>
        /// ConvertEmptyStringToNull = false keeps an empty string as empty during data binding.
        /// This matches the constructor, which sets "" rather than null.
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string Extension { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string IdentifiantScor { get; set; }

        public Selvolia.Medical.SCOR.Contract.eDocumentNature Nature { get; set; }

        public short Rotation { get; set; }

        public Selvolia.Medical.SCOR.Objects.eSendState SendState { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string Comment { get; set; }

        /// <summary>
        /// Stored as a byte, so page numbers are limited to the range 0 to 255.
        /// </summary>
        public byte PageNumber { get; set; }

        public System.DateTime CreationDate { get; set; }

        /// <summary>
        /// The private setter means that, in this class, only the constructor and InitWith with
        /// navigation properties can replace the collection instance.
        /// </summary>
        [SQLite.Ignore]
        public ICollection<ScorPj> ScorPjs { get; private set; }

        [SQLite.Ignore]
        public ICollection<RdvAssociation> RdvAssociations { get; private set; }
        #endregion Ged proper

        /// <summary>
        /// Returns the current ScorPjs and RdvAssociations references in that order, so any
        /// replacement made by InitWith is seen on the next read.
        /// </summary>
        protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections
        {
            get
            {
                return new
                    IEnumerable<IStructuredEntity>[]
                    {
                            ScorPjs,
                            RdvAssociations
                    };
            }
        }


        /// <summary>
        /// Returns a new empty array on each read: this entity declares no single-valued navigation
        /// properties.
        /// </summary>
        protected override IEnumerable<NavigationProperty> NavigationProperties
        {
            get { return new NavigationProperty[] { }; }
        }
    }
}
