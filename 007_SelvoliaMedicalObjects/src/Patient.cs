/*
 * Defines the stored patient record and the routines that copy, compare and reconcile it against
 * other copies of the same patient. The copy constructor puts the scalar columns into a new
 * instance whose relation sets are empty. InitWith copies field by field into an existing instance
 * and reports whether anything changed. Merge reconciles a historical, an updated and an edited
 * copy three ways, and IsSame compares two instances column by column. Each of these runs the base
 * class first and then handles the patient columns; InitWith and IsSame handle the key, timestamp
 * bytes, user stamp and modification time only under the medical-properties flag. Overrides at the
 * end give the base class aliases for those columns, the relation collections and the foreign-key
 * setters.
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
    /// sqlite-net maps this class to the table named Patient. Every property marked [Ignore] below
    /// is left out of that table, so only the plain Guid, string, number, enum and date properties
    /// become columns.
    /// </summary>
    [Table("Patient")]
    public class Patient : EvbeTecMobileWithLocality<Patient>, IGender, IWithSocialSecurityNumber, IWithBirthday
    {
        #region constructors
        /// <summary>
        /// Default constructor, instanciates any collection/list
        /// </summary>
        public Patient()
        {
            // These six text fields start as empty strings, so InitWith, Merge and IsSame see ""
            // rather than null on a new object. Address1, Address2, PhoneNumber, CellNumber and
            // CertifiedNir are not set here and start as null, and string != treats null and "" as
            // different values.
            FirstName = "";
            LastName = "";
            SocialSecurityNumber = "";
            Birthday = "";
            Comment = "";
            Notes = "";

            // Each relation collection gets its own empty HashSet, so a fresh Patient exposes no
            // null collection to NavigationCollections. The setters are private, so these sets are
            // replaced only here and in InitWith when navigation properties are included.
            Invoices = new HashSet<Invoice>();
            Invoices1 = new HashSet<Invoice>();
            Beneficiaries = new HashSet<Patient>();
            Rdvs = new HashSet<Rdv>();
            Prescriptions = new HashSet<Prescription>();
            Vitales = new HashSet<Vitale>();
            Dsis = new HashSet<Dsi>();
            Absences = new HashSet<Absence>();
            PathologyHistories = new HashSet<PathologyHistory>();
            ConsentPatients = new HashSet<ConsentPatient>();
            AccountancyWritings = new HashSet<AccountancyWriting>();
        }

        /// <summary>
        /// Copy constructor with all principal property. No nevigation property is initialized (null or empty)
        /// </summary>
        /// <param name="_rhs">Source object to be copied</param>
        public Patient(Patient _rhs) : this()
        {
            // Runs after this(), so the target starts with empty relation sets and a null
            // PatientTs. Only scalar columns are taken from the source; no related object or
            // collection is copied.
            PatientId = _rhs.PatientId;
            // content of array must be equal, because it is EF individual [+ Same object result in Concurrency Exception]
            if ((PatientTs == null) && (_rhs.PatientTs != null) || (PatientTs != null) && (_rhs.PatientTs == null))
                PatientTs = _rhs.PatientTs;
            else if ((_rhs.PatientTs != null) && (PatientTs != null) && (!PatientTs.SequenceEqual(_rhs.PatientTs)))
                PatientTs = _rhs.PatientTs;
            // Because this() left PatientTs null, the test above copies the source array reference
            // whenever the source has one and leaves null otherwise; the array is shared between
            // both objects, not cloned.
            PatientUs = _rhs.PatientUs;
            PatientDt = _rhs.PatientDt;
            // Foreign keys are copied as Guid values only; the matching Structure, Prescriber,
            // support and Zone objects stay null on the new instance.
            StructureId = _rhs.StructureId;
            FavoritePrescriberId = _rhs.FavoritePrescriberId;
            AmoSupportId = _rhs.AmoSupportId;

            AttestationAmcSupportId = _rhs.AttestationAmcSupportId;

            VitaleAmcSupportId = _rhs.VitaleAmcSupportId;

            KindType = _rhs.KindType;
            FirstName = _rhs.FirstName;
            LastName = _rhs.LastName;
            Address1 = _rhs.Address1;
            Address2 = _rhs.Address2;
            LocalityId = _rhs.LocalityId;
            PhoneNumber = _rhs.PhoneNumber;
            CellNumber = _rhs.CellNumber;
            SocialSecurityNumber = _rhs.SocialSecurityNumber;
            Birthday = _rhs.Birthday;
            BirthRank = _rhs.BirthRank;
            BeneficiaryType = _rhs.BeneficiaryType;

            ParentId = _rhs.ParentId;
            Comment = _rhs.Comment;
            Notes = _rhs.Notes;
            VitaleRead = _rhs.VitaleRead;
            CreationDt = _rhs.CreationDt;
            ZoneId = _rhs.ZoneId;
            Longitude = _rhs.Longitude;
            Latitude = _rhs.Latitude;
            IsVulnerable = _rhs.IsVulnerable;
            DeathDate = _rhs.DeathDate;
            Invalid = _rhs.Invalid;
            InvalidityStartDate = _rhs.InvalidityStartDate;
            InvalidityEndDate = _rhs.InvalidityEndDate;

            // These four close the same column list that InitWith, Merge and IsSame walk. A new
            // column has to be added to all four of these routines, and also to the constructor if
            // it is a string that should start as "".
            Gender = _rhs.Gender;
            Situation = _rhs.Situation;
            CertifiedNir = _rhs.CertifiedNir;
            AlbuSoinsPatientId = _rhs.AlbuSoinsPatientId;
        }
        #endregion

        /// <summary>
        /// called by Merge, Synchronisation, Revert
        /// </summary>
        /// <param name="_rhs">origin of data</param>
        protected override bool InitWith(Patient _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges)
        {
            // Starts from the base class's verdict, so result is already true if the base copied
            // anything. Every branch below can only raise result and never resets it to false.
            bool result = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);

            // The key, timestamp bytes, user stamp and modification time are copied only when the
            // caller asks for medical properties. Otherwise this object keeps its own PatientId,
            // PatientTs, PatientUs and PatientDt even if the source differs.
            if (_includeMedicalProperties)
            {
                if (PatientId != _rhs.PatientId)
                {
                    PatientId = _rhs.PatientId;
                    result = true;
                }
                // content of array must be equal, because it is EF individual [+ Same object result in Concurrency Exception]
                if ((PatientTs == null) && (_rhs.PatientTs != null) || (PatientTs != null) && (_rhs.PatientTs == null))
                {
                    // A timestamp that appears or disappears is copied, but it marks the object
                    // changed only when _includeTimeStampChanges is true. With the flag false the
                    // new bytes are taken without raising result.
                    PatientTs = _rhs.PatientTs;
                    result |= _includeTimeStampChanges;
                }
                else if ((_rhs.PatientTs != null) && (PatientTs != null) && (!PatientTs.SequenceEqual(_rhs.PatientTs)))
                {
                    // Both arrays exist here. SequenceEqual compares them byte by byte, so a
                    // source array with the same content is not assigned and this object keeps its
                    // own array instance.
                    PatientTs = _rhs.PatientTs;
                    result |= _includeTimeStampChanges;
                }

                // A source stamp of Guid.Empty never overwrites this one: it leaves PatientUs and
                // result untouched. Any other differing value is copied.
                if ((PatientUs != _rhs.PatientUs) && (_rhs.PatientUs != Guid.Empty))
                {
                    PatientUs = _rhs.PatientUs;
                    result = true;
                }

                // The millisecond part is removed from both sides before comparing. For example,
                // 10:15:30.250 and 10:15:30.900 both become 10:15:30 and count as equal, so
                // nothing is copied. When the trimmed values differ, the untrimmed source value is
                // assigned. Ticks below one millisecond are not removed and still take part in the
                // comparison.
                if (PatientDt.AddMilliseconds(-PatientDt.Millisecond) != _rhs.PatientDt.AddMilliseconds(-_rhs.PatientDt.Millisecond))
                {
                    PatientDt = _rhs.PatientDt;
                    result = true;
                }
            }

            // From here on each column is copied whatever the flags are. Each uses the same
            // test-then-assign pattern, which sets result whenever the value differs.
            if (StructureId != _rhs.StructureId)
            {
                StructureId = _rhs.StructureId;
                result = true;
            }

            if (FavoritePrescriberId != _rhs.FavoritePrescriberId)
            {
                FavoritePrescriberId = _rhs.FavoritePrescriberId;
                result = true;
            }

            if (AmoSupportId != _rhs.AmoSupportId)
            {
                AmoSupportId = _rhs.AmoSupportId;
                result = true;
            }

            if (AttestationAmcSupportId != _rhs.AttestationAmcSupportId)
            {
                AttestationAmcSupportId = _rhs.AttestationAmcSupportId;
                result = true;
            }

            if (VitaleAmcSupportId != _rhs.VitaleAmcSupportId)
            {
                VitaleAmcSupportId = _rhs.VitaleAmcSupportId;
                result = true;
            }

            if (KindType != _rhs.KindType)
            {
                KindType = _rhs.KindType;
                result = true;
            }

            // Strings compare by value with ordinal, case-sensitive !=. So "Dupont" against
            // "DUPONT" counts as a change and is copied, and null against "" also counts as a
            // change.
            if (FirstName != _rhs.FirstName)
            {
                FirstName = _rhs.FirstName;
                result = true;
            }

            if (LastName != _rhs.LastName)
            {
                LastName = _rhs.LastName;
                result = true;
            }

            if (Address1 != _rhs.Address1)
            {
                Address1 = _rhs.Address1;
                result = true;
            }

            if (Address2 != _rhs.Address2)
            {
                Address2 = _rhs.Address2;
                result = true;
            }

            if (LocalityId != _rhs.LocalityId)
            {
                LocalityId = _rhs.LocalityId;
                result = true;
            }

            if (PhoneNumber != _rhs.PhoneNumber)
            {
                PhoneNumber = _rhs.PhoneNumber;
                result = true;
            }

            if (CellNumber != _rhs.CellNumber)
            {
                CellNumber = _rhs.CellNumber;
                result = true;
            }

            if (SocialSecurityNumber != _rhs.SocialSecurityNumber)
            {
                SocialSecurityNumber = _rhs.SocialSecurityNumber;
                result = true;
            }

            if (Birthday != _rhs.Birthday)
            {
                Birthday = _rhs.Birthday;
                result = true;
            }

            if (BirthRank != _rhs.BirthRank)
            {
                BirthRank = _rhs.BirthRank;
                result = true;
            }

            if (BeneficiaryType != _rhs.BeneficiaryType)
            {
                BeneficiaryType = _rhs.BeneficiaryType;
                result = true;
            }

            if (ParentId != _rhs.ParentId)
            {
                ParentId = _rhs.ParentId;
                result = true;
            }

            if (Comment != _rhs.Comment)
            {
                Comment = _rhs.Comment;
                result = true;
            }

            if (Notes != _rhs.Notes)
            {
                Notes = _rhs.Notes;
                result = true;
            }

            if (VitaleRead != _rhs.VitaleRead)
            {
                VitaleRead = _rhs.VitaleRead;
                result = true;
            }

            // CreationDt uses the same millisecond trimming as PatientDt. It sits outside the
            // medical-properties block, so it is checked and copied on every call.
            if (CreationDt.AddMilliseconds(-CreationDt.Millisecond) != _rhs.CreationDt.AddMilliseconds(-_rhs.CreationDt.Millisecond))
            {
                CreationDt = _rhs.CreationDt;
                result = true;
            }

            if (ZoneId != _rhs.ZoneId)
            {
                ZoneId = _rhs.ZoneId;
                result = true;
            }

            // Nullable decimals compare by value, and null equals only null. 2.30 and 2.3 are
            // equal decimals, so a change of scale alone is not copied and does not set result.
            if (Longitude != _rhs.Longitude)
            {
                Longitude = _rhs.Longitude;
                result = true;
            }

            if (Latitude != _rhs.Latitude)
            {
                Latitude = _rhs.Latitude;
                result = true;
            }

            if (IsVulnerable != _rhs.IsVulnerable)
            {
                IsVulnerable = _rhs.IsVulnerable;
                result = true;
            }

            // Each side loses its milliseconds only when it has a value. The lifted != treats two
            // nulls as equal and null against a date as different. For example, null against
            // 01:02:03.400 differs, so the source value is copied, and a null source can clear a
            // stored date.
            if ((DeathDate.HasValue ? DeathDate.Value.AddMilliseconds(-DeathDate.Value.Millisecond) : (DateTime?)null) != (_rhs.DeathDate.HasValue ? _rhs.DeathDate.Value.AddMilliseconds(-_rhs.DeathDate.Value.Millisecond) : (DateTime?)null))
            {
                DeathDate = _rhs.DeathDate;
                result = true;
            }

            if (Invalid != _rhs.Invalid)
            {
                Invalid = _rhs.Invalid;
                result = true;
            }

            // This uses the same nullable trimming as DeathDate. It is applied separately to the
            // start and the end of the invalidity period.
            if ((InvalidityStartDate.HasValue ? InvalidityStartDate.Value.AddMilliseconds(-InvalidityStartDate.Value.Millisecond) : (DateTime?)null) != (_rhs.InvalidityStartDate.HasValue ? _rhs.InvalidityStartDate.Value.AddMilliseconds(-_rhs.InvalidityStartDate.Value.Millisecond) : (DateTime?)null))
            {
                InvalidityStartDate = _rhs.InvalidityStartDate;
                result = true;
            }

            if ((InvalidityEndDate.HasValue ? InvalidityEndDate.Value.AddMilliseconds(-InvalidityEndDate.Value.Millisecond) : (DateTime?)null) != (_rhs.InvalidityEndDate.HasValue ? _rhs.InvalidityEndDate.Value.AddMilliseconds(-_rhs.InvalidityEndDate.Value.Millisecond) : (DateTime?)null))
            {
                InvalidityEndDate = _rhs.InvalidityEndDate;
                result = true;
            }

            if (Gender != _rhs.Gender)
            {
                Gender = _rhs.Gender;
                result = true;
            }

            if (Situation != _rhs.Situation)
            {
                Situation = _rhs.Situation;
                result = true;
            }

            if (CertifiedNir != _rhs.CertifiedNir)
            {
                CertifiedNir = _rhs.CertifiedNir;
                result = true;
            }

            // AlbuSoinsPatientId is compared like the foreign keys above, but NavigationProperties
            // pairs no related object with it.
            if (AlbuSoinsPatientId != _rhs.AlbuSoinsPatientId)
            {
                AlbuSoinsPatientId = _rhs.AlbuSoinsPatientId;
                result = true;
            }


            // When navigation properties are requested, result becomes true unconditionally, even
            // if every relation already matches. Each collection and object is assigned by
            // reference, so afterwards both patients share the very same collection instances:
            // adding to one's Invoices adds to the other's.
            if (_includeNavigationProperties)
            {
                result = true;

                VitaleAmcSupport = _rhs.VitaleAmcSupport;
                AttestationAmcSupport = _rhs.AttestationAmcSupport;
                AmoSupport = _rhs.AmoSupport;
                Invoices = _rhs.Invoices;
                Invoices1 = _rhs.Invoices1;
                Locality = _rhs.Locality;
                Beneficiaries = _rhs.Beneficiaries;
                Insurer = _rhs.Insurer;
                Prescriber = _rhs.Prescriber;
                Structure = _rhs.Structure;
                Rdvs = _rhs.Rdvs;
                Prescriptions = _rhs.Prescriptions;
                Vitales = _rhs.Vitales;
                Zone = _rhs.Zone;
                Dsis = _rhs.Dsis;
                Absences = _rhs.Absences;
                PathologyHistories = _rhs.PathologyHistories;
                ConsentPatients = _rhs.ConsentPatients;
                AccountancyWritings = _rhs.AccountancyWritings;
            }
            // True when any tracked value differed. A difference in the timestamp bytes alone
            // counts only under _includeTimeStampChanges, and an empty source user stamp never
            // counts.
            return result;
        }

        /// <summary>
        /// Three-way merge of the patient columns into this object. _historycalEntity is the common
        /// ancestor, _updatedEntity the updated copy and _editedEntity the edited copy. For each
        /// column the edited value wins only when the updated copy still holds the ancestor value;
        /// in every other case the updated value is taken.
        /// </summary>
        protected override void Merge(Patient _historycalEntity, Patient _updatedEntity, Patient _editedEntity)
        {
            // The base merge runs first. This override sets no change flag and does not touch
            // PatientId, PatientTs, PatientUs or PatientDt.
            base.Merge(_historycalEntity, _updatedEntity, _editedEntity);

            // Worked cases with ancestor A: edited B and updated A give B, because only the edited
            // side changed. Edited B and updated C give C, because when both changed the updated
            // side wins. Edited A and updated C give C, and edited A and updated A give A.
            if (_historycalEntity.StructureId != _editedEntity.StructureId)
            {
                if (_historycalEntity.StructureId == _updatedEntity.StructureId)
                    StructureId = _editedEntity.StructureId;
                else
                    StructureId = _updatedEntity.StructureId;
            }
            else
                StructureId = _updatedEntity.StructureId;

            if (_historycalEntity.FavoritePrescriberId != _editedEntity.FavoritePrescriberId)
            {
                if (_historycalEntity.FavoritePrescriberId == _updatedEntity.FavoritePrescriberId)
                    FavoritePrescriberId = _editedEntity.FavoritePrescriberId;
                else
                    FavoritePrescriberId = _updatedEntity.FavoritePrescriberId;
            }
            else
                FavoritePrescriberId = _updatedEntity.FavoritePrescriberId;

            if (_historycalEntity.AmoSupportId != _editedEntity.AmoSupportId)
            {
                if (_historycalEntity.AmoSupportId == _updatedEntity.AmoSupportId)
                    AmoSupportId = _editedEntity.AmoSupportId;
                else
                    AmoSupportId = _updatedEntity.AmoSupportId;
            }
            else
                AmoSupportId = _updatedEntity.AmoSupportId;

            if (_historycalEntity.AttestationAmcSupportId != _editedEntity.AttestationAmcSupportId)
            {
                if (_historycalEntity.AttestationAmcSupportId == _updatedEntity.AttestationAmcSupportId)
                    AttestationAmcSupportId = _editedEntity.AttestationAmcSupportId;
                else
                    AttestationAmcSupportId = _updatedEntity.AttestationAmcSupportId;
            }
            else
                AttestationAmcSupportId = _updatedEntity.AttestationAmcSupportId;

            if (_historycalEntity.VitaleAmcSupportId != _editedEntity.VitaleAmcSupportId)
            {
                if (_historycalEntity.VitaleAmcSupportId == _updatedEntity.VitaleAmcSupportId)
                    VitaleAmcSupportId = _editedEntity.VitaleAmcSupportId;
                else
                    VitaleAmcSupportId = _updatedEntity.VitaleAmcSupportId;
            }
            else
                VitaleAmcSupportId = _updatedEntity.VitaleAmcSupportId;

            if (_historycalEntity.KindType != _editedEntity.KindType)
            {
                if (_historycalEntity.KindType == _updatedEntity.KindType)
                    KindType = _editedEntity.KindType;
                else
                    KindType = _updatedEntity.KindType;
            }
            else
                KindType = _updatedEntity.KindType;

            // With ancestor "Ann", edited "Anne" and updated "Ann", the result is "Anne". If
            // updated were "Anna", the result would be "Anna", and the edited value is dropped
            // without any signal to the caller.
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

            if (_historycalEntity.CellNumber != _editedEntity.CellNumber)
            {
                if (_historycalEntity.CellNumber == _updatedEntity.CellNumber)
                    CellNumber = _editedEntity.CellNumber;
                else
                    CellNumber = _updatedEntity.CellNumber;
            }
            else
                CellNumber = _updatedEntity.CellNumber;

            if (_historycalEntity.SocialSecurityNumber != _editedEntity.SocialSecurityNumber)
            {
                if (_historycalEntity.SocialSecurityNumber == _updatedEntity.SocialSecurityNumber)
                    SocialSecurityNumber = _editedEntity.SocialSecurityNumber;
                else
                    SocialSecurityNumber = _updatedEntity.SocialSecurityNumber;
            }
            else
                SocialSecurityNumber = _updatedEntity.SocialSecurityNumber;

            if (_historycalEntity.Birthday != _editedEntity.Birthday)
            {
                if (_historycalEntity.Birthday == _updatedEntity.Birthday)
                    Birthday = _editedEntity.Birthday;
                else
                    Birthday = _updatedEntity.Birthday;
            }
            else
                Birthday = _updatedEntity.Birthday;

            if (_historycalEntity.BirthRank != _editedEntity.BirthRank)
            {
                if (_historycalEntity.BirthRank == _updatedEntity.BirthRank)
                    BirthRank = _editedEntity.BirthRank;
                else
                    BirthRank = _updatedEntity.BirthRank;
            }
            else
                BirthRank = _updatedEntity.BirthRank;

            if (_historycalEntity.BeneficiaryType != _editedEntity.BeneficiaryType)
            {
                if (_historycalEntity.BeneficiaryType == _updatedEntity.BeneficiaryType)
                    BeneficiaryType = _editedEntity.BeneficiaryType;
                else
                    BeneficiaryType = _updatedEntity.BeneficiaryType;
            }
            else
                BeneficiaryType = _updatedEntity.BeneficiaryType;

            if (_historycalEntity.ParentId != _editedEntity.ParentId)
            {
                if (_historycalEntity.ParentId == _updatedEntity.ParentId)
                    ParentId = _editedEntity.ParentId;
                else
                    ParentId = _updatedEntity.ParentId;
            }
            else
                ParentId = _updatedEntity.ParentId;

            if (_historycalEntity.Comment != _editedEntity.Comment)
            {
                if (_historycalEntity.Comment == _updatedEntity.Comment)
                    Comment = _editedEntity.Comment;
                else
                    Comment = _updatedEntity.Comment;
            }
            else
                Comment = _updatedEntity.Comment;

            if (_historycalEntity.Notes != _editedEntity.Notes)
            {
                if (_historycalEntity.Notes == _updatedEntity.Notes)
                    Notes = _editedEntity.Notes;
                else
                    Notes = _updatedEntity.Notes;
            }
            else
                Notes = _updatedEntity.Notes;

            if (_historycalEntity.VitaleRead != _editedEntity.VitaleRead)
            {
                if (_historycalEntity.VitaleRead == _updatedEntity.VitaleRead)
                    VitaleRead = _editedEntity.VitaleRead;
                else
                    VitaleRead = _updatedEntity.VitaleRead;
            }
            else
                VitaleRead = _updatedEntity.VitaleRead;

            // Here dates are compared exactly, unlike InitWith and IsSame. A CreationDt that
            // differs only in milliseconds therefore counts as an edit and can win over the
            // updated value.
            if (_historycalEntity.CreationDt != _editedEntity.CreationDt)
            {
                if (_historycalEntity.CreationDt == _updatedEntity.CreationDt)
                    CreationDt = _editedEntity.CreationDt;
                else
                    CreationDt = _updatedEntity.CreationDt;
            }
            else
                CreationDt = _updatedEntity.CreationDt;

            if (_historycalEntity.ZoneId != _editedEntity.ZoneId)
            {
                if (_historycalEntity.ZoneId == _updatedEntity.ZoneId)
                    ZoneId = _editedEntity.ZoneId;
                else
                    ZoneId = _updatedEntity.ZoneId;
            }
            else
                ZoneId = _updatedEntity.ZoneId;

            // Longitude and Latitude are merged one at a time. Worked case with ancestor (1, 1),
            // edited (2, 1) and updated (1, 3): the result is (2, 3), which mixes one coordinate
            // from each side.
            if (_historycalEntity.Longitude != _editedEntity.Longitude)
            {
                if (_historycalEntity.Longitude == _updatedEntity.Longitude)
                    Longitude = _editedEntity.Longitude;
                else
                    Longitude = _updatedEntity.Longitude;
            }
            else
                Longitude = _updatedEntity.Longitude;

            if (_historycalEntity.Latitude != _editedEntity.Latitude)
            {
                if (_historycalEntity.Latitude == _updatedEntity.Latitude)
                    Latitude = _editedEntity.Latitude;
                else
                    Latitude = _updatedEntity.Latitude;
            }
            else
                Latitude = _updatedEntity.Latitude;

            if (_historycalEntity.IsVulnerable != _editedEntity.IsVulnerable)
            {
                if (_historycalEntity.IsVulnerable == _updatedEntity.IsVulnerable)
                    IsVulnerable = _editedEntity.IsVulnerable;
                else
                    IsVulnerable = _updatedEntity.IsVulnerable;
            }
            else
                IsVulnerable = _updatedEntity.IsVulnerable;

            // Nullable dates use lifted equality, so a null ancestor and a null edited value are
            // equal and the updated value is taken. Setting or clearing a date in the edited copy
            // counts as an edit.
            if (_historycalEntity.DeathDate != _editedEntity.DeathDate)
            {
                if (_historycalEntity.DeathDate == _updatedEntity.DeathDate)
                    DeathDate = _editedEntity.DeathDate;
                else
                    DeathDate = _updatedEntity.DeathDate;
            }
            else
                DeathDate = _updatedEntity.DeathDate;

            if (_historycalEntity.Invalid != _editedEntity.Invalid)
            {
                if (_historycalEntity.Invalid == _updatedEntity.Invalid)
                    Invalid = _editedEntity.Invalid;
                else
                    Invalid = _updatedEntity.Invalid;
            }
            else
                Invalid = _updatedEntity.Invalid;

            if (_historycalEntity.InvalidityStartDate != _editedEntity.InvalidityStartDate)
            {
                if (_historycalEntity.InvalidityStartDate == _updatedEntity.InvalidityStartDate)
                    InvalidityStartDate = _editedEntity.InvalidityStartDate;
                else
                    InvalidityStartDate = _updatedEntity.InvalidityStartDate;
            }
            else
                InvalidityStartDate = _updatedEntity.InvalidityStartDate;

            if (_historycalEntity.InvalidityEndDate != _editedEntity.InvalidityEndDate)
            {
                if (_historycalEntity.InvalidityEndDate == _updatedEntity.InvalidityEndDate)
                    InvalidityEndDate = _editedEntity.InvalidityEndDate;
                else
                    InvalidityEndDate = _updatedEntity.InvalidityEndDate;
            }
            else
                InvalidityEndDate = _updatedEntity.InvalidityEndDate;

            if (_historycalEntity.Gender != _editedEntity.Gender)
            {
                if (_historycalEntity.Gender == _updatedEntity.Gender)
                    Gender = _editedEntity.Gender;
                else
                    Gender = _updatedEntity.Gender;
            }
            else
                Gender = _updatedEntity.Gender;

            if (_historycalEntity.Situation != _editedEntity.Situation)
            {
                if (_historycalEntity.Situation == _updatedEntity.Situation)
                    Situation = _editedEntity.Situation;
                else
                    Situation = _updatedEntity.Situation;
            }
            else
                Situation = _updatedEntity.Situation;

            if (_historycalEntity.CertifiedNir != _editedEntity.CertifiedNir)
            {
                if (_historycalEntity.CertifiedNir == _updatedEntity.CertifiedNir)
                    CertifiedNir = _editedEntity.CertifiedNir;
                else
                    CertifiedNir = _updatedEntity.CertifiedNir;
            }
            else
                CertifiedNir = _updatedEntity.CertifiedNir;

            // After this last column only the scalar values have changed. Navigation objects and
            // relation collections are not merged here.
            if (_historycalEntity.AlbuSoinsPatientId != _editedEntity.AlbuSoinsPatientId)
            {
                if (_historycalEntity.AlbuSoinsPatientId == _updatedEntity.AlbuSoinsPatientId)
                    AlbuSoinsPatientId = _editedEntity.AlbuSoinsPatientId;
                else
                    AlbuSoinsPatientId = _updatedEntity.AlbuSoinsPatientId;
            }
            else
                AlbuSoinsPatientId = _updatedEntity.AlbuSoinsPatientId;
        }
        /// <summary>
        /// called by Equals
        /// </summary>
        /// <param name="_rhs">source object</param>
        public override bool IsSame(Patient _rhs, bool _includeMedicalProperties)
        {
            // Any difference the base class reports ends the comparison before the patient columns
            // are checked.
            if (!base.IsSame(_rhs, _includeMedicalProperties))
                return false;

            // Without the medical flag, two copies with different keys, timestamp bytes, user
            // stamps or modification times can still compare as the same.
            if (_includeMedicalProperties)
            {
                if (PatientId != _rhs.PatientId)
                    return false;
                // content of array must be equal, because it is EF individual [+ Same object result in Concurrency Exception]
                if (((PatientTs == null) && (_rhs.PatientTs != null)) || ((PatientTs != null) && (_rhs.PatientTs == null))
                    || ((PatientTs != null) && (_rhs.PatientTs != null) && (!PatientTs.SequenceEqual(_rhs.PatientTs))))
                    return false;
                // The stamp is compared exactly, Guid.Empty included. After InitWith from a source
                // with an empty stamp, the two objects can still differ here, because InitWith
                // kept this object's stamp.
                if (PatientUs != _rhs.PatientUs)
                    return false;
                // This is the same millisecond trimming InitWith applies, so modification times
                // that InitWith treats as equal also pass here.
                if (PatientDt.AddMilliseconds(-PatientDt.Millisecond) != _rhs.PatientDt.AddMilliseconds(-_rhs.PatientDt.Millisecond))
                    return false;
            }
            // Each remaining column returns false at its first mismatch, in the order InitWith
            // copies them. Navigation objects and relation collections are never compared.
            if (StructureId != _rhs.StructureId)
                return false;
            if (FavoritePrescriberId != _rhs.FavoritePrescriberId)
                return false;
            if (AmoSupportId != _rhs.AmoSupportId)
                return false;
            if (AttestationAmcSupportId != _rhs.AttestationAmcSupportId)
                return false;
            if (VitaleAmcSupportId != _rhs.VitaleAmcSupportId)
                return false;
            if (KindType != _rhs.KindType)
                return false;
            if (FirstName != _rhs.FirstName)
                return false;
            if (LastName != _rhs.LastName)
                return false;
            if (Address1 != _rhs.Address1)
                return false;
            if (Address2 != _rhs.Address2)
                return false;
            if (LocalityId != _rhs.LocalityId)
                return false;
            if (PhoneNumber != _rhs.PhoneNumber)
                return false;
            if (CellNumber != _rhs.CellNumber)
                return false;
            if (SocialSecurityNumber != _rhs.SocialSecurityNumber)
                return false;
            if (Birthday != _rhs.Birthday)
                return false;
            if (BirthRank != _rhs.BirthRank)
                return false;
            if (BeneficiaryType != _rhs.BeneficiaryType)
                return false;
            if (ParentId != _rhs.ParentId)
                return false;
            if (Comment != _rhs.Comment)
                return false;
            if (Notes != _rhs.Notes)
                return false;
            if (VitaleRead != _rhs.VitaleRead)
                return false;
            if (CreationDt.AddMilliseconds(-CreationDt.Millisecond) != _rhs.CreationDt.AddMilliseconds(-_rhs.CreationDt.Millisecond))
                return false;

            if (ZoneId != _rhs.ZoneId)
                return false;
            if (Longitude != _rhs.Longitude)
                return false;
            if (Latitude != _rhs.Latitude)
                return false;
            if (IsVulnerable != _rhs.IsVulnerable)
                return false;
            if ((DeathDate.HasValue ? DeathDate.Value.AddMilliseconds(-DeathDate.Value.Millisecond) : (DateTime?)null) != (_rhs.DeathDate.HasValue ? _rhs.DeathDate.Value.AddMilliseconds(-_rhs.DeathDate.Value.Millisecond) : (DateTime?)null))
                return false;
            if (Invalid != _rhs.Invalid)
                return false;
            if ((InvalidityStartDate.HasValue ? InvalidityStartDate.Value.AddMilliseconds(-InvalidityStartDate.Value.Millisecond) : (DateTime?)null) != (_rhs.InvalidityStartDate.HasValue ? _rhs.InvalidityStartDate.Value.AddMilliseconds(-_rhs.InvalidityStartDate.Value.Millisecond) : (DateTime?)null))
                return false;
            if ((InvalidityEndDate.HasValue ? InvalidityEndDate.Value.AddMilliseconds(-InvalidityEndDate.Value.Millisecond) : (DateTime?)null) != (_rhs.InvalidityEndDate.HasValue ? _rhs.InvalidityEndDate.Value.AddMilliseconds(-_rhs.InvalidityEndDate.Value.Millisecond) : (DateTime?)null))
                return false;
            if (Gender != _rhs.Gender)
                return false;
            if (Situation != _rhs.Situation)
                return false;
            if (CertifiedNir != _rhs.CertifiedNir)
                return false;
            if (AlbuSoinsPatientId != _rhs.AlbuSoinsPatientId)
                return false;


            // Reached only when the base check and every compared column match.
            return true;
        }

        /// <summary>
        /// Id and the three stamp properties below are views over the Patient-prefixed columns.
        /// [Ignore] keeps sqlite-net from storing them a second time, and setting Id writes
        /// PatientId directly.
        /// </summary>
        [Ignore]
        public override Guid Id
        {
            get { return PatientId; }
            set { PatientId = value; }
        }

        /// <summary>
        /// The getter returns the stored array itself, so a caller that changes its bytes changes
        /// PatientTs as well.
        /// </summary>
        [Ignore]
        public override byte[] TimeStampDatas
        {
            get { return PatientTs; }
            set { PatientTs = value; }
        }

        /// <summary>
        /// TimeStamp reads and writes PatientDt, the value InitWith and IsSame compare with
        /// milliseconds trimmed.
        /// </summary>
        [Ignore]
        public override DateTime TimeStamp
        {
            get { return PatientDt; }
            set { PatientDt = value; }
        }

        /// <summary>
        /// UserStamp reads and writes PatientUs, the stamp InitWith does not overwrite with
        /// Guid.Empty.
        /// </summary>
        [Ignore]
        public override Guid UserStamp
        {
            get { return PatientUs; }
            set { PatientUs = value; }
        }

        /// <summary>
        /// These are fixed values: every Patient reports the Patient medical type and flags itself
        /// as holding health data.
        /// </summary>
        [Ignore]
        public override eMedicalType MedicalType { get { return eMedicalType.Patient; } }

        [Ignore]
        public override bool ContainsHealthData { get { return true; } }

        /// <summary>
        /// InitWith and IsSame read this key only under the medical flag, and this class's Merge
        /// never changes it.
        /// </summary>
        public Guid PatientId { get; set; }

        public byte[] PatientTs { get; set; }

        public Guid PatientUs { get; set; }

        public DateTime PatientDt { get; set; }

        /// <summary>
        /// StructureId and the four ids below are nullable foreign keys, with null meaning no
        /// related row. NavigationProperties pairs each with its object; FavoritePrescriberId goes
        /// with Prescriber.
        /// </summary>
        public Guid? StructureId { get; set; }

        public Guid? FavoritePrescriberId { get; set; }

        public Guid? AmoSupportId { get; set; }

        public Guid? AttestationAmcSupportId { get; set; }

        public Guid? VitaleAmcSupportId { get; set; }

        public eKindType KindType { get; set; }

        /// <summary>
        /// ConvertEmptyStringToNull set to false keeps an empty entry as "" instead of null when
        /// the value passes through data-annotation-aware binding. This matches the "" default the
        /// constructor gives this field.
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string FirstName { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string LastName { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string Address1 { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string Address2 { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string PhoneNumber { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string CellNumber { get; set; }

        /// <summary>
        /// Formats the stored last name, a space, then the first name passed through Proper, and
        /// trims the result. With an empty LastName the leading space is trimmed away.
        /// </summary>
        [Ignore]
        public string FullName { get { return string.Format("{0} {1}", LastName, FirstName.Proper()).Trim(); } }

        /// <summary>
        /// Both names pass through Proper, and unlike FullName the result is not trimmed.
        /// </summary>
        [Ignore]
        public string FullNameWithFirstNameFirst { get { return string.Format("{0} {1}", FirstName.Proper(), LastName.Proper()); } }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string SocialSecurityNumber { get; set; }

        /// <summary>
        /// Birthday is kept as text, so InitWith, Merge and IsSame compare it as a plain string.
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string Birthday { get; set; }

        public short BirthRank { get; set; }

        public eBeneficiaryType BeneficiaryType { get; set; }

        /// <summary>
        /// ParentId is the key that NavigationProperties pairs with the Insurer object.
        /// </summary>
        public Guid? ParentId { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string Comment { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string Notes { get; set; }

        public bool VitaleRead { get; set; }

        public DateTime CreationDt { get; set; }

        public Guid? ZoneId { get; set; }

        public decimal? Longitude { get; set; }

        public decimal? Latitude { get; set; }

        public bool IsVulnerable { get; set; }

        public DateTime? DeathDate { get; set; }

        public bool Invalid { get; set; }

        public DateTime? InvalidityStartDate { get; set; }

        public DateTime? InvalidityEndDate { get; set; }

        public eGender Gender { get; set; }

        public ePatientSituation Situation { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string CertifiedNir { get; set; }

        public Guid? AlbuSoinsPatientId { get; set; }

        /// <summary>
        /// The support objects and every navigation member are marked [Ignore], so none of them
        /// become columns; only their ids are stored.
        /// </summary>
        [Ignore]
        public AmcSupport VitaleAmcSupport { get; set; }
        [Ignore]
        public AmcSupport AttestationAmcSupport { get; set; }
        [Ignore]
        public AmoSupport AmoSupport { get; set; }

        /// <summary>
        /// Navigation properties
        /// </summary>
        [Ignore]
        public ICollection<Invoice> Invoices { get; private set; }

        /// <summary>
        /// Navigation properties
        /// </summary>
        [Ignore]
        public ICollection<Invoice> Invoices1 { get; private set; }

        /// <summary>
        /// Navigation properties
        /// </summary>
        [Ignore]
        public ICollection<Patient> Beneficiaries { get; private set; }

        /// <summary>
        /// Navigation properties
        /// </summary>
        [Ignore]
        public Patient Insurer { get; set; }

        /// <summary>
        /// Navigation properties
        /// </summary>
        [Ignore]
        public Prescriber Prescriber { get; set; }

        /// <summary>
        /// Navigation properties
        /// </summary>
        [Ignore]
        public Structure Structure { get; set; }

        /// <summary>
        /// Navigation properties
        /// </summary>
        [Ignore]
        public ICollection<Rdv> Rdvs { get; private set; }

        /// <summary>
        /// Navigation properties
        /// </summary>
        [Ignore]
        public ICollection<Prescription> Prescriptions { get; private set; }

        /// <summary>
        /// Navigation properties
        /// </summary>
        [Ignore]
        public ICollection<Vitale> Vitales { get; private set; }

        /// <summary>
        /// Navigation properties
        /// </summary>
        [Ignore]
        public Zone Zone { get; set; }

        /// <summary>
        /// Navigation properties
        /// </summary>
        [Ignore]
        public ICollection<Dsi> Dsis { get; private set; }

        /// <summary>
        /// Navigation properties
        /// </summary>
        [Ignore]
        public ICollection<Absence> Absences { get; private set; }

        /// <summary>
        /// Navigation properties
        /// </summary>
        [Ignore]
        public ICollection<PathologyHistory> PathologyHistories { get; private set; }

        /// <summary>
        /// Navigation properties
        /// </summary>
        [Ignore]
        public ICollection<ConsentPatient> ConsentPatients { get; private set; }

        /// <summary>
        /// Navigation properties
        /// </summary>
        [Ignore]
        public ICollection<AccountancyWriting> AccountancyWritings { get; private set; }

        /// <summary>
        /// Uses IsMan on this patient with the stored names; the static overload builds the file
        /// name.
        /// </summary>
        public string GetAvatarName()
        {
            return GetAvatarName(this.IsMan(), LastName, FirstName);
        }

        /// <summary>
        /// This overload is static so an avatar can be chosen from a gender flag and two names
        /// without a Patient instance.
        /// </summary>
        public static string GetAvatarName(bool _isMan, string _lastName, string _firstName)
        {
            // The hash picks one of five male or three female image names. Example with hash 12: a
            // man gets 12 % 5 + 1 = 3, giving "man3.png", and a woman gets 12 % 3 + 1 = 1, giving
            // "woman1.png".
            int hash = IWithNamesExtensions.GetAvatarHash(_lastName, _firstName);
            if (_isMan)
                return "man" + (hash % 5 + 1) + ".png";
            else
                return "woman" + (hash % 3 + 1) + ".png";
        }

#region Navigation properties
        /// <summary>
        /// Lists the eleven relation collections in a fixed order. The array is rebuilt on each
        /// read from the current instances, so after InitWith shares collections with another
        /// patient, this list points at the shared sets.
        /// </summary>
        protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections
        {
            get
            {
                return new IEnumerable<IStructuredEntity>[]
                {
                    Invoices,
                    Invoices1,
                    Beneficiaries,
                    Rdvs,
                    Prescriptions,
                    Vitales,
                    Dsis,
                    Absences,
                    PathologyHistories,
                    ConsentPatients,
                    AccountancyWritings
                };
            }
        }

        /// <summary>
        /// Each entry bundles a setter for the related object, a getter for it and a setter for its
        /// foreign-key column. This lets the base class attach an object and fill in its id without
        /// naming properties. Insurer maps to ParentId and Prescriber to FavoritePrescriberId, the
        /// two pairs whose names do not match.
        /// </summary>
        protected override IEnumerable<NavigationProperty> NavigationProperties
        {
            get
            {
                // There are eight entries. The explicit cast in each object setter throws
                // InvalidCastException if it is given an object of another type.
                return new NavigationProperty[]
                {
                    new NavigationProperty(e => VitaleAmcSupport = (AmcSupport)e, () => VitaleAmcSupport, id => VitaleAmcSupportId = id),
                    new NavigationProperty(e => AttestationAmcSupport = (AmcSupport)e, () => AttestationAmcSupport, id => AttestationAmcSupportId = id),
                    new NavigationProperty(e => AmoSupport = (AmoSupport)e, () => AmoSupport, id => AmoSupportId = id),
                    new NavigationProperty(e => Locality = (Locality)e, () => Locality, id => LocalityId = id),
                    new NavigationProperty(e => Insurer = (Patient)e, () => Insurer, id => ParentId = id),
                    new NavigationProperty(e => Prescriber = (Prescriber)e, () => Prescriber, id => FavoritePrescriberId = id),
                    new NavigationProperty(e => Structure = (Structure)e, () => Structure, id => StructureId = id),
                    new NavigationProperty(e => Zone = (Zone)e, () => Zone, id => ZoneId = id)
                };
            }
        }
#endregion
    }
}
