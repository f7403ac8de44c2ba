/*
 * Defines the stored record for one standardized incoming file, linked by key to a file-in record
 * and optionally to a trust transmitter, with flags for approval, processing and integrity plus a
 * record count and error text. The overrides map the base entity's identity, timestamp and
 * user-stamp members onto this table's own columns. InitWith copies another instance's values into
 * this one and reports whether anything changed. Merge resolves three versions of a record field
 * by field, and IsSame compares two instances. Both InitWith and IsSame treat the bookkeeping
 * columns as optional through a flag but always include the data fields.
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
    /// Stored in the SvStandardizedFileIn table; the Sv…Id, Sv…Ts, Sv…Us and Sv…Dt columns hold the
    /// key, timestamp bytes, user stamp and time stamp that the base members below expose.
    /// </summary>
    [Table("SvStandardizedFileIn")]
    public class SvStandardizedFileIn : EvbeTecMobileObject<SvStandardizedFileIn>
    {
        #region Medical Properties


        /// <summary>
        /// Marked Ignore so the SQLite mapper does not add a second column; reads and writes pass
        /// straight through to SvStandardizedFileInId.
        /// </summary>
        [SQLite.Ignore]
        public override Guid Id
        {
            get { return SvStandardizedFileInId; }
            set { SvStandardizedFileInId = value; }
        }

        /// <summary>
        /// The base timestamp bytes are this table's Ts column, shared by reference and not copied.
        /// </summary>
        [SQLite.Ignore]
        public override byte[] TimeStampDatas
        {
            get { return SvStandardizedFileInTs; }
            set { SvStandardizedFileInTs = value; }
        }

        /// <summary>
        /// The base DateTime stamp is the Dt column; InitWith and IsSame compare it with its
        /// millisecond component dropped.
        /// </summary>
        [SQLite.Ignore]
        public override DateTime TimeStamp
        {
            get { return SvStandardizedFileInDt; }
            set { SvStandardizedFileInDt = value; }
        }

        [SQLite.Ignore]
        public override Guid UserStamp
        {
            get { return SvStandardizedFileInUs; }
            set { SvStandardizedFileInUs = value; }
        }

        /// <summary>
        /// A constant for this type, so setting it is not possible and InitWith, Merge and IsSame
        /// do not need to handle it.
        /// </summary>
        [SQLite.Ignore]
        public override eMedicalType MedicalType
        {
            get { return eMedicalType.SvStandardizedFileIn; }
        }

        /// <summary>
        /// Always false for this record type.
        /// </summary>
        [SQLite.Ignore]
        public override bool ContainsHealthData
        {
            get { return false; }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Starts all four strings as empty text rather than null, so the string comparisons in
        /// InitWith, Merge and IsSame compare "" with "" on fresh instances.
        /// </summary>
        public SvStandardizedFileIn()
        {
            FileName = "";
            RelativePath = "";
            CompromissedIntegrityErrorMessage = "";
            CompromissedIntegrityErrorDetail = "";
        }

        /// <summary>
        /// Copies the key, bookkeeping columns and every data field from _rhs, but leaves the
        /// SvFileIn and SvTrustTransmitter navigation references null.
        /// </summary>
        public SvStandardizedFileIn(SvStandardizedFileIn _rhs)
            : this()
        {
            SvStandardizedFileInId = _rhs.SvStandardizedFileInId;
            // After this() the Ts array is still null, so the first branch runs whenever _rhs has
            // bytes and the array reference is shared; when _rhs has none, neither branch runs and
            // Ts stays null.
            if ((SvStandardizedFileInTs == null && _rhs.SvStandardizedFileInTs != null) ||
                (SvStandardizedFileInTs != null && _rhs.SvStandardizedFileInTs == null))
            {
                SvStandardizedFileInTs = _rhs.SvStandardizedFileInTs;
            }
            else
            {
                if (_rhs.SvStandardizedFileInTs != null &&
                   SvStandardizedFileInTs != null &&
                   !SvStandardizedFileInTs.SequenceEqual(_rhs.SvStandardizedFileInTs))
                {
                    SvStandardizedFileInTs = _rhs.SvStandardizedFileInTs;
                }
            }

            SvStandardizedFileInUs = _rhs.SvStandardizedFileInUs;
            SvStandardizedFileInDt = _rhs.SvStandardizedFileInDt;
            SvFileInId = _rhs.SvFileInId;
            SvTrustTransmitterId = _rhs.SvTrustTransmitterId;
            StandardizedFileType = _rhs.StandardizedFileType;
            SenderApproved = _rhs.SenderApproved;
            Processed = _rhs.Processed;
            ProcessedDate = _rhs.ProcessedDate;
            FileName = _rhs.FileName;
            RelativePath = _rhs.RelativePath;
            Intact = _rhs.Intact;
            RecordCount = _rhs.RecordCount;
            CompromissedIntegrityErrorMessage = _rhs.CompromissedIntegrityErrorMessage;
            CompromissedIntegrityErrorDetail = _rhs.CompromissedIntegrityErrorDetail;
        }

        /// <summary>
        /// Overwrites each field that differs from _rhs and returns true if the base call or any
        /// field reported a change, so callers can skip saving when it is false. The four
        /// bookkeeping columns are touched only when _includeMedicalProperties is set, while the
        /// data fields below are always compared and copied.
        /// </summary>
        protected override bool InitWith(SvStandardizedFileIn _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges)
        {
            var result = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);

            if (_includeMedicalProperties)
            {
                if (SvStandardizedFileInId != _rhs.SvStandardizedFileInId)
                {
                    SvStandardizedFileInId = _rhs.SvStandardizedFileInId;
                    result = true;
                }

                // Null and non-null count as different, and two non-null arrays are compared byte
                // by byte, so two distinct arrays with equal contents are not treated as a change.
                if ((SvStandardizedFileInTs == null && _rhs.SvStandardizedFileInTs != null) ||
                    (SvStandardizedFileInTs != null && _rhs.SvStandardizedFileInTs == null))
                {
                    SvStandardizedFileInTs = _rhs.SvStandardizedFileInTs;
                    // A changed timestamp is copied either way, but it only makes the result true
                    // when _includeTimeStampChanges is set.
                    result |= _includeTimeStampChanges;
                }
                else
                {
                    if (_rhs.SvStandardizedFileInTs != null &&
                       SvStandardizedFileInTs != null &&
                       !SvStandardizedFileInTs.SequenceEqual(_rhs.SvStandardizedFileInTs))
                    {
                        SvStandardizedFileInTs = _rhs.SvStandardizedFileInTs;
                        result |= _includeTimeStampChanges;
                    }
                }

                // An empty user stamp from _rhs never overwrites the current one, so a source
                // without a user stamp leaves the existing stamp in place.
                if (SvStandardizedFileInUs != _rhs.SvStandardizedFileInUs &&
                    _rhs.SvStandardizedFileInUs != Guid.Empty)
                {
                    SvStandardizedFileInUs = _rhs.SvStandardizedFileInUs;
                    result = true;
                }

                // Each side has its whole-millisecond part subtracted before comparing. For
                // example, 10:00:00.250 and 10:00:00.900 both become 10:00:00.000, so the stamp is
                // neither copied nor reported as a change.
                if ((SvStandardizedFileInDt.AddMilliseconds(-SvStandardizedFileInDt.Millisecond) !=
                     _rhs.SvStandardizedFileInDt.AddMilliseconds(-_rhs.SvStandardizedFileInDt.Millisecond)))
                {
                    SvStandardizedFileInDt = _rhs.SvStandardizedFileInDt;
                    result = true;
                }
            }


            // From here on each data field is compared with != and copied only when it differs, so
            // an identical _rhs leaves result as it was.
            if (SvFileInId != _rhs.SvFileInId)
            {
                SvFileInId = _rhs.SvFileInId;
                result = true;
            }

            if (SvTrustTransmitterId != _rhs.SvTrustTransmitterId)
            {
                SvTrustTransmitterId = _rhs.SvTrustTransmitterId;
                result = true;
            }

            if (StandardizedFileType != _rhs.StandardizedFileType)
            {
                StandardizedFileType = _rhs.StandardizedFileType;
                result = true;
            }

            if (SenderApproved != _rhs.SenderApproved)
            {
                SenderApproved = _rhs.SenderApproved;
                result = true;
            }

            if (Processed != _rhs.Processed)
            {
                Processed = _rhs.Processed;
                result = true;
            }

            // Same millisecond truncation as the Dt column, applied only when a value is present.
            // Null equals null, but null against any date counts as a change.
            if ((ProcessedDate.HasValue ? (DateTime?)ProcessedDate.Value.AddMilliseconds(-ProcessedDate.Value.Millisecond) : null) !=
                (_rhs.ProcessedDate.HasValue ? (DateTime?)_rhs.ProcessedDate.Value.AddMilliseconds(-_rhs.ProcessedDate.Value.Millisecond) : null))
            {
                ProcessedDate = _rhs.ProcessedDate;
                result = true;
            }

            if (FileName != _rhs.FileName)
            {
                FileName = _rhs.FileName;
                result = true;
            }

            if (RelativePath != _rhs.RelativePath)
            {
                RelativePath = _rhs.RelativePath;
                result = true;
            }

            if (Intact != _rhs.Intact)
            {
                Intact = _rhs.Intact;
                result = true;
            }

            if (RecordCount != _rhs.RecordCount)
            {
                RecordCount = _rhs.RecordCount;
                result = true;
            }

            if (CompromissedIntegrityErrorMessage != _rhs.CompromissedIntegrityErrorMessage)
            {
                CompromissedIntegrityErrorMessage = _rhs.CompromissedIntegrityErrorMessage;
                result = true;
            }

            if (CompromissedIntegrityErrorDetail != _rhs.CompromissedIntegrityErrorDetail)
            {
                CompromissedIntegrityErrorDetail = _rhs.CompromissedIntegrityErrorDetail;
                result = true;
            }



            // Navigation references are copied without being compared, and asking for them always
            // makes the result true.
            if (_includeNavigationProperties)
            {
                result = true;

                SvFileIn = _rhs.SvFileIn;
                SvTrustTransmitter = _rhs.SvTrustTransmitter;

            }
            return result;
        }

        /// <summary>
        /// Three-way merge. For each data field, the edited value is kept only when the edit
        /// changed it from the historical value and the update did not; in every other case the
        /// updated value wins, including when both sides changed it. The bookkeeping columns and
        /// navigation references are left to the base call.
        /// </summary>
        protected override void Merge(SvStandardizedFileIn _historycalEntity, SvStandardizedFileIn _updatedEntity, SvStandardizedFileIn _editedEntity)
        {
            base.Merge(_historycalEntity, _updatedEntity, _editedEntity);

            // For example, if the historical key is A, the edited key is B and the updated key is
            // A, the result is B. If the updated key is C instead, the result is C.
            if (_historycalEntity.SvFileInId != _editedEntity.SvFileInId)
            {
                if (_historycalEntity.SvFileInId == _updatedEntity.SvFileInId) SvFileInId = _editedEntity.SvFileInId; else SvFileInId = _updatedEntity.SvFileInId;
            }
            else SvFileInId = _updatedEntity.SvFileInId;

            if (_historycalEntity.SvTrustTransmitterId != _editedEntity.SvTrustTransmitterId)
            {
                if (_historycalEntity.SvTrustTransmitterId == _updatedEntity.SvTrustTransmitterId) SvTrustTransmitterId = _editedEntity.SvTrustTransmitterId; else SvTrustTransmitterId = _updatedEntity.SvTrustTransmitterId;
            }
            else SvTrustTransmitterId = _updatedEntity.SvTrustTransmitterId;

            if (_historycalEntity.StandardizedFileType != _editedEntity.StandardizedFileType)
            {
                if (_historycalEntity.StandardizedFileType == _updatedEntity.StandardizedFileType) StandardizedFileType = _editedEntity.StandardizedFileType; else StandardizedFileType = _updatedEntity.StandardizedFileType;
            }
            else StandardizedFileType = _updatedEntity.StandardizedFileType;

            if (_historycalEntity.SenderApproved != _editedEntity.SenderApproved)
            {
                if (_historycalEntity.SenderApproved == _updatedEntity.SenderApproved) SenderApproved = _editedEntity.SenderApproved; else SenderApproved = _updatedEntity.SenderApproved;
            }
            else SenderApproved = _updatedEntity.SenderApproved;

            if (_historycalEntity.Processed != _editedEntity.Processed)
            {
                if (_historycalEntity.Processed == _updatedEntity.Processed) Processed = _editedEntity.Processed; else Processed = _updatedEntity.Processed;
            }
            else Processed = _updatedEntity.Processed;

            // Here the nullable dates are compared at full precision, unlike the truncated
            // comparison in InitWith and IsSame.
            if (_historycalEntity.ProcessedDate != _editedEntity.ProcessedDate)
            {
                if (_historycalEntity.ProcessedDate == _updatedEntity.ProcessedDate) ProcessedDate = _editedEntity.ProcessedDate; else ProcessedDate = _updatedEntity.ProcessedDate;
            }
            else ProcessedDate = _updatedEntity.ProcessedDate;

            if (_historycalEntity.FileName != _editedEntity.FileName)
            {
                if (_historycalEntity.FileName == _updatedEntity.FileName) FileName = _editedEntity.FileName; else FileName = _updatedEntity.FileName;
            }
            else FileName = _updatedEntity.FileName;

            if (_historycalEntity.RelativePath != _editedEntity.RelativePath)
            {
                if (_historycalEntity.RelativePath == _updatedEntity.RelativePath) RelativePath = _editedEntity.RelativePath; else RelativePath = _updatedEntity.RelativePath;
            }
            else RelativePath = _updatedEntity.RelativePath;

            if (_historycalEntity.Intact != _editedEntity.Intact)
            {
                if (_historycalEntity.Intact == _updatedEntity.Intact) Intact = _editedEntity.Intact; else Intact = _updatedEntity.Intact;
            }
            else Intact = _updatedEntity.Intact;

            if (_historycalEntity.RecordCount != _editedEntity.RecordCount)
            {
                if (_historycalEntity.RecordCount == _updatedEntity.RecordCount) RecordCount = _editedEntity.RecordCount; else RecordCount = _updatedEntity.RecordCount;
            }
            else RecordCount = _updatedEntity.RecordCount;

            if (_historycalEntity.CompromissedIntegrityErrorMessage != _editedEntity.CompromissedIntegrityErrorMessage)
            {
                if (_historycalEntity.CompromissedIntegrityErrorMessage == _updatedEntity.CompromissedIntegrityErrorMessage) CompromissedIntegrityErrorMessage = _editedEntity.CompromissedIntegrityErrorMessage; else CompromissedIntegrityErrorMessage = _updatedEntity.CompromissedIntegrityErrorMessage;
            }
            else CompromissedIntegrityErrorMessage = _updatedEntity.CompromissedIntegrityErrorMessage;

            if (_historycalEntity.CompromissedIntegrityErrorDetail != _editedEntity.CompromissedIntegrityErrorDetail)
            {
                if (_historycalEntity.CompromissedIntegrityErrorDetail == _updatedEntity.CompromissedIntegrityErrorDetail) CompromissedIntegrityErrorDetail = _editedEntity.CompromissedIntegrityErrorDetail; else CompromissedIntegrityErrorDetail = _updatedEntity.CompromissedIntegrityErrorDetail;
            }
            else CompromissedIntegrityErrorDetail = _updatedEntity.CompromissedIntegrityErrorDetail;

        }

        /// <summary>
        /// Returns false at the first difference, beginning with the base comparison. Bookkeeping
        /// columns are checked only with _includeMedicalProperties, and the navigation references
        /// are never compared.
        /// </summary>
        public override bool IsSame(SvStandardizedFileIn _rhs, bool _includeMedicalProperties)
        {
            if (!base.IsSame(_rhs, _includeMedicalProperties))
                return false;

            if (_includeMedicalProperties)
            {
                if (SvStandardizedFileInId != _rhs.SvStandardizedFileInId)
                    return false;


                if ((SvStandardizedFileInTs == null && _rhs.SvStandardizedFileInTs != null) ||
                    (SvStandardizedFileInTs != null && _rhs.SvStandardizedFileInTs == null) ||
                    (SvStandardizedFileInTs != null && _rhs.SvStandardizedFileInTs != null &&
                    !SvStandardizedFileInTs.SequenceEqual(_rhs.SvStandardizedFileInTs)))
                    return false;


                // Compared strictly here, while InitWith ignores an empty user stamp from the
                // source, so an InitWith that reports no change can still be followed by IsSame
                // returning false.
                if (SvStandardizedFileInUs != _rhs.SvStandardizedFileInUs)
                    return false;

                if (SvStandardizedFileInDt.AddMilliseconds(-SvStandardizedFileInDt.Millisecond) !=
                     _rhs.SvStandardizedFileInDt.AddMilliseconds(-_rhs.SvStandardizedFileInDt.Millisecond))
                    return false;

            }

            // The data fields follow the same rules as InitWith, so after InitWith copies them
            // they compare equal here.
            if (SvFileInId != _rhs.SvFileInId)
                return false;

            if (SvTrustTransmitterId != _rhs.SvTrustTransmitterId)
                return false;

            if (StandardizedFileType != _rhs.StandardizedFileType)
                return false;

            if (SenderApproved != _rhs.SenderApproved)
                return false;

            if (Processed != _rhs.Processed)
                return false;

            if ((ProcessedDate.HasValue ? (DateTime?)ProcessedDate.Value.AddMilliseconds(-ProcessedDate.Value.Millisecond) : null) !=
                (_rhs.ProcessedDate.HasValue ? (DateTime?)_rhs.ProcessedDate.Value.AddMilliseconds(-_rhs.ProcessedDate.Value.Millisecond) : null))
                return false;

            if (FileName != _rhs.FileName)
                return false;

            if (RelativePath != _rhs.RelativePath)
                return false;

            if (Intact != _rhs.Intact)
                return false;

            if (RecordCount != _rhs.RecordCount)
                return false;

            if (CompromissedIntegrityErrorMessage != _rhs.CompromissedIntegrityErrorMessage)
                return false;

            if (CompromissedIntegrityErrorDetail != _rhs.CompromissedIntegrityErrorDetail)
                return false;



            return true;

        }


        #endregion

        #region Public Properties


        public Guid SvStandardizedFileInId { get; set; }

        /// <summary>
        /// Byte sequence compared by content; an empty array and null are treated as different.
        /// </summary>
        public Byte[] SvStandardizedFileInTs { get; set; }

        public Guid SvStandardizedFileInUs { get; set; }

        public DateTime SvStandardizedFileInDt { get; set; }

        /// <summary>
        /// Required link to the file-in record; SvFileIn below is the matching navigation
        /// reference.
        /// </summary>
        public Guid SvFileInId { get; set; }

        /// <summary>
        /// Nullable, so a file can exist without a trust transmitter; Merge and IsSame compare it
        /// including null.
        /// </summary>
        public Guid? SvTrustTransmitterId { get; set; }

        public eSvStandardizedFileType StandardizedFileType { get; set; }

        public bool SenderApproved { get; set; }

        public bool Processed { get; set; }

        public DateTime? ProcessedDate { get; set; }

        /// <summary>
        /// Keeps an empty name as "" instead of null under data-annotation binding, matching the
        /// constructor's defaults.
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string FileName { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string RelativePath { get; set; }

        public bool Intact { get; set; }

        public int RecordCount { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string CompromissedIntegrityErrorMessage { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string CompromissedIntegrityErrorDetail { get; set; }

        #endregion

        #region Navigation Properties
        #region Single Properties

        /// <summary>
        /// Not stored; filled through the NavigationProperties entry whose id setter writes
        /// SvFileInId.
        /// </summary>
        [SQLite.Ignore]
        public SvFileIn SvFileIn { get; set; }

        /// <summary>
        /// Not stored; the other end of this reference is the transmitter's SvStandardizedFileIns
        /// collection.
        /// </summary>
        [SQLite.Ignore]
        public SvTrustTransmitter SvTrustTransmitter { get; set; }


        #endregion
        #region Collection Properties


        #endregion
		
        /// <summary>
        /// This type owns no child collections, so an empty sequence is returned.
        /// </summary>
        protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections
        {
            get { return new IEnumerable<IStructuredEntity>[0]; }
        }

        /// <summary>
        /// Each entry pairs a setter that casts the incoming entity to the expected type, a getter,
        /// and a setter for the matching foreign-key column. Passing an entity of another type to a
        /// setter throws InvalidCastException.
        /// </summary>
        protected override IEnumerable<NavigationProperty> NavigationProperties
        {
            get
            {
                return new[]
                           {
                               

							   new NavigationProperty(e => SvFileIn = (SvFileIn)e, () => SvFileIn, id => SvFileInId = id),
							
                               new NavigationProperty(e => SvTrustTransmitter = (SvTrustTransmitter)e, () => SvTrustTransmitter, id => SvTrustTransmitterId = id),
							

                           };
            }
        }

        #endregion
    }

}
