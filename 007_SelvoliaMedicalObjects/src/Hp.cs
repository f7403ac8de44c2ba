/*
 * Maps one row of the Hp table to an entity object and implements the copy, change-detection,
 * merge and comparison routines that its base class declares. The base-class identity and audit
 * members are redirected onto the HpId, HpTs, HpDt and HpUs columns, so code using either set of
 * names sees the same values. InitWith copies columns one by one and reports whether anything
 * changed. Merge resolves an edited copy against an updated one using a historical copy as
 * reference. IsSame compares column by column with the same equality rules. Nineteen child
 * collections and a Locality reference are excluded from the table mapping and are exposed to the
 * base through NavigationCollections and NavigationProperties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Selvolia.Enums;
using Selvolia.Data.Entity;
using SQLite;
using Selvolia.Medical.SCOR.Objects;
using Selvolia.Medical.SesamVitale.Objects;

// ReSharper disable JoinDeclarationAndInitializer
// ReSharper disable RedundantNameQualifier
// ReSharper disable InconsistentNaming

namespace Selvolia.Medical.Objects
{
    /// <summary>
    /// Db access object corresponding to db table Hp
    /// </summary>
    [TableAttribute("Hp")]
    public class Hp :
        EvbeTecMobileWithLocality<Hp>
    {
        /// <summary>
        /// Hp unique identifier (from EvbeTecMobileEntity).
        /// </summary>
        [IgnoreAttribute]
        public override Guid Id  {
            // Redirects the base-class identifier onto HpId. The sqlite-net Ignore attribute keeps
            // Id from being mapped as a second column, so the key is stored once, under HpId, and
            // both names always hold the same Guid.
            get { return HpId; }
            set { HpId = value; }
        }

        /// <summary>
        /// Timestamp as datas (from EvbeTecMobileEntity).
        /// </summary>
        [IgnoreAttribute]
        public override byte[] TimeStampDatas  {
            // Reads and writes the HpTs array itself, not a copy. A caller that changes bytes in
            // the returned array therefore changes this entity's stored time stamp as well.
            get { return HpTs; }
            set { HpTs = value; }
        }

        /// <summary>
        /// Timestamp as datetime (from EvbeTecMobileEntity).
        /// </summary>
        [IgnoreAttribute]
        public override DateTime TimeStamp  {
            // Backed by HpDt. InitWith and IsSame compare this value with its Millisecond
            // component removed, so assigning a value that differs only in that component is not
            // reported as a change.
            get { return HpDt; }
            set { HpDt = value; }
        }

        /// <summary>
        /// Last modification user (from EvbeTecMobileEntity).
        /// </summary>
        [IgnoreAttribute]
        public override Guid UserStamp  {
            // Backed by HpUs. InitWith never overwrites HpUs with Guid.Empty, while IsSame still
            // treats any differing HpUs, empty or not, as a difference.
            get { return HpUs; }
            set { HpUs = value; }
        }

        /// <summary>
        /// Returns medical type (from EvbeTecMobileEntity).
        /// </summary>
        /// <returns>Medical type.</returns>
        [IgnoreAttribute]
        public override eMedicalType MedicalType  {
            // Fixed value with no setter, so every Hp instance reports eMedicalType.Hp and nothing
            // is persisted for it, because the member is marked Ignore.
            get { return eMedicalType.Hp; }
        }

        /// <summary>
        /// Contains entity health data information (from MedicalEntityBase).
        /// </summary>
        [IgnoreAttribute]
        public override bool ContainsHealthData  {
            // Always false for this entity whatever its field values, so every consumer of
            // ContainsHealthData treats all Hp instances alike.
            get { return false; }
        }

        /// <summary>
        /// Get last then first name with last name in upper case and first name with usual capitalization.
        /// </summary>
        /// <returns></returns>
        public string GetFullName()
        {
            // Builds "LAST First": the last name is upper-cased with the culture-sensitive
            // String.ToUpper and the first name is passed through the Proper extension. For
            // example, LastName "Martin" gives "MARTIN"; if the first-name part comes out empty,
            // the formatted "MARTIN " is trimmed to "MARTIN". LastName must be non-null, since
            // ToUpper is an instance call. The constructor sets it to "", but the copy
            // constructor, InitWith and Merge copy whatever the other instance holds.
            return string.Format("{0} {1}", LastName.ToUpper(), FirstName.Proper()).Trim();
        }

        /// <summary>
        /// Get first then last name with usual capitalization.
        /// </summary>
        /// <returns></returns>
        public string GetFullNameFriendly()
        {
            // Same layout as GetFullName with the order reversed and Proper applied to both names,
            // with no upper-casing. Trim again removes the separating space when one side comes
            // out empty.
            return string.Format("{0} {1}", FirstName.Proper(), LastName.Proper()).Trim();
        }


        /// <summary>
        /// Get last name with first capital for each part of name (for names composed of two names),
        /// and first name initials (point terminated).
        /// </summary>
        /// <returns>Last name then first first name initials.</returns>
        public string GetLastNameAndInitial()
        {
            // Unlike the two formatters above, this method guards against a null last name: null
            // becomes "" instead of being passed to Proper.
            string lastName = LastName == null ? "" : LastName.Proper();
            // Stays empty when FirstName is null or "". The result then carries no initial but
            // still ends with the period.
            string firstNameInitial = "";
            if (FirstName != null && FirstName.Length > 0)
            {
                // Takes only the first character and upper-cases it, whatever the name's length.
                // For example, FirstName "jean-paul" gives "J"; no second initial is produced for
                // a composed first name.
                firstNameInitial = FirstName.Substring(0, 1).ToUpper();
            }
            // The result is not trimmed, so the space and the period are always present. LastName
            // null and FirstName "" give " ." (a space, then a period). The char '.' joins the
            // result through string concatenation, which turns it into a one-character string.
            return lastName + " " + firstNameInitial + '.';
        }


        #region initialisation

        /// <summary>
        /// Default constructor.
        /// </summary>
        /// <remarks>
        /// Initialization of default strings and lists.
        /// </remarks>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Initialization")]
        public Hp()
        {
            // Gives these string columns an empty-string default, so a new instance compares,
            // formats and persists them as "" rather than null. Address1, Address2, PhoneNumber,
            // FaxNumber, CellNumber, AgendaColor, MssEmail, NationalIdentificationNumber and
            // MssPassword are not set here and start as null, as do the HpTs and Signature arrays.
            FirstName = "";
            LastName = "";
            Email = "";
            InvoicingNumber = "";
            RppsNumber = "";
            CsCategory = "";
            CsLegalStatus = "";
            CsMethodFixingPrices = "";
            StructureIdentifier = "";
            Initials = "";


            // Each of the nineteen navigation collections starts as an empty HashSet, so
            // NavigationCollections, which calls Cast on every one, meets no null on a fresh
            // entity. Adding an element that is already present through ICollection.Add leaves a
            // HashSet unchanged.
            BalSvHps = new HashSet<BalSvHp>();
            HpExecuteHolders = new HashSet<HpExecute>();
            HpExecutePhysicals = new HashSet<HpExecute>();
            HpSmartcards = new HashSet<HpSmartcard>();
            OctSubscriptions = new HashSet<OctSubscription>();
            SvArls = new HashSet<SvArl>();
            SvMessageIns = new HashSet<SvMessageIn>();
            SvRsps = new HashSet<SvRsp>();
            SvTrustTransmitterHps = new HashSet<SvTrustTransmitterHp>();
            TlaHps = new HashSet<TlaHp>();
            Invoices = new HashSet<Invoice>();
            Dsis = new HashSet<Dsi>();
            Writings = new HashSet<Writing>();
            SignatoryInvoices = new HashSet<Invoice>();
            FseDreLots = new HashSet<FseDreLot>();
            ConsentPatients = new HashSet<ConsentPatient>();
            AccountancyWritings = new HashSet<AccountancyWriting>();
            AccountancyHps = new HashSet<AccountancyHp>();
            FiscalYearRevenueCreationHps = new HashSet<FiscalYearRevenueCreationHp>();
        }

        /// <summary>
        /// Copy without navigation properties.
        /// </summary>
        /// <param name="_rhs">RHS.</param>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Initialization")]
        public Hp(Hp _rhs)
            : this()
        {
            // Copy constructor. It runs this() first, so the new instance owns fresh, empty
            // navigation collections. Neither the collections nor the Locality object are taken
            // from _rhs; only scalar columns are copied, including the LocalityId key. _rhs must
            // be non-null, because its members are read without a check.
            HpId = _rhs.HpId;
            // Whichever branch runs, HpTs ends with the same content as _rhs.HpTs. The reference
            // is taken when exactly one side is null or when the bytes differ, and the current
            // array is kept when the contents already match. When it is taken, the array is shared
            // with _rhs, not cloned.
            if (HpTs == null && _rhs.HpTs != null || HpTs != null && _rhs.HpTs == null)
            {
                HpTs = _rhs.HpTs; // newly assigned or newly unassigned
            }
            else if (_rhs.HpTs != null && HpTs != null && !HpTs.SequenceEqual(_rhs.HpTs))
            {
                HpTs = _rhs.HpTs;
            }
            // The user and date stamps are copied unconditionally here, including a Guid.Empty
            // user stamp and the milliseconds of HpDt. InitWith, by contrast, skips an empty user
            // stamp and ignores date differences that lie only in the Millisecond component.
            HpUs = _rhs.HpUs;
            HpDt = _rhs.HpDt;
            KindType = _rhs.KindType;
            FirstName = _rhs.FirstName;
            LastName = _rhs.LastName;
            Address1 = _rhs.Address1;
            Address2 = _rhs.Address2;
            // Only the foreign key is copied; the Locality reference itself is not taken from _rhs
            // by this constructor.
            LocalityId = _rhs.LocalityId;
            PhoneNumber = _rhs.PhoneNumber;
            FaxNumber = _rhs.FaxNumber;
            CellNumber = _rhs.CellNumber;
            Email = _rhs.Email;
            CabinetCode = _rhs.CabinetCode;
            ConventionalCode = _rhs.ConventionalCode;
            ZidCode = _rhs.ZidCode;
            ZikCode = _rhs.ZikCode;
            InvoicingNumber = _rhs.InvoicingNumber;
            SpecialityCode = _rhs.SpecialityCode;
            RppsNumber = _rhs.RppsNumber;
            InvoicingDisabled = _rhs.InvoicingDisabled;
            TeletransmissionDisabled = _rhs.TeletransmissionDisabled;
            SecureInvocingDisabled = _rhs.SecureInvocingDisabled;
            SmartcardRead = _rhs.SmartcardRead;
            CsCategory = _rhs.CsCategory;
            CsLegalStatus = _rhs.CsLegalStatus;
            CsMethodFixingPrices = _rhs.CsMethodFixingPrices;
            PracticeMode = _rhs.PracticeMode;
            StructureIdentifier = _rhs.StructureIdentifier;
            AgendaColor = _rhs.AgendaColor;
            CodeRegion = _rhs.CodeRegion;
            Initials = _rhs.Initials;
            ExecutePracticeMode = _rhs.ExecutePracticeMode;
            // Signature is a byte array and is copied by reference, so the copy and _rhs share one
            // buffer; bytes changed through one are visible through the other.
            Signature = _rhs.Signature;
            SubstituteInvoiceMode = _rhs.SubstituteInvoiceMode;
            MssEmail = _rhs.MssEmail;
            NationalIdentificationType = _rhs.NationalIdentificationType;
            NationalIdentificationNumber = _rhs.NationalIdentificationNumber;
            // Strings are immutable, so sharing the reference for the MSS password and the other
            // text columns cannot let one instance alter the other's value.
            MssPassword = _rhs.MssPassword;
            MssOTPReceiveType = _rhs.MssOTPReceiveType;
            IsInactive = _rhs.IsInactive;
            AgaMember = _rhs.AgaMember;
        }

        /// <summary>
        /// Replace values from parameter.
        /// </summary>
        /// <param name="_rhs">RHS.</param>
        /// <param name="_includeNavigationProperties">Copy navigation properties too.</param>
        /// <param name="_includeMedicalProperties">Copy medical properties too.</param>
        /// <param name="_includeTimeStampChanges">Include time stamp changes.</param>
        /// <returns><c>true</c> if there where some changes; <c>false</c> otherwise.</returns>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Initialization")]
        protected override bool InitWith(Hp _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges)
        {
            // Overwrites this instance from _rhs and returns true when something that counts as a
            // change was copied. The base call runs first and its result seeds update, so a change
            // found in base-class state is never lost. _includeMedicalProperties gates the key and
            // audit columns. _includeTimeStampChanges decides whether an HpTs change counts.
            // _includeNavigationProperties makes the call also take over _rhs's collections and
            // always return true.
            var update = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);
            if (_includeMedicalProperties)
            {
                // The primary key is replaced only inside this block. With
                // _includeMedicalProperties false, the columns of another row can be copied in
                // while this instance keeps its own HpId and stamps.
                if (HpId != _rhs.HpId)
                {
                    HpId = _rhs.HpId;
                    update = true;
                }
                // An HpTs difference is always copied but counts toward the result only when
                // _includeTimeStampChanges is true. With the flag false and no other difference,
                // HpTs is updated and the method still returns false.
                if (HpTs == null && _rhs.HpTs != null || HpTs != null && _rhs.HpTs == null)
                {
                    HpTs = _rhs.HpTs; // newly assigned or newly unassigned
                    update |= _includeTimeStampChanges;
                }
                else if (_rhs.HpTs != null && HpTs != null && !HpTs.SequenceEqual(_rhs.HpTs))
                {
                    HpTs = _rhs.HpTs;
                    update |= _includeTimeStampChanges;
                }
                // An empty incoming user stamp never replaces the current one. For example,
                // current X with incoming Guid.Empty keeps X and reports nothing, while any other
                // differing Guid is copied and sets update.
                if (HpUs != _rhs.HpUs && _rhs.HpUs != Guid.Empty)
                {
                    HpUs = _rhs.HpUs;
                    update = true;
                }
                // The dates are compared after subtracting each side's Millisecond value. For
                // example, 10:00:00.250 against 10:00:00.900 both reduce to 10:00:00, so nothing
                // is copied and HpDt keeps .250. 10:00:00.999 against 10:00:01.000 still differ,
                // so the incoming value is copied. Ticks finer than one millisecond are not
                // removed and still take part in the comparison.
                if (HpDt.AddMilliseconds(-HpDt.Millisecond) != _rhs.HpDt.AddMilliseconds(-_rhs.HpDt.Millisecond))
                {
                    HpDt = _rhs.HpDt;
                    update = true;
                }
            }
            // From here on, every scalar column is compared and copied whatever the flags. Enums,
            // numbers and booleans use ==, strings use the ordinal string == operator, and
            // nullable types use lifted equality, so null equals null.
            if (KindType != _rhs.KindType)
            {
                KindType = _rhs.KindType;
                update = true;
            }
            // Names are compared exactly, so a change only in letter case or surrounding spaces,
            // e.g. "abc" to "Abc ", is copied and reported.
            if (FirstName != _rhs.FirstName)
            {
                FirstName = _rhs.FirstName;
                update = true;
            }
            if (LastName != _rhs.LastName)
            {
                LastName = _rhs.LastName;
                update = true;
            }
            if (Address1 != _rhs.Address1)
            {
                Address1 = _rhs.Address1;
                update = true;
            }
            if (Address2 != _rhs.Address2)
            {
                Address2 = _rhs.Address2;
                update = true;
            }
            // Only the foreign key is copied here. The Locality object is replaced only in the
            // navigation block below, so without _includeNavigationProperties this step leaves
            // Locality untouched.
            if (LocalityId != _rhs.LocalityId)
            {
                LocalityId = _rhs.LocalityId;
                update = true;
            }
            if (PhoneNumber != _rhs.PhoneNumber)
            {
                PhoneNumber = _rhs.PhoneNumber;
                update = true;
            }
            if (FaxNumber != _rhs.FaxNumber)
            {
                FaxNumber = _rhs.FaxNumber;
                update = true;
            }
            if (CellNumber != _rhs.CellNumber)
            {
                CellNumber = _rhs.CellNumber;
                update = true;
            }
            if (Email != _rhs.Email)
            {
                Email = _rhs.Email;
                update = true;
            }
            // The four short code columns are compared numerically, so any differing value,
            // including 0, is copied and reported.
            if (CabinetCode != _rhs.CabinetCode)
            {
                CabinetCode = _rhs.CabinetCode;
                update = true;
            }
            if (ConventionalCode != _rhs.ConventionalCode)
            {
                ConventionalCode = _rhs.ConventionalCode;
                update = true;
            }
            if (ZidCode != _rhs.ZidCode)
            {
                ZidCode = _rhs.ZidCode;
                update = true;
            }
            if (ZikCode != _rhs.ZikCode)
            {
                ZikCode = _rhs.ZikCode;
                update = true;
            }
            if (InvoicingNumber != _rhs.InvoicingNumber)
            {
                InvoicingNumber = _rhs.InvoicingNumber;
                update = true;
            }
            if (SpecialityCode != _rhs.SpecialityCode)
            {
                SpecialityCode = _rhs.SpecialityCode;
                update = true;
            }
            if (RppsNumber != _rhs.RppsNumber)
            {
                RppsNumber = _rhs.RppsNumber;
                update = true;
            }
            if (InvoicingDisabled != _rhs.InvoicingDisabled)
            {
                InvoicingDisabled = _rhs.InvoicingDisabled;
                update = true;
            }
            if (TeletransmissionDisabled != _rhs.TeletransmissionDisabled)
            {
                TeletransmissionDisabled = _rhs.TeletransmissionDisabled;
                update = true;
            }
            if (SecureInvocingDisabled != _rhs.SecureInvocingDisabled)
            {
                SecureInvocingDisabled = _rhs.SecureInvocingDisabled;
                update = true;
            }
            if (SmartcardRead != _rhs.SmartcardRead)
            {
                SmartcardRead = _rhs.SmartcardRead;
                update = true;
            }
            // The three Cs* columns are free strings. A change of letter case alone, e.g. "a" to
            // "A", counts as a change because string equality is ordinal.
            if (CsCategory != _rhs.CsCategory)
            {
                CsCategory = _rhs.CsCategory;
                update = true;
            }
            if (CsLegalStatus != _rhs.CsLegalStatus)
            {
                CsLegalStatus = _rhs.CsLegalStatus;
                update = true;
            }
            if (CsMethodFixingPrices != _rhs.CsMethodFixingPrices)
            {
                CsMethodFixingPrices = _rhs.CsMethodFixingPrices;
                update = true;
            }
            if (PracticeMode != _rhs.PracticeMode)
            {
                PracticeMode = _rhs.PracticeMode;
                update = true;
            }
            if (StructureIdentifier != _rhs.StructureIdentifier)
            {
                StructureIdentifier = _rhs.StructureIdentifier;
                update = true;
            }
            if (AgendaColor != _rhs.AgendaColor)
            {
                AgendaColor = _rhs.AgendaColor;
                update = true;
            }
            // CodeRegion is a nullable enum. Null against null is equal and null against any value
            // is a change, so clearing the region to null is copied like any other value.
            if (CodeRegion != _rhs.CodeRegion)
            {
                CodeRegion = _rhs.CodeRegion;
                update = true;
            }
            if (Initials != _rhs.Initials)
            {
                Initials = _rhs.Initials;
                update = true;
            }
            if (ExecutePracticeMode != _rhs.ExecutePracticeMode)
            {
                ExecutePracticeMode = _rhs.ExecutePracticeMode;
                update = true;
            }
            // Byte arrays need a content comparison, because != on arrays compares references.
            // This test copies when exactly one side is null or when both are present with
            // different bytes. Two distinct arrays holding equal bytes leave this instance's array
            // in place and do not set update.
            if (Signature == null && _rhs.Signature != null || Signature != null && _rhs.Signature == null || Signature != null && _rhs.Signature != null && !Signature.SequenceEqual(_rhs.Signature))
            {
                Signature = _rhs.Signature;
                update = true;
            }
            if (SubstituteInvoiceMode != _rhs.SubstituteInvoiceMode)
            {
                SubstituteInvoiceMode = _rhs.SubstituteInvoiceMode;
                update = true;
            }
            if (MssEmail != _rhs.MssEmail)
            {
                MssEmail = _rhs.MssEmail;
                update = true;
            }
            // The nullable identification type and the identification number are compared
            // independently, so one can be copied without the other.
            if (NationalIdentificationType != _rhs.NationalIdentificationType)
            {
                NationalIdentificationType = _rhs.NationalIdentificationType;
                update = true;
            }
            if (NationalIdentificationNumber != _rhs.NationalIdentificationNumber)
            {
                NationalIdentificationNumber = _rhs.NationalIdentificationNumber;
                update = true;
            }
            if (MssPassword != _rhs.MssPassword)
            {
                MssPassword = _rhs.MssPassword;
                update = true;
            }
            if (MssOTPReceiveType != _rhs.MssOTPReceiveType)
            {
                MssOTPReceiveType = _rhs.MssOTPReceiveType;
                update = true;
            }
            if (IsInactive != _rhs.IsInactive)
            {
                IsInactive = _rhs.IsInactive;
                update = true;
            }
            // AgaMember is bool?, so null, false and true are three distinct states; going from
            // null to false is copied and reported.
            if (AgaMember != _rhs.AgaMember)
            {
                AgaMember = _rhs.AgaMember;
                update = true;
            }
            // Navigation data is not compared: whenever this flag is set, update becomes true even
            // if the collections were already the same. The assignments take _rhs's collection
            // objects themselves, so afterwards both entities hold the same sets, and an element
            // added through one is seen through the other. Locality is taken over here as well.
            if (_includeNavigationProperties)
            {
                update = true;
                BalSvHps = _rhs.BalSvHps;
                Locality = _rhs.Locality;
                HpExecuteHolders = _rhs.HpExecuteHolders;
                HpExecutePhysicals = _rhs.HpExecutePhysicals;
                HpSmartcards = _rhs.HpSmartcards;
                OctSubscriptions = _rhs.OctSubscriptions;
                SvArls = _rhs.SvArls;
                SvMessageIns = _rhs.SvMessageIns;
                SvRsps = _rhs.SvRsps;
                SvTrustTransmitterHps = _rhs.SvTrustTransmitterHps;
                TlaHps = _rhs.TlaHps;
                Invoices = _rhs.Invoices;
                Dsis = _rhs.Dsis;
                Writings = _rhs.Writings;
                SignatoryInvoices = _rhs.SignatoryInvoices;
                FseDreLots = _rhs.FseDreLots;
                ConsentPatients = _rhs.ConsentPatients;
                AccountancyWritings = _rhs.AccountancyWritings;
                AccountancyHps = _rhs.AccountancyHps;
                FiscalYearRevenueCreationHps = _rhs.FiscalYearRevenueCreationHps;
            }
            // Combines the base result, every copied scalar difference, key or user/date stamp
            // differences when allowed, time-stamp differences when counted, and the navigation
            // flag.
            return update;
        }

        /// <summary>
        /// Merge updated entity into editing entity using past entity as reference.
        /// </summary>
        /// <param name="_historycalEntity">Reference before update.</param>
        /// <param name="_updatedEntity">New value.</param>
        /// <param name="_editedEntity">User changes.</param>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Initialization")]
        protected override void Merge(Hp _historycalEntity, Hp _updatedEntity, Hp _editedEntity)
        {
            // Three-way merge written into this instance. For each column, if the edited copy
            // differs from the historical one, the user's value is kept only when the updated copy
            // still equals the historical value. In every other case the updated value wins,
            // including when both sides changed. The base call merges base-class state first.
            // HpId, the stamps and the navigation members are not merged by this override, and
            // none of the three arguments is modified.
            base.Merge(_historycalEntity, _updatedEntity, _editedEntity);
            if (_historycalEntity.KindType != _editedEntity.KindType)
            {
                if (_historycalEntity.KindType == _updatedEntity.KindType)
                    KindType = _editedEntity.KindType;
                else
                    KindType = _updatedEntity.KindType;
            }
            else
                KindType = _updatedEntity.KindType;
            // Worked example for every column below. Historical "A", edited "B", updated "A" gives
            // "B", since only the user changed it. Historical "A", edited "B", updated "C" gives
            // "C", since in a conflict the update wins. Historical "A", edited "A", updated "C"
            // gives "C", since only the update changed it.
            if (_historycalEntity.FirstName != _editedEntity.FirstName)
            {
                if (_historycalEntity.FirstName == _updatedEntity.FirstName)
                    FirstName = _editedEntity.FirstName;
                else
                    FirstName = _updatedEntity.FirstName;
            }
            else
                FirstName = _updatedEntity.FirstName;
            if (_historycalEntity.LastName != _editedEntity.LastName)
            {
                if (_historycalEntity.LastName == _updatedEntity.LastName)
                    LastName = _editedEntity.LastName;
                else
                    LastName = _updatedEntity.LastName;
            }
            else
                LastName = _updatedEntity.LastName;
            if (_historycalEntity.Address1 != _editedEntity.Address1)
            {
                if (_historycalEntity.Address1 == _updatedEntity.Address1)
                    Address1 = _editedEntity.Address1;
                else
                    Address1 = _updatedEntity.Address1;
            }
            else
                Address1 = _updatedEntity.Address1;
            if (_historycalEntity.Address2 != _editedEntity.Address2)
            {
                if (_historycalEntity.Address2 == _updatedEntity.Address2)
                    Address2 = _editedEntity.Address2;
                else
                    Address2 = _updatedEntity.Address2;
            }
            else
                Address2 = _updatedEntity.Address2;
            // Only the LocalityId key is merged; this override does not touch the Locality
            // reference.
            if (_historycalEntity.LocalityId != _editedEntity.LocalityId)
            {
                if (_historycalEntity.LocalityId == _updatedEntity.LocalityId)
                    LocalityId = _editedEntity.LocalityId;
                else
                    LocalityId = _updatedEntity.LocalityId;
            }
            else
                LocalityId = _updatedEntity.LocalityId;
            if (_historycalEntity.PhoneNumber != _editedEntity.PhoneNumber)
            {
                if (_historycalEntity.PhoneNumber == _updatedEntity.PhoneNumber)
                    PhoneNumber = _editedEntity.PhoneNumber;
                else
                    PhoneNumber = _updatedEntity.PhoneNumber;
            }
            else
                PhoneNumber = _updatedEntity.PhoneNumber;
            if (_historycalEntity.FaxNumber != _editedEntity.FaxNumber)
            {
                if (_historycalEntity.FaxNumber == _updatedEntity.FaxNumber)
                    FaxNumber = _editedEntity.FaxNumber;
                else
                    FaxNumber = _updatedEntity.FaxNumber;
            }
            else
                FaxNumber = _updatedEntity.FaxNumber;
            if (_historycalEntity.CellNumber != _editedEntity.CellNumber)
            {
                if (_historycalEntity.CellNumber == _updatedEntity.CellNumber)
                    CellNumber = _editedEntity.CellNumber;
                else
                    CellNumber = _updatedEntity.CellNumber;
            }
            else
                CellNumber = _updatedEntity.CellNumber;
            if (_historycalEntity.Email != _editedEntity.Email)
            {
                if (_historycalEntity.Email == _updatedEntity.Email)
                    Email = _editedEntity.Email;
                else
                    Email = _updatedEntity.Email;
            }
            else
                Email = _updatedEntity.Email;
            if (_historycalEntity.CabinetCode != _editedEntity.CabinetCode)
            {
                if (_historycalEntity.CabinetCode == _updatedEntity.CabinetCode)
                    CabinetCode = _editedEntity.CabinetCode;
                else
                    CabinetCode = _updatedEntity.CabinetCode;
            }
            else
                CabinetCode = _updatedEntity.CabinetCode;
            if (_historycalEntity.ConventionalCode != _editedEntity.ConventionalCode)
            {
                if (_historycalEntity.ConventionalCode == _updatedEntity.ConventionalCode)
                    ConventionalCode = _editedEntity.ConventionalCode;
                else
                    ConventionalCode = _updatedEntity.ConventionalCode;
            }
            else
                ConventionalCode = _updatedEntity.ConventionalCode;
            if (_historycalEntity.ZidCode != _editedEntity.ZidCode)
            {
                if (_historycalEntity.ZidCode == _updatedEntity.ZidCode)
                    ZidCode = _editedEntity.ZidCode;
                else
                    ZidCode = _updatedEntity.ZidCode;
            }
            else
                ZidCode = _updatedEntity.ZidCode;
            if (_historycalEntity.ZikCode != _editedEntity.ZikCode)
            {
                if (_historycalEntity.ZikCode == _updatedEntity.ZikCode)
                    ZikCode = _editedEntity.ZikCode;
                else
                    ZikCode = _updatedEntity.ZikCode;
            }
            else
                ZikCode = _updatedEntity.ZikCode;
            if (_historycalEntity.InvoicingNumber != _editedEntity.InvoicingNumber)
            {
                if (_historycalEntity.InvoicingNumber == _updatedEntity.InvoicingNumber)
                    InvoicingNumber = _editedEntity.InvoicingNumber;
                else
                    InvoicingNumber = _updatedEntity.InvoicingNumber;
            }
            else
                InvoicingNumber = _updatedEntity.InvoicingNumber;
            if (_historycalEntity.SpecialityCode != _editedEntity.SpecialityCode)
            {
                if (_historycalEntity.SpecialityCode == _updatedEntity.SpecialityCode)
                    SpecialityCode = _editedEntity.SpecialityCode;
                else
                    SpecialityCode = _updatedEntity.SpecialityCode;
            }
            else
                SpecialityCode = _updatedEntity.SpecialityCode;
            if (_historycalEntity.RppsNumber != _editedEntity.RppsNumber)
            {
                if (_historycalEntity.RppsNumber == _updatedEntity.RppsNumber)
                    RppsNumber = _editedEntity.RppsNumber;
                else
                    RppsNumber = _updatedEntity.RppsNumber;
            }
            else
                RppsNumber = _updatedEntity.RppsNumber;
            // Booleans follow the same rule. Historical false, edited true, updated false keeps
            // the user's true. If the update is also true, the inner else-branch gives true
            // anyway.
            if (_historycalEntity.InvoicingDisabled != _editedEntity.InvoicingDisabled)
            {
                if (_historycalEntity.InvoicingDisabled == _updatedEntity.InvoicingDisabled)
                    InvoicingDisabled = _editedEntity.InvoicingDisabled;
                else
                    InvoicingDisabled = _updatedEntity.InvoicingDisabled;
            }
            else
                InvoicingDisabled = _updatedEntity.InvoicingDisabled;
            if (_historycalEntity.TeletransmissionDisabled != _editedEntity.TeletransmissionDisabled)
            {
                if (_historycalEntity.TeletransmissionDisabled == _updatedEntity.TeletransmissionDisabled)
                    TeletransmissionDisabled = _editedEntity.TeletransmissionDisabled;
                else
                    TeletransmissionDisabled = _updatedEntity.TeletransmissionDisabled;
            }
            else
                TeletransmissionDisabled = _updatedEntity.TeletransmissionDisabled;
            if (_historycalEntity.SecureInvocingDisabled != _editedEntity.SecureInvocingDisabled)
            {
                if (_historycalEntity.SecureInvocingDisabled == _updatedEntity.SecureInvocingDisabled)
                    SecureInvocingDisabled = _editedEntity.SecureInvocingDisabled;
                else
                    SecureInvocingDisabled = _updatedEntity.SecureInvocingDisabled;
            }
            else
                SecureInvocingDisabled = _updatedEntity.SecureInvocingDisabled;
            if (_historycalEntity.SmartcardRead != _editedEntity.SmartcardRead)
            {
                if (_historycalEntity.SmartcardRead == _updatedEntity.SmartcardRead)
                    SmartcardRead = _editedEntity.SmartcardRead;
                else
                    SmartcardRead = _updatedEntity.SmartcardRead;
            }
            else
                SmartcardRead = _updatedEntity.SmartcardRead;
            if (_historycalEntity.CsCategory != _editedEntity.CsCategory)
            {
                if (_historycalEntity.CsCategory == _updatedEntity.CsCategory)
                    CsCategory = _editedEntity.CsCategory;
                else
                    CsCategory = _updatedEntity.CsCategory;
            }
            else
                CsCategory = _updatedEntity.CsCategory;
            if (_historycalEntity.CsLegalStatus != _editedEntity.CsLegalStatus)
            {
                if (_historycalEntity.CsLegalStatus == _updatedEntity.CsLegalStatus)
                    CsLegalStatus = _editedEntity.CsLegalStatus;
                else
                    CsLegalStatus = _updatedEntity.CsLegalStatus;
            }
            else
                CsLegalStatus = _updatedEntity.CsLegalStatus;
            if (_historycalEntity.CsMethodFixingPrices != _editedEntity.CsMethodFixingPrices)
            {
                if (_historycalEntity.CsMethodFixingPrices == _updatedEntity.CsMethodFixingPrices)
                    CsMethodFixingPrices = _editedEntity.CsMethodFixingPrices;
                else
                    CsMethodFixingPrices = _updatedEntity.CsMethodFixingPrices;
            }
            else
                CsMethodFixingPrices = _updatedEntity.CsMethodFixingPrices;
            // Enum columns are compared with == on their values, so an edit from one member to
            // another merges like any other change.
            if (_historycalEntity.PracticeMode != _editedEntity.PracticeMode)
            {
                if (_historycalEntity.PracticeMode == _updatedEntity.PracticeMode)
                    PracticeMode = _editedEntity.PracticeMode;
                else
                    PracticeMode = _updatedEntity.PracticeMode;
            }
            else
                PracticeMode = _updatedEntity.PracticeMode;
            if (_historycalEntity.StructureIdentifier != _editedEntity.StructureIdentifier)
            {
                if (_historycalEntity.StructureIdentifier == _updatedEntity.StructureIdentifier)
                    StructureIdentifier = _editedEntity.StructureIdentifier;
                else
                    StructureIdentifier = _updatedEntity.StructureIdentifier;
            }
            else
                StructureIdentifier = _updatedEntity.StructureIdentifier;
            if (_historycalEntity.AgendaColor != _editedEntity.AgendaColor)
            {
                if (_historycalEntity.AgendaColor == _updatedEntity.AgendaColor)
                    AgendaColor = _editedEntity.AgendaColor;
                else
                    AgendaColor = _updatedEntity.AgendaColor;
            }
            else
                AgendaColor = _updatedEntity.AgendaColor;
            // Nullable enums use lifted equality, so a user clearing CodeRegion to null counts as
            // an edit and is kept if the update left the historical value alone.
            if (_historycalEntity.CodeRegion != _editedEntity.CodeRegion)
            {
                if (_historycalEntity.CodeRegion == _updatedEntity.CodeRegion)
                    CodeRegion = _editedEntity.CodeRegion;
                else
                    CodeRegion = _updatedEntity.CodeRegion;
            }
            else
                CodeRegion = _updatedEntity.CodeRegion;
            if (_historycalEntity.Initials != _editedEntity.Initials)
            {
                if (_historycalEntity.Initials == _updatedEntity.Initials)
                    Initials = _editedEntity.Initials;
                else
                    Initials = _updatedEntity.Initials;
            }
            else
                Initials = _updatedEntity.Initials;
            if (_historycalEntity.ExecutePracticeMode != _editedEntity.ExecutePracticeMode)
            {
                if (_historycalEntity.ExecutePracticeMode == _updatedEntity.ExecutePracticeMode)
                    ExecutePracticeMode = _editedEntity.ExecutePracticeMode;
                else
                    ExecutePracticeMode = _updatedEntity.ExecutePracticeMode;
            }
            else
                ExecutePracticeMode = _updatedEntity.ExecutePracticeMode;
            // StructuralEqualityComparer compares the two byte arrays element by element and
            // treats two nulls as equal. A signature reloaded as a new array holding the same
            // bytes is therefore not taken for a user edit.
            if (!System.Collections.StructuralComparisons.StructuralEqualityComparer.Equals(_historycalEntity.Signature, _editedEntity.Signature))
            {
                if (System.Collections.StructuralComparisons.StructuralEqualityComparer.Equals(_historycalEntity.Signature, _updatedEntity.Signature))
                    Signature = _editedEntity.Signature;
                else
                    Signature = _updatedEntity.Signature;
            }
            else
                Signature = _updatedEntity.Signature;
            if (_historycalEntity.SubstituteInvoiceMode != _editedEntity.SubstituteInvoiceMode)
            {
                if (_historycalEntity.SubstituteInvoiceMode == _updatedEntity.SubstituteInvoiceMode)
                    SubstituteInvoiceMode = _editedEntity.SubstituteInvoiceMode;
                else
                    SubstituteInvoiceMode = _updatedEntity.SubstituteInvoiceMode;
            }
            else
                SubstituteInvoiceMode = _updatedEntity.SubstituteInvoiceMode;
            // The MSS e-mail, identification and password columns are merged independently. A
            // result can combine a user-edited MssEmail with an MssPassword taken from the update.
            if (_historycalEntity.MssEmail != _editedEntity.MssEmail)
            {
                if (_historycalEntity.MssEmail == _updatedEntity.MssEmail)
                    MssEmail = _editedEntity.MssEmail;
                else
                    MssEmail = _updatedEntity.MssEmail;
            }
            else
                MssEmail = _updatedEntity.MssEmail;
            if (_historycalEntity.NationalIdentificationType != _editedEntity.NationalIdentificationType)
            {
                if (_historycalEntity.NationalIdentificationType == _updatedEntity.NationalIdentificationType)
                    NationalIdentificationType = _editedEntity.NationalIdentificationType;
                else
                    NationalIdentificationType = _updatedEntity.NationalIdentificationType;
            }
            else
                NationalIdentificationType = _updatedEntity.NationalIdentificationType;
            if (_historycalEntity.NationalIdentificationNumber != _editedEntity.NationalIdentificationNumber)
            {
                if (_historycalEntity.NationalIdentificationNumber == _updatedEntity.NationalIdentificationNumber)
                    NationalIdentificationNumber = _editedEntity.NationalIdentificationNumber;
                else
                    NationalIdentificationNumber = _updatedEntity.NationalIdentificationNumber;
            }
            else
                NationalIdentificationNumber = _updatedEntity.NationalIdentificationNumber;
            if (_historycalEntity.MssPassword != _editedEntity.MssPassword)
            {
                if (_historycalEntity.MssPassword == _updatedEntity.MssPassword)
                    MssPassword = _editedEntity.MssPassword;
                else
                    MssPassword = _updatedEntity.MssPassword;
            }
            else
                MssPassword = _updatedEntity.MssPassword;
            if (_historycalEntity.MssOTPReceiveType != _editedEntity.MssOTPReceiveType)
            {
                if (_historycalEntity.MssOTPReceiveType == _updatedEntity.MssOTPReceiveType)
                    MssOTPReceiveType = _editedEntity.MssOTPReceiveType;
                else
                    MssOTPReceiveType = _updatedEntity.MssOTPReceiveType;
            }
            else
                MssOTPReceiveType = _updatedEntity.MssOTPReceiveType;
            // A user's change to IsInactive is kept while other columns take the update's values,
            // as long as the update's IsInactive still equals the historical one.
            if (_historycalEntity.IsInactive != _editedEntity.IsInactive)
            {
                if (_historycalEntity.IsInactive == _updatedEntity.IsInactive)
                    IsInactive = _editedEntity.IsInactive;
                else
                    IsInactive = _updatedEntity.IsInactive;
            }
            else
                IsInactive = _updatedEntity.IsInactive;
            // AgaMember's three states merge like any other value: historical null, edited false,
            // updated null keeps false.
            if (_historycalEntity.AgaMember != _editedEntity.AgaMember)
            {
                if (_historycalEntity.AgaMember == _updatedEntity.AgaMember)
                    AgaMember = _editedEntity.AgaMember;
                else
                    AgaMember = _updatedEntity.AgaMember;
            }
            else
                AgaMember = _updatedEntity.AgaMember;
        }

        /// <summary>
        /// Medical unique signature.
        /// </summary>
        /// <param name="_rhs">RHS.</param>
        /// <param name="_includeMedicalProperties">Compare medical properties (excluding database ids).</param>
        /// <returns>
        /// <c>true</c> if all properties are same; <c>false</c> otherwise.
        /// </returns>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Initialization")]
        public override bool IsSame(Hp _rhs, bool _includeMedicalProperties)
        {
            // Column-by-column equality using the same comparison rules as InitWith. The
            // base-class comparison runs first, and the method returns at the first difference.
            // Navigation collections and the Locality object are never compared, so two instances
            // with different related rows can still be the same.
            if (!base.IsSame(_rhs, _includeMedicalProperties)) return false;
            if (_includeMedicalProperties)
            {
                // The key and stamps take part only with _includeMedicalProperties. Otherwise two
                // rows with different HpId but identical columns compare as the same.
                if (HpId != _rhs.HpId) return false;
                if (HpTs == null && _rhs.HpTs != null || HpTs != null && _rhs.HpTs == null || HpTs != null && _rhs.HpTs != null && !HpTs.SequenceEqual(_rhs.HpTs)) return false;
                // Stricter than InitWith: an HpUs of Guid.Empty on either side still makes the
                // entities differ. After InitWith skips an empty incoming stamp, IsSame on the
                // same pair with _includeMedicalProperties can therefore still return false.
                if (HpUs != _rhs.HpUs) return false;
                // Same millisecond-stripped date comparison as InitWith, so 10:00:00.250 and
                // 10:00:00.900 compare equal.
                if (HpDt.AddMilliseconds(-HpDt.Millisecond) != _rhs.HpDt.AddMilliseconds(-_rhs.HpDt.Millisecond)) return false;
            }
            // The same column list appears in the copy constructor, InitWith and Merge. IsSame
            // stays in step with them only if a new column is added to all four.
            if (KindType != _rhs.KindType) return false;
            if (FirstName != _rhs.FirstName) return false;
            if (LastName != _rhs.LastName) return false;
            if (Address1 != _rhs.Address1) return false;
            if (Address2 != _rhs.Address2) return false;
            if (LocalityId != _rhs.LocalityId) return false;
            if (PhoneNumber != _rhs.PhoneNumber) return false;
            if (FaxNumber != _rhs.FaxNumber) return false;
            if (CellNumber != _rhs.CellNumber) return false;
            if (Email != _rhs.Email) return false;
            if (CabinetCode != _rhs.CabinetCode) return false;
            if (ConventionalCode != _rhs.ConventionalCode) return false;
            if (ZidCode != _rhs.ZidCode) return false;
            if (ZikCode != _rhs.ZikCode) return false;
            if (InvoicingNumber != _rhs.InvoicingNumber) return false;
            if (SpecialityCode != _rhs.SpecialityCode) return false;
            if (RppsNumber != _rhs.RppsNumber) return false;
            if (InvoicingDisabled != _rhs.InvoicingDisabled) return false;
            if (TeletransmissionDisabled != _rhs.TeletransmissionDisabled) return false;
            if (SecureInvocingDisabled != _rhs.SecureInvocingDisabled) return false;
            if (SmartcardRead != _rhs.SmartcardRead) return false;
            if (CsCategory != _rhs.CsCategory) return false;
            if (CsLegalStatus != _rhs.CsLegalStatus) return false;
            if (CsMethodFixingPrices != _rhs.CsMethodFixingPrices) return false;
            if (PracticeMode != _rhs.PracticeMode) return false;
            if (StructureIdentifier != _rhs.StructureIdentifier) return false;
            if (AgendaColor != _rhs.AgendaColor) return false;
            if (CodeRegion != _rhs.CodeRegion) return false;
            if (Initials != _rhs.Initials) return false;
            if (ExecutePracticeMode != _rhs.ExecutePracticeMode) return false;
            // Signature is compared by content with null handling, matching the structural
            // comparison used by Merge. Two nulls are equal, a single null differs, and otherwise
            // SequenceEqual compares the bytes.
            if (Signature == null && _rhs.Signature != null || Signature != null && _rhs.Signature == null || Signature != null && _rhs.Signature != null && !Signature.SequenceEqual(_rhs.Signature)) return false;
            if (SubstituteInvoiceMode != _rhs.SubstituteInvoiceMode) return false;
            if (MssEmail != _rhs.MssEmail) return false;
            if (NationalIdentificationType != _rhs.NationalIdentificationType) return false;
            if (NationalIdentificationNumber != _rhs.NationalIdentificationNumber) return false;
            if (MssPassword != _rhs.MssPassword) return false;
            if (MssOTPReceiveType != _rhs.MssOTPReceiveType) return false;
            if (IsInactive != _rhs.IsInactive) return false;
            if (AgaMember != _rhs.AgaMember) return false;
            // Reached only when the base comparison and every column check above found no
            // difference.
            return true;
        }


        #endregion

        #region properties

        /// <summary>
        /// Gets or sets HpId.
        /// </summary>
        /// <value>
        /// The HP id.
        /// </value>
        public Guid HpId { get; set; }

        /// <summary>
        /// Gets or sets HpTs.
        /// </summary>
        /// <value>
        /// The time stamp as datas.
        /// </value>
        public byte[] HpTs { get; set; }

        /// <summary>
        /// Gets or sets HpUs.
        /// </summary>
        /// <value>
        /// The user stamp.
        /// </value>
        public Guid HpUs { get; set; }

        /// <summary>
        /// Gets or sets HpDt.
        /// </summary>
        /// <value>
        /// The time stamp as datetime.
        /// </value>
        public DateTime HpDt { get; set; }

        /// <summary>
        /// Gets or sets KindType.
        /// </summary>
        /// <value>
        /// The kind type.
        /// </value>
        public eKindType KindType { get; set; }

        /// <summary>
        /// Gets or sets FirstName.
        /// </summary>
        /// <value>
        /// The first name.
        /// </value>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string FirstName { get; set; }

        /// <summary>
        /// Gets or sets LastName.
        /// </summary>
        /// <value>
        /// The last name.
        /// </value>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string LastName { get; set; }

        /// <summary>
        /// Gets or sets Address1.
        /// </summary>
        /// <value>
        /// The address1.
        /// </value>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string Address1 { get; set; }

        /// <summary>
        /// Gets or sets Address2.
        /// </summary>
        /// <value>
        /// The address2.
        /// </value>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string Address2 { get; set; }

        /// <summary>
        /// Gets or sets PhoneNumber.
        /// </summary>
        /// <value>
        /// The phone number.
        /// </value>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string PhoneNumber { get; set; }

        /// <summary>
        /// Gets or sets FaxNumber.
        /// </summary>
        /// <value>
        /// The fax number.
        /// </value>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string FaxNumber { get; set; }

        /// <summary>
        /// Gets or sets CellNumber.
        /// </summary>
        /// <value>
        /// The cellnumber.
        /// </value>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string CellNumber { get; set; }

        /// <summary>
        /// Gets or sets Email.
        /// </summary>
        /// <value>
        /// The email.
        /// </value>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string Email { get; set; }

        /// <summary>
        /// Gets or sets CabinetCode.
        /// </summary>
        /// <value>
        /// The cabinet code.
        /// </value>
        public short CabinetCode { get; set; }

        /// <summary>
        /// Gets or sets ConventionalCode.
        /// </summary>
        /// <value>
        /// The conventional code.
        /// </value>
        public short ConventionalCode { get; set; }

        /// <summary>
        /// Gets or sets ZidCode.
        /// </summary>
        /// <value>
        /// The zid code.
        /// </value>
        public short ZidCode { get; set; }

        /// <summary>
        /// Gets or sets ZikCode.
        /// </summary>
        /// <value>
        /// The zik code.
        /// </value>
        public short ZikCode { get; set; }

        /// <summary>
        /// Gets or sets InvoicingNumber.
        /// </summary>
        /// <value>
        /// The invoicing number.
        /// </value>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string InvoicingNumber { get; set; }

        /// <summary>
        /// Gets or sets SpecialityCode.
        /// </summary>
        /// <value>
        /// The speciality code.
        /// </value>
        public eSpecialityCode SpecialityCode { get; set; }

        /// <summary>
        /// Gets or sets RppsNumber.
        /// </summary>
        /// <value>
        /// The RPPS number.
        /// </value>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string RppsNumber { get; set; }

        /// <summary>
        /// Gets or sets InvoicingDisabled.
        /// </summary>
        /// <value>
        /// <c>true</c> if invoicing disabled; otherwise, <c>false</c>.
        /// </value>
        public bool InvoicingDisabled { get; set; }

        /// <summary>
        /// Gets or sets TeletransmissionDisabled.
        /// </summary>
        /// <value>
        /// <c>true</c> if teletransmission disabled; otherwise, <c>false</c>.
        /// </value>
        public bool TeletransmissionDisabled { get; set; }

        /// <summary>
        /// Gets or sets SecureInvocingDisabled.
        /// </summary>
        /// <value>
        /// <c>true</c> if secure invoicing disabled; otherwise, <c>false</c>.
        /// </value>
        public bool SecureInvocingDisabled { get; set; }

        /// <summary>
        /// Gets or sets SmartcardRead.
        /// </summary>
        /// <value>
        /// <c>true</c> if smartcard read; otherwise, <c>false</c>.
        /// </value>
        public bool SmartcardRead { get; set; }

        /// <summary>
        /// Gets or sets CsCategory.
        /// </summary>
        /// <value>
        /// The CS category.
        /// </value>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string CsCategory { get; set; }

        /// <summary>
        /// Gets or sets CsLegalStatus.
        /// </summary>
        /// <value>
        /// The CS legal status.
        /// </value>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string CsLegalStatus { get; set; }

        /// <summary>
        /// Gets or sets CsMethodFixingPrices.
        /// </summary>
        /// <value>
        /// The CS method fixing prices.
        /// </value>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string CsMethodFixingPrices { get; set; }

        /// <summary>
        /// Gets or sets PracticeMode.
        /// </summary>
        /// <value>
        /// The practice mode.
        /// </value>
        public ePracticeMode PracticeMode { get; set; }

        /// <summary>
        /// Gets or sets StructureIdentifier.
        /// </summary>
        /// <value>
        /// The structure identifier.
        /// </value>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string StructureIdentifier { get; set; }

        /// <summary>
        /// Gets or sets AgendaColor.
        /// </summary>
        /// <value>
        /// The agenda color.
        /// </value>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string AgendaColor { get; set; }

        /// <summary>
        /// Gets or sets CodeRegion.
        /// </summary>
        /// <value>
        /// The code region.
        /// </value>
        public eCodeRegion? CodeRegion { get; set; }

        /// <summary>
        /// Gets or sets Initials.
        /// </summary>
        /// <value>
        /// The initials.
        /// </value>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string Initials { get; set; }

        /// <summary>
        /// Gets or sets ExecutePracticeMode.
        /// </summary>
        /// <value>
        /// The execute practice mode.
        /// </value>
        public eExecutePracticeMode ExecutePracticeMode { get; set; }

        /// <summary>
        /// Gets or sets Signature.
        /// </summary>
        /// <value>
        /// The signature.
        /// </value>
        public byte[] Signature { get; set; }

        /// <summary>
        /// Gets or sets SubstituteInvoiceMode.
        /// </summary>
        /// <value>
        /// The substitute invoice mode.
        /// </value>
        public eSubstituteInvoiceMode SubstituteInvoiceMode { get; set; }

        /// <summary>
        /// Gets or sets MssEmail.
        /// </summary>
        /// <value>
        /// The mss email.
        /// </value>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string MssEmail { get; set; }

        /// <summary>
        /// Gets or sets NationalIdentificationType.
        /// </summary>
        /// <value>
        /// The national identification type.
        /// </value>
        public eNationalIdentificationType? NationalIdentificationType { get; set; }

        /// <summary>
        /// Gets or sets NationalIdentificationNumber.
        /// </summary>
        /// <value>
        /// The national identification number.
        /// </value>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string NationalIdentificationNumber { get; set; }

        /// <summary>
        /// Gets or sets MssPassword.
        /// </summary>
        /// <value>
        /// The mss password.
        /// </value>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string MssPassword { get; set; }

        /// <summary>
        /// Gets or sets MssOTPReceiveType.
        /// </summary>
        /// <value>
        /// Type of the mss OTP receive.
        /// </value>
        public eOtpTypeCanal? MssOTPReceiveType { get; set; }

        /// <summary>
        /// Gets or sets IsInactive.
        /// </summary>
        /// <value>
        /// <c>true</c> if is inactive; otherwise, <c>false</c>.
        /// </value>
        public bool IsInactive { get; set; }

        /// <summary>
        /// Gets or sets AgaMember.
        /// </summary>
        /// <value>
        /// <c>true</c> if aga member; otherwise, <c>false</c> or <c>null</c>.
        /// </value>
        public bool? AgaMember { get; set; }

        #endregion

        #region navigation properties

        /// <summary>
        /// Gets BalSvHps.
        /// </summary>
        /// <value>
        /// The balance sv list.
        /// </value>
        [IgnoreAttribute]
        public ICollection<BalSvHp> BalSvHps { get; private set; }

        /// <summary>
        /// Gets HpExecuteHolders.
        /// </summary>
        /// <value>
        /// The holder execute list.
        /// </value>
        [IgnoreAttribute]
        public ICollection<HpExecute> HpExecuteHolders { get; private set; }

        /// <summary>
        /// Gets HpExecutePhysicals.
        /// </summary>
        /// <value>
        /// The physical execute list.
        /// </value>
        [IgnoreAttribute]
        public ICollection<HpExecute> HpExecutePhysicals { get; private set; }

        /// <summary>
        /// Gets HpSmartcards.
        /// </summary>
        /// <value>
        /// The smartcard list.
        /// </value>
        [IgnoreAttribute]
        public ICollection<HpSmartcard> HpSmartcards { get; private set; }

        /// <summary>
        /// Gets OctSubscriptions.
        /// </summary>
        /// <value>
        /// The subscription list.
        /// </value>
        [IgnoreAttribute]
        public ICollection<OctSubscription> OctSubscriptions { get; private set; }

        /// <summary>
        /// Gets SvArls.
        /// </summary>
        /// <value>
        /// The receipt settlements list.
        /// </value>
        [IgnoreAttribute]
        public ICollection<SvArl> SvArls { get; private set; }

        /// <summary>
        /// Gets SvMessageIns.
        /// </summary>
        /// <value>
        /// The incoming messages list.
        /// </value>
        [IgnoreAttribute]
        public ICollection<SvMessageIn> SvMessageIns { get; private set; }

        /// <summary>
        /// Gets SvRsps.
        /// </summary>
        /// <value>
        /// The fee list.
        /// </value>
        [IgnoreAttribute]
        public ICollection<SvRsp> SvRsps { get; private set; }

        /// <summary>
        /// Gets SvTrustTransmitterHps.
        /// </summary>
        /// <value>
        /// The trust transmitter (hp) list.
        /// </value>
        [IgnoreAttribute]
        public ICollection<SvTrustTransmitterHp> SvTrustTransmitterHps { get; private set; }

        /// <summary>
        /// Gets TlaHps.
        /// </summary>
        /// <value>
        /// The hp list.
        /// </value>
        [IgnoreAttribute]
        public ICollection<TlaHp> TlaHps { get; private set; }

        /// <summary>
        /// Gets Invoices.
        /// </summary>
        /// <value>
        /// The invoice list.
        /// </value>
        [IgnoreAttribute]
        public ICollection<Invoice> Invoices { get; private set; }

        /// <summary>
        /// Gets Dsis.
        /// </summary>
        /// <value>
        /// The dsi list.
        /// </value>
        [IgnoreAttribute]
        public ICollection<Dsi> Dsis { get; private set; }

        /// <summary>
        /// Gets Writings.
        /// </summary>
        /// <value>
        /// The writing list.
        /// </value>
        [IgnoreAttribute]
        public ICollection<Writing> Writings { get; private set; }

        /// <summary>
        /// Gets SignatoryInvoices.
        /// </summary>
        /// <value>
        /// The signatory of invoice list.
        /// </value>
        [IgnoreAttribute]
        public ICollection<Invoice> SignatoryInvoices { get; private set; }

        /// <summary>
        /// Gets FseDreLots.
        /// </summary>
        /// <value>
        /// The fse/dre lot list.
        /// </value>
        [IgnoreAttribute]
        public ICollection<FseDreLot> FseDreLots { get; private set; }

        /// <summary>
        /// Gets ConsentPatients.
        /// </summary>
        /// <value>
        /// The consent patient list.
        /// </value>
        [IgnoreAttribute]
        public ICollection<ConsentPatient> ConsentPatients { get; private set; }

        /// <summary>
        /// Gets AccountancyWritings.
        /// </summary>
        /// <value>
        /// The accountancy writing list.
        /// </value>
        [IgnoreAttribute]
        public ICollection<AccountancyWriting> AccountancyWritings { get; private set; }

        /// <summary>
        /// Gets AccountancyHps.
        /// </summary>
        /// <value>
        /// The accountancy hp list.
        /// </value>
        [IgnoreAttribute]
        public ICollection<AccountancyHp> AccountancyHps { get; private set; }

        /// <summary>
        /// Gets FiscalYearRevenueCreationHps.
        /// </summary>
        /// <value>
        /// The fiscal year revenue creation hp list.
        /// </value>
        [IgnoreAttribute]
        public ICollection<FiscalYearRevenueCreationHp> FiscalYearRevenueCreationHps { get; private set; }

        #endregion

        #region navigation

        #region enumeration

        /// <summary>
        /// Returns all collections that need to take care of navigation property.
        /// </summary>
        protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections {
            // Builds a new array on every read, listing the nineteen child collections in a fixed
            // order. Cast is deferred, so elements are converted to IStructuredEntity only when a
            // consumer enumerates them; an element that does not implement that interface throws
            // InvalidCastException at that point. Every collection must be non-null when this
            // getter runs, because Cast throws ArgumentNullException for a null source.
            get {
                // The list matches the collections created in the constructor and taken over in
                // InitWith's navigation block. Locality is absent because it is a single
                // reference, described by NavigationProperties instead.
                return new[]
                    {
                        BalSvHps.Cast<IStructuredEntity>(),
                        HpExecuteHolders.Cast<IStructuredEntity>(),
                        HpExecutePhysicals.Cast<IStructuredEntity>(),
                        HpSmartcards.Cast<IStructuredEntity>(),
                        OctSubscriptions.Cast<IStructuredEntity>(),
                        SvArls.Cast<IStructuredEntity>(),
                        SvMessageIns.Cast<IStructuredEntity>(),
                        SvRsps.Cast<IStructuredEntity>(),
                        SvTrustTransmitterHps.Cast<IStructuredEntity>(),
                        TlaHps.Cast<IStructuredEntity>(),
                        Invoices.Cast<IStructuredEntity>(),
                        Dsis.Cast<IStructuredEntity>(),
                        Writings.Cast<IStructuredEntity>(),
                        SignatoryInvoices.Cast<IStructuredEntity>(),
                        FseDreLots.Cast<IStructuredEntity>(),
                        ConsentPatients.Cast<IStructuredEntity>(),
                        AccountancyWritings.Cast<IStructuredEntity>(),
                        AccountancyHps.Cast<IStructuredEntity>(),
                        FiscalYearRevenueCreationHps.Cast<IStructuredEntity> ()
                    };
            }
        }

        /// <summary>
        /// Returns all navigation properties descriptions.
        /// </summary>
        protected override IEnumerable<NavigationProperty> NavigationProperties {
            // Describes the single-reference navigation with one NavigationProperty and three
            // delegates. The first assigns the related entity after casting it to Locality, which
            // throws InvalidCastException for any other type. The second reads the current
            // Locality back, and the third writes a key into LocalityId. The delegates capture
            // this instance, so they act on the entity whose getter produced them.
            get {
                // A new array and new delegates are created on each read. Locality is the only
                // entry, so LocalityId is the only key this property sets.
                return new[]
                    {
                        new NavigationProperty(
                            _e => Locality = (Locality) _e
                            , () => Locality
                            , _id => LocalityId = _id
                        )
                    };
            }
        }

        #endregion

        #endregion
    }
}
