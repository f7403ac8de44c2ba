/*
 * Holds one invoice row for SQLite, with its foreign keys, amounts, codes and dates, plus
 * in-memory links to related entities that the table mapping skips. The base type's generic
 * identity and stamp members read and write the invoice's own columns. The constructors set
 * defaults and copy stored values. InitWith pulls values from another instance and reports whether
 * anything moved, Merge does a three-way merge against a common ancestor, and IsSame tests
 * equality field by field. Dates are compared without their millisecond component in InitWith and
 * IsSame, but exactly in Merge.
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
    /// A working document to create an invoice (or a regularization) and send it to the rights organization (AMO or AMC).
    /// </summary>
    [Table("Invoice")]
    public class Invoice : EvbeTecMobileObject<Invoice>
    {
        #region Entity overrides

        /// <summary>
        /// Generic identifier, mapped on the invoice ID.
        /// </summary>
        [Ignore]
        public override Guid Id
        {
            // Id has no storage of its own: reading or writing it goes straight to InvoiceId. The
            // [Ignore] attribute keeps SQLite from mapping it as a second column, so the key
            // exists only once in the table.
            get { return InvoiceId; }
            set { InvoiceId = value; }
        }

        /// <summary>
        /// Generic time stamp data, mapped on the invoice time stamp.
        /// </summary>
        [Ignore]
        public override byte[] TimeStampDatas
        {
            // The generic stamp bytes are the InvoiceTs array itself. The getter hands out the
            // same array reference, so writing into the returned bytes changes this invoice's
            // stamp.
            get { return InvoiceTs; }
            set { InvoiceTs = value; }
        }

        /// <summary>
        /// Generic time stamp, mapped on the invoice edition time.
        /// </summary>
        [Ignore]
        public override DateTime TimeStamp
        {
            // TimeStamp reads and writes InvoiceDt. InitWith and IsSame drop the millisecond
            // component when comparing InvoiceDt, so a stamp set through this property counts as
            // changed only when a coarser part differs.
            get { return InvoiceDt; }
            set { InvoiceDt = value; }
        }

        /// <summary>
        /// Generic user stamp, mapped on the user that last modified the invoice.
        /// </summary>
        [Ignore]
        public override Guid UserStamp
        {
            // UserStamp is backed by InvoiceUs. InitWith skips a source whose InvoiceUs is
            // Guid.Empty, so an empty user stamp on the source side never clears the value held
            // here.
            get { return InvoiceUs; }
            set { InvoiceUs = value; }
        }

        /// <summary>
        /// The medical type of this object.
        /// </summary>
        [Ignore]
        public override eMedicalType MedicalType
        {
            // The kind is fixed for the type and has no setter, so it cannot vary per row;
            // [Ignore] keeps it out of the table.
            get { return eMedicalType.Invoice; }
        }

        /// <summary>
        /// An invoice always contains health data.
        /// </summary>
        [Ignore]
        public override bool ContainsHealthData
        {
            // The getter returns true unconditionally, so every invoice instance reports that it
            // carries health data, whatever its fields contain.
            get { return true; }
        }

        #endregion

        #region Initialization

        /// <summary>
        /// Initializes empty lists for all the navigation collections, thus avoiding the need for parent objects to do it.
        /// </summary>
        public Invoice()
        {
            // String columns start as empty strings rather than null. The comparisons in InitWith,
            // Merge and IsSame use ordinal string equality, where null and "" differ. A fresh
            // invoice and one whose strings were left null would therefore never compare as the
            // same. The DisplayFormat attributes on these properties ask data annotations not to
            // turn an empty string back into null.
            AmoCoverageText = "";
            ExemptionCode = "";
            SelectedConventionCompositeKey = "";
            StsIdentifier = "";
            StsVersion = "";
            AmcFormulaCode = "";
            AmcFormulaText = "";
            AmcFormulaExpression = "";
            AmcFormulaParams = "";
            AmcForcingCode = "";
            AmoForcingCode = "";

            // Added to get correct JSON deserialization and comparison in the tests.
            InvoiceDate = new DateTime(1899, 12, 31);
            // The remaining non-nullable dates get the same placeholder as InvoiceDate instead of
            // DateTime.MinValue. InvoiceDt is not set here and stays at default(DateTime). The
            // nullable dates (PrivacyAccidentDate, MaternityDate and CancellationDate) stay null.
            RightsReferenceDate = new DateTime(1899, 12, 31);
            PrescriptionDate = new DateTime(1899, 12, 31);
            PeriodBegin = new DateTime(1899, 12, 31);
            PeriodEnd = new DateTime(1899, 12, 31);

            // The navigation collections start as empty hash sets with private setters. Outside
            // code can add to them, but only this class can replace them. The copy constructor
            // relies on these empty sets, because it copies no navigation data. A HashSet uses
            // each element's Equals and GetHashCode, so adding an element equal to one already
            // present leaves the set unchanged.
            FseDres = new HashSet<FseDre>();
            InvoiceItems = new HashSet<InvoiceItem>();
            Writings = new HashSet<Writing>();
            Assets = new HashSet<Invoice>();
            WritingLines = new HashSet<WritingLine>();
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="_rhs">A parent object that needs moving to the mobile side.</param>
        public Invoice(Invoice _rhs)
            : this()
        {
            // The chained parameterless constructor has already filled in the defaults, and the
            // lines below overwrite the stored columns with the source's values. Navigation
            // references and collections are not copied, so the new object keeps null links and
            // its own empty sets. A null _rhs throws NullReferenceException at its first member
            // access.
            InvoiceId = _rhs.InvoiceId;
            // Right after this(), InvoiceTs is still null. A non-null source stamp is therefore
            // taken by reference, as the same array and not a copy, so both invoices share one
            // byte array. A null source stamp leaves this one null.
            if ((InvoiceTs == null && _rhs.InvoiceTs != null) || (InvoiceTs != null && _rhs.InvoiceTs == null))
                InvoiceTs = _rhs.InvoiceTs;
            else if (_rhs.InvoiceTs != null && InvoiceTs != null && !InvoiceTs.SequenceEqual(_rhs.InvoiceTs))
                InvoiceTs = _rhs.InvoiceTs;
            // User and edit-time stamps are copied as they are, Guid.Empty included. InitWith, by
            // contrast, ignores an empty source user.
            InvoiceUs = _rhs.InvoiceUs;
            InvoiceDt = _rhs.InvoiceDt;
            // Foreign keys are copied as values only. The matching objects (Hp, Patient,
            // PatientParent and the others) stay null on the copy until someone sets them.
            HpId = _rhs.HpId;
            PatientId = _rhs.PatientId;
            ParentId = _rhs.ParentId;
            StructureId = _rhs.StructureId;
            AmoSupportId = _rhs.AmoSupportId;
            AmcSupportId = _rhs.AmcSupportId;
            TreatmentWorkAccidentId = _rhs.TreatmentWorkAccidentId;
            PrescriberId = _rhs.PrescriberId;
            // Invoice state and transmission settings are enums, so they are copied by value.
            // Later edits to the source do not reach the copy.
            State = _rhs.State;
            SecureType = _rhs.SecureType;
            FlowType = _rhs.FlowType;
            AmcFlowType = _rhs.AmcFlowType;
            SupportingDocument = _rhs.SupportingDocument;
            // Dates are copied at full precision, placeholder values included. A source still
            // holding the constructor placeholder passes that placeholder on unchanged.
            InvoiceDate = _rhs.InvoiceDate;
            InvoiceNumber = _rhs.InvoiceNumber;
            RightsReferenceDate = _rhs.RightsReferenceDate;
            PrescriptionDate = _rhs.PrescriptionDate;
            SncfPrescriber = _rhs.SncfPrescriber;
            IsolatedItems = _rhs.IsolatedItems;
            CoverageCode = _rhs.CoverageCode;
            AmoCoverageText = _rhs.AmoCoverageText;
            LocalPlan = _rhs.LocalPlan;
            RiskType = _rhs.RiskType;
            ExemptionCode = _rhs.ExemptionCode;
            // Nullable dates keep their null state. A source with no MaternityDate yields a copy
            // with none, not the placeholder used for non-nullable dates.
            PrivacyAccidentDate = _rhs.PrivacyAccidentDate;
            MaternityDate = _rhs.MaternityDate;
            AmoPayingThird = _rhs.AmoPayingThird;
            AmcPayingThird = _rhs.AmcPayingThird;
            PeriodBegin = _rhs.PeriodBegin;
            PeriodEnd = _rhs.PeriodEnd;
            // The rate and monetary totals are copied as stored. Nothing here recomputes or checks
            // the TotalAmount breakdown described on the properties, so the copy holds exactly the
            // source's figures.
            AmoRate = _rhs.AmoRate;
            SmgAmount = _rhs.SmgAmount;
            TotalAmount = _rhs.TotalAmount;
            TotalAmo = _rhs.TotalAmo;
            TotalAmc = _rhs.TotalAmc;
            TotalPatient = _rhs.TotalPatient;
            TotalAmoMax = _rhs.TotalAmoMax;
            TotalAmcMax = _rhs.TotalAmcMax;
            TotalPatientToPay = _rhs.TotalPatientToPay;
            TotalAmcForcing = _rhs.TotalAmcForcing;
            // Strings are copied by reference, and .NET strings are immutable, so one invoice
            // cannot alter the other's text. A null source string replaces the empty-string
            // default set by this().
            SelectedConventionCompositeKey = _rhs.SelectedConventionCompositeKey;
            StsIdentifier = _rhs.StsIdentifier;
            StsVersion = _rhs.StsVersion;
            AmcFormulaSts = _rhs.AmcFormulaSts;
            AmcFormulaCode = _rhs.AmcFormulaCode;
            AmcFormulaText = _rhs.AmcFormulaText;
            AmcFormulaExpression = _rhs.AmcFormulaExpression;
            AmcFormulaParams = _rhs.AmcFormulaParams;
            AmcForcingCode = _rhs.AmcForcingCode;
            AmoForcingCode = _rhs.AmoForcingCode;
            // Signatory, cancellation and export links are copied as raw ids. The CanceledInvoice
            // object and the Assets set stay as this() left them.
            SignatoryHpId = _rhs.SignatoryHpId;
            CancellationDate = _rhs.CancellationDate;
            CanceledInvoiceId = _rhs.CanceledInvoiceId;
            InvoiceType = _rhs.InvoiceType;
            AccountingExportId = _rhs.AccountingExportId;
            CancellationReason = _rhs.CancellationReason;
        }

        /// <summary>
        /// Initializes the object with the specified values. Used when a member needs updating.
        /// </summary>
        /// <param name="_rhs">Given values.</param>
        /// <returns>True if the object has actually been updated.</returns>
        protected override bool InitWith(Invoice _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges)
        {
            // The base type runs first and its result seeds changes, so the method returns true if
            // either the base or any field below changed. Each block compares a field, assigns it
            // on difference and flags the change. _includeMedicalProperties adds the identity and
            // stamp columns, _includeTimeStampChanges decides whether a differing InvoiceTs counts
            // as a change, and _includeNavigationProperties adds the linked objects.
            bool changes = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);
            // Compare medical data only if needed.
            if (_includeMedicalProperties)
            {
                // Identity and stamp columns are synced only in medical mode. Outside it, this
                // object's key and stamps stay as they are even when the source differs.
                if (InvoiceId != _rhs.InvoiceId)
                {
                    InvoiceId = _rhs.InvoiceId;
                    changes = true;
                }
                // InvoiceTs is compared by content: first a null on exactly one side, then element
                // by element through SequenceEqual. In both cases the source array is taken by
                // reference, but the change counts only when _includeTimeStampChanges is true. Two
                // equal-length arrays that differ in their last byte, with the flag false, update
                // the stamp yet leave changes as it was.
                if ((InvoiceTs == null && _rhs.InvoiceTs != null) || (InvoiceTs != null && _rhs.InvoiceTs == null))
                {
                    InvoiceTs = _rhs.InvoiceTs;
                    changes |= _includeTimeStampChanges;
                }
                else if (_rhs.InvoiceTs != null && InvoiceTs != null && !InvoiceTs.SequenceEqual(_rhs.InvoiceTs))
                {
                    InvoiceTs = _rhs.InvoiceTs;
                    changes |= _includeTimeStampChanges;
                }
                // A source whose InvoiceUs is Guid.Empty is treated as carrying no user and is
                // skipped, so the local user stamp survives. IsSame makes no such exception and
                // reports the difference.
                if (InvoiceUs != _rhs.InvoiceUs && _rhs.InvoiceUs != Guid.Empty)
                {
                    InvoiceUs = _rhs.InvoiceUs;
                    changes = true;
                }
                // Edit times are compared after the whole-millisecond component is subtracted, so
                // they match at second precision plus any ticks below one millisecond. Example:
                // 10:15:30.400 locally and 10:15:30.950 in the source both reduce to 10:15:30.000,
                // so InvoiceDt keeps .400 and no change is flagged. 10:15:30.950 against
                // 10:15:31.020 reduces to :30 against :31, so the value is copied.
                if (InvoiceDt.AddMilliseconds(-InvoiceDt.Millisecond) != _rhs.InvoiceDt.AddMilliseconds(-_rhs.InvoiceDt.Millisecond))
                {
                    InvoiceDt = _rhs.InvoiceDt;
                    changes = true;
                }
            }
            // From here on the fields are synced whatever the flags say. Guid keys use value
            // equality, and for the nullable keys, null and Guid.Empty are different values, so a
            // source that switches between them counts as a change.
            if (HpId != _rhs.HpId)
            {
                HpId = _rhs.HpId;
                changes = true;
            }
            if (PatientId != _rhs.PatientId)
            {
                PatientId = _rhs.PatientId;
                changes = true;
            }
            if (ParentId != _rhs.ParentId)
            {
                ParentId = _rhs.ParentId;
                changes = true;
            }
            if (StructureId != _rhs.StructureId)
            {
                StructureId = _rhs.StructureId;
                changes = true;
            }
            if (AmoSupportId != _rhs.AmoSupportId)
            {
                AmoSupportId = _rhs.AmoSupportId;
                changes = true;
            }
            if (AmcSupportId != _rhs.AmcSupportId)
            {
                AmcSupportId = _rhs.AmcSupportId;
                changes = true;
            }
            if (TreatmentWorkAccidentId != _rhs.TreatmentWorkAccidentId)
            {
                TreatmentWorkAccidentId = _rhs.TreatmentWorkAccidentId;
                changes = true;
            }
            if (PrescriberId != _rhs.PrescriberId)
            {
                PrescriberId = _rhs.PrescriberId;
                changes = true;
            }
            // State and the flow settings are compared by their numeric enum values. A change of
            // invoice state alone is enough to make InitWith return true.
            if (State != _rhs.State)
            {
                State = _rhs.State;
                changes = true;
            }
            if (SecureType != _rhs.SecureType)
            {
                SecureType = _rhs.SecureType;
                changes = true;
            }
            if (FlowType != _rhs.FlowType)
            {
                FlowType = _rhs.FlowType;
                changes = true;
            }
            if (AmcFlowType != _rhs.AmcFlowType)
            {
                AmcFlowType = _rhs.AmcFlowType;
                changes = true;
            }
            if (SupportingDocument != _rhs.SupportingDocument)
            {
                SupportingDocument = _rhs.SupportingDocument;
                changes = true;
            }
            // InvoiceDate, RightsReferenceDate, PrescriptionDate, PeriodBegin and PeriodEnd use
            // the same millisecond-stripping comparison as InvoiceDt. A value still holding the
            // constructor placeholder compares equal only to that same placeholder.
            if (InvoiceDate.AddMilliseconds(-InvoiceDate.Millisecond) != _rhs.InvoiceDate.AddMilliseconds(-_rhs.InvoiceDate.Millisecond))
            {
                InvoiceDate = _rhs.InvoiceDate;
                changes = true;
            }
            if (InvoiceNumber != _rhs.InvoiceNumber)
            {
                InvoiceNumber = _rhs.InvoiceNumber;
                changes = true;
            }
            if (RightsReferenceDate.AddMilliseconds(-RightsReferenceDate.Millisecond) != _rhs.RightsReferenceDate.AddMilliseconds(-_rhs.RightsReferenceDate.Millisecond))
            {
                RightsReferenceDate = _rhs.RightsReferenceDate;
                changes = true;
            }
            if (PrescriptionDate.AddMilliseconds(-PrescriptionDate.Millisecond) != _rhs.PrescriptionDate.AddMilliseconds(-_rhs.PrescriptionDate.Millisecond))
            {
                PrescriptionDate = _rhs.PrescriptionDate;
                changes = true;
            }
            if (SncfPrescriber != _rhs.SncfPrescriber)
            {
                SncfPrescriber = _rhs.SncfPrescriber;
                changes = true;
            }
            // IsolatedItems is a nullable bool, so null, false and true are three distinct states
            // here. A source that moves from null to false is copied and counted as a change.
            if (IsolatedItems != _rhs.IsolatedItems)
            {
                IsolatedItems = _rhs.IsolatedItems;
                changes = true;
            }
            if (CoverageCode != _rhs.CoverageCode)
            {
                CoverageCode = _rhs.CoverageCode;
                changes = true;
            }
            if (AmoCoverageText != _rhs.AmoCoverageText)
            {
                AmoCoverageText = _rhs.AmoCoverageText;
                changes = true;
            }
            if (LocalPlan != _rhs.LocalPlan)
            {
                LocalPlan = _rhs.LocalPlan;
                changes = true;
            }
            if (RiskType != _rhs.RiskType)
            {
                RiskType = _rhs.RiskType;
                changes = true;
            }
            if (ExemptionCode != _rhs.ExemptionCode)
            {
                ExemptionCode = _rhs.ExemptionCode;
                changes = true;
            }
            // Nullable dates are reduced the same way only when they have a value; a missing value
            // stays null. Two nulls are equal, null differs from any date, and two dates follow
            // the millisecond rule, so 08:00:00.100 and 08:00:00.900 are equal.
            if ((PrivacyAccidentDate.HasValue ? PrivacyAccidentDate.Value.AddMilliseconds(-PrivacyAccidentDate.Value.Millisecond) : (DateTime?)null) != (_rhs.PrivacyAccidentDate.HasValue ? _rhs.PrivacyAccidentDate.Value.AddMilliseconds(-_rhs.PrivacyAccidentDate.Value.Millisecond) : (DateTime?)null))
            {
                PrivacyAccidentDate = _rhs.PrivacyAccidentDate;
                changes = true;
            }
            if ((MaternityDate.HasValue ? MaternityDate.Value.AddMilliseconds(-MaternityDate.Value.Millisecond) : (DateTime?)null) != (_rhs.MaternityDate.HasValue ? _rhs.MaternityDate.Value.AddMilliseconds(-_rhs.MaternityDate.Value.Millisecond) : (DateTime?)null))
            {
                MaternityDate = _rhs.MaternityDate;
                changes = true;
            }
            if (AmoPayingThird != _rhs.AmoPayingThird)
            {
                AmoPayingThird = _rhs.AmoPayingThird;
                changes = true;
            }
            if (AmcPayingThird != _rhs.AmcPayingThird)
            {
                AmcPayingThird = _rhs.AmcPayingThird;
                changes = true;
            }
            if (PeriodBegin.AddMilliseconds(-PeriodBegin.Millisecond) != _rhs.PeriodBegin.AddMilliseconds(-_rhs.PeriodBegin.Millisecond))
            {
                PeriodBegin = _rhs.PeriodBegin;
                changes = true;
            }
            if (PeriodEnd.AddMilliseconds(-PeriodEnd.Millisecond) != _rhs.PeriodEnd.AddMilliseconds(-_rhs.PeriodEnd.Millisecond))
            {
                PeriodEnd = _rhs.PeriodEnd;
                changes = true;
            }
            if (AmoRate != _rhs.AmoRate)
            {
                AmoRate = _rhs.AmoRate;
                changes = true;
            }
            // Amounts are decimals, whose equality is numeric and ignores trailing zeros. A source
            // value of 12.50 therefore does not replace a local 12.5, and no change is reported.
            // The totals are copied one by one, with no check that they still add up.
            if (SmgAmount != _rhs.SmgAmount)
            {
                SmgAmount = _rhs.SmgAmount;
                changes = true;
            }
            if (TotalAmount != _rhs.TotalAmount)
            {
                TotalAmount = _rhs.TotalAmount;
                changes = true;
            }
            if (TotalAmo != _rhs.TotalAmo)
            {
                TotalAmo = _rhs.TotalAmo;
                changes = true;
            }
            if (TotalAmc != _rhs.TotalAmc)
            {
                TotalAmc = _rhs.TotalAmc;
                changes = true;
            }
            if (TotalPatient != _rhs.TotalPatient)
            {
                TotalPatient = _rhs.TotalPatient;
                changes = true;
            }
            if (TotalAmoMax != _rhs.TotalAmoMax)
            {
                TotalAmoMax = _rhs.TotalAmoMax;
                changes = true;
            }
            if (TotalAmcMax != _rhs.TotalAmcMax)
            {
                TotalAmcMax = _rhs.TotalAmcMax;
                changes = true;
            }
            if (TotalPatientToPay != _rhs.TotalPatientToPay)
            {
                TotalPatientToPay = _rhs.TotalPatientToPay;
                changes = true;
            }
            if (TotalAmcForcing != _rhs.TotalAmcForcing)
            {
                TotalAmcForcing = _rhs.TotalAmcForcing;
                changes = true;
            }
            // String fields use ordinal, case-sensitive equality. "A" against "a" is a change, and
            // so is null against the empty string the constructor sets.
            if (SelectedConventionCompositeKey != _rhs.SelectedConventionCompositeKey)
            {
                SelectedConventionCompositeKey = _rhs.SelectedConventionCompositeKey;
                changes = true;
            }
            if (StsIdentifier != _rhs.StsIdentifier)
            {
                StsIdentifier = _rhs.StsIdentifier;
                changes = true;
            }
            if (StsVersion != _rhs.StsVersion)
            {
                StsVersion = _rhs.StsVersion;
                changes = true;
            }
            if (AmcFormulaSts != _rhs.AmcFormulaSts)
            {
                AmcFormulaSts = _rhs.AmcFormulaSts;
                changes = true;
            }
            if (AmcFormulaCode != _rhs.AmcFormulaCode)
            {
                AmcFormulaCode = _rhs.AmcFormulaCode;
                changes = true;
            }
            if (AmcFormulaText != _rhs.AmcFormulaText)
            {
                AmcFormulaText = _rhs.AmcFormulaText;
                changes = true;
            }
            if (AmcFormulaExpression != _rhs.AmcFormulaExpression)
            {
                AmcFormulaExpression = _rhs.AmcFormulaExpression;
                changes = true;
            }
            if (AmcFormulaParams != _rhs.AmcFormulaParams)
            {
                AmcFormulaParams = _rhs.AmcFormulaParams;
                changes = true;
            }
            if (AmcForcingCode != _rhs.AmcForcingCode)
            {
                AmcForcingCode = _rhs.AmcForcingCode;
                changes = true;
            }
            if (AmoForcingCode != _rhs.AmoForcingCode)
            {
                AmoForcingCode = _rhs.AmoForcingCode;
                changes = true;
            }
            if (SignatoryHpId != _rhs.SignatoryHpId)
            {
                SignatoryHpId = _rhs.SignatoryHpId;
                changes = true;
            }
            // CancellationDate follows the nullable-date rule. Clearing it on the source side,
            // from a value to null, is copied and flagged like any other change.
            if ((CancellationDate.HasValue ? CancellationDate.Value.AddMilliseconds(-CancellationDate.Value.Millisecond) : (DateTime?)null) != (_rhs.CancellationDate.HasValue ? _rhs.CancellationDate.Value.AddMilliseconds(-_rhs.CancellationDate.Value.Millisecond) : (DateTime?)null))
            {
                CancellationDate = _rhs.CancellationDate;
                changes = true;
            }
            if (CanceledInvoiceId != _rhs.CanceledInvoiceId)
            {
                CanceledInvoiceId = _rhs.CanceledInvoiceId;
                changes = true;
            }
            if (InvoiceType != _rhs.InvoiceType)
            {
                InvoiceType = _rhs.InvoiceType;
                changes = true;
            }
            if (AccountingExportId != _rhs.AccountingExportId)
            {
                AccountingExportId = _rhs.AccountingExportId;
                changes = true;
            }
            if (CancellationReason != _rhs.CancellationReason)
            {
                CancellationReason = _rhs.CancellationReason;
                changes = true;
            }

            // Linked objects are not compared at all. When they are requested, they are taken from
            // the source and changes is forced to true, even if every reference was already
            // identical.
            if (_includeNavigationProperties)
            {
                changes = true;
                AmcSupport = _rhs.AmcSupport;
                AmoSupport = _rhs.AmoSupport;
                // Collections are assigned by reference, replacing the sets the constructor
                // created. Afterwards this object and the source hold the same set instances, so
                // an item added through one is visible through the other. A null collection on the
                // source is taken as is.
                FseDres = _rhs.FseDres;
                PatientParent = _rhs.PatientParent;
                Patient = _rhs.Patient;
                Prescriber = _rhs.Prescriber;
                Structure = _rhs.Structure;
                InvoiceItems = _rhs.InvoiceItems;
                TreatmentWorkAccident = _rhs.TreatmentWorkAccident;
                Hp = _rhs.Hp;
                Writings = _rhs.Writings;
                SignatoryHp = _rhs.SignatoryHp;
                Assets = _rhs.Assets;
                CanceledInvoice = _rhs.CanceledInvoice;
                AccountingExport = _rhs.AccountingExport;
                WritingLines = _rhs.WritingLines;
            }
            // The result is false only when nothing counted as a change. That includes the case
            // where InvoiceTs was replaced while _includeTimeStampChanges was false, and the case
            // where an empty source user was skipped.
            return changes;
        }
        #endregion

        #region Sync

        /// <summary>
        /// Merges the changes when the history does not match.
        /// </summary>
        /// <param name="_historycalEntity">The last known common version.</param>
        /// <param name="_updatedEntity">Changes received from the server.</param>
        /// <param name="_editedEntity">Changes on the client side.</param>
        protected override void Merge(Invoice _historycalEntity, Invoice _updatedEntity, Invoice _editedEntity)
        {
            // The base merge runs first, then each field of this invoice is set from the three
            // versions. Only this object is written; the three arguments are only read. InvoiceId
            // and the stamp columns are not assigned by the lines of this method.
            base.Merge(_historycalEntity, _updatedEntity, _editedEntity);
            // Every line applies the same three-way rule. If the client edited the field (edited
            // differs from historical) and the server left it untouched (updated equals
            // historical), the client value wins; otherwise the server value is taken. Example
            // with InvoiceNumber: historical 10, edited 11, updated 10 gives 11. Historical 10,
            // edited 11, updated 12 gives 12, so on a conflict the server prevails. Historical 10,
            // edited 10, updated 12 gives 12.
            if (_historycalEntity.HpId != _editedEntity.HpId) { if (_historycalEntity.HpId == _updatedEntity.HpId) HpId = _editedEntity.HpId; else HpId = _updatedEntity.HpId; } else HpId = _updatedEntity.HpId;
            if (_historycalEntity.PatientId != _editedEntity.PatientId) { if (_historycalEntity.PatientId == _updatedEntity.PatientId) PatientId = _editedEntity.PatientId; else PatientId = _updatedEntity.PatientId; } else PatientId = _updatedEntity.PatientId;
            if (_historycalEntity.ParentId != _editedEntity.ParentId) { if (_historycalEntity.ParentId == _updatedEntity.ParentId) ParentId = _editedEntity.ParentId; else ParentId = _updatedEntity.ParentId; } else ParentId = _updatedEntity.ParentId;
            if (_historycalEntity.StructureId != _editedEntity.StructureId) { if (_historycalEntity.StructureId == _updatedEntity.StructureId) StructureId = _editedEntity.StructureId; else StructureId = _updatedEntity.StructureId; } else StructureId = _updatedEntity.StructureId;
            if (_historycalEntity.AmoSupportId != _editedEntity.AmoSupportId) { if (_historycalEntity.AmoSupportId == _updatedEntity.AmoSupportId) AmoSupportId = _editedEntity.AmoSupportId; else AmoSupportId = _updatedEntity.AmoSupportId; } else AmoSupportId = _updatedEntity.AmoSupportId;
            if (_historycalEntity.AmcSupportId != _editedEntity.AmcSupportId) { if (_historycalEntity.AmcSupportId == _updatedEntity.AmcSupportId) AmcSupportId = _editedEntity.AmcSupportId; else AmcSupportId = _updatedEntity.AmcSupportId; } else AmcSupportId = _updatedEntity.AmcSupportId;
            if (_historycalEntity.TreatmentWorkAccidentId != _editedEntity.TreatmentWorkAccidentId) { if (_historycalEntity.TreatmentWorkAccidentId == _updatedEntity.TreatmentWorkAccidentId) TreatmentWorkAccidentId = _editedEntity.TreatmentWorkAccidentId; else TreatmentWorkAccidentId = _updatedEntity.TreatmentWorkAccidentId; } else TreatmentWorkAccidentId = _updatedEntity.TreatmentWorkAccidentId;
            if (_historycalEntity.PrescriberId != _editedEntity.PrescriberId) { if (_historycalEntity.PrescriberId == _updatedEntity.PrescriberId) PrescriberId = _editedEntity.PrescriberId; else PrescriberId = _updatedEntity.PrescriberId; } else PrescriberId = _updatedEntity.PrescriberId;
            // State merges like every other field. A client-side state change survives only when
            // the server kept the historical state; when both sides changed it, the server's state
            // is kept.
            if (_historycalEntity.State != _editedEntity.State) { if (_historycalEntity.State == _updatedEntity.State) State = _editedEntity.State; else State = _updatedEntity.State; } else State = _updatedEntity.State;
            if (_historycalEntity.SecureType != _editedEntity.SecureType) { if (_historycalEntity.SecureType == _updatedEntity.SecureType) SecureType = _editedEntity.SecureType; else SecureType = _updatedEntity.SecureType; } else SecureType = _updatedEntity.SecureType;
            if (_historycalEntity.FlowType != _editedEntity.FlowType) { if (_historycalEntity.FlowType == _updatedEntity.FlowType) FlowType = _editedEntity.FlowType; else FlowType = _updatedEntity.FlowType; } else FlowType = _updatedEntity.FlowType;
            if (_historycalEntity.AmcFlowType != _editedEntity.AmcFlowType) { if (_historycalEntity.AmcFlowType == _updatedEntity.AmcFlowType) AmcFlowType = _editedEntity.AmcFlowType; else AmcFlowType = _updatedEntity.AmcFlowType; } else AmcFlowType = _updatedEntity.AmcFlowType;
            if (_historycalEntity.SupportingDocument != _editedEntity.SupportingDocument) { if (_historycalEntity.SupportingDocument == _updatedEntity.SupportingDocument) SupportingDocument = _editedEntity.SupportingDocument; else SupportingDocument = _updatedEntity.SupportingDocument; } else SupportingDocument = _updatedEntity.SupportingDocument;
            // Dates are compared here at full precision, unlike in InitWith and IsSame. Historical
            // 10:15:30.400 against edited 10:15:30.950 counts as a client edit, and if the server
            // kept .400, the edited value is taken.
            if (_historycalEntity.InvoiceDate != _editedEntity.InvoiceDate) { if (_historycalEntity.InvoiceDate == _updatedEntity.InvoiceDate) InvoiceDate = _editedEntity.InvoiceDate; else InvoiceDate = _updatedEntity.InvoiceDate; } else InvoiceDate = _updatedEntity.InvoiceDate;
            if (_historycalEntity.InvoiceNumber != _editedEntity.InvoiceNumber) { if (_historycalEntity.InvoiceNumber == _updatedEntity.InvoiceNumber) InvoiceNumber = _editedEntity.InvoiceNumber; else InvoiceNumber = _updatedEntity.InvoiceNumber; } else InvoiceNumber = _updatedEntity.InvoiceNumber;
            if (_historycalEntity.RightsReferenceDate != _editedEntity.RightsReferenceDate) { if (_historycalEntity.RightsReferenceDate == _updatedEntity.RightsReferenceDate) RightsReferenceDate = _editedEntity.RightsReferenceDate; else RightsReferenceDate = _updatedEntity.RightsReferenceDate; } else RightsReferenceDate = _updatedEntity.RightsReferenceDate;
            if (_historycalEntity.PrescriptionDate != _editedEntity.PrescriptionDate) { if (_historycalEntity.PrescriptionDate == _updatedEntity.PrescriptionDate) PrescriptionDate = _editedEntity.PrescriptionDate; else PrescriptionDate = _updatedEntity.PrescriptionDate; } else PrescriptionDate = _updatedEntity.PrescriptionDate;
            if (_historycalEntity.SncfPrescriber != _editedEntity.SncfPrescriber) { if (_historycalEntity.SncfPrescriber == _updatedEntity.SncfPrescriber) SncfPrescriber = _editedEntity.SncfPrescriber; else SncfPrescriber = _updatedEntity.SncfPrescriber; } else SncfPrescriber = _updatedEntity.SncfPrescriber;
            if (_historycalEntity.IsolatedItems != _editedEntity.IsolatedItems) { if (_historycalEntity.IsolatedItems == _updatedEntity.IsolatedItems) IsolatedItems = _editedEntity.IsolatedItems; else IsolatedItems = _updatedEntity.IsolatedItems; } else IsolatedItems = _updatedEntity.IsolatedItems;
            if (_historycalEntity.CoverageCode != _editedEntity.CoverageCode) { if (_historycalEntity.CoverageCode == _updatedEntity.CoverageCode) CoverageCode = _editedEntity.CoverageCode; else CoverageCode = _updatedEntity.CoverageCode; } else CoverageCode = _updatedEntity.CoverageCode;
            if (_historycalEntity.AmoCoverageText != _editedEntity.AmoCoverageText) { if (_historycalEntity.AmoCoverageText == _updatedEntity.AmoCoverageText) AmoCoverageText = _editedEntity.AmoCoverageText; else AmoCoverageText = _updatedEntity.AmoCoverageText; } else AmoCoverageText = _updatedEntity.AmoCoverageText;
            if (_historycalEntity.LocalPlan != _editedEntity.LocalPlan) { if (_historycalEntity.LocalPlan == _updatedEntity.LocalPlan) LocalPlan = _editedEntity.LocalPlan; else LocalPlan = _updatedEntity.LocalPlan; } else LocalPlan = _updatedEntity.LocalPlan;
            if (_historycalEntity.RiskType != _editedEntity.RiskType) { if (_historycalEntity.RiskType == _updatedEntity.RiskType) RiskType = _editedEntity.RiskType; else RiskType = _updatedEntity.RiskType; } else RiskType = _updatedEntity.RiskType;
            if (_historycalEntity.ExemptionCode != _editedEntity.ExemptionCode) { if (_historycalEntity.ExemptionCode == _updatedEntity.ExemptionCode) ExemptionCode = _editedEntity.ExemptionCode; else ExemptionCode = _updatedEntity.ExemptionCode; } else ExemptionCode = _updatedEntity.ExemptionCode;
            // Nullable dates use lifted equality: null equals null and differs from any date. A
            // client that cleared MaternityDate while the server kept the historical date
            // therefore ends with the date cleared.
            if (_historycalEntity.PrivacyAccidentDate != _editedEntity.PrivacyAccidentDate) { if (_historycalEntity.PrivacyAccidentDate == _updatedEntity.PrivacyAccidentDate) PrivacyAccidentDate = _editedEntity.PrivacyAccidentDate; else PrivacyAccidentDate = _updatedEntity.PrivacyAccidentDate; } else PrivacyAccidentDate = _updatedEntity.PrivacyAccidentDate;
            if (_historycalEntity.MaternityDate != _editedEntity.MaternityDate) { if (_historycalEntity.MaternityDate == _updatedEntity.MaternityDate) MaternityDate = _editedEntity.MaternityDate; else MaternityDate = _updatedEntity.MaternityDate; } else MaternityDate = _updatedEntity.MaternityDate;
            if (_historycalEntity.AmoPayingThird != _editedEntity.AmoPayingThird) { if (_historycalEntity.AmoPayingThird == _updatedEntity.AmoPayingThird) AmoPayingThird = _editedEntity.AmoPayingThird; else AmoPayingThird = _updatedEntity.AmoPayingThird; } else AmoPayingThird = _updatedEntity.AmoPayingThird;
            if (_historycalEntity.AmcPayingThird != _editedEntity.AmcPayingThird) { if (_historycalEntity.AmcPayingThird == _updatedEntity.AmcPayingThird) AmcPayingThird = _editedEntity.AmcPayingThird; else AmcPayingThird = _updatedEntity.AmcPayingThird; } else AmcPayingThird = _updatedEntity.AmcPayingThird;
            if (_historycalEntity.PeriodBegin != _editedEntity.PeriodBegin) { if (_historycalEntity.PeriodBegin == _updatedEntity.PeriodBegin) PeriodBegin = _editedEntity.PeriodBegin; else PeriodBegin = _updatedEntity.PeriodBegin; } else PeriodBegin = _updatedEntity.PeriodBegin;
            if (_historycalEntity.PeriodEnd != _editedEntity.PeriodEnd) { if (_historycalEntity.PeriodEnd == _updatedEntity.PeriodEnd) PeriodEnd = _editedEntity.PeriodEnd; else PeriodEnd = _updatedEntity.PeriodEnd; } else PeriodEnd = _updatedEntity.PeriodEnd;
            // Each amount merges on its own, so TotalAmount may come from one side and TotalAmo or
            // TotalPatient from the other. Nothing here recomputes totals, so the result can mix
            // figures from both versions.
            if (_historycalEntity.AmoRate != _editedEntity.AmoRate) { if (_historycalEntity.AmoRate == _updatedEntity.AmoRate) AmoRate = _editedEntity.AmoRate; else AmoRate = _updatedEntity.AmoRate; } else AmoRate = _updatedEntity.AmoRate;
            if (_historycalEntity.SmgAmount != _editedEntity.SmgAmount) { if (_historycalEntity.SmgAmount == _updatedEntity.SmgAmount) SmgAmount = _editedEntity.SmgAmount; else SmgAmount = _updatedEntity.SmgAmount; } else SmgAmount = _updatedEntity.SmgAmount;
            if (_historycalEntity.TotalAmount != _editedEntity.TotalAmount) { if (_historycalEntity.TotalAmount == _updatedEntity.TotalAmount) TotalAmount = _editedEntity.TotalAmount; else TotalAmount = _updatedEntity.TotalAmount; } else TotalAmount = _updatedEntity.TotalAmount;
            if (_historycalEntity.TotalAmo != _editedEntity.TotalAmo) { if (_historycalEntity.TotalAmo == _updatedEntity.TotalAmo) TotalAmo = _editedEntity.TotalAmo; else TotalAmo = _updatedEntity.TotalAmo; } else TotalAmo = _updatedEntity.TotalAmo;
            if (_historycalEntity.TotalAmc != _editedEntity.TotalAmc) { if (_historycalEntity.TotalAmc == _updatedEntity.TotalAmc) TotalAmc = _editedEntity.TotalAmc; else TotalAmc = _updatedEntity.TotalAmc; } else TotalAmc = _updatedEntity.TotalAmc;
            if (_historycalEntity.TotalPatient != _editedEntity.TotalPatient) { if (_historycalEntity.TotalPatient == _updatedEntity.TotalPatient) TotalPatient = _editedEntity.TotalPatient; else TotalPatient = _updatedEntity.TotalPatient; } else TotalPatient = _updatedEntity.TotalPatient;
            if (_historycalEntity.TotalAmoMax != _editedEntity.TotalAmoMax) { if (_historycalEntity.TotalAmoMax == _updatedEntity.TotalAmoMax) TotalAmoMax = _editedEntity.TotalAmoMax; else TotalAmoMax = _updatedEntity.TotalAmoMax; } else TotalAmoMax = _updatedEntity.TotalAmoMax;
            if (_historycalEntity.TotalAmcMax != _editedEntity.TotalAmcMax) { if (_historycalEntity.TotalAmcMax == _updatedEntity.TotalAmcMax) TotalAmcMax = _editedEntity.TotalAmcMax; else TotalAmcMax = _updatedEntity.TotalAmcMax; } else TotalAmcMax = _updatedEntity.TotalAmcMax;
            if (_historycalEntity.TotalPatientToPay != _editedEntity.TotalPatientToPay) { if (_historycalEntity.TotalPatientToPay == _updatedEntity.TotalPatientToPay) TotalPatientToPay = _editedEntity.TotalPatientToPay; else TotalPatientToPay = _updatedEntity.TotalPatientToPay; } else TotalPatientToPay = _updatedEntity.TotalPatientToPay;
            if (_historycalEntity.TotalAmcForcing != _editedEntity.TotalAmcForcing) { if (_historycalEntity.TotalAmcForcing == _updatedEntity.TotalAmcForcing) TotalAmcForcing = _editedEntity.TotalAmcForcing; else TotalAmcForcing = _updatedEntity.TotalAmcForcing; } else TotalAmcForcing = _updatedEntity.TotalAmcForcing;
            // Strings merge with ordinal equality, so a client-only change in letter case is kept
            // as a client edit.
            if (_historycalEntity.SelectedConventionCompositeKey != _editedEntity.SelectedConventionCompositeKey) { if (_historycalEntity.SelectedConventionCompositeKey == _updatedEntity.SelectedConventionCompositeKey) SelectedConventionCompositeKey = _editedEntity.SelectedConventionCompositeKey; else SelectedConventionCompositeKey = _updatedEntity.SelectedConventionCompositeKey; } else SelectedConventionCompositeKey = _updatedEntity.SelectedConventionCompositeKey;
            if (_historycalEntity.StsIdentifier != _editedEntity.StsIdentifier) { if (_historycalEntity.StsIdentifier == _updatedEntity.StsIdentifier) StsIdentifier = _editedEntity.StsIdentifier; else StsIdentifier = _updatedEntity.StsIdentifier; } else StsIdentifier = _updatedEntity.StsIdentifier;
            if (_historycalEntity.StsVersion != _editedEntity.StsVersion) { if (_historycalEntity.StsVersion == _updatedEntity.StsVersion) StsVersion = _editedEntity.StsVersion; else StsVersion = _updatedEntity.StsVersion; } else StsVersion = _updatedEntity.StsVersion;
            if (_historycalEntity.AmcFormulaSts != _editedEntity.AmcFormulaSts) { if (_historycalEntity.AmcFormulaSts == _updatedEntity.AmcFormulaSts) AmcFormulaSts = _editedEntity.AmcFormulaSts; else AmcFormulaSts = _updatedEntity.AmcFormulaSts; } else AmcFormulaSts = _updatedEntity.AmcFormulaSts;
            if (_historycalEntity.AmcFormulaCode != _editedEntity.AmcFormulaCode) { if (_historycalEntity.AmcFormulaCode == _updatedEntity.AmcFormulaCode) AmcFormulaCode = _editedEntity.AmcFormulaCode; else AmcFormulaCode = _updatedEntity.AmcFormulaCode; } else AmcFormulaCode = _updatedEntity.AmcFormulaCode;
            if (_historycalEntity.AmcFormulaText != _editedEntity.AmcFormulaText) { if (_historycalEntity.AmcFormulaText == _updatedEntity.AmcFormulaText) AmcFormulaText = _editedEntity.AmcFormulaText; else AmcFormulaText = _updatedEntity.AmcFormulaText; } else AmcFormulaText = _updatedEntity.AmcFormulaText;
            if (_historycalEntity.AmcFormulaExpression != _editedEntity.AmcFormulaExpression) { if (_historycalEntity.AmcFormulaExpression == _updatedEntity.AmcFormulaExpression) AmcFormulaExpression = _editedEntity.AmcFormulaExpression; else AmcFormulaExpression = _updatedEntity.AmcFormulaExpression; } else AmcFormulaExpression = _updatedEntity.AmcFormulaExpression;
            if (_historycalEntity.AmcFormulaParams != _editedEntity.AmcFormulaParams) { if (_historycalEntity.AmcFormulaParams == _updatedEntity.AmcFormulaParams) AmcFormulaParams = _editedEntity.AmcFormulaParams; else AmcFormulaParams = _updatedEntity.AmcFormulaParams; } else AmcFormulaParams = _updatedEntity.AmcFormulaParams;
            if (_historycalEntity.AmcForcingCode != _editedEntity.AmcForcingCode) { if (_historycalEntity.AmcForcingCode == _updatedEntity.AmcForcingCode) AmcForcingCode = _editedEntity.AmcForcingCode; else AmcForcingCode = _updatedEntity.AmcForcingCode; } else AmcForcingCode = _updatedEntity.AmcForcingCode;
            if (_historycalEntity.AmoForcingCode != _editedEntity.AmoForcingCode) { if (_historycalEntity.AmoForcingCode == _updatedEntity.AmoForcingCode) AmoForcingCode = _editedEntity.AmoForcingCode; else AmoForcingCode = _updatedEntity.AmoForcingCode; } else AmoForcingCode = _updatedEntity.AmoForcingCode;
            if (_historycalEntity.SignatoryHpId != _editedEntity.SignatoryHpId) { if (_historycalEntity.SignatoryHpId == _updatedEntity.SignatoryHpId) SignatoryHpId = _editedEntity.SignatoryHpId; else SignatoryHpId = _updatedEntity.SignatoryHpId; } else SignatoryHpId = _updatedEntity.SignatoryHpId;
            // CancellationDate merges with lifted nullable equality. A cancellation set only on
            // the client is kept when the server still matches the historical null.
            if (_historycalEntity.CancellationDate != _editedEntity.CancellationDate) { if (_historycalEntity.CancellationDate == _updatedEntity.CancellationDate) CancellationDate = _editedEntity.CancellationDate; else CancellationDate = _updatedEntity.CancellationDate; } else CancellationDate = _updatedEntity.CancellationDate;
            if (_historycalEntity.CanceledInvoiceId != _editedEntity.CanceledInvoiceId) { if (_historycalEntity.CanceledInvoiceId == _updatedEntity.CanceledInvoiceId) CanceledInvoiceId = _editedEntity.CanceledInvoiceId; else CanceledInvoiceId = _updatedEntity.CanceledInvoiceId; } else CanceledInvoiceId = _updatedEntity.CanceledInvoiceId;
            if (_historycalEntity.InvoiceType != _editedEntity.InvoiceType) { if (_historycalEntity.InvoiceType == _updatedEntity.InvoiceType) InvoiceType = _editedEntity.InvoiceType; else InvoiceType = _updatedEntity.InvoiceType; } else InvoiceType = _updatedEntity.InvoiceType;
            if (_historycalEntity.AccountingExportId != _editedEntity.AccountingExportId) { if (_historycalEntity.AccountingExportId == _updatedEntity.AccountingExportId) AccountingExportId = _editedEntity.AccountingExportId; else AccountingExportId = _updatedEntity.AccountingExportId; } else AccountingExportId = _updatedEntity.AccountingExportId;
            if (_historycalEntity.CancellationReason != _editedEntity.CancellationReason) { if (_historycalEntity.CancellationReason == _updatedEntity.CancellationReason) CancellationReason = _editedEntity.CancellationReason; else CancellationReason = _updatedEntity.CancellationReason; } else CancellationReason = _updatedEntity.CancellationReason;
        }
        #endregion

        #region Common

        /// <summary>
        /// Tests if the given object is identical.
        /// </summary>
        /// <param name="_rhs">The object to test.</param>
        /// <returns>True if the given object is identical to this.</returns>
        public override bool IsSame(Invoice _rhs, bool _includeMedicalProperties)
        {
            // The base comparison runs first, and any difference there ends the test. After that,
            // the method returns false at the first field that differs, in declaration order.
            // Linked objects and collections are not compared here.
            if (!base.IsSame(_rhs, _includeMedicalProperties)) return false;
            if (_includeMedicalProperties)
            {
                if (this.InvoiceId != _rhs.InvoiceId) return false;
                // The stamp bytes count as the same when both are null, or when both are present
                // with equal length and equal bytes per SequenceEqual. Distinct arrays with
                // identical contents therefore count as the same.
                if ((InvoiceTs == null && _rhs.InvoiceTs != null) || (InvoiceTs != null && _rhs.InvoiceTs == null) ||
                    (InvoiceTs != null && _rhs.InvoiceTs != null && !InvoiceTs.SequenceEqual(_rhs.InvoiceTs))) return false;
                // Unlike in InitWith, Guid.Empty gets no special treatment here. An empty user on
                // one side and a real user on the other makes the invoices differ.
                if (InvoiceUs != _rhs.InvoiceUs) return false;
                // Edit time uses the same millisecond stripping as InitWith. Two values that
                // InitWith would not copy are therefore also reported as the same.
                if (InvoiceDt.AddMilliseconds(-InvoiceDt.Millisecond) != _rhs.InvoiceDt.AddMilliseconds(-_rhs.InvoiceDt.Millisecond)) return false;
            }
            // The fields below are compared whatever _includeMedicalProperties says; that flag
            // only controls the identity and stamp columns above.
            if (HpId != _rhs.HpId) return false;
            if (PatientId != _rhs.PatientId) return false;
            if (ParentId != _rhs.ParentId) return false;
            if (StructureId != _rhs.StructureId) return false;
            if (AmoSupportId != _rhs.AmoSupportId) return false;
            if (AmcSupportId != _rhs.AmcSupportId) return false;
            if (TreatmentWorkAccidentId != _rhs.TreatmentWorkAccidentId) return false;
            if (PrescriberId != _rhs.PrescriberId) return false;
            if (State != _rhs.State) return false;
            if (SecureType != _rhs.SecureType) return false;
            if (FlowType != _rhs.FlowType) return false;
            if (AmcFlowType != _rhs.AmcFlowType) return false;
            if (SupportingDocument != _rhs.SupportingDocument) return false;
            // Non-nullable dates use the millisecond-stripping comparison. For example,
            // 09:00:00.001 and 09:00:00.999 are the same, while 09:00:00.999 and 09:00:01.000 are
            // not.
            if (InvoiceDate.AddMilliseconds(-InvoiceDate.Millisecond) != _rhs.InvoiceDate.AddMilliseconds(-_rhs.InvoiceDate.Millisecond)) return false;
            if (InvoiceNumber != _rhs.InvoiceNumber) return false;
            if (RightsReferenceDate.AddMilliseconds(-RightsReferenceDate.Millisecond) != _rhs.RightsReferenceDate.AddMilliseconds(-_rhs.RightsReferenceDate.Millisecond)) return false;
            if (PrescriptionDate.AddMilliseconds(-PrescriptionDate.Millisecond) != _rhs.PrescriptionDate.AddMilliseconds(-_rhs.PrescriptionDate.Millisecond)) return false;
            if (SncfPrescriber != _rhs.SncfPrescriber) return false;
            if (IsolatedItems != _rhs.IsolatedItems) return false;
            if (CoverageCode != _rhs.CoverageCode) return false;
            if (AmoCoverageText != _rhs.AmoCoverageText) return false;
            if (LocalPlan != _rhs.LocalPlan) return false;
            if (RiskType != _rhs.RiskType) return false;
            if (ExemptionCode != _rhs.ExemptionCode) return false;
            // For nullable dates, both null is the same, exactly one null is a difference, and two
            // values follow the millisecond rule.
            if ((PrivacyAccidentDate.HasValue ? PrivacyAccidentDate.Value.AddMilliseconds(-PrivacyAccidentDate.Value.Millisecond) : (DateTime?)null) != (_rhs.PrivacyAccidentDate.HasValue ? _rhs.PrivacyAccidentDate.Value.AddMilliseconds(-_rhs.PrivacyAccidentDate.Value.Millisecond) : (DateTime?)null)) return false;
            if ((MaternityDate.HasValue ? MaternityDate.Value.AddMilliseconds(-MaternityDate.Value.Millisecond) : (DateTime?)null) != (_rhs.MaternityDate.HasValue ? _rhs.MaternityDate.Value.AddMilliseconds(-_rhs.MaternityDate.Value.Millisecond) : (DateTime?)null)) return false;
            if (AmoPayingThird != _rhs.AmoPayingThird) return false;
            if (AmcPayingThird != _rhs.AmcPayingThird) return false;
            if (PeriodBegin.AddMilliseconds(-PeriodBegin.Millisecond) != _rhs.PeriodBegin.AddMilliseconds(-_rhs.PeriodBegin.Millisecond)) return false;
            if (PeriodEnd.AddMilliseconds(-PeriodEnd.Millisecond) != _rhs.PeriodEnd.AddMilliseconds(-_rhs.PeriodEnd.Millisecond)) return false;
            // Numeric fields compare by value, and decimals ignore scale, so 3.0 and 3.00 are the
            // same amount.
            if (AmoRate != _rhs.AmoRate) return false;
            if (SmgAmount != _rhs.SmgAmount) return false;
            if (TotalAmount != _rhs.TotalAmount) return false;
            if (TotalAmo != _rhs.TotalAmo) return false;
            if (TotalAmc != _rhs.TotalAmc) return false;
            if (TotalPatient != _rhs.TotalPatient) return false;
            if (TotalAmoMax != _rhs.TotalAmoMax) return false;
            if (TotalAmcMax != _rhs.TotalAmcMax) return false;
            if (TotalPatientToPay != _rhs.TotalPatientToPay) return false;
            if (TotalAmcForcing != _rhs.TotalAmcForcing) return false;
            // Strings compare ordinally: null and the empty string differ, as do values that
            // differ only by case.
            if (SelectedConventionCompositeKey != _rhs.SelectedConventionCompositeKey) return false;
            if (StsIdentifier != _rhs.StsIdentifier) return false;
            if (StsVersion != _rhs.StsVersion) return false;
            if (AmcFormulaSts != _rhs.AmcFormulaSts) return false;
            if (AmcFormulaCode != _rhs.AmcFormulaCode) return false;
            if (AmcFormulaText != _rhs.AmcFormulaText) return false;
            if (AmcFormulaExpression != _rhs.AmcFormulaExpression) return false;
            if (AmcFormulaParams != _rhs.AmcFormulaParams) return false;
            if (AmcForcingCode != _rhs.AmcForcingCode) return false;
            if (AmoForcingCode != _rhs.AmoForcingCode) return false;
            if (SignatoryHpId != _rhs.SignatoryHpId) return false;
            if ((CancellationDate.HasValue ? CancellationDate.Value.AddMilliseconds(-CancellationDate.Value.Millisecond) : (DateTime?)null) != (_rhs.CancellationDate.HasValue ? _rhs.CancellationDate.Value.AddMilliseconds(-_rhs.CancellationDate.Value.Millisecond) : (DateTime?)null)) return false;
            if (CanceledInvoiceId != _rhs.CanceledInvoiceId) return false;
            if (InvoiceType != _rhs.InvoiceType) return false;
            if (AccountingExportId != _rhs.AccountingExportId) return false;
            if (CancellationReason != _rhs.CancellationReason) return false;
            // Reached only when no compared field differed. The linked objects and collections may
            // still differ, since they are not part of this test.
            return true;
        }

        #endregion

        #region Data members

        /// <summary>
        /// Invoice ID.
        /// </summary>
        public System.Guid InvoiceId { get; set; }

        /// <summary>
        /// Invoice time stamp.
        /// </summary>
        public byte[] InvoiceTs { get; set; }

        /// <summary>
        /// User ID that last modified the invoice.
        /// </summary>
        public System.Guid InvoiceUs { get; set; }

        /// <summary>
        /// Time the edition session was recorded, as a space-saving version of time stamp / system version. This will always be less than half a second away from the InvoiceTs time stamp's corresponding temporal component.
        /// </summary>
        public System.DateTime InvoiceDt { get; set; }

        /// <summary>
        /// ID of the health professional for whom the invoice is made.
        /// </summary>
        public System.Guid HpId { get; set; }

        /// <summary>
        /// The Patient id
        /// </summary>
        public System.Guid PatientId { get; set; }

        /// <summary>
        /// The Parient id if PatientId is dependent otherwise null.
        /// </summary>
        public Nullable<System.Guid> ParentId { get; set; }

        /// <summary>
        /// ID of the structure for whom the invoice is produced if applicable.
        /// </summary>
        public Nullable<System.Guid> StructureId { get; set; }

        /// <summary>
        /// ID of the Amo to whom the invoice is sent.
        /// </summary>
        public Nullable<System.Guid> AmoSupportId { get; set; }

        /// <summary>
        /// ID of the Amc to whom the invoice is sent.
        /// </summary>
        public Nullable<System.Guid> AmcSupportId { get; set; }

        /// <summary>
        /// The workaccident id that is invoiced.
        /// </summary>
        public Nullable<System.Guid> TreatmentWorkAccidentId { get; set; }

        /// <summary>
        /// Prescriber ID on whom the invoice details are based. NULL if the care is not prescribed.
        /// </summary>
        public Nullable<System.Guid> PrescriberId { get; set; }

        /// <summary>
        /// The state of invoice.
        /// </summary>
        public eInvoiceState State { get; set; }

        /// <summary>
        /// When there is a security disc, gets the way the invoice should be secured.
        /// </summary>
        public eSecureType SecureType { get; set; }

        /// <summary>
        /// To AMO, transaction type.
        /// </summary>
        public eInvoicingFlowType FlowType { get; set; }

        /// <summary>
        /// To AMC, Transmission type.
        /// </summary>
        public eAmcFlowType AmcFlowType { get; set; }

        /// <summary>
        /// Document to provide to the AMO
        /// </summary>
        public eAmoRightsDocumentType SupportingDocument { get; set; }

        /// <summary>
        /// Date the cares are performed. Or start date for treatments that expand beyond one contiguous period (thalassemia for instance). NULL when unknown.
        /// </summary>
        public System.DateTime InvoiceDate { get; set; }

        /// <summary>
        /// Number as assigned (eg: by an invoice editing software)
        /// </summary>
        public int InvoiceNumber { get; set; }

        /// <summary>
        /// AMO rights opening date (according to AMO) NULL if according to the patient. (only useful for work accident sending)
        /// </summary>
        public System.DateTime RightsReferenceDate { get; set; }

        /// <summary>
        /// Date on which the care was prescribed. NULL when unknown.
        /// </summary>
        public System.DateTime PrescriptionDate { get; set; }

        /// <summary>
        /// Indicates whether the prescription is by a doctor to which the patient (or a relative) is related. Applicable to AMO and AMC.
        /// </summary>
        public System.Boolean SncfPrescriber { get; set; }

        /// <summary>
        /// Indicates a list of medicines made by the patient himself (or an entity acting on his behalf). NULL if the medicine is not isolated.
        /// </summary>
        public Nullable<System.Boolean> IsolatedItems { get; set; }

        /// <summary>
        /// Text of the legal code for rights modulation. (do NOT use)
        /// </summary>
        public int CoverageCode { get; set; }

        /// <summary>
        /// Overwrite code.
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public System.String AmoCoverageText { get; set; }

        /// <summary>
        /// 1: taken into account under the patient's local scheme, 0: cared under the main AMO cover.
        /// </summary>
        public System.Boolean LocalPlan { get; set; }

        /// <summary>
        /// The type of risk involved, incorporating the case of accidents and mother and child care.
        /// </summary>
        public eRiskType RiskType { get; set; }

        /// <summary>
        /// [Range: 0-2] [Range: 1-3] Calculation base authorized coverage of patient's charges (overwrite)
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public System.String ExemptionCode { get; set; }

        /// <summary>
        /// Work accidents or public health act date.
        /// </summary>
        public System.Nullable<System.DateTime> PrivacyAccidentDate { get; set; }

        /// <summary>
        /// Pregnancy start date if applicable, amenorrhea start date otherwise. NULL if an SMG supplement is not applicable.
        /// </summary>
        public System.Nullable<System.DateTime> MaternityDate { get; set; }

        /// <summary>
        /// True if the patient is a beneficiary of article L161-30 (exemption from the AMO charge due to hospitalization)
        /// </summary>
        public System.Boolean AmoPayingThird { get; set; }

        /// <summary>
        /// True if the patient is a beneficiary of article L161-30 (exemption from the AMC charge due to hospitalization)
        /// </summary>
        public System.Boolean AmcPayingThird { get; set; }

        /// <summary>
        /// Begining of the period validated by the computation and the end user.
        /// </summary>
        public System.DateTime PeriodBegin { get; set; }

        /// <summary>
        /// End of the period validated by the computation and the end user.
        /// </summary>
        public System.DateTime PeriodEnd { get; set; }

        /// <summary>
        /// Basic coverage rate.
        /// </summary>
        public System.Int16 AmoRate { get; set; }

        /// <summary>
        /// Maternity supplement.
        /// </summary>
        public System.Decimal SmgAmount { get; set; }

        /// <summary>
        /// Total amount of care, before any rebate. It must be equals to Amo + AmoDepassement + AmcDontTM1C + AmcDpassement + AmcSpassement + [(Amo+AmoDepassement+AmcDontTM1C+AmcDpassement) * x%] + [AmcSpassement * x%] + [SMG].
        /// </summary>
        public System.Decimal TotalAmount { get; set; }

        /// <summary>
        /// AMO plafond-constrained AMO reimbursement.
        /// </summary>
        public System.Decimal TotalAmo { get; set; }

        /// <summary>
        /// AMC plafond-constrained reimbursement of the AMC. It is equal to AmcDontTM1C + AmcDpassement + AmcSpassement + [(Amo + AmoDepassement + AmcDontTM1C + AmcDpassement) * x%] + [AmcSpassement * x%] + [SMG]. The AMO portion of the AmcSmg supplement is included in this amount (see notes).
        /// </summary>
        public System.Decimal TotalAmc { get; set; }

        /// <summary>
        /// Patient's charge, including RAC (non-covered act supplement).
        /// </summary>
        public System.Decimal TotalPatient { get; set; }

        /// <summary>
        /// Maximum amount for reimbursement by the AMO. If this maximum amount has been exceeded, then the remainder is added to the patient's bill.
        /// </summary>
        public decimal TotalAmoMax { get; set; }

        /// <summary>
        /// Maximum amount of AMC reimbursement.
        /// </summary>
        public decimal TotalAmcMax { get; set; }

        /// <summary>
        /// Amount to be paid by the patient.
        /// </summary>
        public System.Decimal TotalPatientToPay { get; set; }

        /// <summary>
        /// The total AMC forcing.
        /// </summary>
        public System.Boolean TotalAmcForcing { get; set; }

        /// <summary>
        /// Last convention used.
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public System.String SelectedConventionCompositeKey { get; set; }

        /// <summary>
        /// Unique identifier.
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public System.String StsIdentifier { get; set; }

        /// <summary>
        /// Version.
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public System.String StsVersion { get; set; }

        /// <summary>
        /// The AMC formula.
        /// </summary>
        public System.Boolean AmcFormulaSts { get; set; }

        /// <summary>
        /// The AMC formula code.
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public System.String AmcFormulaCode { get; set; }

        /// <summary>
        /// The AMC formula text.
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public System.String AmcFormulaText { get; set; }

        /// <summary>
        /// The AMC formula expression.
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public System.String AmcFormulaExpression { get; set; }

        /// <summary>
        /// The AMC formula params.
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public System.String AmcFormulaParams { get; set; }

        /// <summary>
        /// The AMC forcing code.
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public System.String AmcForcingCode { get; set; }

        /// <summary>
        /// The amo forcing code.
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public System.String AmoForcingCode { get; set; }

        /// <summary>
        /// The health officer if the invoice has been signed by its digital imprint and the signatory.
        /// </summary>
        public Nullable<System.Guid> SignatoryHpId { get; set; }

        /// <summary>
        /// The cancellation date.
        /// </summary>
        public Nullable<System.DateTime> CancellationDate { get; set; }

        /// <summary>
        /// The cancel invoice identifier.
        /// </summary>
        public Nullable<System.Guid> CanceledInvoiceId { get; set; }

        /// <summary>
        /// The invoice type (sent, paiper ...)
        /// </summary>
        public eInvoiceType InvoiceType { get; set; }

        /// <summary>
        /// The accounting export id.
        /// </summary>
        public Nullable<System.Guid> AccountingExportId { get; set; }

        /// <summary>
        /// Cancellation reason to log.
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public System.String CancellationReason { get; set; }

        #endregion

        #region Navigation Properties

        /// <summary>
        /// The AMC support.
        /// </summary>
        [Ignore]
        public AmcSupport AmcSupport { get; set; }

        /// <summary>
        /// The AMO support.
        /// </summary>
        [Ignore]
        public AmoSupport AmoSupport { get; set; }

        /// <summary>
        /// Gets the invoice detail collection.
        /// </summary>
        [Ignore]
        public ICollection<FseDre> FseDres { get; private set; }

        /// <summary>
        /// The patient if deluge or null if not
        /// </summary>
        [Ignore]
        public Patient PatientParent { get; set; }

        /// <summary>
        /// The patient to which the invoice is destined.
        /// </summary>
        [Ignore]
        public Patient Patient { get; set; }

        /// <summary>
        /// The prescriber that has prescribed for the invoice.
        /// </summary>
        [Ignore]
        public Prescriber Prescriber { get; set; }

        /// <summary>
        /// Example : Hairdressing school, ...
        /// </summary>
        [Ignore]
        public Structure Structure { get; set; }

        /// <summary>
        /// The invoice items.
        /// </summary>
        [Ignore]
        public ICollection<InvoiceItem> InvoiceItems { get; private set; }

        /// <summary>
        /// The workAccident for treatment.
        /// </summary>
        [Ignore]
        public TreatmentWorkAccident TreatmentWorkAccident { get; set; }

        /// <summary>
        /// The health officer.
        /// </summary>
        [Ignore]
        public Hp Hp { get; set; }

        /// <summary>
        /// The writings.
        /// </summary>
        [Ignore]
        public ICollection<Writing> Writings { get; private set; }

        /// <summary>
        /// The signatory health officer of the invoice.
        /// </summary>
        [Ignore]
        public Hp SignatoryHp { get; set; }

        /// <summary>
        /// The list of cancelled invoice if this invoice is a cancelled one
        /// </summary>
        [Ignore]
        public ICollection<Invoice> Assets { get; private set; }

        /// <summary>
        /// The canceled invoice if this  one is cancelled.
        /// </summary>
        [Ignore]
        public Invoice CanceledInvoice { get; set; }

        /// <summary>
        /// The associated accounting export.
        /// </summary>
        [Ignore]
        public AccountingExport AccountingExport { get; set; }

        /// <summary>
        /// The writingLines.
        /// </summary>
        [Ignore]
        public ICollection<WritingLine> WritingLines { get; private set; }

        /// <summary>
        /// This object's navigation collections.
        /// </summary>
        protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections
        {
            // Builds a new array on each read, holding the current set references. If InitWith has
            // swapped in the source's sets, later reads return those shared sets.
            get
            {
                // Assets holds other Invoice instances, so walking these collections can reach
                // whole invoices, not only child items. The array holds only the collections;
                // single-valued links live in NavigationProperties.
                return new IEnumerable<IStructuredEntity>[]
                {
                    FseDres, InvoiceItems, Writings, Assets, WritingLines
                };
            }
        }

        /// <summary>
        /// This object's navigation properties.
        /// </summary>
        protected override IEnumerable<NavigationProperty> NavigationProperties
        {
            // Each read creates fresh descriptors whose lambdas capture this instance. Every
            // descriptor bundles a setter for the linked object, a getter for it and a setter for
            // the matching foreign-key column. Whoever uses them can read a link, replace it and
            // write its key without naming the properties.
            get
            {
                // Setters cast the received entity to the expected type, so an entity of another
                // type throws InvalidCastException, while null passes through. Two entries link to
                // Hp: Hp pairs with HpId, and SignatoryHp pairs with SignatoryHpId. PatientParent
                // writes ParentId, and CanceledInvoice points back at another Invoice through
                // CanceledInvoiceId.
                return new NavigationProperty[]
                {
                    new NavigationProperty(e => AmcSupport = (AmcSupport)e, () => AmcSupport, id => AmcSupportId = id),
                    new NavigationProperty(e => AmoSupport = (AmoSupport)e, () => AmoSupport, id => AmoSupportId = id),
                    new NavigationProperty(e => PatientParent = (Patient)e, () => PatientParent, id => ParentId = id),
                    new NavigationProperty(e => Patient = (Patient)e, () => Patient, id => PatientId = id),
                    new NavigationProperty(e => Prescriber = (Prescriber)e, () => Prescriber, id => PrescriberId = id),
                    new NavigationProperty(e => Structure = (Structure)e, () => Structure, id => StructureId = id),
                    new NavigationProperty(e => TreatmentWorkAccident = (TreatmentWorkAccident)e, () => TreatmentWorkAccident, id => TreatmentWorkAccidentId = id),
                    new NavigationProperty(e => Hp = (Hp)e, () => Hp, id => HpId = id),
                    new NavigationProperty(e => SignatoryHp = (Hp)e, () => SignatoryHp, id => SignatoryHpId = id),
                    new NavigationProperty(e => CanceledInvoice = (Invoice)e, () => CanceledInvoice, id => CanceledInvoiceId = id),
                    new NavigationProperty(e => AccountingExport = (AccountingExport)e, () => AccountingExport, id => AccountingExportId = id),
                };
            }
        }
        #endregion
    }
}
