/*
 * Maps one lot file to the SQLite table "LotFile": its name, header, footer, status history,
 * creation and send dates, plus a link to an SvMessageOut and a collection of FseDreLot. The
 * generic key and stamp overrides forward to the LotFile* columns, so code written against the
 * base type reads and writes those columns. InitWith copies another instance's values and reports
 * whether anything counted as a change. IsSame tests equality using the same field order and
 * millisecond trimming. Merge resolves each column three ways, and the two navigation overrides
 * expose the related entities to the base class.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using SQLite;
using Selvolia.Data.Entity;

namespace Selvolia.Medical.Objects
{
    /// <summary>
    /// Lot des fichiers FSE-DRE.
    /// </summary>
    [TableAttribute("LotFile")]
    public class LotFile : EvbeTecMobileObject<LotFile>
    {
        #region IMedicalEntity
        /// <summary>
        /// The generic Id is an alias of LotFileId; IgnoreAttribute keeps SQLite-net from mapping
        /// it as a second column, so only LotFileId is stored.
        /// </summary>
        [IgnoreAttribute]
        public override Guid Id
        {
            get { return LotFileId; }
            set { LotFileId = value; }
        }

        /// <summary>
        /// The three stamp overrides are aliases of LotFileTs, LotFileDt and LotFileUs, ignored by
        /// the mapper for the same reason as Id.
        /// </summary>
        [IgnoreAttribute]
        public override byte[] TimeStampDatas { get { return LotFileTs; } set { LotFileTs = value; } }

        [IgnoreAttribute]
        public override DateTime TimeStamp { get { return LotFileDt; } set { LotFileDt = value; } }

        [IgnoreAttribute]
        public override Guid UserStamp { get { return LotFileUs; } set { LotFileUs = value; } }

        [IgnoreAttribute]
        public override eMedicalType MedicalType { get { return eMedicalType.LotFile; } }

        /// <summary>
        /// The type never reports health data, whatever its columns hold.
        /// </summary>
        [IgnoreAttribute]
        public override bool ContainsHealthData { get { return (false); } }
        #endregion

        #region Constructor/Destructor
        /// <summary>
        /// Strings start empty rather than null, CreationDate starts at a fixed date rather than
        /// default(DateTime), and FseDreLots starts as an empty set, so a fresh instance has no
        /// null collection.
        /// </summary>
        public LotFile()
        {
            FileName = "";
            FileHeader = "";
            FileFooter = "";
            CreationDate = new DateTime(1899, 12, 31);
            FseDreLots = new HashSet<FseDreLot>();
        }

        /// <summary>
        /// Chaining to this() gives the copy a fresh, empty FseDreLots; neither navigation property
        /// is copied, only the columns.
        /// </summary>
        public LotFile(LotFile _rhs)
            : this()
        {
            LotFileId = _rhs.LotFileId;
            // Right after this(), LotFileTs is null, so this test simply copies _rhs.LotFileTs
            // when it is non-null; the array reference is shared with _rhs, not cloned.
            if ((LotFileTs == null && _rhs.LotFileTs != null) || (LotFileTs != null && _rhs.LotFileTs == null))
                LotFileTs = _rhs.LotFileTs;
            else if (_rhs.LotFileTs != null && LotFileTs != null && !LotFileTs.SequenceEqual(_rhs.LotFileTs))
                LotFileTs = _rhs.LotFileTs;
            LotFileUs = _rhs.LotFileUs;
            LotFileDt = _rhs.LotFileDt;
            SvMessageOutId = _rhs.SvMessageOutId;
            FileName = _rhs.FileName;
            CreationDate = _rhs.CreationDate;
            FileHeader = _rhs.FileHeader;
            FileFooter = _rhs.FileFooter;
            History = _rhs.History;
            SendDate = _rhs.SendDate;
        }

        /// <summary>
        /// Copies the values of _rhs into this object and returns true when anything copied counts
        /// as a change. The key and the stamps are copied only when _includeMedicalProperties is
        /// set.
        /// </summary>
        protected override bool InitWith(LotFile _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges)
        {
            // The base result seeds hasChanged, so a change found by the base class is kept even
            // if no column here differs.
            Boolean hasChanged = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);

            if (_includeMedicalProperties)
            {
                if (LotFileId != _rhs.LotFileId)
                {
                    LotFileId = _rhs.LotFileId;
                    hasChanged = true;
                }

                // A timestamp that goes between null and non-null, or whose bytes differ, is
                // always copied, but it only counts as a change when _includeTimeStampChanges is
                // set. For example, if only the bytes differ and the flag is false, the new stamp
                // is stored and the result stays false, unless the base call or another field said
                // otherwise.
                if ((LotFileTs == null && _rhs.LotFileTs != null) || (LotFileTs != null && _rhs.LotFileTs == null))
                {
                    LotFileTs = _rhs.LotFileTs;
                    hasChanged |= _includeTimeStampChanges;
                }
                else if (_rhs.LotFileTs != null && LotFileTs != null && !LotFileTs.SequenceEqual(_rhs.LotFileTs))
                {
                    LotFileTs = _rhs.LotFileTs;
                    hasChanged |= _includeTimeStampChanges;
                }
                // An empty user stamp in _rhs never overwrites the current one. For example,
                // current set and _rhs Guid.Empty: nothing is copied and nothing counts as
                // changed.
                if (LotFileUs != _rhs.LotFileUs && _rhs.LotFileUs != Guid.Empty)
                {
                    LotFileUs = _rhs.LotFileUs;
                    hasChanged = true;
                }
                // Dates are compared with their millisecond part removed: 10:00:00.250 and
                // 10:00:00.900 both become 10:00:00, so they are equal and nothing is copied.
                // Ticks finer than a millisecond are not removed and still take part.
                if (LotFileDt.AddMilliseconds(-LotFileDt.Millisecond) != _rhs.LotFileDt.AddMilliseconds(-_rhs.LotFileDt.Millisecond))
                {
                    LotFileDt = _rhs.LotFileDt;
                    hasChanged = true;
                }
            }

            // From here on, columns are compared and copied whatever _includeMedicalProperties
            // says.
            if (SvMessageOutId != _rhs.SvMessageOutId)
            {
                SvMessageOutId = _rhs.SvMessageOutId;
                hasChanged = true;
            }
            if (FileName != _rhs.FileName)
            {
                FileName = _rhs.FileName;
                hasChanged = true;
            }
            if (CreationDate.AddMilliseconds(-CreationDate.Millisecond) != _rhs.CreationDate.AddMilliseconds(-_rhs.CreationDate.Millisecond))
            {
                CreationDate = _rhs.CreationDate;
                hasChanged = true;
            }
            if (FileHeader != _rhs.FileHeader)
            {
                FileHeader = _rhs.FileHeader;
                hasChanged = true;
            }
            if (FileFooter != _rhs.FileFooter)
            {
                FileFooter = _rhs.FileFooter;
                hasChanged = true;
            }
            if (History != _rhs.History)
            {
                History = _rhs.History;
                hasChanged = true;
            }
            // Null equals null and null differs from any value; two values are compared with
            // milliseconds dropped, as for CreationDate.
            if ((SendDate == null ? null : (DateTime?)SendDate.Value.AddMilliseconds(-SendDate.Value.Millisecond)) !=
              (_rhs.SendDate == null ? null : (DateTime?)_rhs.SendDate.Value.AddMilliseconds(-_rhs.SendDate.Value.Millisecond)))
            {
                SendDate = _rhs.SendDate;
                hasChanged = true;
            }

            // Navigation properties are not compared. Asking for them always counts as a change,
            // and the collection reference becomes shared with _rhs instead of being copied.
            if (_includeNavigationProperties)
            {
                hasChanged = true;
                FseDreLots = _rhs.FseDreLots;
                SvMessageOut = _rhs.SvMessageOut;
            }

            return hasChanged;
        }

        /// <summary>
        /// Three-way merge, column by column: if the edited value differs from the historical one
        /// and the updated value does not, the edited value wins; in every other case the updated
        /// value wins. For example, with FileName historical "a", updated "b" and edited "c", both
        /// sides changed, so "b" is kept. Unlike InitWith, dates here are compared exactly,
        /// milliseconds included.
        /// </summary>
        protected override void Merge(LotFile _historycalEntity, LotFile _updatedEntity, LotFile _editedEntity)
        {
            base.Merge(_historycalEntity, _updatedEntity, _editedEntity);
            if (_historycalEntity.SvMessageOutId != _editedEntity.SvMessageOutId)
            {
                if (_historycalEntity.SvMessageOutId == _updatedEntity.SvMessageOutId)
                    SvMessageOutId = _editedEntity.SvMessageOutId;
                else
                    SvMessageOutId = _updatedEntity.SvMessageOutId;
            }
            else
                SvMessageOutId = _updatedEntity.SvMessageOutId;

            if (_historycalEntity.FileName != _editedEntity.FileName)
            {
                if (_historycalEntity.FileName == _updatedEntity.FileName)
                    FileName = _editedEntity.FileName;
                else
                    FileName = _updatedEntity.FileName;
            }
            else
                FileName = _updatedEntity.FileName;

            if (_historycalEntity.CreationDate != _editedEntity.CreationDate)
            {
                if (_historycalEntity.CreationDate == _updatedEntity.CreationDate)
                    CreationDate = _editedEntity.CreationDate;
                else
                    CreationDate = _updatedEntity.CreationDate;
            }
            else
                CreationDate = _updatedEntity.CreationDate;

            if (_historycalEntity.FileHeader != _editedEntity.FileHeader)
            {
                if (_historycalEntity.FileHeader == _updatedEntity.FileHeader)
                    FileHeader = _editedEntity.FileHeader;
                else
                    FileHeader = _updatedEntity.FileHeader;
            }
            else
                FileHeader = _updatedEntity.FileHeader;

            if (_historycalEntity.FileFooter != _editedEntity.FileFooter)
            {
                if (_historycalEntity.FileFooter == _updatedEntity.FileFooter)
                    FileFooter = _editedEntity.FileFooter;
                else
                    FileFooter = _updatedEntity.FileFooter;
            }
            else
                FileFooter = _updatedEntity.FileFooter;

            if (_historycalEntity.History != _editedEntity.History)
            {
                if (_historycalEntity.History == _updatedEntity.History)
                    History = _editedEntity.History;
                else
                    History = _updatedEntity.History;
            }
            else
                History = _updatedEntity.History;

            // SendDate uses lifted nullable comparison: null equals null, and null differs from
            // any value.
            if (_historycalEntity.SendDate != _editedEntity.SendDate)
            {
                if (_historycalEntity.SendDate == _updatedEntity.SendDate)
                    SendDate = _editedEntity.SendDate;
                else
                    SendDate = _updatedEntity.SendDate;
            }
            else
                SendDate = _updatedEntity.SendDate;

        }
        #endregion

        #region IStructuredEntity
        /// <summary>
        /// Returns false at the first difference, after the base check. It matches InitWith's
        /// comparisons with two exceptions: LotFileUs is compared strictly, so Guid.Empty against a
        /// set stamp is a difference, and a timestamp difference always counts, whatever flag
        /// InitWith was given. Navigation properties are not compared.
        /// </summary>
        public override bool IsSame(LotFile _rhs, bool _includeMedicalProperties)
        {
            if (base.IsSame(_rhs, _includeMedicalProperties) == false)
                return (false);

            if (_includeMedicalProperties)
            {
                if (LotFileId != _rhs.LotFileId) return (false);
                if ((LotFileTs == null && _rhs.LotFileTs != null) || (LotFileTs != null && _rhs.LotFileTs == null))
                    return (false);
                if (LotFileTs != null && _rhs.LotFileTs != null && !LotFileTs.SequenceEqual(_rhs.LotFileTs)) return (false);
                if (LotFileUs != _rhs.LotFileUs) return (false);
                if (LotFileDt.AddMilliseconds(-LotFileDt.Millisecond) != _rhs.LotFileDt.AddMilliseconds(-_rhs.LotFileDt.Millisecond))
                    return (false);
            }
            if (SvMessageOutId != _rhs.SvMessageOutId) return (false);
            if (FileName != _rhs.FileName) return (false);
            if (CreationDate.AddMilliseconds(-CreationDate.Millisecond) != _rhs.CreationDate.AddMilliseconds(-_rhs.CreationDate.Millisecond))
                return (false);
            if (FileHeader != _rhs.FileHeader) return (false);
            if (FileFooter != _rhs.FileFooter) return (false);
            if (History != _rhs.History) return (false);
            if ((SendDate == null ? null : (DateTime?)SendDate.Value.AddMilliseconds(-SendDate.Value.Millisecond)) !=
              (_rhs.SendDate == null ? null : (DateTime?)_rhs.SendDate.Value.AddMilliseconds(-_rhs.SendDate.Value.Millisecond)))
                return (false);

            return (true);
        }
        #endregion

        #region Columns
        /// <summary>
        /// Primary key.
        /// </summary>
        public Guid LotFileId { get; set; }

        /// <summary>
        /// Pour RCP5, non modifiable sinon on ne pourra plus retrouver l'enregistrement
        /// </summary>
        public byte[] LotFileTs { get; set; }

        /// <summary>
        /// Pour RCP5, non modifiable sinon on ne pourra plus retrouver l'enregistrement
        /// </summary>
        public Guid LotFileUs { get; set; }

        /// <summary>
        /// Pour RCP5, non modifiable sinon on ne pourra plus retrouver l'enregistrement
        /// </summary>
        public DateTime LotFileDt { get; set; }

        /// <summary>
        /// Message retour correspondant à l'envoi du FSE-DRE.
        /// </summary>
        public Guid? SvMessageOutId { get; set; }

        /// <summary>
        /// Nom du fichier
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string FileName { get; set; }

        /// <summary>
        /// Date de création fichier, utilisée en Réf du SendOut.
        /// </summary>
        public DateTime CreationDate { get; set; }

        /// <summary>
        /// Entête du fichier.
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string FileHeader { get; set; }

        /// <summary>
        /// Pied de page (signature et hashé).
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string FileFooter { get; set; }

        /// <summary>
        /// Historique des statuts.
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string History { get; set; }

        /// <summary>
        /// Date d'envoi par mail.
        /// </summary>
        public DateTime? SendDate { get; set; }
        #endregion

        #region NavigationProperties
        /// <summary>
        /// Collection de FseDreLot.
        /// </summary>
        [IgnoreAttribute]
        public ICollection<FseDreLot> FseDreLots { get; private set; }

        /// <summary>
        /// Entity loaded for SvMessageOutId; the NavigationProperties entry below keeps the two in
        /// step.
        /// </summary>
        [IgnoreAttribute]
        public SvMessageOut SvMessageOut { get; set; }
        #endregion

        #region IStructuredEntity
        /// <summary>
        /// One-element array holding the current FseDreLots reference, so a collection replaced by
        /// InitWith is the one reported on the next read.
        /// </summary>
        protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections
        {
            get
            {
                return (new IEnumerable<IStructuredEntity>[] { FseDreLots });
            }
        }
        #endregion

        #region PrimaryKeyItem
        protected override IEnumerable<NavigationProperty> NavigationProperties
        {
            get
            {
                // Each entry pairs a setter for the loaded entity, cast to SvMessageOut, a getter,
                // and a setter that writes the key into SvMessageOutId.
                return (new NavigationProperty[]
                {
                    new NavigationProperty(e => SvMessageOut = (SvMessageOut)e, () => SvMessageOut, id => SvMessageOutId = id)
                });
            }
        }
        #endregion
    }
}
