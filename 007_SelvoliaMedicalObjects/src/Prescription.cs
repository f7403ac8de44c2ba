/*
 * Defines a SQLite-mapped prescription record. Its scalar columns hold patient, prescriber,
 * coverage and flag data, and its in-memory references point to related entities. The base members
 * Id, TimeStampDatas, TimeStamp and UserStamp are forwarded to the Prescription-prefixed columns,
 * so base logic and this class read and write the same storage. Three overrides handle changes
 * field by field: InitWith copies differing values from another instance and reports whether
 * anything changed, Merge resolves an ancestor, an incoming and a locally edited copy into this
 * instance, and IsSame compares two instances. Each calls its base version first, and InitWith and
 * IsSame compare dates with whole milliseconds stripped.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Selvolia.Data.Entity;
using SQLite;



#pragma warning disable 1591

namespace Selvolia.Medical.Objects
{
    
    /// <summary>
    /// Maps the class to the SQLite table named Prescription. Members marked Ignore below stay out
    /// of that mapping, so only the Prescription-prefixed and plain scalar properties become
    /// columns.
    /// </summary>
    [Table("Prescription")]
    public class Prescription : EvbeTecMobileObject<Prescription>
    {
        /// <summary>
        /// Forwards the base Id to PrescriptionId so both names read and write one value. Ignore
        /// keeps SQLite from mapping it as a second column.
        /// </summary>
        [Ignore]
        public override System.Guid Id { get { return this.PrescriptionId; } set { this.PrescriptionId = value; } }
        /// <summary>
        /// Same forwarding for the row-version bytes, which are stored in PrescriptionTs.
        /// </summary>
        [Ignore]
        public override byte[] TimeStampDatas { get { return this.PrescriptionTs; } set { this.PrescriptionTs = value; } }
        /// <summary>
        /// The base TimeStamp forwards to PrescriptionDt, the stamp date that InitWith and IsSame
        /// compare with whole milliseconds stripped.
        /// </summary>
        [Ignore]
        public override System.DateTime TimeStamp { get { return this.PrescriptionDt; } set { this.PrescriptionDt = value; } }
        /// <summary>
        /// The base UserStamp forwards to PrescriptionUs. InitWith never overwrites it with an
        /// empty Guid, while IsSame compares it exactly.
        /// </summary>
        [Ignore]
        public override System.Guid UserStamp { get { return this.PrescriptionUs; } set { this.PrescriptionUs = value; } }
        /// <summary>
        /// Fixed kind tag with no setter, so every instance reports Prescription.
        /// </summary>
        [Ignore]
        public override eMedicalType MedicalType { get { return eMedicalType.Prescription; } }
        /// <summary>
        /// Always true, so any base logic that branches on this flag treats each prescription as
        /// carrying health data.
        /// </summary>
        [Ignore]
        public override bool ContainsHealthData { get { return true; } }

        /// <summary>
        /// Starts the two code strings as empty strings rather than null. Gives each of the five
        /// navigation collections its own empty HashSet, so callers can add to Treatments, Dsis and
        /// the others without a null check. CheckComment is not set here and starts as null.
        /// </summary>
        public Prescription()
        {
            this.PreventionQualifier = "";
            this.SpecificExemptionCode = "";
            this.Treatments = new HashSet<Treatment>();
            this.CopyPrescription = new HashSet<Prescription>();
            this.SourcePrescription = new HashSet<Prescription>();
            this.Dsis = new HashSet<Dsi>();
            this.RdvAssociations = new HashSet<RdvAssociation>();
        }

        /// <summary>
        /// Copy constructor: runs the parameterless constructor first, then copies the scalar
        /// columns from _rhs one by one. Navigation references are not copied, so the copy keeps
        /// fresh empty collections and null single links, and OriginalPrescriptionId keeps its
        /// default.
        /// </summary>
        public Prescription(Prescription _rhs) : this()
        {
            this.PrescriptionId = _rhs.PrescriptionId;

            // After this(), PrescriptionTs is still null, so the first branch assigns whenever
            // _rhs has a timestamp, and nothing happens when both are null. The assignment shares
            // the same byte array with _rhs rather than cloning it.
            if ((this.PrescriptionTs == null && _rhs.PrescriptionTs != null) || (this.PrescriptionTs != null && _rhs.PrescriptionTs == null))
                this.PrescriptionTs = _rhs.PrescriptionTs;
            else if (_rhs.PrescriptionTs != null && this.PrescriptionTs != null && !this.PrescriptionTs.SequenceEqual(_rhs.PrescriptionTs))
                this.PrescriptionTs = _rhs.PrescriptionTs;

            this.PrescriptionUs = _rhs.PrescriptionUs;
            this.PrescriptionDt = _rhs.PrescriptionDt;
            // From here every scalar column is assigned straight across, including null for the
            // nullable Guid, bool and DateTime columns.
            this.PatientId = _rhs.PatientId;
            this.AmoSupportId = _rhs.AmoSupportId;
            this.AmcSupportId = _rhs.AmcSupportId;
            this.TreatmentWorkAccidentId = _rhs.TreatmentWorkAccidentId;
            this.PrescriberId = _rhs.PrescriberId;
            this.SecureType = _rhs.SecureType;
            this.PrescriptionDate = _rhs.PrescriptionDate;
            this.AmcSupportSourceType = _rhs.AmcSupportSourceType;
            this.IsolatedCare = _rhs.IsolatedCare;
            this.TreatmentToRenew = _rhs.TreatmentToRenew;
            this.TreatmentToRenewAsked = _rhs.TreatmentToRenewAsked;
            this.TreatmentRenewed = _rhs.TreatmentRenewed;
            this.SncfPrescriber = _rhs.SncfPrescriber;
            this.SncfPrescriberAsked = _rhs.SncfPrescriberAsked;
            this.AldForcing = _rhs.AldForcing;
            this.AmoRightsForcing = _rhs.AmoRightsForcing;
            this.AmoRightsForcingAsked = _rhs.AmoRightsForcingAsked;
            this.AmcRightsForcing = _rhs.AmcRightsForcing;
            this.AmcRightsForcingAsked = _rhs.AmcRightsForcingAsked;
            this.AmoPayingThird = _rhs.AmoPayingThird;
            this.AmcPayingThird = _rhs.AmcPayingThird;
            this.PreventionFlag = _rhs.PreventionFlag;
            // Overwrites the empty default set by this(), so a null qualifier on _rhs ends up as
            // null on the copy; SpecificExemptionCode below behaves the same way.
            this.PreventionQualifier = _rhs.PreventionQualifier;
            this.PrescriptionAld = _rhs.PrescriptionAld;
            this.PrescriptionAldAsked = _rhs.PrescriptionAldAsked;
            this.SpecificExemption = _rhs.SpecificExemption;
            this.SpecificExemptionCode = _rhs.SpecificExemptionCode;
            this.RiskType = _rhs.RiskType;
            this.PrivacyAccidentDate = _rhs.PrivacyAccidentDate;
            this.MaternityDate = _rhs.MaternityDate;
            this.CheckBeforeInvoicing = _rhs.CheckBeforeInvoicing;
            this.CheckComment = _rhs.CheckComment;
            this.PrescriptionSourceId = _rhs.PrescriptionSourceId;
            this.PathologyHistoryId = _rhs.PathologyHistoryId;
            this.UseVitaleCoverage = _rhs.UseVitaleCoverage;
            this.ADRiAmcSupportId = _rhs.ADRiAmcSupportId;
            this.IsParallelPrescriptionHadAuthorized = _rhs.IsParallelPrescriptionHadAuthorized;
            this.IgnoreADRiDatas = _rhs.IgnoreADRiDatas;
            this.State = _rhs.State;
        }

        /// <summary>
        /// Pulls values from _rhs into this instance and returns true when anything it counts as a
        /// change happened. The four stamp columns are touched only when _includeMedicalProperties
        /// is set. Every other scalar column is synchronized whatever the flags say. Navigation
        /// links are copied only when _includeNavigationProperties is set. Each differing field
        /// sets changed, which is never reset to false.
        /// </summary>
        protected override bool InitWith(Prescription _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges)
        {
            // The base result seeds changed, so a change the base reports makes this method return
            // true even when no column here differs.
            var changed = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);

            if (_includeMedicalProperties)
            {
                // Identity is copied only in the medical pass. Without that flag, a _rhs with a
                // different id still has all its other scalar columns copied onto this instance.
                if (this.PrescriptionId != _rhs.PrescriptionId)
                {
                    this.PrescriptionId = _rhs.PrescriptionId;
                    changed = true;
                }

                // Null on exactly one side counts as different. Two non-null arrays are compared
                // byte by byte with SequenceEqual, so equal contents in distinct arrays leave the
                // field alone. The array reference from _rhs is assigned, not cloned.
                if ((this.PrescriptionTs == null && _rhs.PrescriptionTs != null) || (this.PrescriptionTs != null && _rhs.PrescriptionTs == null))
                {
                    this.PrescriptionTs = _rhs.PrescriptionTs;
                    // A differing timestamp is always applied, but it sets changed only when
                    // _includeTimeStampChanges is true. A refresh that only moves the row version
                    // can therefore still return false.
                    changed |= _includeTimeStampChanges;
                }
                else if (_rhs.PrescriptionTs != null && this.PrescriptionTs != null && !this.PrescriptionTs.SequenceEqual(_rhs.PrescriptionTs))
                {
                    this.PrescriptionTs = _rhs.PrescriptionTs;
                    changed |= _includeTimeStampChanges;
                }

                // An empty Guid on _rhs never replaces the current user stamp, so an incoming
                // record with no user keeps the local one. Any other differing value is taken and
                // reported.
                if (this.PrescriptionUs != _rhs.PrescriptionUs && _rhs.PrescriptionUs != System.Guid.Empty)
                {
                    this.PrescriptionUs = _rhs.PrescriptionUs;
                    changed = true;
                }

                // Compares both stamp dates with whole milliseconds removed: 10:15:30.250 and
                // 10:15:30.900 both become 10:15:30.000, count as equal and are not copied. Ticks
                // below one millisecond are not removed, so values differing only there still
                // count as different. When they differ, the full _rhs value, milliseconds
                // included, is copied.
                if ((this.PrescriptionDt.AddMilliseconds(-this.PrescriptionDt.Millisecond))
                    != (_rhs.PrescriptionDt.AddMilliseconds(-_rhs.PrescriptionDt.Millisecond)))
                {
                    this.PrescriptionDt = _rhs.PrescriptionDt;
                    changed = true;
                }
            }

            // From here every column is compared and copied regardless of the flags, in the same
            // order as the copy constructor.
            if (this.PatientId != _rhs.PatientId)
            {
                this.PatientId = _rhs.PatientId;
                changed = true;
            }

            if (this.AmoSupportId != _rhs.AmoSupportId)
            {
                this.AmoSupportId = _rhs.AmoSupportId;
                changed = true;
            }

            if (this.AmcSupportId != _rhs.AmcSupportId)
            {
                this.AmcSupportId = _rhs.AmcSupportId;
                changed = true;
            }

            if (this.TreatmentWorkAccidentId != _rhs.TreatmentWorkAccidentId)
            {
                this.TreatmentWorkAccidentId = _rhs.TreatmentWorkAccidentId;
                changed = true;
            }

            if (this.PrescriberId != _rhs.PrescriberId)
            {
                this.PrescriberId = _rhs.PrescriberId;
                changed = true;
            }

            if (this.SecureType != _rhs.SecureType)
            {
                this.SecureType = _rhs.SecureType;
                changed = true;
            }

            // A nullable date compared like PrescriptionDt: two nulls are equal, null against a
            // value differs, and two values are equal when they match after whole milliseconds are
            // stripped. For example, 12:00:00.100 against 12:00:00.700 is no change, but null
            // against 12:00:00 is.
            if ((this.PrescriptionDate.HasValue ? (new Nullable<System.DateTime>(this.PrescriptionDate.Value.AddMilliseconds(-this.PrescriptionDate.Value.Millisecond))) : (default(Nullable<System.DateTime>)))
                != (_rhs.PrescriptionDate.HasValue ? (new Nullable<System.DateTime>(_rhs.PrescriptionDate.Value.AddMilliseconds(-_rhs.PrescriptionDate.Value.Millisecond))) : (default(Nullable<System.DateTime>))))
            {
                this.PrescriptionDate = _rhs.PrescriptionDate;
                changed = true;
            }

            if (this.AmcSupportSourceType != _rhs.AmcSupportSourceType)
            {
                this.AmcSupportSourceType = _rhs.AmcSupportSourceType;
                changed = true;
            }

            if (this.IsolatedCare != _rhs.IsolatedCare)
            {
                this.IsolatedCare = _rhs.IsolatedCare;
                changed = true;
            }

            if (this.TreatmentToRenew != _rhs.TreatmentToRenew)
            {
                this.TreatmentToRenew = _rhs.TreatmentToRenew;
                changed = true;
            }

            if (this.TreatmentToRenewAsked != _rhs.TreatmentToRenewAsked)
            {
                this.TreatmentToRenewAsked = _rhs.TreatmentToRenewAsked;
                changed = true;
            }

            if (this.TreatmentRenewed != _rhs.TreatmentRenewed)
            {
                this.TreatmentRenewed = _rhs.TreatmentRenewed;
                changed = true;
            }

            if (this.SncfPrescriber != _rhs.SncfPrescriber)
            {
                this.SncfPrescriber = _rhs.SncfPrescriber;
                changed = true;
            }

            if (this.SncfPrescriberAsked != _rhs.SncfPrescriberAsked)
            {
                this.SncfPrescriberAsked = _rhs.SncfPrescriberAsked;
                changed = true;
            }

            if (this.AldForcing != _rhs.AldForcing)
            {
                this.AldForcing = _rhs.AldForcing;
                changed = true;
            }

            if (this.AmoRightsForcing != _rhs.AmoRightsForcing)
            {
                this.AmoRightsForcing = _rhs.AmoRightsForcing;
                changed = true;
            }

            if (this.AmoRightsForcingAsked != _rhs.AmoRightsForcingAsked)
            {
                this.AmoRightsForcingAsked = _rhs.AmoRightsForcingAsked;
                changed = true;
            }

            if (this.AmcRightsForcing != _rhs.AmcRightsForcing)
            {
                this.AmcRightsForcing = _rhs.AmcRightsForcing;
                changed = true;
            }

            if (this.AmcRightsForcingAsked != _rhs.AmcRightsForcingAsked)
            {
                this.AmcRightsForcingAsked = _rhs.AmcRightsForcingAsked;
                changed = true;
            }

            if (this.AmoPayingThird != _rhs.AmoPayingThird)
            {
                this.AmoPayingThird = _rhs.AmoPayingThird;
                changed = true;
            }

            if (this.AmcPayingThird != _rhs.AmcPayingThird)
            {
                this.AmcPayingThird = _rhs.AmcPayingThird;
                changed = true;
            }

            if (this.PreventionFlag != _rhs.PreventionFlag)
            {
                this.PreventionFlag = _rhs.PreventionFlag;
                changed = true;
            }

            // String comparison uses ordinal value equality, so null and an empty string count as
            // different. A null qualifier on _rhs replaces the empty default and reports a change.
            if (this.PreventionQualifier != _rhs.PreventionQualifier)
            {
                this.PreventionQualifier = _rhs.PreventionQualifier;
                changed = true;
            }

            if (this.PrescriptionAld != _rhs.PrescriptionAld)
            {
                this.PrescriptionAld = _rhs.PrescriptionAld;
                changed = true;
            }

            if (this.PrescriptionAldAsked != _rhs.PrescriptionAldAsked)
            {
                this.PrescriptionAldAsked = _rhs.PrescriptionAldAsked;
                changed = true;
            }

            if (this.SpecificExemption != _rhs.SpecificExemption)
            {
                this.SpecificExemption = _rhs.SpecificExemption;
                changed = true;
            }

            if (this.SpecificExemptionCode != _rhs.SpecificExemptionCode)
            {
                this.SpecificExemptionCode = _rhs.SpecificExemptionCode;
                changed = true;
            }

            if (this.RiskType != _rhs.RiskType)
            {
                this.RiskType = _rhs.RiskType;
                changed = true;
            }

            // Same millisecond-stripping rule and null handling as PrescriptionDate.
            if ((this.PrivacyAccidentDate.HasValue ? (new Nullable<System.DateTime>(this.PrivacyAccidentDate.Value.AddMilliseconds(-this.PrivacyAccidentDate.Value.Millisecond))) : (default(Nullable<System.DateTime>)))
                != (_rhs.PrivacyAccidentDate.HasValue ? (new Nullable<System.DateTime>(_rhs.PrivacyAccidentDate.Value.AddMilliseconds(-_rhs.PrivacyAccidentDate.Value.Millisecond))) : (default(Nullable<System.DateTime>))))
            {
                this.PrivacyAccidentDate = _rhs.PrivacyAccidentDate;
                changed = true;
            }

            // Same rule again for MaternityDate.
            if ((this.MaternityDate.HasValue ? (new Nullable<System.DateTime>(this.MaternityDate.Value.AddMilliseconds(-this.MaternityDate.Value.Millisecond))) : (default(Nullable<System.DateTime>)))
                != (_rhs.MaternityDate.HasValue ? (new Nullable<System.DateTime>(_rhs.MaternityDate.Value.AddMilliseconds(-_rhs.MaternityDate.Value.Millisecond))) : (default(Nullable<System.DateTime>))))
            {
                this.MaternityDate = _rhs.MaternityDate;
                changed = true;
            }

            if (this.CheckBeforeInvoicing != _rhs.CheckBeforeInvoicing)
            {
                this.CheckBeforeInvoicing = _rhs.CheckBeforeInvoicing;
                changed = true;
            }

            // Either side may be null here, since the constructor does not initialize
            // CheckComment; null against empty counts as a change.
            if (this.CheckComment != _rhs.CheckComment)
            {
                this.CheckComment = _rhs.CheckComment;
                changed = true;
            }

            if (this.PrescriptionSourceId != _rhs.PrescriptionSourceId)
            {
                this.PrescriptionSourceId = _rhs.PrescriptionSourceId;
                changed = true;
            }

            if (this.PathologyHistoryId != _rhs.PathologyHistoryId)
            {
                this.PathologyHistoryId = _rhs.PathologyHistoryId;
                changed = true;
            }

            if (this.UseVitaleCoverage != _rhs.UseVitaleCoverage)
            {
                this.UseVitaleCoverage = _rhs.UseVitaleCoverage;
                changed = true;
            }

            if (this.ADRiAmcSupportId != _rhs.ADRiAmcSupportId)
            {
                this.ADRiAmcSupportId = _rhs.ADRiAmcSupportId;
                changed = true;
            }

            if (this.IsParallelPrescriptionHadAuthorized != _rhs.IsParallelPrescriptionHadAuthorized)
            {
                this.IsParallelPrescriptionHadAuthorized = _rhs.IsParallelPrescriptionHadAuthorized;
                changed = true;
            }

            if (this.IgnoreADRiDatas != _rhs.IgnoreADRiDatas)
            {
                this.IgnoreADRiDatas = _rhs.IgnoreADRiDatas;
                changed = true;
            }

            if (this.State != _rhs.State)
            {
                this.State = _rhs.State;
                changed = true;
            }

            // When navigation is included, changed becomes true without comparing anything, so
            // this flag alone makes the method return true.
            if (_includeNavigationProperties)
            {
                changed = true;
                // Related objects and collection instances of _rhs are assigned by reference, so
                // both instances afterwards share the same Treatments, Dsis and other sets, and
                // edits through one are visible through the other.
                this.AmcSupport = _rhs.AmcSupport;
                this.AmoSupport = _rhs.AmoSupport;
                this.Patient = _rhs.Patient;
                this.Prescriber = _rhs.Prescriber;
                this.TreatmentWorkAccident = _rhs.TreatmentWorkAccident;
                this.Treatments = _rhs.Treatments;
                this.CopyPrescription = _rhs.CopyPrescription;
                this.SourcePrescription = _rhs.SourcePrescription;
                this.PathologyHistory = _rhs.PathologyHistory;
                this.Dsis = _rhs.Dsis;
                this.ADRiAmcSupport = _rhs.ADRiAmcSupport;
                this.RdvAssociations = _rhs.RdvAssociations;
            }

            return changed;
        }

        /// <summary>
        /// Three-way merge written into this instance: _historycalEntity is the common ancestor,
        /// _updatedEntity the incoming version and _editedEntity the local edit. For each scalar
        /// column the edited value wins only when the local side changed it and the incoming side
        /// did not; in every other case the incoming value is taken. The stamp columns, navigation
        /// links and OriginalPrescriptionId are not handled by the statements here, so whatever the
        /// base call does with them stands.
        /// </summary>
        protected override void Merge(Prescription _historycalEntity, Prescription _updatedEntity, Prescription _editedEntity)
        {
            base.Merge(_historycalEntity, _updatedEntity, _editedEntity);

            // Worked cases for this pattern: ancestor A, edited B, updated A gives B. Ancestor A,
            // edited A, updated C gives C. Ancestor A, edited B, updated C is a conflict and gives
            // C, so the incoming side wins. When all three agree, the updated value is written,
            // which equals the others.
            if (_historycalEntity.PatientId != _editedEntity.PatientId)
            {
                if (_historycalEntity.PatientId == _updatedEntity.PatientId)
                    this.PatientId = _editedEntity.PatientId;
                else
                    this.PatientId = _updatedEntity.PatientId;
            }
            else
                this.PatientId = _updatedEntity.PatientId;


            // Same rule for the coverage link ids. A null on one side against a Guid on another
            // counts as a difference.
            if (_historycalEntity.AmoSupportId != _editedEntity.AmoSupportId)
            {
                if (_historycalEntity.AmoSupportId == _updatedEntity.AmoSupportId)
                    this.AmoSupportId = _editedEntity.AmoSupportId;
                else
                    this.AmoSupportId = _updatedEntity.AmoSupportId;
            }
            else
                this.AmoSupportId = _updatedEntity.AmoSupportId;


            if (_historycalEntity.AmcSupportId != _editedEntity.AmcSupportId)
            {
                if (_historycalEntity.AmcSupportId == _updatedEntity.AmcSupportId)
                    this.AmcSupportId = _editedEntity.AmcSupportId;
                else
                    this.AmcSupportId = _updatedEntity.AmcSupportId;
            }
            else
                this.AmcSupportId = _updatedEntity.AmcSupportId;


            if (_historycalEntity.TreatmentWorkAccidentId != _editedEntity.TreatmentWorkAccidentId)
            {
                if (_historycalEntity.TreatmentWorkAccidentId == _updatedEntity.TreatmentWorkAccidentId)
                    this.TreatmentWorkAccidentId = _editedEntity.TreatmentWorkAccidentId;
                else
                    this.TreatmentWorkAccidentId = _updatedEntity.TreatmentWorkAccidentId;
            }
            else
                this.TreatmentWorkAccidentId = _updatedEntity.TreatmentWorkAccidentId;


            if (_historycalEntity.PrescriberId != _editedEntity.PrescriberId)
            {
                if (_historycalEntity.PrescriberId == _updatedEntity.PrescriberId)
                    this.PrescriberId = _editedEntity.PrescriberId;
                else
                    this.PrescriberId = _updatedEntity.PrescriberId;
            }
            else
                this.PrescriberId = _updatedEntity.PrescriberId;


            if (_historycalEntity.SecureType != _editedEntity.SecureType)
            {
                if (_historycalEntity.SecureType == _updatedEntity.SecureType)
                    this.SecureType = _editedEntity.SecureType;
                else
                    this.SecureType = _updatedEntity.SecureType;
            }
            else
                this.SecureType = _updatedEntity.SecureType;


            // Unlike InitWith and IsSame, dates here are compared exactly, milliseconds and ticks
            // included. An edit from 08:00:00.100 to 08:00:00.200 therefore counts as a local
            // change.
            if (_historycalEntity.PrescriptionDate != _editedEntity.PrescriptionDate)
            {
                if (_historycalEntity.PrescriptionDate == _updatedEntity.PrescriptionDate)
                    this.PrescriptionDate = _editedEntity.PrescriptionDate;
                else
                    this.PrescriptionDate = _updatedEntity.PrescriptionDate;
            }
            else
                this.PrescriptionDate = _updatedEntity.PrescriptionDate;


            if (_historycalEntity.AmcSupportSourceType != _editedEntity.AmcSupportSourceType)
            {
                if (_historycalEntity.AmcSupportSourceType == _updatedEntity.AmcSupportSourceType)
                    this.AmcSupportSourceType = _editedEntity.AmcSupportSourceType;
                else
                    this.AmcSupportSourceType = _updatedEntity.AmcSupportSourceType;
            }
            else
                this.AmcSupportSourceType = _updatedEntity.AmcSupportSourceType;


            if (_historycalEntity.IsolatedCare != _editedEntity.IsolatedCare)
            {
                if (_historycalEntity.IsolatedCare == _updatedEntity.IsolatedCare)
                    this.IsolatedCare = _editedEntity.IsolatedCare;
                else
                    this.IsolatedCare = _updatedEntity.IsolatedCare;
            }
            else
                this.IsolatedCare = _updatedEntity.IsolatedCare;


            if (_historycalEntity.TreatmentToRenew != _editedEntity.TreatmentToRenew)
            {
                if (_historycalEntity.TreatmentToRenew == _updatedEntity.TreatmentToRenew)
                    this.TreatmentToRenew = _editedEntity.TreatmentToRenew;
                else
                    this.TreatmentToRenew = _updatedEntity.TreatmentToRenew;
            }
            else
                this.TreatmentToRenew = _updatedEntity.TreatmentToRenew;


            if (_historycalEntity.TreatmentToRenewAsked != _editedEntity.TreatmentToRenewAsked)
            {
                if (_historycalEntity.TreatmentToRenewAsked == _updatedEntity.TreatmentToRenewAsked)
                    this.TreatmentToRenewAsked = _editedEntity.TreatmentToRenewAsked;
                else
                    this.TreatmentToRenewAsked = _updatedEntity.TreatmentToRenewAsked;
            }
            else
                this.TreatmentToRenewAsked = _updatedEntity.TreatmentToRenewAsked;


            if (_historycalEntity.TreatmentRenewed != _editedEntity.TreatmentRenewed)
            {
                if (_historycalEntity.TreatmentRenewed == _updatedEntity.TreatmentRenewed)
                    this.TreatmentRenewed = _editedEntity.TreatmentRenewed;
                else
                    this.TreatmentRenewed = _updatedEntity.TreatmentRenewed;
            }
            else
                this.TreatmentRenewed = _updatedEntity.TreatmentRenewed;


            if (_historycalEntity.SncfPrescriber != _editedEntity.SncfPrescriber)
            {
                if (_historycalEntity.SncfPrescriber == _updatedEntity.SncfPrescriber)
                    this.SncfPrescriber = _editedEntity.SncfPrescriber;
                else
                    this.SncfPrescriber = _updatedEntity.SncfPrescriber;
            }
            else
                this.SncfPrescriber = _updatedEntity.SncfPrescriber;


            if (_historycalEntity.SncfPrescriberAsked != _editedEntity.SncfPrescriberAsked)
            {
                if (_historycalEntity.SncfPrescriberAsked == _updatedEntity.SncfPrescriberAsked)
                    this.SncfPrescriberAsked = _editedEntity.SncfPrescriberAsked;
                else
                    this.SncfPrescriberAsked = _updatedEntity.SncfPrescriberAsked;
            }
            else
                this.SncfPrescriberAsked = _updatedEntity.SncfPrescriberAsked;


            if (_historycalEntity.AldForcing != _editedEntity.AldForcing)
            {
                if (_historycalEntity.AldForcing == _updatedEntity.AldForcing)
                    this.AldForcing = _editedEntity.AldForcing;
                else
                    this.AldForcing = _updatedEntity.AldForcing;
            }
            else
                this.AldForcing = _updatedEntity.AldForcing;


            if (_historycalEntity.AmoRightsForcing != _editedEntity.AmoRightsForcing)
            {
                if (_historycalEntity.AmoRightsForcing == _updatedEntity.AmoRightsForcing)
                    this.AmoRightsForcing = _editedEntity.AmoRightsForcing;
                else
                    this.AmoRightsForcing = _updatedEntity.AmoRightsForcing;
            }
            else
                this.AmoRightsForcing = _updatedEntity.AmoRightsForcing;


            if (_historycalEntity.AmoRightsForcingAsked != _editedEntity.AmoRightsForcingAsked)
            {
                if (_historycalEntity.AmoRightsForcingAsked == _updatedEntity.AmoRightsForcingAsked)
                    this.AmoRightsForcingAsked = _editedEntity.AmoRightsForcingAsked;
                else
                    this.AmoRightsForcingAsked = _updatedEntity.AmoRightsForcingAsked;
            }
            else
                this.AmoRightsForcingAsked = _updatedEntity.AmoRightsForcingAsked;


            if (_historycalEntity.AmcRightsForcing != _editedEntity.AmcRightsForcing)
            {
                if (_historycalEntity.AmcRightsForcing == _updatedEntity.AmcRightsForcing)
                    this.AmcRightsForcing = _editedEntity.AmcRightsForcing;
                else
                    this.AmcRightsForcing = _updatedEntity.AmcRightsForcing;
            }
            else
                this.AmcRightsForcing = _updatedEntity.AmcRightsForcing;


            if (_historycalEntity.AmcRightsForcingAsked != _editedEntity.AmcRightsForcingAsked)
            {
                if (_historycalEntity.AmcRightsForcingAsked == _updatedEntity.AmcRightsForcingAsked)
                    this.AmcRightsForcingAsked = _editedEntity.AmcRightsForcingAsked;
                else
                    this.AmcRightsForcingAsked = _updatedEntity.AmcRightsForcingAsked;
            }
            else
                this.AmcRightsForcingAsked = _updatedEntity.AmcRightsForcingAsked;


            if (_historycalEntity.AmoPayingThird != _editedEntity.AmoPayingThird)
            {
                if (_historycalEntity.AmoPayingThird == _updatedEntity.AmoPayingThird)
                    this.AmoPayingThird = _editedEntity.AmoPayingThird;
                else
                    this.AmoPayingThird = _updatedEntity.AmoPayingThird;
            }
            else
                this.AmoPayingThird = _updatedEntity.AmoPayingThird;


            if (_historycalEntity.AmcPayingThird != _editedEntity.AmcPayingThird)
            {
                if (_historycalEntity.AmcPayingThird == _updatedEntity.AmcPayingThird)
                    this.AmcPayingThird = _editedEntity.AmcPayingThird;
                else
                    this.AmcPayingThird = _updatedEntity.AmcPayingThird;
            }
            else
                this.AmcPayingThird = _updatedEntity.AmcPayingThird;


            if (_historycalEntity.PreventionFlag != _editedEntity.PreventionFlag)
            {
                if (_historycalEntity.PreventionFlag == _updatedEntity.PreventionFlag)
                    this.PreventionFlag = _editedEntity.PreventionFlag;
                else
                    this.PreventionFlag = _updatedEntity.PreventionFlag;
            }
            else
                this.PreventionFlag = _updatedEntity.PreventionFlag;


            // Strings use ordinal equality here too, so a local edit from empty to null counts as
            // a change and is kept when the incoming side left the ancestor value.
            if (_historycalEntity.PreventionQualifier != _editedEntity.PreventionQualifier)
            {
                if (_historycalEntity.PreventionQualifier == _updatedEntity.PreventionQualifier)
                    this.PreventionQualifier = _editedEntity.PreventionQualifier;
                else
                    this.PreventionQualifier = _updatedEntity.PreventionQualifier;
            }
            else
                this.PreventionQualifier = _updatedEntity.PreventionQualifier;


            if (_historycalEntity.PrescriptionAld != _editedEntity.PrescriptionAld)
            {
                if (_historycalEntity.PrescriptionAld == _updatedEntity.PrescriptionAld)
                    this.PrescriptionAld = _editedEntity.PrescriptionAld;
                else
                    this.PrescriptionAld = _updatedEntity.PrescriptionAld;
            }
            else
                this.PrescriptionAld = _updatedEntity.PrescriptionAld;


            if (_historycalEntity.PrescriptionAldAsked != _editedEntity.PrescriptionAldAsked)
            {
                if (_historycalEntity.PrescriptionAldAsked == _updatedEntity.PrescriptionAldAsked)
                    this.PrescriptionAldAsked = _editedEntity.PrescriptionAldAsked;
                else
                    this.PrescriptionAldAsked = _updatedEntity.PrescriptionAldAsked;
            }
            else
                this.PrescriptionAldAsked = _updatedEntity.PrescriptionAldAsked;


            if (_historycalEntity.SpecificExemption != _editedEntity.SpecificExemption)
            {
                if (_historycalEntity.SpecificExemption == _updatedEntity.SpecificExemption)
                    this.SpecificExemption = _editedEntity.SpecificExemption;
                else
                    this.SpecificExemption = _updatedEntity.SpecificExemption;
            }
            else
                this.SpecificExemption = _updatedEntity.SpecificExemption;


            if (_historycalEntity.SpecificExemptionCode != _editedEntity.SpecificExemptionCode)
            {
                if (_historycalEntity.SpecificExemptionCode == _updatedEntity.SpecificExemptionCode)
                    this.SpecificExemptionCode = _editedEntity.SpecificExemptionCode;
                else
                    this.SpecificExemptionCode = _updatedEntity.SpecificExemptionCode;
            }
            else
                this.SpecificExemptionCode = _updatedEntity.SpecificExemptionCode;


            if (_historycalEntity.RiskType != _editedEntity.RiskType)
            {
                if (_historycalEntity.RiskType == _updatedEntity.RiskType)
                    this.RiskType = _editedEntity.RiskType;
                else
                    this.RiskType = _updatedEntity.RiskType;
            }
            else
                this.RiskType = _updatedEntity.RiskType;


            // Exact comparison as for PrescriptionDate, with null equal only to null.
            if (_historycalEntity.PrivacyAccidentDate != _editedEntity.PrivacyAccidentDate)
            {
                if (_historycalEntity.PrivacyAccidentDate == _updatedEntity.PrivacyAccidentDate)
                    this.PrivacyAccidentDate = _editedEntity.PrivacyAccidentDate;
                else
                    this.PrivacyAccidentDate = _updatedEntity.PrivacyAccidentDate;
            }
            else
                this.PrivacyAccidentDate = _updatedEntity.PrivacyAccidentDate;


            if (_historycalEntity.MaternityDate != _editedEntity.MaternityDate)
            {
                if (_historycalEntity.MaternityDate == _updatedEntity.MaternityDate)
                    this.MaternityDate = _editedEntity.MaternityDate;
                else
                    this.MaternityDate = _updatedEntity.MaternityDate;
            }
            else
                this.MaternityDate = _updatedEntity.MaternityDate;


            if (_historycalEntity.CheckBeforeInvoicing != _editedEntity.CheckBeforeInvoicing)
            {
                if (_historycalEntity.CheckBeforeInvoicing == _updatedEntity.CheckBeforeInvoicing)
                    this.CheckBeforeInvoicing = _editedEntity.CheckBeforeInvoicing;
                else
                    this.CheckBeforeInvoicing = _updatedEntity.CheckBeforeInvoicing;
            }
            else
                this.CheckBeforeInvoicing = _updatedEntity.CheckBeforeInvoicing;


            if (_historycalEntity.CheckComment != _editedEntity.CheckComment)
            {
                if (_historycalEntity.CheckComment == _updatedEntity.CheckComment)
                    this.CheckComment = _editedEntity.CheckComment;
                else
                    this.CheckComment = _updatedEntity.CheckComment;
            }
            else
                this.CheckComment = _updatedEntity.CheckComment;


            if (_historycalEntity.PrescriptionSourceId != _editedEntity.PrescriptionSourceId)
            {
                if (_historycalEntity.PrescriptionSourceId == _updatedEntity.PrescriptionSourceId)
                    this.PrescriptionSourceId = _editedEntity.PrescriptionSourceId;
                else
                    this.PrescriptionSourceId = _updatedEntity.PrescriptionSourceId;
            }
            else
                this.PrescriptionSourceId = _updatedEntity.PrescriptionSourceId;


            if (_historycalEntity.PathologyHistoryId != _editedEntity.PathologyHistoryId)
            {
                if (_historycalEntity.PathologyHistoryId == _updatedEntity.PathologyHistoryId)
                    this.PathologyHistoryId = _editedEntity.PathologyHistoryId;
                else
                    this.PathologyHistoryId = _updatedEntity.PathologyHistoryId;
            }
            else
                this.PathologyHistoryId = _updatedEntity.PathologyHistoryId;


            if (_historycalEntity.UseVitaleCoverage != _editedEntity.UseVitaleCoverage)
            {
                if (_historycalEntity.UseVitaleCoverage == _updatedEntity.UseVitaleCoverage)
                    this.UseVitaleCoverage = _editedEntity.UseVitaleCoverage;
                else
                    this.UseVitaleCoverage = _updatedEntity.UseVitaleCoverage;
            }
            else
                this.UseVitaleCoverage = _updatedEntity.UseVitaleCoverage;


            if (_historycalEntity.ADRiAmcSupportId != _editedEntity.ADRiAmcSupportId)
            {
                if (_historycalEntity.ADRiAmcSupportId == _updatedEntity.ADRiAmcSupportId)
                    this.ADRiAmcSupportId = _editedEntity.ADRiAmcSupportId;
                else
                    this.ADRiAmcSupportId = _updatedEntity.ADRiAmcSupportId;
            }
            else
                this.ADRiAmcSupportId = _updatedEntity.ADRiAmcSupportId;


            if (_historycalEntity.IsParallelPrescriptionHadAuthorized != _editedEntity.IsParallelPrescriptionHadAuthorized)
            {
                if (_historycalEntity.IsParallelPrescriptionHadAuthorized == _updatedEntity.IsParallelPrescriptionHadAuthorized)
                    this.IsParallelPrescriptionHadAuthorized = _editedEntity.IsParallelPrescriptionHadAuthorized;
                else
                    this.IsParallelPrescriptionHadAuthorized = _updatedEntity.IsParallelPrescriptionHadAuthorized;
            }
            else
                this.IsParallelPrescriptionHadAuthorized = _updatedEntity.IsParallelPrescriptionHadAuthorized;


            if (_historycalEntity.IgnoreADRiDatas != _editedEntity.IgnoreADRiDatas)
            {
                if (_historycalEntity.IgnoreADRiDatas == _updatedEntity.IgnoreADRiDatas)
                    this.IgnoreADRiDatas = _editedEntity.IgnoreADRiDatas;
                else
                    this.IgnoreADRiDatas = _updatedEntity.IgnoreADRiDatas;
            }
            else
                this.IgnoreADRiDatas = _updatedEntity.IgnoreADRiDatas;


            // State follows the same rule: a local state change survives only when the incoming
            // version kept the ancestor's state.
            if (_historycalEntity.State != _editedEntity.State)
            {
                if (_historycalEntity.State == _updatedEntity.State)
                    this.State = _editedEntity.State;
                else
                    this.State = _updatedEntity.State;
            }
            else
                this.State = _updatedEntity.State;
        }

        /// <summary>
        /// Returns false at the first difference, and true only when the base check and every
        /// checked column agree. The four stamp columns are compared only when
        /// _includeMedicalProperties is set. Navigation links and OriginalPrescriptionId are never
        /// compared.
        /// </summary>
        public override bool IsSame(Prescription _rhs, bool _includeMedicalProperties)
        {
            var same = base.IsSame(_rhs, _includeMedicalProperties);
            // Stops before any column check when the base already reports a difference.
            if (!same) return false;

            if (_includeMedicalProperties)
            {
                if (this.PrescriptionId != _rhs.PrescriptionId)
                    return false;

                // Same rule as InitWith: null against a non-null array differs, two nulls are
                // equal, and two arrays are compared by content.
                if ((this.PrescriptionTs == null && _rhs.PrescriptionTs != null) || (this.PrescriptionTs != null && _rhs.PrescriptionTs == null))
                    return false;
                else if (this.PrescriptionTs != null && _rhs.PrescriptionTs != null && !this.PrescriptionTs.SequenceEqual(_rhs.PrescriptionTs))
                    return false;

                // Compared exactly here, empty Guid included, whereas InitWith skips an empty
                // incoming user stamp. After InitWith from a _rhs whose stamp is empty, IsSame
                // with medical properties can still return false.
                if (this.PrescriptionUs != _rhs.PrescriptionUs)
                    return false;

                // Same whole-millisecond rule as InitWith, so stamps that differ only in their
                // milliseconds compare as the same.
                if ((this.PrescriptionDt.AddMilliseconds(-this.PrescriptionDt.Millisecond))
                    != (_rhs.PrescriptionDt.AddMilliseconds(-_rhs.PrescriptionDt.Millisecond)))
                    return false;
            }

            // The remaining columns are checked regardless of the flag, in the same order InitWith
            // copies them.
            if (this.PatientId != _rhs.PatientId)
                return false;

            if (this.AmoSupportId != _rhs.AmoSupportId)
                return false;

            if (this.AmcSupportId != _rhs.AmcSupportId)
                return false;

            if (this.TreatmentWorkAccidentId != _rhs.TreatmentWorkAccidentId)
                return false;

            if (this.PrescriberId != _rhs.PrescriberId)
                return false;

            if (this.SecureType != _rhs.SecureType)
                return false;

            // Both null is equal, one null differs, and otherwise values are compared with whole
            // milliseconds removed.
            if ((this.PrescriptionDate.HasValue ? (new Nullable<System.DateTime>(this.PrescriptionDate.Value.AddMilliseconds(-this.PrescriptionDate.Value.Millisecond))) : (default(Nullable<System.DateTime>)))
                    != (_rhs.PrescriptionDate.HasValue ? (new Nullable<System.DateTime>(_rhs.PrescriptionDate.Value.AddMilliseconds(-_rhs.PrescriptionDate.Value.Millisecond))) : (default(Nullable<System.DateTime>))))
                return false;

            if (this.AmcSupportSourceType != _rhs.AmcSupportSourceType)
                return false;

            if (this.IsolatedCare != _rhs.IsolatedCare)
                return false;

            if (this.TreatmentToRenew != _rhs.TreatmentToRenew)
                return false;

            if (this.TreatmentToRenewAsked != _rhs.TreatmentToRenewAsked)
                return false;

            if (this.TreatmentRenewed != _rhs.TreatmentRenewed)
                return false;

            if (this.SncfPrescriber != _rhs.SncfPrescriber)
                return false;

            if (this.SncfPrescriberAsked != _rhs.SncfPrescriberAsked)
                return false;

            if (this.AldForcing != _rhs.AldForcing)
                return false;

            if (this.AmoRightsForcing != _rhs.AmoRightsForcing)
                return false;

            if (this.AmoRightsForcingAsked != _rhs.AmoRightsForcingAsked)
                return false;

            if (this.AmcRightsForcing != _rhs.AmcRightsForcing)
                return false;

            if (this.AmcRightsForcingAsked != _rhs.AmcRightsForcingAsked)
                return false;

            if (this.AmoPayingThird != _rhs.AmoPayingThird)
                return false;

            if (this.AmcPayingThird != _rhs.AmcPayingThird)
                return false;

            if (this.PreventionFlag != _rhs.PreventionFlag)
                return false;

            // Ordinal string equality, so null and an empty string differ.
            if (this.PreventionQualifier != _rhs.PreventionQualifier)
                return false;

            if (this.PrescriptionAld != _rhs.PrescriptionAld)
                return false;

            if (this.PrescriptionAldAsked != _rhs.PrescriptionAldAsked)
                return false;

            if (this.SpecificExemption != _rhs.SpecificExemption)
                return false;

            if (this.SpecificExemptionCode != _rhs.SpecificExemptionCode)
                return false;

            if (this.RiskType != _rhs.RiskType)
                return false;

            if ((this.PrivacyAccidentDate.HasValue ? (new Nullable<System.DateTime>(this.PrivacyAccidentDate.Value.AddMilliseconds(-this.PrivacyAccidentDate.Value.Millisecond))) : (default(Nullable<System.DateTime>)))
                    != (_rhs.PrivacyAccidentDate.HasValue ? (new Nullable<System.DateTime>(_rhs.PrivacyAccidentDate.Value.AddMilliseconds(-_rhs.PrivacyAccidentDate.Value.Millisecond))) : (default(Nullable<System.DateTime>))))
                return false;

            if ((this.MaternityDate.HasValue ? (new Nullable<System.DateTime>(this.MaternityDate.Value.AddMilliseconds(-this.MaternityDate.Value.Millisecond))) : (default(Nullable<System.DateTime>)))
                    != (_rhs.MaternityDate.HasValue ? (new Nullable<System.DateTime>(_rhs.MaternityDate.Value.AddMilliseconds(-_rhs.MaternityDate.Value.Millisecond))) : (default(Nullable<System.DateTime>))))
                return false;

            if (this.CheckBeforeInvoicing != _rhs.CheckBeforeInvoicing)
                return false;

            if (this.CheckComment != _rhs.CheckComment)
                return false;

            if (this.PrescriptionSourceId != _rhs.PrescriptionSourceId)
                return false;

            if (this.PathologyHistoryId != _rhs.PathologyHistoryId)
                return false;

            if (this.UseVitaleCoverage != _rhs.UseVitaleCoverage)
                return false;

            if (this.ADRiAmcSupportId != _rhs.ADRiAmcSupportId)
                return false;

            if (this.IsParallelPrescriptionHadAuthorized != _rhs.IsParallelPrescriptionHadAuthorized)
                return false;

            if (this.IgnoreADRiDatas != _rhs.IgnoreADRiDatas)
                return false;

            if (this.State != _rhs.State)
                return false;

            // Reached only when none of the checks above found a difference.
            return true;
        }
        

        /// <summary>
        /// Primary identity, also exposed to the base as Id.
        /// </summary>
        public System.Guid PrescriptionId { get; set; }

        /// <summary>
        /// Row-version bytes, exposed as TimeStampDatas and compared by content in InitWith and
        /// IsSame.
        /// </summary>
        public System.Byte[] PrescriptionTs { get; set; }

        public System.Guid PrescriptionUs { get; set; }

        /// <summary>
        /// Stamp date exposed as TimeStamp.
        /// </summary>
        public System.DateTime PrescriptionDt { get; set; }
        
        /// <summary>
        /// Non-nullable id for the Patient link; the Patient entry in NavigationProperties writes
        /// back into it.
        /// </summary>
        public System.Guid PatientId { get; set; }

        /// <summary>
        /// Non-nullable id paired with the AmoSupport reference.
        /// </summary>
        public System.Guid AmoSupportId { get; set; }

        /// <summary>
        /// Nullable id paired with the AmcSupport reference, so a prescription can have no
        /// AmcSupportId at all.
        /// </summary>
        public System.Guid? AmcSupportId { get; set; }

        public System.Guid? TreatmentWorkAccidentId { get; set; }
               
        public System.Guid? PrescriberId { get; set; }

        public eSecureType SecureType { get; set; }

        /// <summary>
        /// Nullable date compared with milliseconds stripped in InitWith and IsSame, but exactly in
        /// Merge.
        /// </summary>
        public System.DateTime? PrescriptionDate { get; set; }

        public eRightsSupportType AmcSupportSourceType { get; set; }

        /// <summary>
        /// Tri-state flag: every comparison in this class treats null, true and false as three
        /// distinct values.
        /// </summary>
        public bool? IsolatedCare { get; set; }

        public System.Boolean TreatmentToRenew { get; set; }

        public System.Boolean TreatmentToRenewAsked { get; set; }

        public System.Boolean TreatmentRenewed { get; set; }

        public System.Boolean SncfPrescriber { get; set; }

        public System.Boolean SncfPrescriberAsked { get; set; }

        public System.Boolean AldForcing { get; set; }

        public System.Boolean AmoRightsForcing { get; set; }

        public System.Boolean AmoRightsForcingAsked { get; set; }

        public System.Boolean AmcRightsForcing { get; set; }

        public System.Boolean AmcRightsForcingAsked { get; set; }

        public System.Boolean AmoPayingThird { get; set; }

        public System.Boolean AmcPayingThird { get; set; }

        public System.Boolean PreventionFlag { get; set; }

        /// <summary>
        /// Setting ConvertEmptyStringToNull to false keeps an empty input as an empty string in
        /// data-annotation based binding. The constructor also starts this value as empty.
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public System.String PreventionQualifier { get; set; }

        public System.Boolean PrescriptionAld { get; set; }

        public System.Boolean PrescriptionAldAsked { get; set; }

        public System.Boolean SpecificExemption { get; set; }

        /// <summary>
        /// Same attribute and same empty-string start as PreventionQualifier.
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public System.String SpecificExemptionCode { get; set; }

        public eRiskType RiskType { get; set; }

        public System.DateTime? PrivacyAccidentDate { get; set; }

        public System.DateTime? MaternityDate { get; set; }

        public bool CheckBeforeInvoicing { get; set; }

        /// <summary>
        /// Same attribute, but unlike the other two strings, the constructor leaves this one null.
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public System.String CheckComment { get; set; }
        
        public System.Guid? PrescriptionSourceId { get; set; }

        public System.Guid? PathologyHistoryId { get; set; }

        /// <summary>
        /// Another tri-state flag, compared and merged with null as its own value.
        /// </summary>
        public bool? UseVitaleCoverage { get; set; }
        
        /// <summary>
        /// Id paired with ADRiAmcSupport, a second AmcSupport link kept apart from AmcSupportId.
        /// </summary>
        public System.Guid? ADRiAmcSupportId { get; set; }

        public bool IsParallelPrescriptionHadAuthorized { get; set; }

        public bool? IgnoreADRiDatas { get; set; }

        public ePrescriptionState State { get; set; }


        /// <summary>
        /// Ignore keeps this object reference out of the SQLite columns; only AmcSupportId is
        /// stored.
        /// </summary>
        [Ignore()]
        public AmcSupport AmcSupport { get; set; }

        [Ignore()]
        public AmoSupport AmoSupport { get; set; }

        [Ignore()]
        public Patient Patient { get; set; }

        [Ignore()]
        public Prescriber Prescriber { get; set; }

        [Ignore()]
        public TreatmentWorkAccident TreatmentWorkAccident { get; set; }

        /// <summary>
        /// The setter is private, so within this class only the constructor and InitWith replace
        /// the collection instance.
        /// </summary>
        [Ignore()]
        public ICollection<Treatment> Treatments { get; private set; }

        [Ignore()]
        public ICollection<Prescription> CopyPrescription { get; private set; }

        [Ignore()]
        public ICollection<Prescription> SourcePrescription { get; private set; }

        [Ignore()]
        public PathologyHistory PathologyHistory { get; set; }

        [Ignore()]
        public ICollection<Dsi> Dsis { get; private set; }

        /// <summary>
        /// Second AmcSupport reference, stored through ADRiAmcSupportId rather than AmcSupportId.
        /// </summary>
        [Ignore()]
        public AmcSupport ADRiAmcSupport { get; set; }

        [Ignore()]
        public ICollection<RdvAssociation> RdvAssociations { get; private set; }


        /// <summary>
        /// Builds a new array on every read, listing the five collections so the base can walk all
        /// child collections generically. The array holds the current instances, so collections
        /// swapped in by InitWith show up on the next read.
        /// </summary>
        protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections { get { return new IEnumerable<IStructuredEntity>[] { this.Treatments, this.CopyPrescription, this.SourcePrescription, this.Dsis, this.RdvAssociations }; } }
        /// <summary>
        /// One entry per single-object link, seven in all. Each entry holds a setter that casts the
        /// entity to its type, a getter, and a setter for the matching id column. A new array and
        /// new closures, all capturing this instance, are built on every read.
        /// </summary>
        protected override IEnumerable<NavigationProperty> NavigationProperties { get { return new NavigationProperty[] { 
            new NavigationProperty(e => this.AmcSupport = (AmcSupport)e, () => this.AmcSupport, id => this.AmcSupportId = id), 
            new NavigationProperty(e => this.AmoSupport = (AmoSupport)e, () => this.AmoSupport, id => this.AmoSupportId = id), 
            new NavigationProperty(e => this.Patient = (Patient)e, () => this.Patient, id => this.PatientId = id), 
            new NavigationProperty(e => this.Prescriber = (Prescriber)e, () => this.Prescriber, id => this.PrescriberId = id), 
            new NavigationProperty(e => this.TreatmentWorkAccident = (TreatmentWorkAccident)e, () => this.TreatmentWorkAccident, id => this.TreatmentWorkAccidentId = id), 
            new NavigationProperty(e => this.PathologyHistory = (PathologyHistory)e, () => this.PathologyHistory, id => this.PathologyHistoryId = id), 
            new NavigationProperty(e => this.ADRiAmcSupport = (AmcSupport)e, () => this.ADRiAmcSupport, id => this.ADRiAmcSupportId = id)}; } }

        /// <summary>
        /// Plain settable value with no Ignore attribute. The copy constructor, InitWith, Merge and
        /// IsSame all leave it out, so they neither copy, merge nor compare it.
        /// </summary>
        public System.Guid? OriginalPrescriptionId { get; set; }
    }
}
