/*
 * Holds one stored invoice line for SQLite and gives four ways to relate it to another copy of
 * itself: a full copy, a change-tracking overwrite, a three-way merge and a field-by-field
 * equality test. The base class sees the row's key, timestamp bytes, edit time and editing user
 * through overridden properties that forward to this class's own stored columns. InitWith copies
 * only values that differ and reports whether anything counted as a change. Merge picks each field
 * from a locally edited or an incoming copy, using an earlier copy as reference. IsSame stops at
 * the first differing field. NavigationProperties lets the base class set a loaded related object
 * or its foreign key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;
using SQLite;

namespace Selvolia.Medical.Objects
{
    /// <summary>
    /// One row of the InvoiceItem table. Every override marked Ignore is a view over a stored
    /// column, so only the properties in the Medical Properties region become table columns. The
    /// navigation objects are ignored too and are not stored in this table.
    /// </summary>
    [SQLite.Table("InvoiceItem")]
    public class InvoiceItem
        :
            EvbeTecMobileObject<InvoiceItem>
    {
        #region MedicalObject Properties   
        
        /// <summary>
        /// Forwards the base key to InvoiceItemId. Ignore keeps SQLite from creating a second
        /// column for the same value, so reading or writing either name acts on one stored value.
        /// </summary>
        [IgnoreAttribute]
        public override Guid Id { get { return InvoiceItemId; } set { InvoiceItemId = value; } }

        /// <summary>
        /// Row timestamp bytes, forwarded to InvoiceItemTs. The array is handed over by reference,
        /// so a caller that changes its bytes changes this item's stored timestamp too.
        /// </summary>
        [IgnoreAttribute]
        public override byte[] TimeStampDatas { get { return InvoiceItemTs; } set { InvoiceItemTs = value; } }

        /// <summary>
        /// Edit time, forwarded to InvoiceItemDt. InitWith and IsSame compare it with the
        /// millisecond component removed, so a value that differs only in milliseconds is not seen
        /// as a change there.
        /// </summary>
        [IgnoreAttribute]
        public override DateTime TimeStamp { get { return InvoiceItemDt; } set { InvoiceItemDt = value; } }

        /// <summary>
        /// Editing user, forwarded to InvoiceItemUs. InitWith never overwrites it with Guid.Empty,
        /// while IsSame treats an empty value like any other.
        /// </summary>
        [IgnoreAttribute]
        public override Guid UserStamp { get { return InvoiceItemUs; } set { InvoiceItemUs = value; } }

        /// <summary>
        /// Fixed type tag; read-only and the same for every instance, so it needs no column.
        /// </summary>
        [IgnoreAttribute]
        public override eMedicalType MedicalType { get { return eMedicalType.InvoiceItem; }}

        /// <summary>
        /// Constant for every invoice item; computed, not stored.
        /// </summary>
        [IgnoreAttribute]
        public override bool ContainsHealthData { get { return true; } }
                  
        #endregion
                    
        #region ctor/cctor
        /// <summary>
        /// Starts the text fields listed below as empty strings rather than null, so a new item
        /// carries empty text into storage and into the comparisons below. Those comparisons treat
        /// "" and null as different, so a field later set to null no longer matches a fresh item.
        /// </summary>
        public InvoiceItem()
            : base()
        {
            AllowanceCode = "";
            IncreaseCode = "";
            QualifierCode = "";
            ExemptionCode = "";
            AmcFormulaCode = "";
            AmcFormulaText = "";
            AmcFormulaExpression = "";
            AmcFormulaParams = "";
            StsDiagnosticCode = "";
            StsDiagnosticLevel = "";
            StsDiagnosticText = "";
            AmcForcingCode = "";
            AmoForcingCode = "";
            // Both dates start from the same fixed default rather than the DateTime default, so
            // two fresh items compare equal on them.
            RightsReferenceDate = new DateTime(1899, 12, 31);
            RdvDate = new DateTime(1899, 12, 31);
        }
          
        /// <summary>
        /// Copy constructor: runs the default constructor first, then copies each stored column
        /// from _rhs. It does not copy the navigation objects, so the copy has the foreign keys but
        /// no loaded related objects. The timestamp array is shared, not duplicated. A null _rhs
        /// throws NullReferenceException at the first access.
        /// </summary>
        public InvoiceItem(InvoiceItem _rhs)
            :
            this()
        {
            // The key is copied, so the copy stands for the same row as _rhs.
            InvoiceItemId = _rhs.InvoiceItemId;
            // Assigns the timestamp only when exactly one side is null or the two hold different
            // bytes; when both are null or byte-equal the existing value stays. The default
            // constructor body above leaves InvoiceItemTs untouched, so this test runs against
            // whatever value it holds at that point.
            if (((InvoiceItemTs == null) && (_rhs.InvoiceItemTs != null)) || ((InvoiceItemTs != null) && (_rhs.InvoiceItemTs == null)))
            {
                InvoiceItemTs = _rhs.InvoiceItemTs;
            }
            else if (((_rhs.InvoiceItemTs != null) && (InvoiceItemTs != null)) && (!InvoiceItemTs.SequenceEqual(_rhs.InvoiceItemTs)))
            {
                InvoiceItemTs = _rhs.InvoiceItemTs;
            }
            // User and edit time are copied unconditionally here, unlike InitWith, which skips an
            // empty user and compares times without milliseconds.
            InvoiceItemUs = _rhs.InvoiceItemUs;
            InvoiceItemDt = _rhs.InvoiceItemDt;
            InvoiceId = _rhs.InvoiceId;
            HpExecuteId = _rhs.HpExecuteId;
            RdvTreatmentCareId = _rhs.RdvTreatmentCareId;
            TreatmentCareAgreementId = _rhs.TreatmentCareAgreementId;
            NgapId = _rhs.NgapId;
            RightsReferenceDate = _rhs.RightsReferenceDate;
            LineNumber = _rhs.LineNumber;
            MainLineNumber = _rhs.MainLineNumber;
            RdvDate = _rhs.RdvDate;
            IsRunningAtHome = _rhs.IsRunningAtHome;
            Counting = _rhs.Counting;
            OriginalQuantity = _rhs.OriginalQuantity;
            InvoiceQuantity = _rhs.InvoiceQuantity;
            AllowanceCode = _rhs.AllowanceCode;
            IncreaseCode = _rhs.IncreaseCode;
            OriginalCoefficient = _rhs.OriginalCoefficient;
            Ratio = _rhs.Ratio;
            InvoiceCoefficient = _rhs.InvoiceCoefficient;
            AllowancePrice = _rhs.AllowancePrice;
            IncreasePrice = _rhs.IncreasePrice;
            ReimbursableBasis = _rhs.ReimbursableBasis;
            ExceedingAmount = _rhs.ExceedingAmount;
            QualifierCode = _rhs.QualifierCode;
            PreventionQualifier = _rhs.PreventionQualifier;
            AgreementRequired = _rhs.AgreementRequired;
            ExemptionCode = _rhs.ExemptionCode;
            AmoRate = _rhs.AmoRate;
            TotalAmoForcing = _rhs.TotalAmoForcing;
            TotalAmcForcing = _rhs.TotalAmcForcing;
            TotalAmount = _rhs.TotalAmount;
            TotalAmountFinal = _rhs.TotalAmountFinal;
            TotalAmo = _rhs.TotalAmo;
            TotalAmc = _rhs.TotalAmc;
            TotalPatient = _rhs.TotalPatient;
            TotalPatientToPay = _rhs.TotalPatientToPay;
            AmcFormulaSts = _rhs.AmcFormulaSts;
            AmcFormulaCode = _rhs.AmcFormulaCode;
            AmcFormulaText = _rhs.AmcFormulaText;
            AmcFormulaExpression = _rhs.AmcFormulaExpression;
            AmcFormulaParams = _rhs.AmcFormulaParams;
            StsDiagnosticCode = _rhs.StsDiagnosticCode;
            StsDiagnosticLevel = _rhs.StsDiagnosticLevel;
            StsDiagnosticText = _rhs.StsDiagnosticText;
            AmcForcingCode = _rhs.AmcForcingCode;
            AmoForcingCode = _rhs.AmoForcingCode;
            // Last stored column. A new column needs a line here as well as in InitWith, Merge and
            // IsSame, or copies, merges and comparisons will pass over it.
            RdvTreatmentCareCanceledId = _rhs.RdvTreatmentCareCanceledId;
        }

        #endregion
        
        #region Methods 
        /// <summary>
        /// Overwrites this item's stored values with those of _rhs and returns true when anything
        /// counted as a change. Only differing fields are assigned, so an identical source returns
        /// the base result alone. Key, timestamp, user and edit time are handled only when
        /// _includeMedicalProperties is set. Timestamp differences count only when
        /// _includeTimeStampChanges is also set. Example: with flags (false, true, false) and only
        /// LineNumber differing, 3 against 4, LineNumber becomes 4 and the result is true.
        /// </summary>
        protected override bool InitWith(InvoiceItem _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges)
        {
            // Base fields are handled first; their result seeds touched, so a change there alone
            // still makes the method return true.
            bool touched = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);
                  
            // Without this flag the item's own key, timestamp, user and edit time stay as they
            // were, even when _rhs differs.
            if (_includeMedicalProperties)
            {
                // Overwriting the key makes this instance stand for another row, and this counts
                // as a change.
                if (InvoiceItemId != _rhs.InvoiceItemId) { InvoiceItemId = _rhs.InvoiceItemId; touched = true; } 
                // Timestamp bytes are taken when exactly one side is null or the contents differ.
                // SequenceEqual compares byte by byte, so a different array holding the same bytes
                // is not a change. The new array is assigned even when _includeTimeStampChanges is
                // false; only the returned flag ignores it.
                if (((InvoiceItemTs == null) && (_rhs.InvoiceItemTs != null)) || ((InvoiceItemTs != null) && (_rhs.InvoiceItemTs == null)))
                {
                    InvoiceItemTs = _rhs.InvoiceItemTs;
                    touched |= _includeTimeStampChanges;
                }
                else if (((_rhs.InvoiceItemTs != null) && (InvoiceItemTs != null)) && (!InvoiceItemTs.SequenceEqual(_rhs.InvoiceItemTs)))
                {
                    InvoiceItemTs = _rhs.InvoiceItemTs;
                    touched |= _includeTimeStampChanges;
                } 
                // An empty user on the source never overwrites the local user. Such a source
                // leaves the local value in place and adds no change for this field.
                if (InvoiceItemUs != _rhs.InvoiceItemUs && _rhs.InvoiceItemUs != Guid.Empty) { InvoiceItemUs = _rhs.InvoiceItemUs; touched = true; } 
                // Both edit times are compared with their millisecond part removed. Example:
                // 10:15:30.120 and 10:15:30.870 both reduce to 10:15:30, so nothing is copied.
                // 10:15:30 and 10:15:31 differ, so the source time is copied with its
                // milliseconds.
                if ((InvoiceItemDt.AddMilliseconds(-InvoiceItemDt.Millisecond)) != (_rhs.InvoiceItemDt.AddMilliseconds(-_rhs.InvoiceItemDt.Millisecond))) { InvoiceItemDt = _rhs.InvoiceItemDt; touched = true; } 
            }
            // From here on, foreign keys and business values are compared and copied regardless of
            // the flags. Nullable keys use lifted equality: null equals null, and null against any
            // value is a change.
            if (InvoiceId != _rhs.InvoiceId) { InvoiceId = _rhs.InvoiceId; touched = true; } 
            if (HpExecuteId != _rhs.HpExecuteId) { HpExecuteId = _rhs.HpExecuteId; touched = true; } 
            if (RdvTreatmentCareId != _rhs.RdvTreatmentCareId) { RdvTreatmentCareId = _rhs.RdvTreatmentCareId; touched = true; }   
            if (TreatmentCareAgreementId != _rhs.TreatmentCareAgreementId) { TreatmentCareAgreementId = _rhs.TreatmentCareAgreementId; touched = true; }   
            if (NgapId != _rhs.NgapId) { NgapId = _rhs.NgapId; touched = true; }   
            // RightsReferenceDate and RdvDate are compared without their millisecond part. A
            // source that differs only in milliseconds leaves the local value in place,
            // milliseconds and all.
            if ((RightsReferenceDate.AddMilliseconds(-RightsReferenceDate.Millisecond)) != (_rhs.RightsReferenceDate.AddMilliseconds(-_rhs.RightsReferenceDate.Millisecond))) { RightsReferenceDate = _rhs.RightsReferenceDate; touched = true; } 
            if (LineNumber != _rhs.LineNumber) { LineNumber = _rhs.LineNumber; touched = true; } 
            if (MainLineNumber != _rhs.MainLineNumber) { MainLineNumber = _rhs.MainLineNumber; touched = true; } 
            if ((RdvDate.AddMilliseconds(-RdvDate.Millisecond)) != (_rhs.RdvDate.AddMilliseconds(-_rhs.RdvDate.Millisecond))) { RdvDate = _rhs.RdvDate; touched = true; } 
            if (IsRunningAtHome != _rhs.IsRunningAtHome) { IsRunningAtHome = _rhs.IsRunningAtHome; touched = true; } 
            if (Counting != _rhs.Counting) { Counting = _rhs.Counting; touched = true; } 
            if (OriginalQuantity != _rhs.OriginalQuantity) { OriginalQuantity = _rhs.OriginalQuantity; touched = true; } 
            if (InvoiceQuantity != _rhs.InvoiceQuantity) { InvoiceQuantity = _rhs.InvoiceQuantity; touched = true; } 
            // Strings compare by content and case, ordinally. An empty string and null count as
            // different, so one replaces the other and sets touched.
            if (AllowanceCode != _rhs.AllowanceCode) { AllowanceCode = _rhs.AllowanceCode; touched = true; } 
            if (IncreaseCode != _rhs.IncreaseCode) { IncreaseCode = _rhs.IncreaseCode; touched = true; } 
            // Decimal equality compares numeric value and ignores trailing zeros. 1.50 and 1.5 are
            // equal, so the local value keeps its own scale.
            if (OriginalCoefficient != _rhs.OriginalCoefficient) { OriginalCoefficient = _rhs.OriginalCoefficient; touched = true; } 
            // Ratio is nullable. A missing ratio on one side and a value on the other counts as a
            // change, and null is copied over a value.
            if (Ratio != _rhs.Ratio) { Ratio = _rhs.Ratio; touched = true; }   
            if (InvoiceCoefficient != _rhs.InvoiceCoefficient) { InvoiceCoefficient = _rhs.InvoiceCoefficient; touched = true; } 
            if (AllowancePrice != _rhs.AllowancePrice) { AllowancePrice = _rhs.AllowancePrice; touched = true; } 
            if (IncreasePrice != _rhs.IncreasePrice) { IncreasePrice = _rhs.IncreasePrice; touched = true; } 
            if (ReimbursableBasis != _rhs.ReimbursableBasis) { ReimbursableBasis = _rhs.ReimbursableBasis; touched = true; } 
            if (ExceedingAmount != _rhs.ExceedingAmount) { ExceedingAmount = _rhs.ExceedingAmount; touched = true; } 
            if (QualifierCode != _rhs.QualifierCode) { QualifierCode = _rhs.QualifierCode; touched = true; } 
            if (PreventionQualifier != _rhs.PreventionQualifier) { PreventionQualifier = _rhs.PreventionQualifier; touched = true; } 
            if (AgreementRequired != _rhs.AgreementRequired) { AgreementRequired = _rhs.AgreementRequired; touched = true; } 
            if (ExemptionCode != _rhs.ExemptionCode) { ExemptionCode = _rhs.ExemptionCode; touched = true; } 
            if (AmoRate != _rhs.AmoRate) { AmoRate = _rhs.AmoRate; touched = true; } 
            if (TotalAmoForcing != _rhs.TotalAmoForcing) { TotalAmoForcing = _rhs.TotalAmoForcing; touched = true; } 
            if (TotalAmcForcing != _rhs.TotalAmcForcing) { TotalAmcForcing = _rhs.TotalAmcForcing; touched = true; } 
            if (TotalAmount != _rhs.TotalAmount) { TotalAmount = _rhs.TotalAmount; touched = true; } 
            if (TotalAmountFinal != _rhs.TotalAmountFinal) { TotalAmountFinal = _rhs.TotalAmountFinal; touched = true; } 
            if (TotalAmo != _rhs.TotalAmo) { TotalAmo = _rhs.TotalAmo; touched = true; } 
            if (TotalAmc != _rhs.TotalAmc) { TotalAmc = _rhs.TotalAmc; touched = true; } 
            if (TotalPatient != _rhs.TotalPatient) { TotalPatient = _rhs.TotalPatient; touched = true; } 
            if (TotalPatientToPay != _rhs.TotalPatientToPay) { TotalPatientToPay = _rhs.TotalPatientToPay; touched = true; } 
            if (AmcFormulaSts != _rhs.AmcFormulaSts) { AmcFormulaSts = _rhs.AmcFormulaSts; touched = true; } 
            if (AmcFormulaCode != _rhs.AmcFormulaCode) { AmcFormulaCode = _rhs.AmcFormulaCode; touched = true; } 
            if (AmcFormulaText != _rhs.AmcFormulaText) { AmcFormulaText = _rhs.AmcFormulaText; touched = true; } 
            if (AmcFormulaExpression != _rhs.AmcFormulaExpression) { AmcFormulaExpression = _rhs.AmcFormulaExpression; touched = true; } 
            if (AmcFormulaParams != _rhs.AmcFormulaParams) { AmcFormulaParams = _rhs.AmcFormulaParams; touched = true; } 
            if (StsDiagnosticCode != _rhs.StsDiagnosticCode) { StsDiagnosticCode = _rhs.StsDiagnosticCode; touched = true; } 
            if (StsDiagnosticLevel != _rhs.StsDiagnosticLevel) { StsDiagnosticLevel = _rhs.StsDiagnosticLevel; touched = true; } 
            if (StsDiagnosticText != _rhs.StsDiagnosticText) {StsDiagnosticText = _rhs.StsDiagnosticText; touched = true; } 
            if (AmcForcingCode != _rhs.AmcForcingCode) { AmcForcingCode = _rhs.AmcForcingCode; touched = true; } 
            if (AmoForcingCode != _rhs.AmoForcingCode) { AmoForcingCode = _rhs.AmoForcingCode; touched = true; } 
            if (RdvTreatmentCareCanceledId != _rhs.RdvTreatmentCareCanceledId) { RdvTreatmentCareCanceledId = _rhs.RdvTreatmentCareCanceledId; touched = true; }   
                      
            // The four related object references are copied as they are, even when already equal
            // or null. Afterwards they point at the same objects as in _rhs.
            if (_includeNavigationProperties)
            {
                // Set before the assignments, so this branch alone makes the method return true,
                // whether or not any reference differed.
                touched = true;
                HpExecute = _rhs.HpExecute;
                Invoice = _rhs.Invoice;
                RdvTreatmentCare = _rhs.RdvTreatmentCare;
                TreatmentCareAgreement = _rhs.TreatmentCareAgreement;
            }
                                 
            // True when any stored field or reference was updated here, or when base.InitWith
            // reported a change.
            return touched;
        }

        /// <summary>
        /// Three-way merge into this instance. _historycalEntity is the earlier common state,
        /// _editedEntity holds local edits and _updatedEntity the incoming version. For each field
        /// the edited value is kept only when it differs from the earlier state and the incoming
        /// value does not. In every other case the incoming value wins, including a conflict where
        /// both changed. This instance's prior values are never read. Key, timestamp, user, edit
        /// time and navigation objects are not set by this override.
        /// </summary>
        protected override void Merge(InvoiceItem _historycalEntity, InvoiceItem _updatedEntity, InvoiceItem _editedEntity)
        {
            // Base fields are merged first; the blocks below then set each stored column of this
            // class.
            base.Merge(_historycalEntity, _updatedEntity, _editedEntity);

            // Example with InvoiceId A as the earlier value: edited B and updated A gives B, since
            // only the local side changed. Edited B and updated C gives C, since both changed and
            // the incoming value wins. Edited A and updated C gives C. Every block below follows
            // this pattern.
            if (_historycalEntity.InvoiceId != _editedEntity.InvoiceId)
            {
                if (_historycalEntity.InvoiceId == _updatedEntity.InvoiceId)
                    InvoiceId = _editedEntity.InvoiceId;
                else
                    InvoiceId = _updatedEntity.InvoiceId;
            }
            else
                InvoiceId = _updatedEntity.InvoiceId;
            if (_historycalEntity.HpExecuteId != _editedEntity.HpExecuteId)
            {
                if (_historycalEntity.HpExecuteId == _updatedEntity.HpExecuteId)
                    HpExecuteId = _editedEntity.HpExecuteId;
                else
                    HpExecuteId = _updatedEntity.HpExecuteId;
            }
            else
                HpExecuteId = _updatedEntity.HpExecuteId;
            // Optional keys follow the same rule with nullable comparison. Earlier null, edited X
            // and updated null gives X; earlier null, edited X and updated Y gives Y.
            if (_historycalEntity.RdvTreatmentCareId != _editedEntity.RdvTreatmentCareId)
            {
                if (_historycalEntity.RdvTreatmentCareId == _updatedEntity.RdvTreatmentCareId)
                    RdvTreatmentCareId = _editedEntity.RdvTreatmentCareId;
                else
                    RdvTreatmentCareId = _updatedEntity.RdvTreatmentCareId;
            }
            else
                RdvTreatmentCareId = _updatedEntity.RdvTreatmentCareId;
            if (_historycalEntity.TreatmentCareAgreementId != _editedEntity.TreatmentCareAgreementId)
            {
                if (_historycalEntity.TreatmentCareAgreementId == _updatedEntity.TreatmentCareAgreementId)
                    TreatmentCareAgreementId = _editedEntity.TreatmentCareAgreementId;
                else
                    TreatmentCareAgreementId = _updatedEntity.TreatmentCareAgreementId;
            }
            else
                TreatmentCareAgreementId = _updatedEntity.TreatmentCareAgreementId;
            if (_historycalEntity.NgapId != _editedEntity.NgapId)
            {
                if (_historycalEntity.NgapId == _updatedEntity.NgapId)
                    NgapId = _editedEntity.NgapId;
                else
                    NgapId = _updatedEntity.NgapId;
            }
            else
                NgapId = _updatedEntity.NgapId;
            // Dates are compared exactly here, milliseconds included, unlike InitWith and IsSame.
            // An edited date that differs from the earlier one only in milliseconds counts as a
            // local change and is kept when the incoming date equals the earlier one.
            if (_historycalEntity.RightsReferenceDate != _editedEntity.RightsReferenceDate)
            {
                if (_historycalEntity.RightsReferenceDate == _updatedEntity.RightsReferenceDate)
                    RightsReferenceDate = _editedEntity.RightsReferenceDate;
                else
                    RightsReferenceDate = _updatedEntity.RightsReferenceDate;
            }
            else
                RightsReferenceDate = _updatedEntity.RightsReferenceDate;
            if (_historycalEntity.LineNumber != _editedEntity.LineNumber)
            {
                if (_historycalEntity.LineNumber == _updatedEntity.LineNumber)
                    LineNumber = _editedEntity.LineNumber;
                else
                    LineNumber = _updatedEntity.LineNumber;
            }
            else
                LineNumber = _updatedEntity.LineNumber;
            if (_historycalEntity.MainLineNumber != _editedEntity.MainLineNumber)
            {
                if (_historycalEntity.MainLineNumber == _updatedEntity.MainLineNumber)
                    MainLineNumber = _editedEntity.MainLineNumber;
                else
                    MainLineNumber = _updatedEntity.MainLineNumber;
            }
            else
                MainLineNumber = _updatedEntity.MainLineNumber;
            if (_historycalEntity.RdvDate != _editedEntity.RdvDate)
            {
                if (_historycalEntity.RdvDate == _updatedEntity.RdvDate)
                    RdvDate = _editedEntity.RdvDate;
                else
                    RdvDate = _updatedEntity.RdvDate;
            }
            else
                RdvDate = _updatedEntity.RdvDate;
            // A boolean has only two values, so when both sides changed they hold the same value,
            // and taking the incoming one matches the local edit too.
            if (_historycalEntity.IsRunningAtHome != _editedEntity.IsRunningAtHome)
            {
                if (_historycalEntity.IsRunningAtHome == _updatedEntity.IsRunningAtHome)
                    IsRunningAtHome = _editedEntity.IsRunningAtHome;
                else
                    IsRunningAtHome = _updatedEntity.IsRunningAtHome;
            }
            else
                IsRunningAtHome = _updatedEntity.IsRunningAtHome;
            if (_historycalEntity.Counting != _editedEntity.Counting)
            {
                if (_historycalEntity.Counting == _updatedEntity.Counting)
                    Counting = _editedEntity.Counting;
                else
                    Counting = _updatedEntity.Counting;
            }
            else
                Counting = _updatedEntity.Counting;
            if (_historycalEntity.OriginalQuantity != _editedEntity.OriginalQuantity)
            {
                if (_historycalEntity.OriginalQuantity == _updatedEntity.OriginalQuantity)
                    OriginalQuantity = _editedEntity.OriginalQuantity;
                else
                    OriginalQuantity = _updatedEntity.OriginalQuantity;
            }
            else
                OriginalQuantity = _updatedEntity.OriginalQuantity;
            if (_historycalEntity.InvoiceQuantity != _editedEntity.InvoiceQuantity)
            {
                if (_historycalEntity.InvoiceQuantity == _updatedEntity.InvoiceQuantity)
                    InvoiceQuantity = _editedEntity.InvoiceQuantity;
                else
                    InvoiceQuantity = _updatedEntity.InvoiceQuantity;
            }
            else
                InvoiceQuantity = _updatedEntity.InvoiceQuantity;
            // For strings a local change from null to an empty string, or back, counts as an edit,
            // because string equality treats them as different.
            if (_historycalEntity.AllowanceCode != _editedEntity.AllowanceCode)
            {
                if (_historycalEntity.AllowanceCode == _updatedEntity.AllowanceCode)
                    AllowanceCode = _editedEntity.AllowanceCode;
                else
                    AllowanceCode = _updatedEntity.AllowanceCode;
            }
            else
                AllowanceCode = _updatedEntity.AllowanceCode;
            if (_historycalEntity.IncreaseCode != _editedEntity.IncreaseCode)
            {
                if (_historycalEntity.IncreaseCode == _updatedEntity.IncreaseCode)
                    IncreaseCode = _editedEntity.IncreaseCode;
                else
                    IncreaseCode = _updatedEntity.IncreaseCode;
            }
            else
                IncreaseCode = _updatedEntity.IncreaseCode;
            if (_historycalEntity.OriginalCoefficient != _editedEntity.OriginalCoefficient)
            {
                if (_historycalEntity.OriginalCoefficient == _updatedEntity.OriginalCoefficient)
                    OriginalCoefficient = _editedEntity.OriginalCoefficient;
                else
                    OriginalCoefficient = _updatedEntity.OriginalCoefficient;
            }
            else
                OriginalCoefficient = _updatedEntity.OriginalCoefficient;
            // Clearing Ratio locally counts as an edit: earlier 2, edited null and updated 2 gives
            // null.
            if (_historycalEntity.Ratio != _editedEntity.Ratio)
            {
                if (_historycalEntity.Ratio == _updatedEntity.Ratio)
                    Ratio = _editedEntity.Ratio;
                else
                    Ratio = _updatedEntity.Ratio;
            }
            else
                Ratio = _updatedEntity.Ratio;
            if (_historycalEntity.InvoiceCoefficient != _editedEntity.InvoiceCoefficient)
            {
                if (_historycalEntity.InvoiceCoefficient == _updatedEntity.InvoiceCoefficient)
                    InvoiceCoefficient = _editedEntity.InvoiceCoefficient;
                else
                    InvoiceCoefficient = _updatedEntity.InvoiceCoefficient;
            }
            else
                InvoiceCoefficient = _updatedEntity.InvoiceCoefficient;
            if (_historycalEntity.AllowancePrice != _editedEntity.AllowancePrice)
            {
                if (_historycalEntity.AllowancePrice == _updatedEntity.AllowancePrice)
                    AllowancePrice = _editedEntity.AllowancePrice;
                else
                    AllowancePrice = _updatedEntity.AllowancePrice;
            }
            else
                AllowancePrice = _updatedEntity.AllowancePrice;
            if (_historycalEntity.IncreasePrice != _editedEntity.IncreasePrice)
            {
                if (_historycalEntity.IncreasePrice == _updatedEntity.IncreasePrice)
                    IncreasePrice = _editedEntity.IncreasePrice;
                else
                    IncreasePrice = _updatedEntity.IncreasePrice;
            }
            else
                IncreasePrice = _updatedEntity.IncreasePrice;
            if (_historycalEntity.ReimbursableBasis != _editedEntity.ReimbursableBasis)
            {
                if (_historycalEntity.ReimbursableBasis == _updatedEntity.ReimbursableBasis)
                    ReimbursableBasis = _editedEntity.ReimbursableBasis;
                else
                    ReimbursableBasis = _updatedEntity.ReimbursableBasis;
            }
            else
                ReimbursableBasis = _updatedEntity.ReimbursableBasis;
            if (_historycalEntity.ExceedingAmount != _editedEntity.ExceedingAmount)
            {
                if (_historycalEntity.ExceedingAmount == _updatedEntity.ExceedingAmount)
                    ExceedingAmount = _editedEntity.ExceedingAmount;
                else
                    ExceedingAmount = _updatedEntity.ExceedingAmount;
            }
            else
                ExceedingAmount = _updatedEntity.ExceedingAmount;
            if (_historycalEntity.QualifierCode != _editedEntity.QualifierCode)
            {
                if (_historycalEntity.QualifierCode == _updatedEntity.QualifierCode)
                    QualifierCode = _editedEntity.QualifierCode;
                else
                    QualifierCode = _updatedEntity.QualifierCode;
            }
            else
                QualifierCode = _updatedEntity.QualifierCode;
            if (_historycalEntity.PreventionQualifier != _editedEntity.PreventionQualifier)
            {
                if (_historycalEntity.PreventionQualifier == _updatedEntity.PreventionQualifier)
                    PreventionQualifier = _editedEntity.PreventionQualifier;
                else
                    PreventionQualifier = _updatedEntity.PreventionQualifier;
            }
            else
                PreventionQualifier = _updatedEntity.PreventionQualifier;
            if (_historycalEntity.AgreementRequired != _editedEntity.AgreementRequired)
            {
                if (_historycalEntity.AgreementRequired == _updatedEntity.AgreementRequired)
                    AgreementRequired = _editedEntity.AgreementRequired;
                else
                    AgreementRequired = _updatedEntity.AgreementRequired;
            }
            else
                AgreementRequired = _updatedEntity.AgreementRequired;
            if (_historycalEntity.ExemptionCode != _editedEntity.ExemptionCode)
            {
                if (_historycalEntity.ExemptionCode == _updatedEntity.ExemptionCode)
                    ExemptionCode = _editedEntity.ExemptionCode;
                else
                    ExemptionCode = _updatedEntity.ExemptionCode;
            }
            else
                ExemptionCode = _updatedEntity.ExemptionCode;
            if (_historycalEntity.AmoRate != _editedEntity.AmoRate)
            {
                if (_historycalEntity.AmoRate == _updatedEntity.AmoRate)
                    AmoRate = _editedEntity.AmoRate;
                else
                    AmoRate = _updatedEntity.AmoRate;
            }
            else
                AmoRate = _updatedEntity.AmoRate;
            if (_historycalEntity.TotalAmoForcing != _editedEntity.TotalAmoForcing)
            {
                if (_historycalEntity.TotalAmoForcing == _updatedEntity.TotalAmoForcing)
                    TotalAmoForcing = _editedEntity.TotalAmoForcing;
                else
                    TotalAmoForcing = _updatedEntity.TotalAmoForcing;
            }
            else
                TotalAmoForcing = _updatedEntity.TotalAmoForcing;
            if (_historycalEntity.TotalAmcForcing != _editedEntity.TotalAmcForcing)
            {
                if (_historycalEntity.TotalAmcForcing == _updatedEntity.TotalAmcForcing)
                    TotalAmcForcing = _editedEntity.TotalAmcForcing;
                else
                    TotalAmcForcing = _updatedEntity.TotalAmcForcing;
            }
            else
                TotalAmcForcing = _updatedEntity.TotalAmcForcing;
            // Each total is merged on its own, independently of the quantities and prices above;
            // this method recomputes nothing.
            if (_historycalEntity.TotalAmount != _editedEntity.TotalAmount)
            {
                if (_historycalEntity.TotalAmount == _updatedEntity.TotalAmount)
                    TotalAmount = _editedEntity.TotalAmount;
                else
                    TotalAmount = _updatedEntity.TotalAmount;
            }
            else
                TotalAmount = _updatedEntity.TotalAmount;
            if (_historycalEntity.TotalAmountFinal != _editedEntity.TotalAmountFinal)
            {
                if (_historycalEntity.TotalAmountFinal == _updatedEntity.TotalAmountFinal)
                    TotalAmountFinal = _editedEntity.TotalAmountFinal;
                else
                    TotalAmountFinal = _updatedEntity.TotalAmountFinal;
            }
            else
                TotalAmountFinal = _updatedEntity.TotalAmountFinal;
            if (_historycalEntity.TotalAmo != _editedEntity.TotalAmo)
            {
                if (_historycalEntity.TotalAmo == _updatedEntity.TotalAmo)
                    TotalAmo = _editedEntity.TotalAmo;
                else
                    TotalAmo = _updatedEntity.TotalAmo;
            }
            else
                TotalAmo = _updatedEntity.TotalAmo;
            if (_historycalEntity.TotalAmc != _editedEntity.TotalAmc)
            {
                if (_historycalEntity.TotalAmc == _updatedEntity.TotalAmc)
                    TotalAmc = _editedEntity.TotalAmc;
                else
                    TotalAmc = _updatedEntity.TotalAmc;
            }
            else
                TotalAmc = _updatedEntity.TotalAmc;
            if (_historycalEntity.TotalPatient != _editedEntity.TotalPatient)
            {
                if (_historycalEntity.TotalPatient == _updatedEntity.TotalPatient)
                    TotalPatient = _editedEntity.TotalPatient;
                else
                    TotalPatient = _updatedEntity.TotalPatient;
            }
            else
                TotalPatient = _updatedEntity.TotalPatient;
            if (_historycalEntity.TotalPatientToPay != _editedEntity.TotalPatientToPay)
            {
                if (_historycalEntity.TotalPatientToPay == _updatedEntity.TotalPatientToPay)
                    TotalPatientToPay = _editedEntity.TotalPatientToPay;
                else
                    TotalPatientToPay = _updatedEntity.TotalPatientToPay;
            }
            else
                TotalPatientToPay = _updatedEntity.TotalPatientToPay;
            if (_historycalEntity.AmcFormulaSts != _editedEntity.AmcFormulaSts)
            {
                if (_historycalEntity.AmcFormulaSts == _updatedEntity.AmcFormulaSts)
                    AmcFormulaSts = _editedEntity.AmcFormulaSts;
                else
                    AmcFormulaSts = _updatedEntity.AmcFormulaSts;
            }
            else
                AmcFormulaSts = _updatedEntity.AmcFormulaSts;
            if (_historycalEntity.AmcFormulaCode != _editedEntity.AmcFormulaCode)
            {
                if (_historycalEntity.AmcFormulaCode == _updatedEntity.AmcFormulaCode)
                    AmcFormulaCode = _editedEntity.AmcFormulaCode;
                else
                    AmcFormulaCode = _updatedEntity.AmcFormulaCode;
            }
            else
                AmcFormulaCode = _updatedEntity.AmcFormulaCode;
            if (_historycalEntity.AmcFormulaText != _editedEntity.AmcFormulaText)
            {
                if (_historycalEntity.AmcFormulaText == _updatedEntity.AmcFormulaText)
                    AmcFormulaText = _editedEntity.AmcFormulaText;
                else
                    AmcFormulaText = _updatedEntity.AmcFormulaText;
            }
            else
                AmcFormulaText = _updatedEntity.AmcFormulaText;
            if (_historycalEntity.AmcFormulaExpression != _editedEntity.AmcFormulaExpression)
            {
                if (_historycalEntity.AmcFormulaExpression == _updatedEntity.AmcFormulaExpression)
                    AmcFormulaExpression = _editedEntity.AmcFormulaExpression;
                else
                    AmcFormulaExpression = _updatedEntity.AmcFormulaExpression;
            }
            else
                AmcFormulaExpression = _updatedEntity.AmcFormulaExpression;
            if (_historycalEntity.AmcFormulaParams != _editedEntity.AmcFormulaParams)
            {
                if (_historycalEntity.AmcFormulaParams == _updatedEntity.AmcFormulaParams)
                    AmcFormulaParams = _editedEntity.AmcFormulaParams;
                else
                    AmcFormulaParams = _updatedEntity.AmcFormulaParams;
            }
            else
                AmcFormulaParams = _updatedEntity.AmcFormulaParams;
            if (_historycalEntity.StsDiagnosticCode != _editedEntity.StsDiagnosticCode)
            {
                if (_historycalEntity.StsDiagnosticCode == _updatedEntity.StsDiagnosticCode)
                    StsDiagnosticCode = _editedEntity.StsDiagnosticCode;
                else
                    StsDiagnosticCode = _updatedEntity.StsDiagnosticCode;
            }
            else
                StsDiagnosticCode = _updatedEntity.StsDiagnosticCode;
            if (_historycalEntity.StsDiagnosticLevel != _editedEntity.StsDiagnosticLevel)
            {
                if (_historycalEntity.StsDiagnosticLevel == _updatedEntity.StsDiagnosticLevel)
                    StsDiagnosticLevel = _editedEntity.StsDiagnosticLevel;
                else
                    StsDiagnosticLevel = _updatedEntity.StsDiagnosticLevel;
            }
            else
                StsDiagnosticLevel = _updatedEntity.StsDiagnosticLevel;
            if (_historycalEntity.StsDiagnosticText != _editedEntity.StsDiagnosticText)
            {
                if (_historycalEntity.StsDiagnosticText == _updatedEntity.StsDiagnosticText)
                    StsDiagnosticText = _editedEntity.StsDiagnosticText;
                else
                    StsDiagnosticText = _updatedEntity.StsDiagnosticText;
            }
            else
                StsDiagnosticText = _updatedEntity.StsDiagnosticText;
            if (_historycalEntity.AmcForcingCode != _editedEntity.AmcForcingCode)
            {
                if (_historycalEntity.AmcForcingCode == _updatedEntity.AmcForcingCode)
                    AmcForcingCode = _editedEntity.AmcForcingCode;
                else
                    AmcForcingCode = _updatedEntity.AmcForcingCode;
            }
            else
                AmcForcingCode = _updatedEntity.AmcForcingCode;
            if (_historycalEntity.AmoForcingCode != _editedEntity.AmoForcingCode)
            {
                if (_historycalEntity.AmoForcingCode == _updatedEntity.AmoForcingCode)
                    AmoForcingCode = _editedEntity.AmoForcingCode;
                else
                    AmoForcingCode = _updatedEntity.AmoForcingCode;
            }
            else
                AmoForcingCode = _updatedEntity.AmoForcingCode;
            // Last field. A new stored column needs its own block here, or a merge will leave it
            // at whatever value this instance already had.
            if (_historycalEntity.RdvTreatmentCareCanceledId != _editedEntity.RdvTreatmentCareCanceledId)
            {
                if (_historycalEntity.RdvTreatmentCareCanceledId == _updatedEntity.RdvTreatmentCareCanceledId)
                    RdvTreatmentCareCanceledId = _editedEntity.RdvTreatmentCareCanceledId;
                else
                    RdvTreatmentCareCanceledId = _updatedEntity.RdvTreatmentCareCanceledId;
            }
            else
                RdvTreatmentCareCanceledId = _updatedEntity.RdvTreatmentCareCanceledId;
        }

        /// <summary>
        /// Field-by-field equality against _rhs that returns false at the first difference, after
        /// the base comparison. Key, timestamp bytes, user and edit time are compared only when
        /// _includeMedicalProperties is set; each other column below is always compared. Navigation
        /// objects are not compared, so items with equal foreign keys but different loaded objects
        /// count as the same. Dates ignore their millisecond part, strings compare by exact content
        /// and decimals by numeric value.
        /// </summary>
        public override bool IsSame(InvoiceItem _rhs, bool _includeMedicalProperties)
        {
            if (!base.IsSame(_rhs, _includeMedicalProperties))
                return false;
            if (_includeMedicalProperties)
            {
                if ((InvoiceItemId != _rhs.InvoiceItemId))
                    return false;
                // Timestamps match when both are null or both hold the same bytes. One null and
                // one set is a difference.
                if ((((InvoiceItemTs == null) && (_rhs.InvoiceItemTs != null)) || ((InvoiceItemTs != null) && (_rhs.InvoiceItemTs == null))) || ((InvoiceItemTs != null) && (_rhs.InvoiceItemTs != null) && !InvoiceItemTs.SequenceEqual(_rhs.InvoiceItemTs)))
                    return false;
                // Guid.Empty is compared like any other value. After InitWith from a source with
                // an empty user, which keeps the local user, this check with the medical flag can
                // still return false.
                if ((InvoiceItemUs != _rhs.InvoiceItemUs))
                    return false;
                // Example: 08:00:00.001 and 08:00:00.999 both reduce to 08:00:00 and compare
                // equal.
                if ((InvoiceItemDt.AddMilliseconds(-InvoiceItemDt.Millisecond)) != (_rhs.InvoiceItemDt.AddMilliseconds(-_rhs.InvoiceItemDt.Millisecond)))
                    return false;
            }
            // Nullable foreign keys are equal when both are null and differ when only one is.
            if ((InvoiceId != _rhs.InvoiceId))
                return false;
            if ((HpExecuteId != _rhs.HpExecuteId))
                return false;
            if ((RdvTreatmentCareId != _rhs.RdvTreatmentCareId))
                return false;
            if ((TreatmentCareAgreementId != _rhs.TreatmentCareAgreementId))
                return false;
            if ((NgapId != _rhs.NgapId))
                return false;
            if ((RightsReferenceDate.AddMilliseconds(-RightsReferenceDate.Millisecond)) != (_rhs.RightsReferenceDate.AddMilliseconds(-_rhs.RightsReferenceDate.Millisecond)))
                return false;
            if ((LineNumber != _rhs.LineNumber))
                return false;
            if ((MainLineNumber != _rhs.MainLineNumber))
                return false;
            if ((RdvDate.AddMilliseconds(-RdvDate.Millisecond)) != (_rhs.RdvDate.AddMilliseconds(-_rhs.RdvDate.Millisecond)))
                return false;
            if ((IsRunningAtHome != _rhs.IsRunningAtHome))
                return false;
            if ((Counting != _rhs.Counting))
                return false;
            if ((OriginalQuantity != _rhs.OriginalQuantity))
                return false;
            if ((InvoiceQuantity != _rhs.InvoiceQuantity))
                return false;
            if ((AllowanceCode != _rhs.AllowanceCode))
                return false;
            if ((IncreaseCode != _rhs.IncreaseCode))
                return false;
            if ((OriginalCoefficient != _rhs.OriginalCoefficient))
                return false;
            // Nullable comparison: null and 0 differ.
            if (Ratio != _rhs.Ratio)
                return false;
            if ((InvoiceCoefficient != _rhs.InvoiceCoefficient))
                return false;
            if ((AllowancePrice != _rhs.AllowancePrice))
                return false;
            if ((IncreasePrice != _rhs.IncreasePrice))
                return false;
            if ((ReimbursableBasis != _rhs.ReimbursableBasis))
                return false;
            if ((ExceedingAmount != _rhs.ExceedingAmount))
                return false;
            if ((QualifierCode != _rhs.QualifierCode))
                return false;
            if ((PreventionQualifier != _rhs.PreventionQualifier))
                return false;
            if ((AgreementRequired != _rhs.AgreementRequired))
                return false;
            if ((ExemptionCode != _rhs.ExemptionCode))
                return false;
            if ((AmoRate != _rhs.AmoRate))
                return false;
            if ((TotalAmoForcing != _rhs.TotalAmoForcing))
                return false;
            if ((TotalAmcForcing != _rhs.TotalAmcForcing))
                return false;
            if ((TotalAmount != _rhs.TotalAmount))
                return false;
            if ((TotalAmountFinal != _rhs.TotalAmountFinal))
                return false;
            if ((TotalAmo != _rhs.TotalAmo))
                return false;
            if ((TotalAmc != _rhs.TotalAmc))
                return false;
            if ((TotalPatient != _rhs.TotalPatient))
                return false;
            if ((TotalPatientToPay != _rhs.TotalPatientToPay))
                return false;
            if ((AmcFormulaSts != _rhs.AmcFormulaSts))
                return false;
            if ((AmcFormulaCode != _rhs.AmcFormulaCode))
                return false;
            if ((AmcFormulaText != _rhs.AmcFormulaText))
                return false;
            if ((AmcFormulaExpression != _rhs.AmcFormulaExpression))
                return false;
            if ((AmcFormulaParams != _rhs.AmcFormulaParams))
                return false;
            if ((StsDiagnosticCode != _rhs.StsDiagnosticCode))
                return false;
            if ((StsDiagnosticLevel != _rhs.StsDiagnosticLevel))
                return false;
            if ((StsDiagnosticText != _rhs.StsDiagnosticText))
                return false;
            if ((AmcForcingCode != _rhs.AmcForcingCode))
                return false;
            if ((AmoForcingCode != _rhs.AmoForcingCode))
                return false;
            if ((RdvTreatmentCareCanceledId != _rhs.RdvTreatmentCareCanceledId))
                return false;

            // Reached only when every compared field matched.
            return true;
        }        
        #endregion
        
        #region Medical Properties 
        /// <summary>
        /// Stored key of the item; Id reads and writes this value.
        /// </summary>
        public Guid InvoiceItemId { get; set; }
        /// <summary>
        /// Timestamp bytes; null means none. Comparisons in this class use the contents, not the
        /// array reference.
        /// </summary>
        public byte[] InvoiceItemTs { get; set; }
        /// <summary>
        /// Stored user stamp behind UserStamp.
        /// </summary>
        public Guid InvoiceItemUs { get; set; }
        /// <summary>
        /// Stored edit time behind TimeStamp; comparisons in InitWith and IsSame drop its
        /// milliseconds.
        /// </summary>
        public DateTime InvoiceItemDt { get; set; }
        /// <summary>
        /// Key of the owning invoice. It is not nullable, so an item always holds some Guid,
        /// Guid.Empty until set.
        /// </summary>
        public Guid InvoiceId { get; set; }
        public Guid HpExecuteId { get; set; }
        /// <summary>
        /// Optional foreign keys: null means no related record. The id setters in
        /// NavigationProperties write into these and into the two required keys.
        /// </summary>
        public Guid? RdvTreatmentCareId { get; set; }
        public Guid? TreatmentCareAgreementId { get; set; }
        public Guid? NgapId { get; set; }
        public DateTime RightsReferenceDate { get; set; }
        /// <summary>
        /// LineNumber and MainLineNumber are plain ints compared exactly; nothing in this class
        /// checks their range or uniqueness.
        /// </summary>
        public int LineNumber { get; set; }
        public int MainLineNumber { get; set; }
        public DateTime RdvDate { get; set; }
        public bool IsRunningAtHome { get; set; }
        /// <summary>
        /// Counts and quantities are 16-bit, so values above 32767 cannot be held.
        /// </summary>
        public short Counting { get; set; }
        public short OriginalQuantity { get; set; }
        public short InvoiceQuantity { get; set; }

        /// <summary>
        /// ConvertEmptyStringToNull = false asks data annotation consumers to keep an empty string
        /// as empty rather than turning it into null, in line with the empty defaults set in the
        /// constructor.
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public String AllowanceCode { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public String IncreaseCode { get; set; }
        /// <summary>
        /// Coefficients and amounts are decimal, so they compare by exact numeric value without
        /// floating-point rounding.
        /// </summary>
        public decimal OriginalCoefficient { get; set; }
        public short? Ratio { get; set; }
        public decimal InvoiceCoefficient { get; set; }
        public decimal AllowancePrice { get; set; }
        public decimal IncreasePrice { get; set; }
        public decimal ReimbursableBasis { get; set; }
        public decimal ExceedingAmount { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public String QualifierCode { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public String PreventionQualifier { get; set; }
        public bool AgreementRequired { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public String ExemptionCode { get; set; }
        /// <summary>
        /// AmoRate is a whole number held in a short; no scaling is applied in this class.
        /// </summary>
        public short AmoRate { get; set; }
        /// <summary>
        /// The two forcing flags are plain stored booleans; nothing in this class ties them to the
        /// totals or the forcing codes.
        /// </summary>
        public bool TotalAmoForcing { get; set; }
        public bool TotalAmcForcing { get; set; }
        public decimal TotalAmount { get; set; }
        public decimal TotalAmountFinal { get; set; }
        public decimal TotalAmo { get; set; }
        public decimal TotalAmc { get; set; }
        public decimal TotalPatient { get; set; }
        public decimal TotalPatientToPay { get; set; }
        public bool AmcFormulaSts { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public String AmcFormulaCode { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public String AmcFormulaText { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public String AmcFormulaExpression { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public String AmcFormulaParams { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public String StsDiagnosticCode { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public String StsDiagnosticLevel { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public String StsDiagnosticText { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public String AmcForcingCode { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public String AmoForcingCode { get; set; }
        /// <summary>
        /// Optional key held only as a value: no navigation object or NavigationProperties entry
        /// exists for it.
        /// </summary>
        public Guid? RdvTreatmentCareCanceledId { get; set; } 
        #endregion

         #region Navigation Properties  
        /// <summary>
        /// Loaded related object for HpExecuteId. SQLite ignores it, so it is not stored with the
        /// row, and IsSame does not compare it.
        /// </summary>
        [IgnoreAttribute] 
        public HpExecute HpExecute { get; set; }

        [IgnoreAttribute] 
        public Invoice Invoice { get; set; }

        [IgnoreAttribute] 
        public RdvTreatmentCare RdvTreatmentCare { get; set; }

        [IgnoreAttribute] 
        public TreatmentCareAgreement TreatmentCareAgreement { get; set; }

        /// <summary>
        /// Empty: an invoice item exposes no child collections to the base class.
        /// </summary>
        protected override IEnumerable<IEnumerable<Selvolia.Data.Entity.IStructuredEntity>> NavigationCollections
        {
            get
            {
                return new IEnumerable<Selvolia.Data.Entity.IStructuredEntity>[]
                {
                };
            }
        }

        /// <summary>
        /// One entry per related object. Each gives a setter that casts and stores a loaded entity,
        /// a getter for the current object, and a setter for the matching foreign key. The cast
        /// throws InvalidCastException for an entity of another type; passing an Invoice to the
        /// first entry's setter would throw. Each read of this property builds a new array with new
        /// delegates.
        /// </summary>
        protected override IEnumerable<Selvolia.Data.Entity.NavigationProperty> NavigationProperties
        {
            get
            {
                return new Selvolia.Data.Entity.NavigationProperty[]
                {
                    new Selvolia.Data.Entity.NavigationProperty( e => HpExecute =  (HpExecute)e, () => HpExecute, id => HpExecuteId = id),
                    new Selvolia.Data.Entity.NavigationProperty( e => Invoice =  (Invoice)e, () => Invoice, id => InvoiceId = id),
                    new Selvolia.Data.Entity.NavigationProperty( e => RdvTreatmentCare =  (RdvTreatmentCare)e, () => RdvTreatmentCare, id => RdvTreatmentCareId = id),
                    new Selvolia.Data.Entity.NavigationProperty( e => TreatmentCareAgreement =  (TreatmentCareAgreement)e, () => TreatmentCareAgreement, id => TreatmentCareAgreementId = id)
                };
            }
        }
        #endregion
   }
}
