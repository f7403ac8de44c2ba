/*
 * Stores one incoming message record in a SQLite table and keeps copies of it in step. The four
 * stamp overrides map the base entity's Id, TimeStampDatas, TimeStamp and UserStamp onto the
 * SvMessageIn-prefixed columns, so generic base code and the table read and write the same values.
 * InitWith copies fields from another instance and reports whether anything changed, IsSame
 * compares the same fields, and Merge picks each field from one of three versions. Date fields are
 * compared with their millisecond part removed in InitWith and IsSame, but compared exactly in
 * Merge. Object references are kept out of the table and handed to the base through
 * NavigationProperties and NavigationCollections.
 */
using Selvolia.Dmp.Contract;
using Selvolia.Medical.Contract;
using Selvolia.Data.Entity;
using SQLite;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.DataAnnotations;

namespace Selvolia.Medical.Objects
{
    /// <summary>
    /// [Table] names the SQLite table. The base class is generic over this type, so the overrides
    /// below take and return SvMessageIn.
    /// </summary>
    [Table("SvMessageIn")]
    public class SvMessageIn : EvbeTecMobileObject<SvMessageIn>
    {
        #region EvbeTecMobileObject Members.

        /// <summary>
        /// [Ignore] keeps Id from being mapped as its own column. Reads and writes go straight to
        /// SvMessageInId, so setting Id changes the stored key value.
        /// </summary>
        [Ignore]
        public override Guid Id
        {
            get { return SvMessageInId; }
            set { SvMessageInId = value; }
        }

        /// <summary>
        /// The version bytes are handed through by reference, not copied, so a caller that changes
        /// the returned array changes this entity's stamp.
        /// </summary>
        [Ignore]
        public override byte[] TimeStampDatas
        {
            get { return SvMessageInTs; }
            set { SvMessageInTs = value; }
        }

        /// <summary>
        /// Forwards to SvMessageInDt, which InitWith and IsSame compare with milliseconds removed.
        /// </summary>
        [Ignore]
        public override DateTime TimeStamp
        {
            get { return SvMessageInDt; }
            set { SvMessageInDt = value; }
        }

        /// <summary>
        /// Forwards to SvMessageInUs, which InitWith will not overwrite with Guid.Empty.
        /// </summary>
        [Ignore]
        public override Guid UserStamp
        {
            get { return SvMessageInUs; }
            set { SvMessageInUs = value; }
        }

        /// <summary>
        /// Read-only and constant, so every instance reports the same medical type whatever its
        /// data.
        /// </summary>
        [Ignore]
        public override eMedicalType MedicalType
        {
            get { return eMedicalType.SvMessageIn; }
        }

        /// <summary>
        /// Constant false, so no instance of this type is flagged as holding health data.
        /// </summary>
        [Ignore]
        public override bool ContainsHealthData
        {
            get { return false; }
        }

        #endregion

        #region Constructors.

        /// <summary>
        /// Standard public constructor.
        /// </summary>
        public SvMessageIn()
        {
            // Strings start empty rather than null, so the != comparisons in InitWith, IsSame and
            // Merge compare text. InReplyTo is not set here and starts null.
            UidlPop3 = "";
            FromEmail = "";
            RecipientEmail = "";
            Subject = "";
            ContentType = "";
            ContentDescription = "";
            History = "";
            // Non-nullable dates start at a fixed default date. ProcessedDate is nullable and
            // starts null.
            MessageDate = new DateTime(1899, 12, 31);
            ApparitionFirstTime = new DateTime(1899, 12, 31);
            ApparitionLastTime = new DateTime(1899, 12, 31);

            // Starts as a new empty set. The copy constructor leaves it empty because it copies no
            // navigation data.
            SvFileIns = new HashSet<SvFileIn>();
        }


        /// <summary>
        /// Copy constructor.
        /// </summary>
        public SvMessageIn(SvMessageIn _rhs)
            : this()
        {
            // The chained this() has already run, so SvMessageInTs is still null at this point.
            // The first branch therefore copies any non-null source stamp, and a null source
            // leaves it null.
            SvMessageInId = _rhs.SvMessageInId;
            if (((SvMessageInTs == null) && (_rhs.SvMessageInTs != null)) ||
                ((SvMessageInTs != null) && (_rhs.SvMessageInTs == null)))
            {
                // This is a plain reference assignment, so both instances now share the same byte
                // array.
                SvMessageInTs = _rhs.SvMessageInTs;
            }
            else if (((_rhs.SvMessageInTs != null) && (SvMessageInTs != null)) &&
                     !SvMessageInTs.SequenceEqual(_rhs.SvMessageInTs))
            {
                SvMessageInTs = _rhs.SvMessageInTs;
            }
            // The remaining column values are copied one by one. BalSv, Hp, SvSession and the file
            // set are not copied, so the copy has no references and an empty SvFileIns.
            SvMessageInUs = _rhs.SvMessageInUs;
            SvMessageInDt = _rhs.SvMessageInDt;
            SvSessionId = _rhs.SvSessionId;
            BalSvId = _rhs.BalSvId;
            HpId = _rhs.HpId;
            MessageType = _rhs.MessageType;
            UidlPop3 = _rhs.UidlPop3;
            MessageDate = _rhs.MessageDate;
            FromEmail = _rhs.FromEmail;
            RecipientEmail = _rhs.RecipientEmail;
            Subject = _rhs.Subject;
            ContentType = _rhs.ContentType;
            ContentDescription = _rhs.ContentDescription;
            InReplyTo = _rhs.InReplyTo;
            ApparitionFirstTime = _rhs.ApparitionFirstTime;
            ApparitionLastTime = _rhs.ApparitionLastTime;
            ProcessingType = _rhs.ProcessingType;
            ProcessedDate = _rhs.ProcessedDate;
            RemovalRequest = _rhs.RemovalRequest;
            PayementProcessed = _rhs.PayementProcessed;
            RejectionProcessed = _rhs.RejectionProcessed;
            History = _rhs.History;
        }

        #endregion

        #region EntityBase Members.

        /// <summary>
        /// Copies values from _rhs into this instance and returns true if any copied value
        /// differed. The base runs first, and its result is the starting value of hasChanged. The
        /// key and stamp columns are touched only when _includeMedicalProperties is set, and object
        /// references only when _includeNavigationProperties is set.
        /// </summary>
        protected override bool InitWith(SvMessageIn _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges)
        {
            var hasChanged = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);
            // When _includeMedicalProperties is false, the key, version bytes, user stamp and
            // stamp date are left as they are, even if they differ from _rhs.
            if (_includeMedicalProperties)
            {
                if (SvMessageInId != _rhs.SvMessageInId)
                {
                    SvMessageInId = _rhs.SvMessageInId;
                    hasChanged = true;
                }
                // The version bytes count as different when exactly one side is null or both hold
                // different contents. In either case they are adopted, but they mark a change only
                // if _includeTimeStampChanges is true. Example: [1,2] against [1,3] with the flag
                // false copies the bytes but leaves hasChanged unchanged.
                if (((SvMessageInTs == null) && (_rhs.SvMessageInTs != null)) ||
                    ((SvMessageInTs != null) && (_rhs.SvMessageInTs == null)))
                {
                    SvMessageInTs = _rhs.SvMessageInTs;
                    hasChanged |= _includeTimeStampChanges;
                }
                else if (((_rhs.SvMessageInTs != null) && (SvMessageInTs != null)) &&
                         !SvMessageInTs.SequenceEqual(_rhs.SvMessageInTs))
                {
                    SvMessageInTs = _rhs.SvMessageInTs;
                    hasChanged |= _includeTimeStampChanges;
                }
                // An empty user stamp on the source never overwrites a set one here, although
                // IsSame still treats the two as different.
                if ((SvMessageInUs != _rhs.SvMessageInUs) && (_rhs.SvMessageInUs != Guid.Empty))
                {
                    SvMessageInUs = _rhs.SvMessageInUs;
                    hasChanged = true;
                }
                // To further avoid identifier mismatches, don't take into account the millisecond's values
                if (SvMessageInDt.AddMilliseconds(-SvMessageInDt.Millisecond) != _rhs.SvMessageInDt.AddMilliseconds(-_rhs.SvMessageInDt.Millisecond))
                {
                    // Example: 10:15:30.250 and 10:15:30.900 both trim to 10:15:30.000, so nothing
                    // is copied. Against 10:15:31.100 the values differ, and the full source
                    // value, milliseconds included, is stored. Only whole milliseconds are
                    // removed, so ticks below one millisecond still take part in the comparison.
                    SvMessageInDt = _rhs.SvMessageInDt;
                    hasChanged = true;
                }
            }
            // From here on, fields are compared whatever the flags are. Nullable Guids compare
            // equal when both are null and different when only one is null.
            if (SvSessionId != _rhs.SvSessionId)
            {
                SvSessionId = _rhs.SvSessionId;
                hasChanged = true;
            }
            if (BalSvId != _rhs.BalSvId)
            {
                BalSvId = _rhs.BalSvId;
                hasChanged = true;
            }
            if (HpId != _rhs.HpId)
            {
                HpId = _rhs.HpId;
                hasChanged = true;
            }
            if (MessageType != _rhs.MessageType)
            {
                MessageType = _rhs.MessageType;
                hasChanged = true;
            }
            // String != compares values ordinally, so a difference only in letter case, such as
            // "ABC" against "abc", still counts as a change.
            if (UidlPop3 != _rhs.UidlPop3)
            {
                UidlPop3 = _rhs.UidlPop3;
                hasChanged = true;
            }
            // To further avoid identifier mismatches, don't take into account the millisecond's values
            if (MessageDate.AddMilliseconds(-MessageDate.Millisecond) != _rhs.MessageDate.AddMilliseconds(-_rhs.MessageDate.Millisecond))
            {
                MessageDate = _rhs.MessageDate;
                hasChanged = true;
            }
            if (FromEmail != _rhs.FromEmail)
            {
                FromEmail = _rhs.FromEmail;
                hasChanged = true;
            }
            if (RecipientEmail != _rhs.RecipientEmail)
            {
                RecipientEmail = _rhs.RecipientEmail;
                hasChanged = true;
            }
            if (Subject != _rhs.Subject)
            {
                Subject = _rhs.Subject;
                hasChanged = true;
            }
            if (ContentType != _rhs.ContentType)
            {
                ContentType = _rhs.ContentType;
                hasChanged = true;
            }
            if (ContentDescription != _rhs.ContentDescription)
            {
                ContentDescription = _rhs.ContentDescription;
                hasChanged = true;
            }
            // InReplyTo can be null on either side, and string != treats null and "" as different,
            // so null against an empty string counts as a change.
            if (InReplyTo != _rhs.InReplyTo)
            {
                InReplyTo = _rhs.InReplyTo;
                hasChanged = true;
            }
            // To further avoid identifier mismatches, don't take into account the millisecond's values
            if (ApparitionFirstTime.AddMilliseconds(-ApparitionFirstTime.Millisecond) != _rhs.ApparitionFirstTime.AddMilliseconds(-_rhs.ApparitionFirstTime.Millisecond))
            {
                ApparitionFirstTime = _rhs.ApparitionFirstTime;
                hasChanged = true;
            }
            // To further avoid identifier mismatches, don't take into account the millisecond's values
            if (ApparitionLastTime.AddMilliseconds(-ApparitionLastTime.Millisecond) != _rhs.ApparitionLastTime.AddMilliseconds(-_rhs.ApparitionLastTime.Millisecond))
            {
                ApparitionLastTime = _rhs.ApparitionLastTime;
                hasChanged = true;
            }
            if (ProcessingType != _rhs.ProcessingType)
            {
                ProcessingType = _rhs.ProcessingType;
                hasChanged = true;
            }
            // ProcessedDate is nullable, so each side is trimmed on its own and null stays null.
            // Null against any date counts as a change, and two nulls are equal.
            DateTime? dt1;
            if (ProcessedDate == null) dt1 = null;
            else dt1 = ((DateTime)ProcessedDate).AddMilliseconds(-((DateTime)ProcessedDate).Millisecond);
            DateTime? dt2;
            if (_rhs.ProcessedDate == null) dt2 = null;
            else dt2 = ((DateTime)_rhs.ProcessedDate).AddMilliseconds(-((DateTime)_rhs.ProcessedDate).Millisecond);
            if (dt1 != dt2)
            {
                ProcessedDate = _rhs.ProcessedDate;
                hasChanged = true;
            }
            if (RemovalRequest != _rhs.RemovalRequest)
            {
                RemovalRequest = _rhs.RemovalRequest;
                hasChanged = true;
            }
            if (PayementProcessed != _rhs.PayementProcessed)
            {
                PayementProcessed = _rhs.PayementProcessed;
                hasChanged = true;
            }
            if (RejectionProcessed != _rhs.RejectionProcessed)
            {
                RejectionProcessed = _rhs.RejectionProcessed;
                hasChanged = true;
            }
            if (History != _rhs.History)
            {
                History = _rhs.History;
                hasChanged = true;
            }

            // References are assigned directly, and hasChanged is set to true even if they were
            // already the same objects. SvFileIns then points to the source's collection instance,
            // not a copy, so later changes to one are seen through both.
            if (_includeNavigationProperties)
            {
                hasChanged = true;
                BalSv = _rhs.BalSv;
                Hp = _rhs.Hp;
                SvFileIns = _rhs.SvFileIns;
                SvSession = _rhs.SvSession;
            }

            return hasChanged;
        }

        /// <summary>
        /// Picks a value for each field from three versions. The value from _editedEntity is used
        /// only when it differs from _historycalEntity while _updatedEntity still matches
        /// _historycalEntity. In every other case the value from _updatedEntity is used. The
        /// SvMessageIn key and stamp columns and the object references are not set here.
        /// </summary>
        protected override void Merge(SvMessageIn _historycalEntity, SvMessageIn _updatedEntity, SvMessageIn _editedEntity)
        {
            base.Merge(_historycalEntity, _updatedEntity, _editedEntity);

            // Example: history A, edited B, updated A gives B. History A, edited B, updated C
            // gives C. History A, edited A, updated C gives C.
            if (_historycalEntity.SvSessionId != _editedEntity.SvSessionId)
            {
                if (_historycalEntity.SvSessionId == _updatedEntity.SvSessionId)
                    SvSessionId = _editedEntity.SvSessionId;
                else
                    SvSessionId = _updatedEntity.SvSessionId;
            }
            else
                SvSessionId = _updatedEntity.SvSessionId;

            if (_historycalEntity.BalSvId != _editedEntity.BalSvId)
            {
                if (_historycalEntity.BalSvId == _updatedEntity.BalSvId)
                    BalSvId = _editedEntity.BalSvId;
                else
                    BalSvId = _updatedEntity.BalSvId;
            }
            else
                BalSvId = _updatedEntity.BalSvId;

            if (_historycalEntity.HpId != _editedEntity.HpId)
            {
                if (_historycalEntity.HpId == _updatedEntity.HpId)
                    HpId = _editedEntity.HpId;
                else
                    HpId = _updatedEntity.HpId;
            }
            else
                HpId = _updatedEntity.HpId;

            if (_historycalEntity.MessageType != _editedEntity.MessageType)
            {
                if (_historycalEntity.MessageType == _updatedEntity.MessageType)
                    MessageType = _editedEntity.MessageType;
                else
                    MessageType = _updatedEntity.MessageType;
            }
            else
                MessageType = _updatedEntity.MessageType;

            if (_historycalEntity.UidlPop3 != _editedEntity.UidlPop3)
            {
                if (_historycalEntity.UidlPop3 == _updatedEntity.UidlPop3)
                    UidlPop3 = _editedEntity.UidlPop3;
                else
                    UidlPop3 = _updatedEntity.UidlPop3;
            }
            else
                UidlPop3 = _updatedEntity.UidlPop3;

            // Dates are compared exactly here, milliseconds included, unlike in InitWith and
            // IsSame. So history 10:00:00.100 against edited 10:00:00.200 counts as an edit.
            if (_historycalEntity.MessageDate != _editedEntity.MessageDate)
            {
                if (_historycalEntity.MessageDate == _updatedEntity.MessageDate)
                    MessageDate = _editedEntity.MessageDate;
                else
                    MessageDate = _updatedEntity.MessageDate;
            }
            else
                MessageDate = _updatedEntity.MessageDate;

            if (_historycalEntity.FromEmail != _editedEntity.FromEmail)
            {
                if (_historycalEntity.FromEmail == _updatedEntity.FromEmail)
                    FromEmail = _editedEntity.FromEmail;
                else
                    FromEmail = _updatedEntity.FromEmail;
            }
            else
                FromEmail = _updatedEntity.FromEmail;

            if (_historycalEntity.RecipientEmail != _editedEntity.RecipientEmail)
            {
                if (_historycalEntity.RecipientEmail == _updatedEntity.RecipientEmail)
                    RecipientEmail = _editedEntity.RecipientEmail;
                else
                    RecipientEmail = _updatedEntity.RecipientEmail;
            }
            else
                RecipientEmail = _updatedEntity.RecipientEmail;

            if (_historycalEntity.Subject != _editedEntity.Subject)
            {
                if (_historycalEntity.Subject == _updatedEntity.Subject)
                    Subject = _editedEntity.Subject;
                else
                    Subject = _updatedEntity.Subject;
            }
            else
                Subject = _updatedEntity.Subject;

            if (_historycalEntity.ContentType != _editedEntity.ContentType)
            {
                if (_historycalEntity.ContentType == _updatedEntity.ContentType)
                    ContentType = _editedEntity.ContentType;
                else
                    ContentType = _updatedEntity.ContentType;
            }
            else
                ContentType = _updatedEntity.ContentType;

            if (_historycalEntity.ContentDescription != _editedEntity.ContentDescription)
            {
                if (_historycalEntity.ContentDescription == _updatedEntity.ContentDescription)
                    ContentDescription = _editedEntity.ContentDescription;
                else
                    ContentDescription = _updatedEntity.ContentDescription;
            }
            else
                ContentDescription = _updatedEntity.ContentDescription;

            if (_historycalEntity.InReplyTo != _editedEntity.InReplyTo)
            {
                if (_historycalEntity.InReplyTo == _updatedEntity.InReplyTo)
                    InReplyTo = _editedEntity.InReplyTo;
                else
                    InReplyTo = _updatedEntity.InReplyTo;
            }
            else
                InReplyTo = _updatedEntity.InReplyTo;

            if (_historycalEntity.ApparitionFirstTime != _editedEntity.ApparitionFirstTime)
            {
                if (_historycalEntity.ApparitionFirstTime == _updatedEntity.ApparitionFirstTime)
                    ApparitionFirstTime = _editedEntity.ApparitionFirstTime;
                else
                    ApparitionFirstTime = _updatedEntity.ApparitionFirstTime;
            }
            else
                ApparitionFirstTime = _updatedEntity.ApparitionFirstTime;

            if (_historycalEntity.ApparitionLastTime != _editedEntity.ApparitionLastTime)
            {
                if (_historycalEntity.ApparitionLastTime == _updatedEntity.ApparitionLastTime)
                    ApparitionLastTime = _editedEntity.ApparitionLastTime;
                else
                    ApparitionLastTime = _updatedEntity.ApparitionLastTime;
            }
            else
                ApparitionLastTime = _updatedEntity.ApparitionLastTime;

            if (_historycalEntity.ProcessingType != _editedEntity.ProcessingType)
            {
                if (_historycalEntity.ProcessingType == _updatedEntity.ProcessingType)
                    ProcessingType = _editedEntity.ProcessingType;
                else
                    ProcessingType = _updatedEntity.ProcessingType;
            }
            else
                ProcessingType = _updatedEntity.ProcessingType;

            // Nullable comparison: null and a date differ, and two nulls match. So an edit that
            // clears ProcessedDate is kept when the update left the history value unchanged.
            if (_historycalEntity.ProcessedDate != _editedEntity.ProcessedDate)
            {
                if (_historycalEntity.ProcessedDate == _updatedEntity.ProcessedDate)
                    ProcessedDate = _editedEntity.ProcessedDate;
                else
                    ProcessedDate = _updatedEntity.ProcessedDate;
            }
            else
                ProcessedDate = _updatedEntity.ProcessedDate;

            if (_historycalEntity.RemovalRequest != _editedEntity.RemovalRequest)
            {
                if (_historycalEntity.RemovalRequest == _updatedEntity.RemovalRequest)
                    RemovalRequest = _editedEntity.RemovalRequest;
                else
                    RemovalRequest = _updatedEntity.RemovalRequest;
            }
            else
                RemovalRequest = _updatedEntity.RemovalRequest;

            if (_historycalEntity.PayementProcessed != _editedEntity.PayementProcessed)
            {
                if (_historycalEntity.PayementProcessed == _updatedEntity.PayementProcessed)
                    PayementProcessed = _editedEntity.PayementProcessed;
                else
                    PayementProcessed = _updatedEntity.PayementProcessed;
            }
            else
                PayementProcessed = _updatedEntity.PayementProcessed;

            if (_historycalEntity.RejectionProcessed != _editedEntity.RejectionProcessed)
            {
                if (_historycalEntity.RejectionProcessed == _updatedEntity.RejectionProcessed)
                    RejectionProcessed = _editedEntity.RejectionProcessed;
                else
                    RejectionProcessed = _updatedEntity.RejectionProcessed;
            }
            else
                RejectionProcessed = _updatedEntity.RejectionProcessed;

            // History is handled as one whole string. If both sides changed it, the updated text
            // replaces the edited text completely, and the two are not combined.
            if (_historycalEntity.History != _editedEntity.History)
            {
                if (_historycalEntity.History == _updatedEntity.History)
                    History = _editedEntity.History;
                else
                    History = _updatedEntity.History;
            }
            else
                History = _updatedEntity.History;
        }

#endregion

        /// <summary>
        /// Runs the base check first, then returns false at the first field that differs. It covers
        /// the same fields and flags as InitWith, with no time-stamp flag: when
        /// _includeMedicalProperties is set, differing version bytes always make the instances
        /// unequal. Object references and SvFileIns are not compared.
        /// </summary>
        public override bool IsSame(SvMessageIn _rhs, bool _includeMedicalProperties)
        {
            if (!base.IsSame(_rhs, _includeMedicalProperties))
                return false;
            if (_includeMedicalProperties)
            {
                if (SvMessageInId != _rhs.SvMessageInId)
                    return false;
                // && binds tighter than ||, so the condition reads as: exactly one side null, or
                // both non-null with different contents. Two null arrays are equal.
                if ((((SvMessageInTs == null) && (_rhs.SvMessageInTs != null)) ||
                    ((SvMessageInTs != null) && (_rhs.SvMessageInTs == null))) ||
                    ((SvMessageInTs != null) && (_rhs.SvMessageInTs != null)) && !SvMessageInTs.SequenceEqual(_rhs.SvMessageInTs))
                {
                    return false;
                }
                // The check is strict here: an empty user stamp on _rhs still makes the instances
                // differ, although InitWith would not copy it.
                if (SvMessageInUs != _rhs.SvMessageInUs)
                    return false;
                // To further avoid identifier mismatches, don't take into account the millisecond's values
                if (SvMessageInDt.AddMilliseconds(-SvMessageInDt.Millisecond) != _rhs.SvMessageInDt.AddMilliseconds(-_rhs.SvMessageInDt.Millisecond))
                    return false;
            }
            if (SvSessionId != _rhs.SvSessionId)
                return false;
            if (BalSvId != _rhs.BalSvId)
                return false;
            if (HpId != _rhs.HpId)
                return false;
            if (MessageType != _rhs.MessageType)
                return false;
            if (UidlPop3 != _rhs.UidlPop3)
                return false;
            // To further avoid identifier mismatches, don't take into account the millisecond's values
            if (MessageDate.AddMilliseconds(-MessageDate.Millisecond) != _rhs.MessageDate.AddMilliseconds(-_rhs.MessageDate.Millisecond))
                return false;
            if (FromEmail != _rhs.FromEmail)
                return false;
            if (RecipientEmail != _rhs.RecipientEmail)
                return false;
            if (Subject != _rhs.Subject)
                return false;
            if (ContentType != _rhs.ContentType)
                return false;
            if (ContentDescription != _rhs.ContentDescription)
                return false;
            if (InReplyTo != _rhs.InReplyTo)
                return false;
            // To further avoid identifier mismatches, don't take into account the millisecond's values
            if (ApparitionFirstTime.AddMilliseconds(-ApparitionFirstTime.Millisecond) != _rhs.ApparitionFirstTime.AddMilliseconds(-_rhs.ApparitionFirstTime.Millisecond))
                return false;
            // To further avoid identifier mismatches, don't take into account the millisecond's values
            if (ApparitionLastTime.AddMilliseconds(-ApparitionLastTime.Millisecond) != _rhs.ApparitionLastTime.AddMilliseconds(-_rhs.ApparitionLastTime.Millisecond))
                return false;
            if (ProcessingType != _rhs.ProcessingType)
                return false;
            // Uses the same null-aware trimming as InitWith: null equals only null, and two dates
            // in the same second are equal.
            DateTime? dt1;
            if (ProcessedDate == null) dt1 = null;
            else dt1 = ((DateTime)ProcessedDate).AddMilliseconds(-((DateTime)ProcessedDate).Millisecond);
            DateTime? dt2;
            if (_rhs.ProcessedDate == null) dt2 = null;
            else dt2 = ((DateTime)_rhs.ProcessedDate).AddMilliseconds(-((DateTime)_rhs.ProcessedDate).Millisecond);
            if (dt1 != dt2)
                return false;
            if (RemovalRequest != _rhs.RemovalRequest)
                return false;
            if (PayementProcessed != _rhs.PayementProcessed)
                return false;
            if (RejectionProcessed != _rhs.RejectionProcessed)
                return false;
            if (History != _rhs.History)
                return false;
            return true;
        }
        #region Public Properties.

        /// <summary>
        /// The key column, also read and written through Id.
        /// </summary>
        public Guid SvMessageInId { get; set; }
        /// <summary>
        /// The version bytes, also exposed as TimeStampDatas. They start null after construction.
        /// </summary>
        public byte[] SvMessageInTs { get; set; }
        public Guid SvMessageInUs { get; set; }
        public DateTime SvMessageInDt { get; set; }

        /// <summary>
        /// These three nullable ids are written by the third delegate of the matching
        /// NavigationProperty entries below.
        /// </summary>
        public Guid? SvSessionId { get; set; }
        public Guid? BalSvId { get; set; }
        public Guid? HpId { get; set; }
        public eSvMessageInType MessageType { get; set; }
        /// <summary>
        /// ConvertEmptyStringToNull = false keeps an empty string as empty rather than null during
        /// data-annotation binding, which matches the empty defaults set in the constructor.
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string UidlPop3 { get; set; }
        public DateTime MessageDate { get; set; }
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string FromEmail { get; set; }
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string RecipientEmail { get; set; }
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string Subject { get; set; }
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string ContentType { get; set; }
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string ContentDescription { get; set; }
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string InReplyTo { get; set; }
        public DateTime ApparitionFirstTime { get; set; }
        public DateTime ApparitionLastTime { get; set; }
        public eMessageProcessing ProcessingType { get; set; }
        /// <summary>
        /// Nullable, so InitWith and IsSame compare it with explicit null handling instead of a
        /// direct trim.
        /// </summary>
        public DateTime? ProcessedDate { get; set; }
        public bool RemovalRequest { get; set; }
        public bool PayementProcessed { get; set; }
        public bool RejectionProcessed { get; set; }
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string History { get; set; }

        #endregion

        #region Public Navigation properties.

        /// <summary>
        /// [Ignore] keeps these object references out of the table; only the id columns above are
        /// stored.
        /// </summary>
        [Ignore]
        public BalSv BalSv { get; set; }
        [Ignore]
        public Hp Hp { get; set; }
        /// <summary>
        /// The private setter lets outside code change the contents but not replace the collection.
        /// InitWith can replace it because it runs inside the class.
        /// </summary>
        [Ignore]
        public ICollection<SvFileIn> SvFileIns { get; private set; }
        [Ignore]
        public SvSession SvSession { get; set; }

        /// <summary>
        /// A new single-element array is built on each read. It holds whatever collection SvFileIns
        /// refers to at that moment, which may be the source's collection after InitWith with
        /// navigation.
        /// </summary>
        protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections
        {
            get
            {
                return new[]
                {
                    SvFileIns
                };
            }
        }

        #endregion

        #region NavigationProperty Stuff.

        /// <summary>
        /// Each entry pairs a setter that casts an object to the reference type, a getter, and a
        /// setter for the matching id property. The lambdas capture this instance, and a new set of
        /// entries is built on each read. The cast throws InvalidCastException when given an object
        /// of another non-null type.
        /// </summary>
        protected override IEnumerable<NavigationProperty> NavigationProperties
        {
            get
            {
                return new[]
                {
                        new NavigationProperty(e => BalSv = (BalSv)e,
                                               () => BalSv,
                                               id => BalSvId = id),
                        new NavigationProperty(e => Hp = (Hp)e,
                                               () => Hp,
                                               id => HpId = id),
                        new NavigationProperty(e => SvSession = (SvSession)e,
                                               () => SvSession,
                                               id => SvSessionId = id),
                };
            }
        }

        #endregion
    }
}
