/*
 * Defines the LotScor record stored in an SQLite table of the same name, with copying, change
 * detection and three-way merging of its columns. The copy constructor and InitWith copy column
 * values from another instance, and InitWith also reports whether anything differed. IsSame
 * compares the same columns and stops at the first difference, while Merge settles each column
 * from an ancestor, an updated and an edited instance. The four LotScor* columns back the base
 * class's Id, TimeStampDatas, UserStamp and TimeStamp properties, and InitWith and IsSame look at
 * them only when the medical-properties flag is set. Navigation references and collections are
 * kept out of the table and handed to the base class through NavigationCollections and
 * NavigationProperties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Xml.Serialization;
using Selvolia.Data.Entity;
using Selvolia.Data;
using SQLite;

namespace Selvolia.Medical.Objects
{
    /// <summary>
    /// Maps the class to the LotScor table; members marked SQLite.Ignore are left out of it, so
    /// only the plain column properties are stored.
    /// </summary>
    [SQLite.Table("LotScor")]
    public class LotScor : EvbeTecMobileObject<LotScor>
    {
        #region Constructor

        /// <summary>
        /// Starts every string column as an empty string and both collections as empty HashSets, so
        /// a new instance holds no null strings or collections.
        /// </summary>
        public LotScor()
        {
            CdcVersion = "";
            Compostage = "";
            PsFacturationNumber = "";
            DiagnosisState = "";
            DiagnosisDescription = "";
            ScorPjs = new HashSet<ScorPj>();
            LotScor1 = new HashSet<LotScor>();
        }

        /// <summary>
        /// Copies every column value from _rhs but none of the navigation references or
        /// collections, which stay as the empty ones set by this().
        /// </summary>
        public LotScor(LotScor _rhs)
            : this()
        {
            LotScorId = _rhs.LotScorId;

            // Because this() leaves LotScorTs null, this branch runs whenever _rhs has a
            // timestamp, and the array is then shared with _rhs rather than cloned; with both null
            // nothing is assigned.
            if ((LotScorTs == null && _rhs.LotScorTs != null) || (LotScorTs != null && _rhs.LotScorTs == null))
            {
                LotScorTs = _rhs.LotScorTs;
            }
            else if ((_rhs.LotScorTs != null && LotScorTs != null && !LotScorTs.SequenceEqual(_rhs.LotScorTs)))
            {
                LotScorTs = _rhs.LotScorTs;
            }

            LotScorUs = _rhs.LotScorUs;
            LotScorDt = _rhs.LotScorDt;
            FseDreLotId = _rhs.FseDreLotId;
            CdcVersion = _rhs.CdcVersion;
            Compostage = _rhs.Compostage;
            LotIndex = _rhs.LotIndex;
            LotNumber = _rhs.LotNumber;
            PsFacturationNumber = _rhs.PsFacturationNumber;
            SendDate = _rhs.SendDate;
            SendMode = _rhs.SendMode;
            SendState = _rhs.SendState;
            DiagnosisState = _rhs.DiagnosisState;
            DiagnosisCause = _rhs.DiagnosisCause;
            DiagnosisDescription = _rhs.DiagnosisDescription;
            LotScorPreviousId = _rhs.LotScorPreviousId;
        }
        #endregion

        /// <summary>
        /// Copies _rhs into this instance and returns true when at least one value differed,
        /// starting from the base result. Each field is compared before it is assigned, so an
        /// identical _rhs leaves retVal as the base returned it. The id and the three stamp columns
        /// are considered only when _includeMedicalProperties is set; all other columns always are.
        /// </summary>
        protected override bool InitWith(LotScor _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges)
        {
            var retVal = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);

            if (_includeMedicalProperties)
            {
                if (LotScorId != _rhs.LotScorId)
                {
                    LotScorId = _rhs.LotScorId;
                    retVal = true;
                }

                // A timestamp difference is always copied, but it sets retVal only when
                // _includeTimeStampChanges is true, so a caller can refresh the timestamp without
                // that alone counting as a change.
                if ((LotScorTs == null && _rhs.LotScorTs != null) || (LotScorTs != null && _rhs.LotScorTs == null))
                {
                    LotScorTs = _rhs.LotScorTs;
                    retVal |= _includeTimeStampChanges;
                }
                else if ((_rhs.LotScorTs != null && LotScorTs != null && !LotScorTs.SequenceEqual(_rhs.LotScorTs)))
                {
                    LotScorTs = _rhs.LotScorTs;
                    retVal |= _includeTimeStampChanges;
                }
                if (LotScorUs != _rhs.LotScorUs)
                {
                    // An empty Guid on _rhs never overwrites the user stamp, so LotScorUs keeps
                    // its value and no change is reported.
                    if (_rhs.LotScorUs != Guid.Empty)
                    {
                        LotScorUs = _rhs.LotScorUs;
                        retVal = true;
                    }
                }
                // Compares with the millisecond component removed: 10:00:00.123 and 10:00:00.456
                // both become 10:00:00.000 and count as equal, so nothing is copied. Only whole
                // milliseconds are subtracted, so ticks below one millisecond still take part in
                // the comparison.
                if (LotScorDt.AddMilliseconds(-LotScorDt.Millisecond) != _rhs.LotScorDt.AddMilliseconds(-_rhs.LotScorDt.Millisecond))
                {
                    LotScorDt = _rhs.LotScorDt;
                    retVal = true;
                }
            }
            if (FseDreLotId != _rhs.FseDreLotId)
            {
                FseDreLotId = _rhs.FseDreLotId;
                retVal = true;
            }
            if (CdcVersion != _rhs.CdcVersion)
            {
                CdcVersion = _rhs.CdcVersion;
                retVal = true;
            }
            if (Compostage != _rhs.Compostage)
            {
                Compostage = _rhs.Compostage;
                retVal = true;
            }
            if (LotIndex != _rhs.LotIndex)
            {
                LotIndex = _rhs.LotIndex;
                retVal = true;
            }
            if (LotNumber != _rhs.LotNumber)
            {
                LotNumber = _rhs.LotNumber;
                retVal = true;
            }
            if (PsFacturationNumber != _rhs.PsFacturationNumber)
            {
                PsFacturationNumber = _rhs.PsFacturationNumber;
                retVal = true;
            }
            // Applies the same millisecond-insensitive comparison to the nullable SendDate; null
            // equals only null, and null against any date counts as a change.
            if ((SendDate == null ? null : new DateTime?(SendDate.Value.AddMilliseconds(-SendDate.Value.Millisecond))) != (_rhs.SendDate == null ? null : new DateTime?(_rhs.SendDate.Value.AddMilliseconds(-_rhs.SendDate.Value.Millisecond))))
            {
                SendDate = _rhs.SendDate;
                retVal = true;
            }
            if (SendMode != _rhs.SendMode)
            {
                SendMode = _rhs.SendMode;
                retVal = true;
            }
            if (SendState != _rhs.SendState)
            {
                SendState = _rhs.SendState;
                retVal = true;
            }
            if (DiagnosisState != _rhs.DiagnosisState)
            {
                DiagnosisState = _rhs.DiagnosisState;
                retVal = true;
            }
            if (DiagnosisCause != _rhs.DiagnosisCause)
            {
                DiagnosisCause = _rhs.DiagnosisCause;
                retVal = true;
            }
            if (DiagnosisDescription != _rhs.DiagnosisDescription)
            {
                DiagnosisDescription = _rhs.DiagnosisDescription;
                retVal = true;
            }
            if (LotScorPreviousId != _rhs.LotScorPreviousId)
            {
                LotScorPreviousId = _rhs.LotScorPreviousId;
                retVal = true;
            }
            // Navigation references and collections are taken over from _rhs by reference without
            // any comparison, and retVal becomes true whether or not they differed. Afterwards
            // ScorPjs and LotScor1 are the same collection objects as in _rhs.
            if (_includeNavigationProperties)
            {
                retVal = true;
                this.FseDreLot = _rhs.FseDreLot;
                ScorPjs = _rhs.ScorPjs;
                LotScor1 = _rhs.LotScor1;
                PreviousLotScor = _rhs.PreviousLotScor;
            }
            return retVal;
        }

        /// <summary>
        /// Runs a three-way merge of each column after the base merge. A value edited away from
        /// _historycalEntity is kept only when _updatedEntity still holds the historical value;
        /// otherwise _updatedEntity wins. Example for LotIndex: historical 1, edited 2 and updated
        /// 1 gives 2; with updated 3 it gives 3; with edited 1 the result is whatever updated
        /// holds. The id, stamp and navigation members are not set here.
        /// </summary>
        protected override void Merge(LotScor _historycalEntity, LotScor _updatedEntity, LotScor _editedEntity)
        {
            base.Merge(_historycalEntity, _updatedEntity, _editedEntity);

            if (_historycalEntity.FseDreLotId != _editedEntity.FseDreLotId)
            {
                if (_historycalEntity.FseDreLotId == _updatedEntity.FseDreLotId)
                    FseDreLotId = _editedEntity.FseDreLotId;
                else
                    FseDreLotId = _updatedEntity.FseDreLotId;
            }
            else
                FseDreLotId = _updatedEntity.FseDreLotId;

            if (_historycalEntity.CdcVersion != _editedEntity.CdcVersion)
            {
                if (_historycalEntity.CdcVersion == _updatedEntity.CdcVersion)
                    CdcVersion = _editedEntity.CdcVersion;
                else
                    CdcVersion = _updatedEntity.CdcVersion;
            }
            else
                CdcVersion = _updatedEntity.CdcVersion;

            if (_historycalEntity.Compostage != _editedEntity.Compostage)
            {
                if (_historycalEntity.Compostage == _updatedEntity.Compostage)
                    Compostage = _editedEntity.Compostage;
                else
                    Compostage = _updatedEntity.Compostage;
            }
            else
                Compostage = _updatedEntity.Compostage;
            if (_historycalEntity.LotIndex != _editedEntity.LotIndex)
            {
                if (_historycalEntity.LotIndex == _updatedEntity.LotIndex)
                    LotIndex = _editedEntity.LotIndex;
                else
                    LotIndex = _updatedEntity.LotIndex;
            }
            else
                LotIndex = _updatedEntity.LotIndex;

            if (_historycalEntity.LotNumber != _editedEntity.LotNumber)
            {
                if (_historycalEntity.LotNumber == _updatedEntity.LotNumber)
                    LotNumber = _editedEntity.LotNumber;
                else
                    LotNumber = _updatedEntity.LotNumber;
            }
            else
                LotNumber = _updatedEntity.LotNumber;

            if (_historycalEntity.PsFacturationNumber != _editedEntity.PsFacturationNumber)
            {
                if (_historycalEntity.PsFacturationNumber == _updatedEntity.PsFacturationNumber)
                    PsFacturationNumber = _editedEntity.PsFacturationNumber;
                else
                    PsFacturationNumber = _updatedEntity.PsFacturationNumber;
            }
            else
                PsFacturationNumber = _updatedEntity.PsFacturationNumber;

            if (_historycalEntity.SendDate != _editedEntity.SendDate)
            {
                if (_historycalEntity.SendDate == _updatedEntity.SendDate)
                    SendDate = _editedEntity.SendDate;
                else
                    SendDate = _updatedEntity.SendDate;
            }
            else
                SendDate = _updatedEntity.SendDate;

            if (_historycalEntity.SendMode != _editedEntity.SendMode)
            {
                if (_historycalEntity.SendMode == _updatedEntity.SendMode)
                    SendMode = _editedEntity.SendMode;
                else
                    SendMode = _updatedEntity.SendMode;
            }
            else
                SendMode = _updatedEntity.SendMode;

            if (_historycalEntity.SendState != _editedEntity.SendState)
            {
                if (_historycalEntity.SendState == _updatedEntity.SendState)
                    SendState = _editedEntity.SendState;
                else
                    SendState = _updatedEntity.SendState;
            }
            else
                SendState = _updatedEntity.SendState;

            if (_historycalEntity.DiagnosisState != _editedEntity.DiagnosisState)
            {
                if (_historycalEntity.DiagnosisState == _updatedEntity.DiagnosisState)
                    DiagnosisState = _editedEntity.DiagnosisState;
                else
                    DiagnosisState = _updatedEntity.DiagnosisState;
            }
            else
                DiagnosisState = _updatedEntity.DiagnosisState;
            if (_historycalEntity.DiagnosisCause != _editedEntity.DiagnosisCause)
            {
                if (_historycalEntity.DiagnosisCause == _updatedEntity.DiagnosisCause)
                    DiagnosisCause = _editedEntity.DiagnosisCause;
                else
                    DiagnosisCause = _updatedEntity.DiagnosisCause;
            }
            else
                DiagnosisCause = _updatedEntity.DiagnosisCause;

            if (_historycalEntity.DiagnosisDescription != _editedEntity.DiagnosisDescription)
            {
                if (_historycalEntity.DiagnosisDescription == _updatedEntity.DiagnosisDescription)
                    DiagnosisDescription = _editedEntity.DiagnosisDescription;
                else
                    DiagnosisDescription = _updatedEntity.DiagnosisDescription;
            }
            else
                DiagnosisDescription = _updatedEntity.DiagnosisDescription;

            // LotScorPreviousId is nullable, so null on one side and a Guid on the other counts as
            // a difference and follows the same rule.
            if (_historycalEntity.LotScorPreviousId != _editedEntity.LotScorPreviousId)
            {
                if (_historycalEntity.LotScorPreviousId == _updatedEntity.LotScorPreviousId)
                    LotScorPreviousId = _editedEntity.LotScorPreviousId;
                else
                    LotScorPreviousId = _updatedEntity.LotScorPreviousId;
            }
            else
                LotScorPreviousId = _updatedEntity.LotScorPreviousId;
        }

        /// <summary>
        /// Returns false at the first differing field after the base check. The id and stamp fields
        /// are compared only when _includeMedicalProperties is set, and navigation members are
        /// never compared.
        /// </summary>
        public override bool IsSame(LotScor _rhs, bool _includeMedicalProperties)
        {
            if (!base.IsSame(_rhs, _includeMedicalProperties)) return false;

            if (_includeMedicalProperties)
            {
                if (LotScorId != _rhs.LotScorId) return false;

                // Two null timestamps are equal; otherwise both must be non-null and hold the same
                // bytes in the same order.
                if ((LotScorTs == null && _rhs.LotScorTs != null) || (LotScorTs != null && _rhs.LotScorTs == null) || (_rhs.LotScorTs != null && LotScorTs != null && !LotScorTs.SequenceEqual(_rhs.LotScorTs))) return false;
                // Compared strictly here, so an empty Guid on _rhs counts as a difference even
                // though InitWith would not copy it.
                if (LotScorUs != _rhs.LotScorUs) return false;
                if (LotScorDt.AddMilliseconds(-LotScorDt.Millisecond) != _rhs.LotScorDt.AddMilliseconds(-_rhs.LotScorDt.Millisecond))
                    return false;
            }
            if (FseDreLotId != _rhs.FseDreLotId) return false;
            if (CdcVersion != _rhs.CdcVersion) return false;
            if (Compostage != _rhs.Compostage) return false;
            if (LotIndex != _rhs.LotIndex) return false;
            if (LotNumber != _rhs.LotNumber) return false;
            if (PsFacturationNumber != _rhs.PsFacturationNumber) return false;
            if ((SendDate == null ? null : new DateTime?(SendDate.Value.AddMilliseconds(-SendDate.Value.Millisecond))) != (_rhs.SendDate == null ? null : new DateTime?(_rhs.SendDate.Value.AddMilliseconds(-_rhs.SendDate.Value.Millisecond))))
                return false;
            if (SendMode != _rhs.SendMode) return false;
            if (SendState != _rhs.SendState) return false;
            if (DiagnosisState != _rhs.DiagnosisState) return false;
            if (DiagnosisCause != _rhs.DiagnosisCause) return false;
            if (DiagnosisDescription != _rhs.DiagnosisDescription) return false;
            if (LotScorPreviousId != _rhs.LotScorPreviousId) return false;
            return true;
        }

        /// <summary>
        /// Returns a constant for the type; SQLite.Ignore keeps it and the other computed
        /// properties out of the table.
        /// </summary>
        [SQLite.Ignore]
        public override eMedicalType MedicalType { get { return eMedicalType.LotScor; } }

        /// <summary>
        /// Always false for every LotScor instance, whatever its field values.
        /// </summary>
        [SQLite.Ignore]
        public override bool ContainsHealthData { get { return false; } }

        public Guid LotScorId { get; set; }

        /// <summary>
        /// Id, TimeStampDatas, UserStamp and TimeStamp read and write the stored LotScor* columns,
        /// so setting either name changes the same value.
        /// </summary>
        [SQLite.Ignore]
        public override Guid Id { get { return LotScorId; } set { LotScorId = value; } }

        /// <summary>
        /// InitWith and IsSame compare this array byte by byte, not by reference.
        /// </summary>
        public byte[] LotScorTs { get; set; }

        [SQLite.Ignore]
        public override byte[] TimeStampDatas { get { return LotScorTs; } set { LotScorTs = value; } }

        public Guid LotScorUs { get; set; }

        [SQLite.Ignore]
        public override Guid UserStamp { get { return LotScorUs; } set { LotScorUs = value; } }

        public DateTime LotScorDt { get; set; }

        [SQLite.Ignore]
        public override DateTime TimeStamp { get { return LotScorDt; } set { LotScorDt = value; } }

        public Guid FseDreLotId { get; set; }

        /// <summary>
        /// ConvertEmptyStringToNull = false keeps empty strings as empty during data-annotation
        /// binding, matching the empty defaults set by the constructor.
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string CdcVersion { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string Compostage { get; set; }
        public Int16 LotIndex { get; set; }
        public Int16 LotNumber { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string PsFacturationNumber { get; set; }
        public DateTime? SendDate { get; set; }

        public Selvolia.Medical.SCOR.Objects.eInfoModeEnvoi SendMode { get; set; }

        public Selvolia.Medical.SCOR.Objects.eSendState SendState { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string DiagnosisState { get; set; }

        public Selvolia.Medical.SCOR.Objects.eHeaderDiagnosisCause DiagnosisCause { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string DiagnosisDescription { get; set; }
        /// <summary>
        /// Optional link to another LotScor; NavigationProperties pairs it with the PreviousLotScor
        /// reference.
        /// </summary>
        public Guid? LotScorPreviousId { get; set; }

        [SQLite.Ignore]
        public FseDreLot FseDreLot { get; set; }

        /// <summary>
        /// The private setter means outside code can change the contents, but only the constructor
        /// and InitWith with navigation properties replace the collection itself.
        /// </summary>
        [SQLite.Ignore]
        public ICollection<ScorPj> ScorPjs { get; private set; }
        
        [SQLite.Ignore]
        public ICollection<LotScor> LotScor1 { get; private set; }

        [SQLite.Ignore]
        public LotScor PreviousLotScor { get; set; }

        /// <summary>
        /// Builds a new two-element array on every read, holding ScorPjs and then LotScor1 as they
        /// are at that moment.
        /// </summary>
        protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections
        {
            get
            {
                return new IEnumerable<IStructuredEntity>[]
						{
							(IEnumerable<IStructuredEntity>)ScorPjs,
							(IEnumerable<IStructuredEntity>)LotScor1,
						};
            }
        }

        /// <summary>
        /// Each entry pairs a reference with a setter, a getter and a lambda that writes its
        /// foreign-key field: FseDreLot with FseDreLotId, and PreviousLotScor with
        /// LotScorPreviousId. The setter casts the untyped entity to the property type, so an
        /// entity of another type throws InvalidCastException there.
        /// </summary>
        protected override IEnumerable<NavigationProperty> NavigationProperties
        {
            get
            {
                return new NavigationProperty[]
						{
							new NavigationProperty(e => FseDreLot = (FseDreLot)e, () => FseDreLot, id => FseDreLotId = id),
							new NavigationProperty(e => PreviousLotScor = (LotScor)e, () => PreviousLotScor, id => LotScorPreviousId = id),
						};
            }
        }
    }
}
