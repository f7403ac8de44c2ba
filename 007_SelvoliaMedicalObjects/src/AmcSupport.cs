/*
 * Holds one AmcSupport row for a SQLite table: codes, rights periods, routing strings, a VitaleEdi
 * string and links to an Amc, a formula, invoices, prescriptions and patients. The base class
 * works with it through overrides. InitWith copies another instance and reports whether anything
 * changed, Merge resolves a three-way merge of historical, updated and edited copies, and IsSame
 * compares two instances. The Id, TimeStamp, TimeStampDatas and UserStamp overrides route the base
 * class's generic stamps onto the AmcSupport-prefixed columns. SetAmoSupport must be called before
 * the management-type queries, and GetVitaleEdiConventionAccessCriterions parses VitaleEdi into
 * specialty and regim pairs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.DataAnnotations;
using Selvolia.Data.Entity;
using SQLite;
using Selvolia.Medical.SesamVitale.Objects;

namespace Selvolia.Medical.Objects
{
    /// <summary>
    /// The SQLite attribute maps the class to the AmcSupport table. The base class is generic over
    /// this type, so InitWith, Merge and IsSame receive AmcSupport arguments without casts.
    /// </summary>
    [TableAttribute( "AmcSupport" )]
    public class AmcSupport : EvbeTecMobileObject<AmcSupport>
    {
        /// <summary>
        /// Gives most string columns an empty default and creates empty collections. A fresh
        /// instance therefore never hands a null collection to the base class through
        /// NavigationCollections.
        /// </summary>
        public AmcSupport()
            : base()
        {
            // Only these string columns get an empty default. EffectiveGuaranties, VitaleEdi,
            // AssociatedServicesType, AssociatedServicesContract, PecReference, DataMatrix and
            // ADRiRightsSupportCode start as null, and GetVitaleEdiConventionAccessCriterions
            // handles a null VitaleEdi through its IsNullOrEmpty check.
            Mutnum = "";
            AmcCode = "";
            ConventionType = "";
            SecondaryEndPoint = "";
            MembershipNumber = "";
            AssuredIdentification = "";
            ContractType = "";
            StsSwitchCode = "";
            ProcessingIndicator = "";
            RoutingCode = "";
            HostIdentifier = "";
            DomainName = "";
            SelectedConventionCompositeKey = "";
            VitaleRuf = "";

            // Membership in these HashSets follows the element types' Equals and GetHashCode.
            // Besides this constructor, only InitWith replaces them, and only when navigation
            // properties are included.
            Invoices = new HashSet<Invoice>();
            Prescriptions = new HashSet<Prescription>();
            VitalePatients = new HashSet<Patient>();
            Patients = new HashSet<Patient>();

            // Kept apart from Prescriptions although it holds the same element type;
            // NavigationCollections lists it as its own entry.
            ADRiAmcSupportPrescriptions = new HashSet<Prescription>();
        }

        /// <summary>
        /// Runs the default constructor first, so the collections start empty rather than being
        /// taken from the source, and Amc and AmcSupportFormula stay null. Only the scalar columns
        /// and the stamps are copied.
        /// </summary>
        public AmcSupport( AmcSupport _rhs )
            : this()
        {
            AmcSupportId = _rhs.AmcSupportId;
            // Takes the source array when exactly one side is null, or when both are present with
            // different bytes. When both are null, or already equal byte for byte, the current
            // value is kept. The array is shared by reference, not duplicated.
            if ( ( AmcSupportTs == null && _rhs.AmcSupportTs != null ) || ( AmcSupportTs != null && _rhs.AmcSupportTs == null ) )
            {
                AmcSupportTs = _rhs.AmcSupportTs;
            }
            else
            {
                if ( _rhs.AmcSupportTs != null && AmcSupportTs != null )
                {
                    if ( !( _rhs.AmcSupportTs.SequenceEqual( AmcSupportTs ) ) )
                    {
                        AmcSupportTs = _rhs.AmcSupportTs;
                    }
                }
            }

            // The remaining columns are plain assignments, including ContentType, the Pec columns
            // and the ADRi columns that CloneProperties leaves out.
            AmcSupportUs = _rhs.AmcSupportUs;
            AmcSupportDt = _rhs.AmcSupportDt;
            RightsSupportType = _rhs.RightsSupportType;
            DataType = _rhs.DataType;
            ContentType = _rhs.ContentType;
            ManagementType = _rhs.ManagementType;
            AmcId = _rhs.AmcId;
            BeneficiaryAmoServiceCode = _rhs.BeneficiaryAmoServiceCode;
            BeneficiaryAmoServiceBegin = _rhs.BeneficiaryAmoServiceBegin;
            BeneficiaryAmoServiceEnd = _rhs.BeneficiaryAmoServiceEnd;
            CmuOrAmeType = _rhs.CmuOrAmeType;
            AmoCmuAttestation = _rhs.AmoCmuAttestation;
            Mutnum = _rhs.Mutnum;
            AmcCode = _rhs.AmcCode;
            ConventionType = _rhs.ConventionType;
            SecondaryEndPoint = _rhs.SecondaryEndPoint;
            MembershipNumber = _rhs.MembershipNumber;
            AssuredIdentification = _rhs.AssuredIdentification;
            ContractType = _rhs.ContractType;
            RightsPeriodForcing = _rhs.RightsPeriodForcing;
            RightsPeriodOpened = _rhs.RightsPeriodOpened;
            RightsPeriodBegin = _rhs.RightsPeriodBegin;
            RightsPeriodEnd = _rhs.RightsPeriodEnd;
            GuarantiesForcing = _rhs.GuarantiesForcing;
            EffectiveGuaranties = _rhs.EffectiveGuaranties;
            VitaleEdi = _rhs.VitaleEdi;
            StsSwitchCode = _rhs.StsSwitchCode;
            ProcessingIndicator = _rhs.ProcessingIndicator;
            RoutingCode = _rhs.RoutingCode;
            HostIdentifier = _rhs.HostIdentifier;
            DomainName = _rhs.DomainName;
            AssociatedServicesType = _rhs.AssociatedServicesType;
            AssociatedServicesContract = _rhs.AssociatedServicesContract;
            SelectedConventionCompositeKey = _rhs.SelectedConventionCompositeKey;
            VitaleRuf = _rhs.VitaleRuf;
            PecReference = _rhs.PecReference;
            PecResponsePresentation = _rhs.PecResponsePresentation;
            PecResponseByThisAmc = _rhs.PecResponseByThisAmc;
            PecPeriodValid = _rhs.PecPeriodValid;
            PecThirdPayingMode = _rhs.PecThirdPayingMode;
            DataMatrix = _rhs.DataMatrix;
            ADRiQueryDate = _rhs.ADRiQueryDate;
            ADRiRightsSupportCode = _rhs.ADRiRightsSupportCode;
            ADRiQueryResponseDate = _rhs.ADRiQueryResponseDate;
        }

        /// <summary>
        /// Copies values from _rhs onto this instance and returns true when the copy counts as a
        /// change. Identity and stamp columns are handled only with _includeMedicalProperties;
        /// every other column is always compared and copied. Navigation references are taken only
        /// with _includeNavigationProperties, and _includeTimeStampChanges decides whether a
        /// differing timestamp array on its own marks a change.
        /// </summary>
        protected override bool InitWith( AmcSupport _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties
                                          , bool _includeTimeStampChanges )
        {
            // The base result seeds the flag, so a change found by the base class is reported even
            // when no column here differs.
            bool o_changed = base.InitWith( _rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges );
            if ( _includeMedicalProperties )
            {
                if ( AmcSupportId != _rhs.AmcSupportId )
                {
                    AmcSupportId = _rhs.AmcSupportId;
                    o_changed = true;
                }
                // Null against a present array is a difference. When both are null the else branch
                // finds nothing to do, so that case counts as equal.
                if ( ( AmcSupportTs == null && _rhs.AmcSupportTs != null ) || ( AmcSupportTs != null && _rhs.AmcSupportTs == null ) )
                {
                    AmcSupportTs = _rhs.AmcSupportTs;
                    // The new bytes are always stored, but they only set the flag when
                    // _includeTimeStampChanges is true. With it false, a source that differs only
                    // in timestamp returns false unless the base class or a later column reports a
                    // change.
                    o_changed = ( o_changed || _includeTimeStampChanges );
                }
                else
                {
                    if ( _rhs.AmcSupportTs != null && AmcSupportTs != null )
                    {
                        // SequenceEqual compares the arrays' content, whereas == on two arrays
                        // would only compare references. Arrays of different lengths are unequal.
                        if ( !( _rhs.AmcSupportTs.SequenceEqual( AmcSupportTs ) ) )
                        {
                            AmcSupportTs = _rhs.AmcSupportTs;
                            o_changed = ( o_changed || _includeTimeStampChanges );
                        }
                    }
                }

                // An empty Guid on the source never overwrites the current user stamp, so a source
                // without a user identity keeps the existing stamp. IsSame has no such exception
                // and still reports the two stamps as different.
                if ( AmcSupportUs != _rhs.AmcSupportUs && _rhs.AmcSupportUs != System.Guid.Empty )
                {
                    AmcSupportUs = _rhs.AmcSupportUs;
                    o_changed = true;
                }

                // Both sides drop their millisecond component before the comparison. Thus
                // 10:15:30.120 and 10:15:30.980 count as equal and the stored value is left alone,
                // while 10:15:30.980 and 10:15:31.010 differ and the source value is copied with
                // its milliseconds.
                if ( AmcSupportDt.AddMilliseconds( -AmcSupportDt.Millisecond ) != _rhs.AmcSupportDt.AddMilliseconds( -_rhs.AmcSupportDt.Millisecond ) )
                {
                    AmcSupportDt = _rhs.AmcSupportDt;
                    o_changed = true;
                }
            }
            // From here on every column is compared and copied whatever the flags say. Enum,
            // Guid?, bool and bool? columns use value equality, where two nulls are equal and null
            // differs from any value.
            if ( RightsSupportType != _rhs.RightsSupportType )
            {
                RightsSupportType = _rhs.RightsSupportType;
                o_changed = true;
            }
            if ( DataType != _rhs.DataType )
            {
                DataType = _rhs.DataType;
                o_changed = true;
            }
            if ( ContentType != _rhs.ContentType )
            {
                ContentType = _rhs.ContentType;
                o_changed = true;
            }
            if ( ManagementType != _rhs.ManagementType )
            {
                ManagementType = _rhs.ManagementType;
                o_changed = true;
            }
            if ( AmcId != _rhs.AmcId )
            {
                AmcId = _rhs.AmcId;
                o_changed = true;
            }
            if ( BeneficiaryAmoServiceCode != _rhs.BeneficiaryAmoServiceCode )
            {
                BeneficiaryAmoServiceCode = _rhs.BeneficiaryAmoServiceCode;
                o_changed = true;
            }
            // Nullable dates get the same millisecond trimming only when a value is present. Two
            // nulls compare equal, and null against any date is a change that copies the source
            // value, null included.
            if ( ( ( BeneficiaryAmoServiceBegin == null ) ? null : (System.DateTime?)( ( (System.DateTime)BeneficiaryAmoServiceBegin ).AddMilliseconds( -BeneficiaryAmoServiceBegin.Value.Millisecond ) ) )
                != ( ( _rhs.BeneficiaryAmoServiceBegin == null ) ? null : (System.DateTime?)( ( (System.DateTime)_rhs.BeneficiaryAmoServiceBegin ).AddMilliseconds( -_rhs.BeneficiaryAmoServiceBegin.Value.Millisecond ) ) ) )
            {
                BeneficiaryAmoServiceBegin = _rhs.BeneficiaryAmoServiceBegin;
                o_changed = true;
            }
            if ( ( ( BeneficiaryAmoServiceEnd == null ) ? null : (System.DateTime?)( ( (System.DateTime)BeneficiaryAmoServiceEnd ).AddMilliseconds( -BeneficiaryAmoServiceEnd.Value.Millisecond ) ) )
                != ( ( _rhs.BeneficiaryAmoServiceEnd == null ) ? null : (System.DateTime?)( ( (System.DateTime)_rhs.BeneficiaryAmoServiceEnd ).AddMilliseconds( -_rhs.BeneficiaryAmoServiceEnd.Value.Millisecond ) ) ) )
            {
                BeneficiaryAmoServiceEnd = _rhs.BeneficiaryAmoServiceEnd;
                o_changed = true;
            }
            if ( CmuOrAmeType != _rhs.CmuOrAmeType )
            {
                CmuOrAmeType = _rhs.CmuOrAmeType;
                o_changed = true;
            }
            if ( AmoCmuAttestation != _rhs.AmoCmuAttestation )
            {
                AmoCmuAttestation = _rhs.AmoCmuAttestation;
                o_changed = true;
            }
            // String columns use C#'s ordinal, case-sensitive ==, so "abc" and "ABC" differ and
            // null differs from the empty string. A null on the source therefore replaces an empty
            // default.
            if ( Mutnum != _rhs.Mutnum )
            {
                Mutnum = _rhs.Mutnum;
                o_changed = true;
            }
            if ( AmcCode != _rhs.AmcCode )
            {
                AmcCode = _rhs.AmcCode;
                o_changed = true;
            }
            if ( ConventionType != _rhs.ConventionType )
            {
                ConventionType = _rhs.ConventionType;
                o_changed = true;
            }
            if ( SecondaryEndPoint != _rhs.SecondaryEndPoint )
            {
                SecondaryEndPoint = _rhs.SecondaryEndPoint;
                o_changed = true;
            }
            if ( MembershipNumber != _rhs.MembershipNumber )
            {
                MembershipNumber = _rhs.MembershipNumber;
                o_changed = true;
            }
            if ( AssuredIdentification != _rhs.AssuredIdentification )
            {
                AssuredIdentification = _rhs.AssuredIdentification;
                o_changed = true;
            }
            if ( ContractType != _rhs.ContractType )
            {
                ContractType = _rhs.ContractType;
                o_changed = true;
            }
            // Bool columns have no null state, so the first InitWith from a source holding true
            // always reports a change against a fresh instance.
            if ( RightsPeriodForcing != _rhs.RightsPeriodForcing )
            {
                RightsPeriodForcing = _rhs.RightsPeriodForcing;
                o_changed = true;
            }
            if ( RightsPeriodOpened != _rhs.RightsPeriodOpened )
            {
                RightsPeriodOpened = _rhs.RightsPeriodOpened;
                o_changed = true;
            }
            if ( ( ( RightsPeriodBegin == null ) ? null : (System.DateTime?)( ( (System.DateTime)RightsPeriodBegin ).AddMilliseconds( -RightsPeriodBegin.Value.Millisecond ) ) )
                != ( ( _rhs.RightsPeriodBegin == null ) ? null : (System.DateTime?)( ( (System.DateTime)_rhs.RightsPeriodBegin ).AddMilliseconds( -_rhs.RightsPeriodBegin.Value.Millisecond ) ) ) )
            {
                RightsPeriodBegin = _rhs.RightsPeriodBegin;
                o_changed = true;
            }
            if ( ( ( RightsPeriodEnd == null ) ? null : (System.DateTime?)( ( (System.DateTime)RightsPeriodEnd ).AddMilliseconds( -RightsPeriodEnd.Value.Millisecond ) ) )
                != ( ( _rhs.RightsPeriodEnd == null ) ? null : (System.DateTime?)( ( (System.DateTime)_rhs.RightsPeriodEnd ).AddMilliseconds( -_rhs.RightsPeriodEnd.Value.Millisecond ) ) ) )
            {
                RightsPeriodEnd = _rhs.RightsPeriodEnd;
                o_changed = true;
            }
            if ( GuarantiesForcing != _rhs.GuarantiesForcing )
            {
                GuarantiesForcing = _rhs.GuarantiesForcing;
                o_changed = true;
            }
            if ( EffectiveGuaranties != _rhs.EffectiveGuaranties )
            {
                EffectiveGuaranties = _rhs.EffectiveGuaranties;
                o_changed = true;
            }
            if ( VitaleEdi != _rhs.VitaleEdi )
            {
                VitaleEdi = _rhs.VitaleEdi;
                o_changed = true;
            }
            if ( StsSwitchCode != _rhs.StsSwitchCode )
            {
                StsSwitchCode = _rhs.StsSwitchCode;
                o_changed = true;
            }
            if ( ProcessingIndicator != _rhs.ProcessingIndicator )
            {
                ProcessingIndicator = _rhs.ProcessingIndicator;
                o_changed = true;
            }
            if ( RoutingCode != _rhs.RoutingCode )
            {
                RoutingCode = _rhs.RoutingCode;
                o_changed = true;
            }
            if ( HostIdentifier != _rhs.HostIdentifier )
            {
                HostIdentifier = _rhs.HostIdentifier;
                o_changed = true;
            }
            if ( DomainName != _rhs.DomainName )
            {
                DomainName = _rhs.DomainName;
                o_changed = true;
            }
            if ( AssociatedServicesType != _rhs.AssociatedServicesType )
            {
                AssociatedServicesType = _rhs.AssociatedServicesType;
                o_changed = true;
            }
            if ( AssociatedServicesContract != _rhs.AssociatedServicesContract )
            {
                AssociatedServicesContract = _rhs.AssociatedServicesContract;
                o_changed = true;
            }
            if ( SelectedConventionCompositeKey != _rhs.SelectedConventionCompositeKey )
            {
                SelectedConventionCompositeKey = _rhs.SelectedConventionCompositeKey;
                o_changed = true;
            }
            if ( VitaleRuf != _rhs.VitaleRuf )
            {
                VitaleRuf = _rhs.VitaleRuf;
                o_changed = true;
            }
            if ( PecReference != _rhs.PecReference )
            {
                PecReference = _rhs.PecReference;
                o_changed = true;
            }
            if ( PecResponsePresentation != _rhs.PecResponsePresentation )
            {
                PecResponsePresentation = _rhs.PecResponsePresentation;
                o_changed = true;
            }
            if ( PecResponseByThisAmc != _rhs.PecResponseByThisAmc )
            {
                PecResponseByThisAmc = _rhs.PecResponseByThisAmc;
                o_changed = true;
            }
            if ( PecPeriodValid != _rhs.PecPeriodValid )
            {
                PecPeriodValid = _rhs.PecPeriodValid;
                o_changed = true;
            }
            if ( PecThirdPayingMode != _rhs.PecThirdPayingMode )
            {
                PecThirdPayingMode = _rhs.PecThirdPayingMode;
                o_changed = true;
            }
            if ( DataMatrix != _rhs.DataMatrix )
            {
                DataMatrix = _rhs.DataMatrix;
                o_changed = true;
            }
            // The ADRi dates follow the same nullable, millisecond-trimmed rule as the other
            // optional dates.
            if ( ( ( ADRiQueryDate == null ) ? null : (System.DateTime?)( ( (System.DateTime)ADRiQueryDate ).AddMilliseconds( -ADRiQueryDate.Value.Millisecond ) ) )
                != ( ( _rhs.ADRiQueryDate == null ) ? null : (System.DateTime?)( ( (System.DateTime)_rhs.ADRiQueryDate ).AddMilliseconds( -_rhs.ADRiQueryDate.Value.Millisecond ) ) ) )
            {
                ADRiQueryDate = _rhs.ADRiQueryDate;
                o_changed = true;
            }
            if ( ADRiRightsSupportCode != _rhs.ADRiRightsSupportCode )
            {
                ADRiRightsSupportCode = _rhs.ADRiRightsSupportCode;
                o_changed = true;
            }
            if ( ( ( ADRiQueryResponseDate == null ) ? null : (System.DateTime?)( ( (System.DateTime)ADRiQueryResponseDate ).AddMilliseconds( -ADRiQueryResponseDate.Value.Millisecond ) ) )
                != ( ( _rhs.ADRiQueryResponseDate == null ) ? null : (System.DateTime?)( ( (System.DateTime)_rhs.ADRiQueryResponseDate ).AddMilliseconds( -_rhs.ADRiQueryResponseDate.Value.Millisecond ) ) ) )
            {
                ADRiQueryResponseDate = _rhs.ADRiQueryResponseDate;
                o_changed = true;
            }

            // Navigation references are copied only on request. Doing so always reports a change,
            // because the references and collections are assigned without any comparison.
            if ( _includeNavigationProperties == true )
            {
                o_changed = true;
                Amc = _rhs.Amc;
                // Collections are assigned by reference, so afterwards both instances share the
                // same collection objects and an item added through one is visible through the
                // other.
                Invoices = _rhs.Invoices;
                Prescriptions = _rhs.Prescriptions;
                VitalePatients = _rhs.VitalePatients;
                Patients = _rhs.Patients;
                AmcSupportFormula = _rhs.AmcSupportFormula;
                ADRiAmcSupportPrescriptions = _rhs.ADRiAmcSupportPrescriptions;
            }
            return o_changed;
        }

        /// <summary>
        /// Runs a three-way merge of every business column. _historycalEntity is the common
        /// starting point, _updatedEntity the other side's version and _editedEntity the local
        /// edit. A local edit survives only when the other side left the column unchanged;
        /// otherwise the updated value wins. The identity and stamp columns and the navigation
        /// references are not merged in this method.
        /// </summary>
        protected override void Merge( AmcSupport _historycalEntity, AmcSupport _updatedEntity, AmcSupport _editedEntity )
        {
            // The base class merges its own state first; the assignments below then set only the
            // columns declared in this class.
            base.Merge( _historycalEntity, _updatedEntity, _editedEntity );

            // With values A, B and C: historical A, edited B, updated A gives B, since only the
            // local side changed. Historical A, edited B, updated C gives C, because on a conflict
            // the updated side wins. Historical A, edited A, updated C gives C.
            if ( _historycalEntity.RightsSupportType != _editedEntity.RightsSupportType )
            {
                if ( _historycalEntity.RightsSupportType == _updatedEntity.RightsSupportType )
                    RightsSupportType = _editedEntity.RightsSupportType;
                else
                    RightsSupportType = _updatedEntity.RightsSupportType;
            }
            else
                RightsSupportType = _updatedEntity.RightsSupportType;

            if ( _historycalEntity.DataType != _editedEntity.DataType )
            {
                if ( _historycalEntity.DataType == _updatedEntity.DataType )
                    DataType = _editedEntity.DataType;
                else
                    DataType = _updatedEntity.DataType;
            }
            else
                DataType = _updatedEntity.DataType;

            if ( _historycalEntity.ContentType != _editedEntity.ContentType )
            {
                if ( _historycalEntity.ContentType == _updatedEntity.ContentType )
                    ContentType = _editedEntity.ContentType;
                else
                    ContentType = _updatedEntity.ContentType;
            }
            else
                ContentType = _updatedEntity.ContentType;

            if ( _historycalEntity.ManagementType != _editedEntity.ManagementType )
            {
                if ( _historycalEntity.ManagementType == _updatedEntity.ManagementType )
                    ManagementType = _editedEntity.ManagementType;
                else
                    ManagementType = _updatedEntity.ManagementType;
            }
            else
                ManagementType = _updatedEntity.ManagementType;

            if ( _historycalEntity.AmcId != _editedEntity.AmcId )
            {
                if ( _historycalEntity.AmcId == _updatedEntity.AmcId )
                    AmcId = _editedEntity.AmcId;
                else
                    AmcId = _updatedEntity.AmcId;
            }
            else
                AmcId = _updatedEntity.AmcId;

            if ( _historycalEntity.BeneficiaryAmoServiceCode != _editedEntity.BeneficiaryAmoServiceCode )
            {
                if ( _historycalEntity.BeneficiaryAmoServiceCode == _updatedEntity.BeneficiaryAmoServiceCode )
                    BeneficiaryAmoServiceCode = _editedEntity.BeneficiaryAmoServiceCode;
                else
                    BeneficiaryAmoServiceCode = _updatedEntity.BeneficiaryAmoServiceCode;
            }
            else
                BeneficiaryAmoServiceCode = _updatedEntity.BeneficiaryAmoServiceCode;

            // Dates here compare with full precision, unlike InitWith and IsSame, so an edit that
            // only changed milliseconds still counts as a local change.
            if ( _historycalEntity.BeneficiaryAmoServiceBegin != _editedEntity.BeneficiaryAmoServiceBegin )
            {
                if ( _historycalEntity.BeneficiaryAmoServiceBegin == _updatedEntity.BeneficiaryAmoServiceBegin )
                    BeneficiaryAmoServiceBegin = _editedEntity.BeneficiaryAmoServiceBegin;
                else
                    BeneficiaryAmoServiceBegin = _updatedEntity.BeneficiaryAmoServiceBegin;
            }
            else
                BeneficiaryAmoServiceBegin = _updatedEntity.BeneficiaryAmoServiceBegin;

            if ( _historycalEntity.BeneficiaryAmoServiceEnd != _editedEntity.BeneficiaryAmoServiceEnd )
            {
                if ( _historycalEntity.BeneficiaryAmoServiceEnd == _updatedEntity.BeneficiaryAmoServiceEnd )
                    BeneficiaryAmoServiceEnd = _editedEntity.BeneficiaryAmoServiceEnd;
                else
                    BeneficiaryAmoServiceEnd = _updatedEntity.BeneficiaryAmoServiceEnd;
            }
            else
                BeneficiaryAmoServiceEnd = _updatedEntity.BeneficiaryAmoServiceEnd;

            if ( _historycalEntity.CmuOrAmeType != _editedEntity.CmuOrAmeType )
            {
                if ( _historycalEntity.CmuOrAmeType == _updatedEntity.CmuOrAmeType )
                    CmuOrAmeType = _editedEntity.CmuOrAmeType;
                else
                    CmuOrAmeType = _updatedEntity.CmuOrAmeType;
            }
            else
                CmuOrAmeType = _updatedEntity.CmuOrAmeType;

            if ( _historycalEntity.AmoCmuAttestation != _editedEntity.AmoCmuAttestation )
            {
                if ( _historycalEntity.AmoCmuAttestation == _updatedEntity.AmoCmuAttestation )
                    AmoCmuAttestation = _editedEntity.AmoCmuAttestation;
                else
                    AmoCmuAttestation = _updatedEntity.AmoCmuAttestation;
            }
            else
                AmoCmuAttestation = _updatedEntity.AmoCmuAttestation;

            // When both sides changed to the same value, for instance historical "W" with edited
            // and updated both "X", the updated branch is taken and the result is still "X".
            if ( _historycalEntity.Mutnum != _editedEntity.Mutnum )
            {
                if ( _historycalEntity.Mutnum == _updatedEntity.Mutnum )
                    Mutnum = _editedEntity.Mutnum;
                else
                    Mutnum = _updatedEntity.Mutnum;
            }
            else
                Mutnum = _updatedEntity.Mutnum;

            if ( _historycalEntity.AmcCode != _editedEntity.AmcCode )
            {
                if ( _historycalEntity.AmcCode == _updatedEntity.AmcCode )
                    AmcCode = _editedEntity.AmcCode;
                else
                    AmcCode = _updatedEntity.AmcCode;
            }
            else
                AmcCode = _updatedEntity.AmcCode;

            if ( _historycalEntity.ConventionType != _editedEntity.ConventionType )
            {
                if ( _historycalEntity.ConventionType == _updatedEntity.ConventionType )
                    ConventionType = _editedEntity.ConventionType;
                else
                    ConventionType = _updatedEntity.ConventionType;
            }
            else
                ConventionType = _updatedEntity.ConventionType;

            if ( _historycalEntity.SecondaryEndPoint != _editedEntity.SecondaryEndPoint )
            {
                if ( _historycalEntity.SecondaryEndPoint == _updatedEntity.SecondaryEndPoint )
                    SecondaryEndPoint = _editedEntity.SecondaryEndPoint;
                else
                    SecondaryEndPoint = _updatedEntity.SecondaryEndPoint;
            }
            else
                SecondaryEndPoint = _updatedEntity.SecondaryEndPoint;

            if ( _historycalEntity.MembershipNumber != _editedEntity.MembershipNumber )
            {
                if ( _historycalEntity.MembershipNumber == _updatedEntity.MembershipNumber )
                    MembershipNumber = _editedEntity.MembershipNumber;
                else
                    MembershipNumber = _updatedEntity.MembershipNumber;
            }
            else
                MembershipNumber = _updatedEntity.MembershipNumber;

            if ( _historycalEntity.AssuredIdentification != _editedEntity.AssuredIdentification )
            {
                if ( _historycalEntity.AssuredIdentification == _updatedEntity.AssuredIdentification )
                    AssuredIdentification = _editedEntity.AssuredIdentification;
                else
                    AssuredIdentification = _updatedEntity.AssuredIdentification;
            }
            else
                AssuredIdentification = _updatedEntity.AssuredIdentification;

            if ( _historycalEntity.ContractType != _editedEntity.ContractType )
            {
                if ( _historycalEntity.ContractType == _updatedEntity.ContractType )
                    ContractType = _editedEntity.ContractType;
                else
                    ContractType = _updatedEntity.ContractType;
            }
            else
                ContractType = _updatedEntity.ContractType;

            // Bool columns follow the same rule: an edit from false to true survives only if the
            // updated side still holds false.
            if ( _historycalEntity.RightsPeriodForcing != _editedEntity.RightsPeriodForcing )
            {
                if ( _historycalEntity.RightsPeriodForcing == _updatedEntity.RightsPeriodForcing )
                    RightsPeriodForcing = _editedEntity.RightsPeriodForcing;
                else
                    RightsPeriodForcing = _updatedEntity.RightsPeriodForcing;
            }
            else
                RightsPeriodForcing = _updatedEntity.RightsPeriodForcing;

            if ( _historycalEntity.RightsPeriodOpened != _editedEntity.RightsPeriodOpened )
            {
                if ( _historycalEntity.RightsPeriodOpened == _updatedEntity.RightsPeriodOpened )
                    RightsPeriodOpened = _editedEntity.RightsPeriodOpened;
                else
                    RightsPeriodOpened = _updatedEntity.RightsPeriodOpened;
            }
            else
                RightsPeriodOpened = _updatedEntity.RightsPeriodOpened;

            if ( _historycalEntity.RightsPeriodBegin != _editedEntity.RightsPeriodBegin )
            {
                if ( _historycalEntity.RightsPeriodBegin == _updatedEntity.RightsPeriodBegin )
                    RightsPeriodBegin = _editedEntity.RightsPeriodBegin;
                else
                    RightsPeriodBegin = _updatedEntity.RightsPeriodBegin;
            }
            else
                RightsPeriodBegin = _updatedEntity.RightsPeriodBegin;

            if ( _historycalEntity.RightsPeriodEnd != _editedEntity.RightsPeriodEnd )
            {
                if ( _historycalEntity.RightsPeriodEnd == _updatedEntity.RightsPeriodEnd )
                    RightsPeriodEnd = _editedEntity.RightsPeriodEnd;
                else
                    RightsPeriodEnd = _updatedEntity.RightsPeriodEnd;
            }
            else
                RightsPeriodEnd = _updatedEntity.RightsPeriodEnd;

            if ( _historycalEntity.GuarantiesForcing != _editedEntity.GuarantiesForcing )
            {
                if ( _historycalEntity.GuarantiesForcing == _updatedEntity.GuarantiesForcing )
                    GuarantiesForcing = _editedEntity.GuarantiesForcing;
                else
                    GuarantiesForcing = _updatedEntity.GuarantiesForcing;
            }
            else
                GuarantiesForcing = _updatedEntity.GuarantiesForcing;

            if ( _historycalEntity.EffectiveGuaranties != _editedEntity.EffectiveGuaranties )
            {
                if ( _historycalEntity.EffectiveGuaranties == _updatedEntity.EffectiveGuaranties )
                    EffectiveGuaranties = _editedEntity.EffectiveGuaranties;
                else
                    EffectiveGuaranties = _updatedEntity.EffectiveGuaranties;
            }
            else
                EffectiveGuaranties = _updatedEntity.EffectiveGuaranties;

            if ( _historycalEntity.VitaleEdi != _editedEntity.VitaleEdi )
            {
                if ( _historycalEntity.VitaleEdi == _updatedEntity.VitaleEdi )
                    VitaleEdi = _editedEntity.VitaleEdi;
                else
                    VitaleEdi = _updatedEntity.VitaleEdi;
            }
            else
                VitaleEdi = _updatedEntity.VitaleEdi;

            if ( _historycalEntity.StsSwitchCode != _editedEntity.StsSwitchCode )
            {
                if ( _historycalEntity.StsSwitchCode == _updatedEntity.StsSwitchCode )
                    StsSwitchCode = _editedEntity.StsSwitchCode;
                else
                    StsSwitchCode = _updatedEntity.StsSwitchCode;
            }
            else
                StsSwitchCode = _updatedEntity.StsSwitchCode;

            if ( _historycalEntity.ProcessingIndicator != _editedEntity.ProcessingIndicator )
            {
                if ( _historycalEntity.ProcessingIndicator == _updatedEntity.ProcessingIndicator )
                    ProcessingIndicator = _editedEntity.ProcessingIndicator;
                else
                    ProcessingIndicator = _updatedEntity.ProcessingIndicator;
            }
            else
                ProcessingIndicator = _updatedEntity.ProcessingIndicator;

            if ( _historycalEntity.RoutingCode != _editedEntity.RoutingCode )
            {
                if ( _historycalEntity.RoutingCode == _updatedEntity.RoutingCode )
                    RoutingCode = _editedEntity.RoutingCode;
                else
                    RoutingCode = _updatedEntity.RoutingCode;
            }
            else
                RoutingCode = _updatedEntity.RoutingCode;

            if ( _historycalEntity.HostIdentifier != _editedEntity.HostIdentifier )
            {
                if ( _historycalEntity.HostIdentifier == _updatedEntity.HostIdentifier )
                    HostIdentifier = _editedEntity.HostIdentifier;
                else
                    HostIdentifier = _updatedEntity.HostIdentifier;
            }
            else
                HostIdentifier = _updatedEntity.HostIdentifier;

            if ( _historycalEntity.DomainName != _editedEntity.DomainName )
            {
                if ( _historycalEntity.DomainName == _updatedEntity.DomainName )
                    DomainName = _editedEntity.DomainName;
                else
                    DomainName = _updatedEntity.DomainName;
            }
            else
                DomainName = _updatedEntity.DomainName;

            if ( _historycalEntity.AssociatedServicesType != _editedEntity.AssociatedServicesType )
            {
                if ( _historycalEntity.AssociatedServicesType == _updatedEntity.AssociatedServicesType )
                    AssociatedServicesType = _editedEntity.AssociatedServicesType;
                else
                    AssociatedServicesType = _updatedEntity.AssociatedServicesType;
            }
            else
                AssociatedServicesType = _updatedEntity.AssociatedServicesType;

            if ( _historycalEntity.AssociatedServicesContract != _editedEntity.AssociatedServicesContract )
            {
                if ( _historycalEntity.AssociatedServicesContract == _updatedEntity.AssociatedServicesContract )
                    AssociatedServicesContract = _editedEntity.AssociatedServicesContract;
                else
                    AssociatedServicesContract = _updatedEntity.AssociatedServicesContract;
            }
            else
                AssociatedServicesContract = _updatedEntity.AssociatedServicesContract;

            if ( _historycalEntity.SelectedConventionCompositeKey != _editedEntity.SelectedConventionCompositeKey )
            {
                if ( _historycalEntity.SelectedConventionCompositeKey == _updatedEntity.SelectedConventionCompositeKey )
                    SelectedConventionCompositeKey = _editedEntity.SelectedConventionCompositeKey;
                else
                    SelectedConventionCompositeKey = _updatedEntity.SelectedConventionCompositeKey;
            }
            else
                SelectedConventionCompositeKey = _updatedEntity.SelectedConventionCompositeKey;

            if ( _historycalEntity.VitaleRuf != _editedEntity.VitaleRuf )
            {
                if ( _historycalEntity.VitaleRuf == _updatedEntity.VitaleRuf )
                    VitaleRuf = _editedEntity.VitaleRuf;
                else
                    VitaleRuf = _updatedEntity.VitaleRuf;
            }
            else
                VitaleRuf = _updatedEntity.VitaleRuf;

            if ( _historycalEntity.PecReference != _editedEntity.PecReference )
            {
                if ( _historycalEntity.PecReference == _updatedEntity.PecReference )
                    PecReference = _editedEntity.PecReference;
                else
                    PecReference = _updatedEntity.PecReference;
            }
            else
                PecReference = _updatedEntity.PecReference;

            if ( _historycalEntity.PecResponsePresentation != _editedEntity.PecResponsePresentation )
            {
                if ( _historycalEntity.PecResponsePresentation == _updatedEntity.PecResponsePresentation )
                    PecResponsePresentation = _editedEntity.PecResponsePresentation;
                else
                    PecResponsePresentation = _updatedEntity.PecResponsePresentation;
            }
            else
                PecResponsePresentation = _updatedEntity.PecResponsePresentation;

            if ( _historycalEntity.PecResponseByThisAmc != _editedEntity.PecResponseByThisAmc )
            {
                if ( _historycalEntity.PecResponseByThisAmc == _updatedEntity.PecResponseByThisAmc )
                    PecResponseByThisAmc = _editedEntity.PecResponseByThisAmc;
                else
                    PecResponseByThisAmc = _updatedEntity.PecResponseByThisAmc;
            }
            else
                PecResponseByThisAmc = _updatedEntity.PecResponseByThisAmc;

            if ( _historycalEntity.PecPeriodValid != _editedEntity.PecPeriodValid )
            {
                if ( _historycalEntity.PecPeriodValid == _updatedEntity.PecPeriodValid )
                    PecPeriodValid = _editedEntity.PecPeriodValid;
                else
                    PecPeriodValid = _updatedEntity.PecPeriodValid;
            }
            else
                PecPeriodValid = _updatedEntity.PecPeriodValid;

            if ( _historycalEntity.PecThirdPayingMode != _editedEntity.PecThirdPayingMode )
            {
                if ( _historycalEntity.PecThirdPayingMode == _updatedEntity.PecThirdPayingMode )
                    PecThirdPayingMode = _editedEntity.PecThirdPayingMode;
                else
                    PecThirdPayingMode = _updatedEntity.PecThirdPayingMode;
            }
            else
                PecThirdPayingMode = _updatedEntity.PecThirdPayingMode;

            if ( _historycalEntity.DataMatrix != _editedEntity.DataMatrix )
            {
                if ( _historycalEntity.DataMatrix == _updatedEntity.DataMatrix )
                    DataMatrix = _editedEntity.DataMatrix;
                else
                    DataMatrix = _updatedEntity.DataMatrix;
            }
            else
                DataMatrix = _updatedEntity.DataMatrix;

            // The ADRi dates merge on exact values, milliseconds included.
            if ( _historycalEntity.ADRiQueryDate != _editedEntity.ADRiQueryDate )
            {
                if ( _historycalEntity.ADRiQueryDate == _updatedEntity.ADRiQueryDate )
                    ADRiQueryDate = _editedEntity.ADRiQueryDate;
                else
                    ADRiQueryDate = _updatedEntity.ADRiQueryDate;
            }
            else
                ADRiQueryDate = _updatedEntity.ADRiQueryDate;

            if ( _historycalEntity.ADRiRightsSupportCode != _editedEntity.ADRiRightsSupportCode )
            {
                if ( _historycalEntity.ADRiRightsSupportCode == _updatedEntity.ADRiRightsSupportCode )
                    ADRiRightsSupportCode = _editedEntity.ADRiRightsSupportCode;
                else
                    ADRiRightsSupportCode = _updatedEntity.ADRiRightsSupportCode;
            }
            else
                ADRiRightsSupportCode = _updatedEntity.ADRiRightsSupportCode;

            if ( _historycalEntity.ADRiQueryResponseDate != _editedEntity.ADRiQueryResponseDate )
            {
                if ( _historycalEntity.ADRiQueryResponseDate == _updatedEntity.ADRiQueryResponseDate )
                    ADRiQueryResponseDate = _editedEntity.ADRiQueryResponseDate;
                else
                    ADRiQueryResponseDate = _updatedEntity.ADRiQueryResponseDate;
            }
            else
                ADRiQueryResponseDate = _updatedEntity.ADRiQueryResponseDate;
        }

        /// <summary>
        /// Returns true only when the base comparison passes and every column declared here
        /// matches, with identity and stamp columns checked only under _includeMedicalProperties.
        /// Navigation references and collections are never compared, so two instances linked to
        /// different Amc objects can still be the same.
        /// </summary>
        public override bool IsSame( AmcSupport _rhs, bool _includeMedicalProperties )
        {
            // The base checks run first and short-circuit: a mismatch there returns false before
            // any column here is read.
            if ( base.IsSame( _rhs, _includeMedicalProperties ) == false )
                return false;
            else
            {
                if ( _includeMedicalProperties == true )
                {
                    if ( AmcSupportId != _rhs.AmcSupportId ) return false;
                    // The timestamp arrays must both be null, or both be present and hold equal
                    // bytes.
                    if ( ( AmcSupportTs == null && _rhs.AmcSupportTs != null )
                        || ( AmcSupportTs != null && _rhs.AmcSupportTs == null ) || ( _rhs.AmcSupportTs != null && AmcSupportTs != null && !( _rhs.AmcSupportTs.SequenceEqual( AmcSupportTs ) ) ) )
                        return false;
                    // Compared strictly: an empty Guid on one side and a real one on the other is
                    // a mismatch, even though InitWith would not copy the empty one.
                    if ( AmcSupportUs != _rhs.AmcSupportUs ) return false;
                    // Uses the same millisecond-trimmed comparison that InitWith applies to this
                    // stamp.
                    if ( AmcSupportDt.AddMilliseconds( -AmcSupportDt.Millisecond ) != _rhs.AmcSupportDt.AddMilliseconds( -_rhs.AmcSupportDt.Millisecond ) ) return false;
                }
                // Columns are checked in the same order as in InitWith, and the first difference
                // returns false.
                if ( RightsSupportType != _rhs.RightsSupportType ) return false;
                if ( DataType != _rhs.DataType ) return false;
                if ( ContentType != _rhs.ContentType ) return false;
                if ( ManagementType != _rhs.ManagementType ) return false;
                if ( AmcId != _rhs.AmcId ) return false;
                if ( BeneficiaryAmoServiceCode != _rhs.BeneficiaryAmoServiceCode ) return false;
                // An optional date matches when both sides are null, or both are present and equal
                // once milliseconds are dropped.
                if ( ( ( BeneficiaryAmoServiceBegin == null ) ? null : (System.DateTime?)( ( (System.DateTime)BeneficiaryAmoServiceBegin ).AddMilliseconds( -BeneficiaryAmoServiceBegin.Value.Millisecond ) ) )
                  != ( ( _rhs.BeneficiaryAmoServiceBegin == null ) ? null : (System.DateTime?)( ( (System.DateTime)_rhs.BeneficiaryAmoServiceBegin ).AddMilliseconds( -_rhs.BeneficiaryAmoServiceBegin.Value.Millisecond ) ) ) )
                    return false;
                if ( ( ( BeneficiaryAmoServiceEnd == null ) ? null : (System.DateTime?)( ( (System.DateTime)BeneficiaryAmoServiceEnd ).AddMilliseconds( -BeneficiaryAmoServiceEnd.Value.Millisecond ) ) )
                  != ( ( _rhs.BeneficiaryAmoServiceEnd == null ) ? null : (System.DateTime?)( ( (System.DateTime)_rhs.BeneficiaryAmoServiceEnd ).AddMilliseconds( -_rhs.BeneficiaryAmoServiceEnd.Value.Millisecond ) ) ) )
                    return false;
                if ( CmuOrAmeType != _rhs.CmuOrAmeType ) return false;
                if ( AmoCmuAttestation != _rhs.AmoCmuAttestation ) return false;
                if ( Mutnum != _rhs.Mutnum ) return false;
                if ( AmcCode != _rhs.AmcCode ) return false;
                if ( ConventionType != _rhs.ConventionType ) return false;
                if ( SecondaryEndPoint != _rhs.SecondaryEndPoint ) return false;
                if ( MembershipNumber != _rhs.MembershipNumber ) return false;
                if ( AssuredIdentification != _rhs.AssuredIdentification ) return false;
                if ( ContractType != _rhs.ContractType ) return false;
                if ( RightsPeriodForcing != _rhs.RightsPeriodForcing ) return false;
                if ( RightsPeriodOpened != _rhs.RightsPeriodOpened ) return false;
                if ( ( ( RightsPeriodBegin == null ) ? null : (System.DateTime?)( ( (System.DateTime)RightsPeriodBegin ).AddMilliseconds( -RightsPeriodBegin.Value.Millisecond ) ) )
                  != ( ( _rhs.RightsPeriodBegin == null ) ? null : (System.DateTime?)( ( (System.DateTime)_rhs.RightsPeriodBegin ).AddMilliseconds( -_rhs.RightsPeriodBegin.Value.Millisecond ) ) ) )
                    return false;
                if ( ( ( RightsPeriodEnd == null ) ? null : (System.DateTime?)( ( (System.DateTime)RightsPeriodEnd ).AddMilliseconds( -RightsPeriodEnd.Value.Millisecond ) ) )
                  != ( ( _rhs.RightsPeriodEnd == null ) ? null : (System.DateTime?)( ( (System.DateTime)_rhs.RightsPeriodEnd ).AddMilliseconds( -_rhs.RightsPeriodEnd.Value.Millisecond ) ) ) )
                    return false;
                if ( GuarantiesForcing != _rhs.GuarantiesForcing ) return false;
                if ( EffectiveGuaranties != _rhs.EffectiveGuaranties ) return false;
                if ( VitaleEdi != _rhs.VitaleEdi ) return false;
                if ( StsSwitchCode != _rhs.StsSwitchCode ) return false;
                if ( ProcessingIndicator != _rhs.ProcessingIndicator ) return false;
                if ( RoutingCode != _rhs.RoutingCode ) return false;
                if ( HostIdentifier != _rhs.HostIdentifier ) return false;
                if ( DomainName != _rhs.DomainName ) return false;
                if ( AssociatedServicesType != _rhs.AssociatedServicesType ) return false;
                if ( AssociatedServicesContract != _rhs.AssociatedServicesContract ) return false;
                if ( SelectedConventionCompositeKey != _rhs.SelectedConventionCompositeKey ) return false;
                if ( VitaleRuf != _rhs.VitaleRuf ) return false;
                if ( PecReference != _rhs.PecReference ) return false;
                if ( PecResponsePresentation != _rhs.PecResponsePresentation ) return false;
                if ( PecResponseByThisAmc != _rhs.PecResponseByThisAmc ) return false;
                if ( PecPeriodValid != _rhs.PecPeriodValid ) return false;
                if ( PecThirdPayingMode != _rhs.PecThirdPayingMode ) return false;
                if ( DataMatrix != _rhs.DataMatrix ) return false;
                if ( ( ( ADRiQueryDate == null ) ? null : (System.DateTime?)( ( (System.DateTime)ADRiQueryDate ).AddMilliseconds( -ADRiQueryDate.Value.Millisecond ) ) )
                  != ( ( _rhs.ADRiQueryDate == null ) ? null : (System.DateTime?)( ( (System.DateTime)_rhs.ADRiQueryDate ).AddMilliseconds( -_rhs.ADRiQueryDate.Value.Millisecond ) ) ) )
                    return false;
                if ( ADRiRightsSupportCode != _rhs.ADRiRightsSupportCode ) return false;
                if ( ( ( ADRiQueryResponseDate == null ) ? null : (System.DateTime?)( ( (System.DateTime)ADRiQueryResponseDate ).AddMilliseconds( -ADRiQueryResponseDate.Value.Millisecond ) ) )
                  != ( ( _rhs.ADRiQueryResponseDate == null ) ? null : (System.DateTime?)( ( (System.DateTime)_rhs.ADRiQueryResponseDate ).AddMilliseconds( -_rhs.ADRiQueryResponseDate.Value.Millisecond ) ) ) )
                    return false;

                return true;
            }
        }

        /// <summary>
        /// Primary key column, exposed to the base class through Id.
        /// SetNewIdsAndTimeStampsOfAmcSupport and CloneProperties give it fresh values from
        /// Guid.NewGuid.
        /// </summary>
        public Guid AmcSupportId { get; set; }

        /// <summary>
        /// Exposed as TimeStampDatas. It is compared by content, never by reference, and reset to
        /// null when new ids are assigned.
        /// </summary>
        public byte[] AmcSupportTs { get; set; }

        /// <summary>
        /// Exposed as UserStamp; InitWith never overwrites it with Guid.Empty.
        /// </summary>
        public Guid AmcSupportUs { get; set; }

        /// <summary>
        /// Exposed as TimeStamp. SetNewIdsAndTimeStampsOfAmcSupport sets it to local DateTime.Now,
        /// and InitWith and IsSame ignore its millisecond component.
        /// </summary>
        public DateTime AmcSupportDt { get; set; }

        public eRightsSupportType RightsSupportType { get; set; }

        public eAmcDataType DataType { get; set; }

        public Selvolia.Medical.SesamVitale.Objects.eAmcSupportContentType ContentType { get; set; }

        public Selvolia.Medical.SesamVitale.Objects.eAmcManagementType ManagementType { get; set; }

        /// <summary>
        /// Nullable key of the linked Amc, also written by the id callback of the Amc navigation
        /// entry.
        /// </summary>
        public Guid? AmcId { get; set; }

        public eBeneficiaryAmoService BeneficiaryAmoServiceCode { get; set; }

        public DateTime? BeneficiaryAmoServiceBegin { get; set; }

        public DateTime? BeneficiaryAmoServiceEnd { get; set; }

        public eCmuOrAmeType? CmuOrAmeType { get; set; }

        public bool? AmoCmuAttestation { get; set; }

        /// <summary>
        /// ConvertEmptyStringToNull = false asks data-annotation-aware binding to keep an empty
        /// input as an empty string instead of turning it into null, matching the empty defaults
        /// from the constructor.
        /// </summary>
        [DisplayFormat( ConvertEmptyStringToNull = false )]
        public string Mutnum { get; set; }

        [DisplayFormat( ConvertEmptyStringToNull = false )]
        public string AmcCode { get; set; }

        [DisplayFormat( ConvertEmptyStringToNull = false )]
        public string ConventionType { get; set; }

        [DisplayFormat( ConvertEmptyStringToNull = false )]
        public string SecondaryEndPoint { get; set; }

        [DisplayFormat( ConvertEmptyStringToNull = false )]
        public string MembershipNumber { get; set; }

        [DisplayFormat( ConvertEmptyStringToNull = false )]
        public string AssuredIdentification { get; set; }

        [DisplayFormat( ConvertEmptyStringToNull = false )]
        public string ContractType { get; set; }

        /// <summary>
        /// The bool and enum columns below have no null state, so a fresh instance holds false or
        /// the enum's zero value.
        /// </summary>
        public bool RightsPeriodForcing { get; set; }

        public bool RightsPeriodOpened { get; set; }

        public System.DateTime? RightsPeriodBegin { get; set; }

        public System.DateTime? RightsPeriodEnd { get; set; }

        public bool GuarantiesForcing { get; set; }

        [DisplayFormat( ConvertEmptyStringToNull = false )]
        public string EffectiveGuaranties { get; set; }

        [DisplayFormat( ConvertEmptyStringToNull = false )]
        public string VitaleEdi { get; set; }

        [DisplayFormat( ConvertEmptyStringToNull = false )]
        public string StsSwitchCode { get; set; }

        [DisplayFormat( ConvertEmptyStringToNull = false )]
        public string ProcessingIndicator { get; set; }

        [DisplayFormat( ConvertEmptyStringToNull = false )]
        public string RoutingCode { get; set; }

        [DisplayFormat( ConvertEmptyStringToNull = false )]
        public string HostIdentifier { get; set; }

        [DisplayFormat( ConvertEmptyStringToNull = false )]
        public string DomainName { get; set; }

        [DisplayFormat( ConvertEmptyStringToNull = false )]
        public string AssociatedServicesType { get; set; }

        [DisplayFormat( ConvertEmptyStringToNull = false )]
        public string AssociatedServicesContract { get; set; }

        [DisplayFormat( ConvertEmptyStringToNull = false )]
        public string SelectedConventionCompositeKey { get; set; }

        [DisplayFormat( ConvertEmptyStringToNull = false )]
        public string VitaleRuf { get; set; }

        [DisplayFormat( ConvertEmptyStringToNull = false )]
        public string PecReference { get; set; }

        public bool PecResponsePresentation { get; set; }

        public bool PecResponseByThisAmc { get; set; }

        public bool PecPeriodValid { get; set; }

        public eAmcPecResponseThirdPayingMode PecThirdPayingMode { get; set; }

        [DisplayFormat( ConvertEmptyStringToNull = false )]
        public string DataMatrix { get; set; }

        public DateTime? ADRiQueryDate { get; set; }

        [DisplayFormat( ConvertEmptyStringToNull = false )]
        public string ADRiRightsSupportCode { get; set; }

        public DateTime? ADRiQueryResponseDate { get; set; }

        /// <summary>
        /// IgnoreAttribute keeps this reference out of the SQLite table; only AmcId is stored for
        /// the link.
        /// </summary>
        [IgnoreAttribute]
        public Amc Amc { get; set; }

        /// <summary>
        /// The private setter lets outside code add items but not replace the collection; inside
        /// this class only the constructor and InitWith assign it.
        /// </summary>
        [IgnoreAttribute]
        public ICollection<Invoice> Invoices { get; private set; }

        [IgnoreAttribute]
        public ICollection<Prescription> Prescriptions { get; private set; }

        [IgnoreAttribute]
        public ICollection<Patient> VitalePatients { get; private set; }

        [IgnoreAttribute]
        public ICollection<Patient> Patients { get; private set; }

        /// <summary>
        /// No key column for this link exists here. SetNewIdsAndTimeStampsOfAmcSupport gives the
        /// formula the same Id as this support, and its navigation entry has an empty id callback.
        /// </summary>
        [IgnoreAttribute]
        public AmcSupportFormula AmcSupportFormula { get; set; }

        [IgnoreAttribute]
        public ICollection<Prescription> ADRiAmcSupportPrescriptions { get; private set; }

        /// <summary>
        /// Hands the base class the five collections of related entities. The array is rebuilt on
        /// every read, so it reflects whichever collections are assigned at that moment.
        /// </summary>
        protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections
        {
            get
            {
                return new IEnumerable<IStructuredEntity>[]
                           {
                               Invoices,
                               Prescriptions, VitalePatients, Patients,
                               ADRiAmcSupportPrescriptions,
                           };
            }
        }

        /// <summary>
        /// Describes the two single-valued links to the base class, each as a setter, a getter and
        /// a key callback.
        /// </summary>
        protected override IEnumerable<NavigationProperty> NavigationProperties
        {
            get
            {
                // The Amc entry also accepts a key, written into AmcId, while the formula entry
                // ignores its key. The casts throw InvalidCastException if handed an entity of
                // another type.
                return new[]
                           {
                               new NavigationProperty( e => Amc = (Amc)e, () => Amc, id => AmcId = id ),
                               new NavigationProperty( e => AmcSupportFormula = (AmcSupportFormula)e, () => AmcSupportFormula, id => { } ),
                           };
            }
        }

        /// <summary>
        /// Maps the base class's generic identity onto AmcSupportId; IgnoreAttribute stops SQLite
        /// from storing it as a second column.
        /// </summary>
        [IgnoreAttribute]
        public override Guid Id
        {
            get { return AmcSupportId; }
            set { AmcSupportId = value; }
        }

        /// <summary>
        /// The same mapping for the timestamp bytes, backed by AmcSupportTs.
        /// </summary>
        [IgnoreAttribute]
        public override byte[] TimeStampDatas
        {
            get { return AmcSupportTs; }
            set { AmcSupportTs = value; }
        }

        /// <summary>
        /// Backed by AmcSupportDt.
        /// </summary>
        [IgnoreAttribute]
        public override System.DateTime TimeStamp
        {
            get { return AmcSupportDt; }
            set { AmcSupportDt = value; }
        }

        /// <summary>
        /// Backed by AmcSupportUs.
        /// </summary>
        [IgnoreAttribute]
        public override System.Guid UserStamp
        {
            get { return AmcSupportUs; }
            set { AmcSupportUs = value; }
        }

        /// <summary>
        /// Fixed type tag reported to the base class for every instance.
        /// </summary>
        [IgnoreAttribute]
        public override eMedicalType MedicalType
        {
            get { return eMedicalType.AmcSupport; }
        }

        /// <summary>
        /// Always false for this type, whatever its columns hold.
        /// </summary>
        [IgnoreAttribute]
        public override bool ContainsHealthData
        {
            get { return false; }
        }

        /// <summary>
        /// Prepares an instance to be saved as a new row: a new key, the current local time as its
        /// stamp and a cleared timestamp array. An attached formula gets the same key and the same
        /// stamp reset. A null argument is ignored. AmcId, Amc and the collections are left as they
        /// are.
        /// </summary>
        public static void SetNewIdsAndTimeStampsOfAmcSupport( AmcSupport _amcSupport )
        {
            if ( _amcSupport != null )
            {
                _amcSupport.Id = Guid.NewGuid();
                // DateTime.Now is local time, not UTC. It is read again for the formula, so the
                // two stamps can differ by a few ticks.
                _amcSupport.TimeStamp = DateTime.Now;
                _amcSupport.TimeStampDatas = null;

                if ( _amcSupport.AmcSupportFormula != null )
                {
                    AmcSupportFormula amcSupportFormula = _amcSupport.AmcSupportFormula;

                    // The formula reuses this support's key, so the two rows end up sharing one
                    // Id.
                    amcSupportFormula.Id = _amcSupport.Id;
                    amcSupportFormula.TimeStamp = DateTime.Now;
                    amcSupportFormula.TimeStampDatas = null;
                }
            }
        }

        /// <summary>
        /// Builds a new instance with a fresh key that copies the stamps and most business columns.
        /// AmcSupportTs, ContentType, BeneficiaryAmoServiceBegin and BeneficiaryAmoServiceEnd, the
        /// Pec columns, DataMatrix and the ADRi columns keep constructor defaults. The collections
        /// start empty, and Amc and AmcSupportFormula are null.
        /// </summary>
        public AmcSupport CloneProperties()
        {
            // Neither the attached AMO support nor the ComputedManagementType override is carried
            // over, so the clone needs its own SetAmoSupport call before IsSingleManagement or
            // IsSeparateManagement.
            return new AmcSupport
                   {
                       AmcSupportId = Guid.NewGuid(),
                       AmcSupportUs = AmcSupportUs,
                       AmcSupportDt = AmcSupportDt,
                       RightsSupportType = RightsSupportType,
                       ManagementType = ManagementType,
                       DataType = DataType,
                       BeneficiaryAmoServiceCode = BeneficiaryAmoServiceCode,
                       CmuOrAmeType = CmuOrAmeType,
                       AmoCmuAttestation = AmoCmuAttestation,
                       AmcId = AmcId,
                       Mutnum = Mutnum,
                       AmcCode = AmcCode,
                       ConventionType = ConventionType,
                       SecondaryEndPoint = SecondaryEndPoint,
                       ContractType = ContractType,
                       MembershipNumber = MembershipNumber,
                       AssuredIdentification = AssuredIdentification,
                       GuarantiesForcing = GuarantiesForcing,
                       EffectiveGuaranties = EffectiveGuaranties,
                       RightsPeriodForcing = RightsPeriodForcing,
                       RightsPeriodOpened = RightsPeriodOpened,
                       RightsPeriodBegin = RightsPeriodBegin,
                       RightsPeriodEnd = RightsPeriodEnd,
                       StsSwitchCode = StsSwitchCode,
                       ProcessingIndicator = ProcessingIndicator,
                       RoutingCode = RoutingCode,
                       HostIdentifier = HostIdentifier,
                       DomainName = DomainName,
                       AssociatedServicesType = AssociatedServicesType,
                       AssociatedServicesContract = AssociatedServicesContract,
                       VitaleEdi = VitaleEdi,
                       VitaleRuf = VitaleRuf,
                       SelectedConventionCompositeKey = SelectedConventionCompositeKey
                   };
        }

        /// <summary>
        /// Reads VitaleEdi as fixed-position text whose first character selects the layout, and
        /// returns specialty and regim pairs. The result is null, never an empty array, when no
        /// pair was found.
        /// </summary>
        public AmcConventionAccessCriterion[] GetVitaleEdiConventionAccessCriterions()
        {
            List<AmcConventionAccessCriterion> o_criterions = new List<AmcConventionAccessCriterion>();
            // A null or empty VitaleEdi skips parsing and ends with a null result.
            if ( !String.IsNullOrEmpty( VitaleEdi ) )
            {
                // The first character is the layout tag; any tag other than "1" or "2" yields
                // null.
                switch (VitaleEdi.Substring(0, 1))
                {
                    // Layout 1 gives one pair: specialty from zero-based characters 1-2 and regim
                    // from 3-5. For example, "1XY123" gives ("XY", "123") and "1  123" gives ("",
                    // "123").
                    case "1":
                        {
                            // Both slices are read with SSubstring, so a string shorter than the
                            // layout yields blank or partial parts.
                            String specialty = VitaleEdi.SSubstring(1, 2).Trim();
                            String regim = VitaleEdi.SSubstring(3, 3).Trim();
                            // A pair is kept when either part is non-blank after trimming, so a
                            // specialty with a blank regim still forms a criterion.
                            if (specialty.Length > 0 || regim.Length > 0)
                                o_criterions.Add(new AmcConventionAccessCriterion(specialty, regim));
                        }
                        break;
                    
                    // Layout 2 has one specialty at characters 1-2, shared by up to four
                    // three-character regim slots starting at 5, 8, 11 and 14. Characters 3-4 are
                    // not read.
                    case "2":
                        {
                            // Starting at 1 with the condition i < 3 and a step of 2, this loop
                            // body runs once, for i = 1.
                            for (int i = 1; i < 3; i += 2)
                            {
                                String specialty = VitaleEdi.SSubstring(i, 2).Trim();
                                // j takes 5, 8, 11 and 14, so the last slot ends at character 16
                                // and a 17-character string fills all four. For example,
                                // "2XYzz111222333444" yields ("XY", "111") through ("XY", "444"),
                                // and the "zz" is skipped.
                                for (int j = 5; j < 15; j += 3)
                                {
                                    String regim = VitaleEdi.SSubstring(j, 3).Trim();
                                    // With a non-blank specialty, every slot adds a pair, blank
                                    // regim included, so "2XY" alone gives four ("XY", "") pairs.
                                    // With a blank specialty, only non-blank slots count.
                                    if (specialty.Length > 0 || regim.Length > 0)
                                        o_criterions.Add(new AmcConventionAccessCriterion(specialty, regim));
                                }
                            }
                        }
                        break;

                    // Debug.Assert(false) only signals in debug builds. In release builds an
                    // unknown tag passes silently and the method returns null.
                    default:
                        System.Diagnostics.Debug.Assert(false);
                        break;
                }
            }
            return (o_criterions.Count == 0 ? null : o_criterions.ToArray());
        }

        /// <summary>
        /// True for either single management type, as read through ComputedManagementType. Throws
        /// InvalidOperationException if SetAmoSupport has not been called on this instance.
        /// </summary>
        public bool IsSingleManagement()
        {
            // The check runs before the comparison, so an instance without an attached AMO support
            // throws instead of answering from the stored ManagementType.
            CheckIfAmoSupportSetted();
            return ( ( ComputedManagementType == eAmcManagementType.SingleWithDraw )
            || ( ComputedManagementType == eAmcManagementType.SingleWithoutDraw ) );
        }

        /// <summary>
        /// Same precondition as IsSingleManagement; true only for the Separate type.
        /// </summary>
        public bool IsSeparateManagement()
        {
            CheckIfAmoSupportSetted();
            return ( ComputedManagementType == eAmcManagementType.Separate );
        }

        /// <summary>
        /// Tests whether the call was made, not what was passed: SetAmoSupport(null) satisfies it.
        /// The message says, in French, that the AMO support must be defined first.
        /// </summary>
        private void CheckIfAmoSupportSetted()
        {
            if ( !IsAmoSupportSetted() )
                throw new InvalidOperationException( "Le support AMO doit d'abord être défini." );
        }

        /// <summary>
        /// Returns the override when one has been set, otherwise the stored ManagementType;
        /// assigning it leaves ManagementType untouched. The setter takes a non-nullable value, so
        /// once set the override cannot be cleared through this property.
        /// </summary>
        public Selvolia.Medical.SesamVitale.Objects.eAmcManagementType ComputedManagementType
        {
            get { return ( ( __computedManagementType != null ) ? (Selvolia.Medical.SesamVitale.Objects.eAmcManagementType)__computedManagementType : ManagementType ); }
            set { __computedManagementType = value; }
        }
        /// <summary>
        /// Null means no override. The copy constructor, InitWith, Merge and CloneProperties never
        /// read or copy it.
        /// </summary>
        private Selvolia.Medical.SesamVitale.Objects.eAmcManagementType? __computedManagementType;

        /// <summary>
        /// Returns null until SetAmoSupport has supplied a value, and makes no precondition check.
        /// </summary>
        public AmoSupport GetAmoSupport()
        {
            return AmoSupport;
        }

        public bool IsAmoSupportSetted()
        {
            return AmoSupportSetted;
        }

        /// <summary>
        /// Stores the AMO support and marks it as set, even for a null argument, which unlocks
        /// IsSingleManagement and IsSeparateManagement.
        /// </summary>
        public void SetAmoSupport( AmoSupport _amoSupport )
        {
            AmoSupport = _amoSupport;
            AmoSupportSetted = true;
        }

        private AmoSupport AmoSupport;

        /// <summary>
        /// Starts false and is set true only by SetAmoSupport; nothing resets it.
        /// </summary>
        private bool AmoSupportSetted = false;

        /// <summary>
        /// Builds six lines of text: ManagementType, AmcId and the first four string columns. A
        /// null AmcId or a null string prints as an empty value.
        /// </summary>
        public override string ToString()
        {
            // WriteLine appends Environment.NewLine, so the result ends with a line break. The
            // writer is disposed only after ToString has captured the text.
            using ( System.IO.StringWriter stringWriter = new System.IO.StringWriter() )
            {
                stringWriter.WriteLine( string.Format( "ManagementType {0}", ManagementType ) );
                stringWriter.WriteLine( string.Format( "AmcId : {0}", AmcId ) );
                stringWriter.WriteLine( "Mutnum : " + Mutnum );
                stringWriter.WriteLine( "AmcCode : " + AmcCode );
                stringWriter.WriteLine( "ConventionType : " + ConventionType );
                stringWriter.WriteLine( "SecondaryEndPoint : " + SecondaryEndPoint );

                return ( stringWriter.ToString() );
            }
        }
    }
}
