/*
 * Defines a stored Amc record, the rules to copy, compare and three-way merge it, and a static
 * lookup that picks the Amc rows matching an AmcSupport. Copying and comparison call the base
 * class first, then handle a medical part (AmcId, AmcTs, AmcUs, AmcDt), switched by a flag, and a
 * descriptive part that is always handled. GetAmcs branches on the support's management type.
 * Multiple management narrows step by step on AmcCode, convention type and secondary end point.
 * The single-management types derive a mutnum, test end points against one built from the Amo, and
 * fall back through private helpers that clone the support and call GetAmcs again.
 */
namespace Selvolia.Medical.Objects
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Text.RegularExpressions;
    using global::Selvolia.Data.Entity;
    using global::Selvolia.Medical.SesamVitale.Objects;
    using SQLite;


    /// <summary>
    /// Maps to the SQLite table Amc; members marked Ignore are left out of the mapping, so the Id
    /// and stamp overrides that only forward to AmcId, AmcTs, AmcDt and AmcUs are not stored a
    /// second time.
    /// </summary>
    [Table("Amc")]
    public class Amc : EvbeTecMobileWithLocality<Amc>
    {
        #region Construction
        /// <summary>
        /// Sets the text fields that the lookup and comparisons read to empty strings, so a new
        /// instance holds no null there; Address1, Address2, PhoneNumber, FaxNumber and Account are
        /// left unset.
        /// </summary>
        public Amc()
        {
            Name = "";

            Email = "";

            MutNum = "";
            AmcCode = "";
            ConventionType = "";
            SecondaryEndPoint = "";


            // The child collections start empty and have private setters, so only this class
            // replaces them, which InitWith does when navigation properties are copied.
            AmcSupports = new HashSet<AmcSupport>();

            AccountancyWritings = new HashSet<AccountancyWriting>();
        }

        /// <summary>
        /// Copies every stored field from _rhs after the default constructor has built empty
        /// collections; this constructor does not copy Locality or the child collections. AmcTs
        /// receives the same array reference as _rhs, not a copy of its bytes.
        /// </summary>
        public Amc(Amc _rhs)
            : this()
        {
            AmcId = _rhs.AmcId;
            // The timestamp is taken from _rhs when exactly one side is null, or when both hold
            // byte sequences that differ.
            if( (AmcTs == null && _rhs.AmcTs != null)
                || (AmcTs != null && _rhs.AmcTs == null) )
            {
                AmcTs = _rhs.AmcTs;
            }
            else if( (_rhs.AmcTs != null && AmcTs != null) && !AmcTs.SequenceEqual(_rhs.AmcTs) )
            {
                AmcTs = _rhs.AmcTs;
            }
            AmcUs = _rhs.AmcUs;
            AmcDt = _rhs.AmcDt;
            Name = _rhs.Name;
            Address1 = _rhs.Address1;
            Address2 = _rhs.Address2;
            LocalityId = _rhs.LocalityId;
            PhoneNumber = _rhs.PhoneNumber;
            FaxNumber = _rhs.FaxNumber;
            Email = _rhs.Email;
            MutNum = _rhs.MutNum;
            AmcCode = _rhs.AmcCode;
            ConventionType = _rhs.ConventionType;
            SecondaryEndPoint = _rhs.SecondaryEndPoint;
            Account = _rhs.Account;
        }

        /// <summary>
        /// Copies _rhs into this instance field by field and returns true if anything changed,
        /// starting from the base class result. Medical fields are copied only when
        /// _includeMedicalProperties is set. Descriptive fields are always compared, strings by
        /// ordinal equality, and assigned only when they differ.
        /// </summary>
        protected override Boolean InitWith(Amc _rhs, Boolean _includeNavigationProperties, Boolean _includeMedicalProperties, Boolean _includeTimeStampChanges)
        {
            Boolean hasChanged = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);

            if (_includeMedicalProperties)
            {
                if (AmcId != _rhs.AmcId)
                {
                    AmcId = _rhs.AmcId;
                    hasChanged = true;
                }

                if ((AmcTs == null && _rhs.AmcTs != null)
                    || (AmcTs != null && _rhs.AmcTs == null))
                {
                    AmcTs = _rhs.AmcTs;
                    // A differing timestamp is always copied but counts as a change only when
                    // _includeTimeStampChanges is true, so a caller can refresh the row version
                    // without the call reporting a change.
                    hasChanged |= _includeTimeStampChanges;
                }
                else if ((_rhs.AmcTs != null && AmcTs != null) && !AmcTs.SequenceEqual(_rhs.AmcTs))
                {
                    AmcTs = _rhs.AmcTs;
                    hasChanged |= _includeTimeStampChanges;
                }

                // An empty user stamp in _rhs never overwrites the local one, so a source without
                // a user keeps the current AmcUs.
                if (AmcUs != _rhs.AmcUs  &&  _rhs.AmcUs != Guid.Empty)
                {
                    AmcUs = _rhs.AmcUs;
                    hasChanged = true;
                }

                // Dates are compared with milliseconds removed: 10:00:00.250 and 10:00:00.900
                // count as equal and nothing is copied, while 10:00:00.900 and 10:00:01.100 differ
                // and the full value, milliseconds included, is taken.
                if (AmcDt.AddMilliseconds(-AmcDt.Millisecond) != _rhs.AmcDt.AddMilliseconds(-_rhs.AmcDt.Millisecond))
                {
                    AmcDt = _rhs.AmcDt;
                    hasChanged = true;
                }
            }

            if (Name != _rhs.Name)
            {
                Name = _rhs.Name;
                hasChanged = true;
            }

            if (Address1 != _rhs.Address1)
            {
                Address1 = _rhs.Address1;
                hasChanged = true;
            }

            if (Address2 != _rhs.Address2)
            {
                Address2 = _rhs.Address2;
                hasChanged = true;
            }

            if (LocalityId != _rhs.LocalityId)
            {
                LocalityId = _rhs.LocalityId;
                hasChanged = true;
            }

            if (PhoneNumber != _rhs.PhoneNumber)
            {
                PhoneNumber = _rhs.PhoneNumber;
                hasChanged = true;
            }

            if (FaxNumber != _rhs.FaxNumber)
            {
                FaxNumber = _rhs.FaxNumber;
                hasChanged = true;
            }

            if (Email != _rhs.Email)
            {
                Email = _rhs.Email;
                hasChanged = true;
            }

            if (MutNum != _rhs.MutNum)
            {
                MutNum = _rhs.MutNum;
                hasChanged = true;
            }

            if (AmcCode != _rhs.AmcCode)
            {
                AmcCode = _rhs.AmcCode;
                hasChanged = true;
            }

            if (ConventionType != _rhs.ConventionType)
            {
                ConventionType = _rhs.ConventionType;
                hasChanged = true;
            }

            if (SecondaryEndPoint != _rhs.SecondaryEndPoint)
            {
                SecondaryEndPoint = _rhs.SecondaryEndPoint;
                hasChanged = true;
            }

            if(Account != _rhs.Account)
            {
                Account = _rhs.Account;
                hasChanged = true;
            }


            // Copying navigation properties always reports a change, even when the references are
            // already the same. It shares _rhs's collections and Locality instead of copying their
            // contents.
            if (_includeNavigationProperties)
            {
                hasChanged = true;

                AmcSupports = _rhs.AmcSupports;

                Locality = _rhs.Locality;

                AccountancyWritings = _rhs.AccountancyWritings;
            }

            return hasChanged;
        }

        /// <summary>
        /// Merges each descriptive field after the base merge. The edited value wins only when the
        /// updated entity still equals the historical one; otherwise the updated value is kept.
        /// Example for Name with historical A: edited B and updated A gives B; edited B and updated
        /// C gives C; edited A and updated C gives C. The four stamp fields are not merged here.
        /// </summary>
        protected override void Merge(Amc _historycalEntity, Amc _updatedEntity, Amc _editedEntity)
        {
            base.Merge(_historycalEntity, _updatedEntity, _editedEntity);

            if (_historycalEntity.Name != _editedEntity.Name)
            {
                if (_historycalEntity.Name == _updatedEntity.Name)
                    Name = _editedEntity.Name;
                else
                    Name = _updatedEntity.Name;
            }
            else Name = _updatedEntity.Name;

            if (_historycalEntity.Address1 != _editedEntity.Address1)
            {
                if (_historycalEntity.Address1 == _updatedEntity.Address1)
                    Address1 = _editedEntity.Address1;
                else
                    Address1 = _updatedEntity.Address1;
            }
            else Address1 = _updatedEntity.Address1;

            if (_historycalEntity.Address2 != _editedEntity.Address2)
            {
                if (_historycalEntity.Address2 == _updatedEntity.Address2)
                    Address2 = _editedEntity.Address2;
                else
                    Address2 = _updatedEntity.Address2;
            }
            else Address2 = _updatedEntity.Address2;

            if (_historycalEntity.LocalityId != _editedEntity.LocalityId)
            {
                if (_historycalEntity.LocalityId == _updatedEntity.LocalityId)
                    LocalityId = _editedEntity.LocalityId;
                else
                    LocalityId = _updatedEntity.LocalityId;
            }
            else LocalityId = _updatedEntity.LocalityId;

            if (_historycalEntity.PhoneNumber != _editedEntity.PhoneNumber)
            {
                if (_historycalEntity.PhoneNumber == _updatedEntity.PhoneNumber)
                    PhoneNumber = _editedEntity.PhoneNumber;
                else
                    PhoneNumber = _updatedEntity.PhoneNumber;
            }
            else PhoneNumber = _updatedEntity.PhoneNumber;

            if (_historycalEntity.FaxNumber != _editedEntity.FaxNumber)
            {
                if (_historycalEntity.FaxNumber == _updatedEntity.FaxNumber)
                    FaxNumber = _editedEntity.FaxNumber;
                else
                    FaxNumber = _updatedEntity.FaxNumber;
            }
            else FaxNumber = _updatedEntity.FaxNumber;

            if (_historycalEntity.Email != _editedEntity.Email)
            {
                if (_historycalEntity.Email == _updatedEntity.Email)
                    Email = _editedEntity.Email;
                else
                    Email = _updatedEntity.Email;
            }
            else Email = _updatedEntity.Email;

            if (_historycalEntity.MutNum != _editedEntity.MutNum)
            {
                if (_historycalEntity.MutNum == _updatedEntity.MutNum)
                    MutNum = _editedEntity.MutNum;
                else
                    MutNum = _updatedEntity.MutNum;
            }
            else MutNum = _updatedEntity.MutNum;

            if (_historycalEntity.AmcCode != _editedEntity.AmcCode)
            {
                if (_historycalEntity.AmcCode == _updatedEntity.AmcCode)
                    AmcCode = _editedEntity.AmcCode;
                else
                    AmcCode = _updatedEntity.AmcCode;
            }
            else AmcCode = _updatedEntity.AmcCode;

            if (_historycalEntity.ConventionType != _editedEntity.ConventionType)
            {
                if (_historycalEntity.ConventionType == _updatedEntity.ConventionType)
                    ConventionType = _editedEntity.ConventionType;
                else
                    ConventionType = _updatedEntity.ConventionType;
            }
            else ConventionType = _updatedEntity.ConventionType;

            if (_historycalEntity.SecondaryEndPoint != _editedEntity.SecondaryEndPoint)
            {
                if (_historycalEntity.SecondaryEndPoint == _updatedEntity.SecondaryEndPoint)
                    SecondaryEndPoint = _editedEntity.SecondaryEndPoint;
                else
                    SecondaryEndPoint = _updatedEntity.SecondaryEndPoint;
            }
            else SecondaryEndPoint = _updatedEntity.SecondaryEndPoint;


            if (_historycalEntity.Account != _editedEntity.Account)
            {
                if (_historycalEntity.Account == _updatedEntity.Account)
                    Account = _editedEntity.Account;
                else
                    Account = _updatedEntity.Account;
            }
            else Account = _updatedEntity.Account;
        }

        /// <summary>
        /// Returns false at the first field that differs, after the base comparison has passed.
        /// Unlike InitWith, an empty AmcUs on one side counts as a difference here; dates use the
        /// same rule that ignores milliseconds.
        /// </summary>
        public override Boolean IsSame(Amc _rhs, Boolean _includeMedicalProperties)
        {
            Boolean isSame = base.IsSame(_rhs, _includeMedicalProperties);

            if (isSame == false)
                return false;
            else
            {
                if (_includeMedicalProperties)
                {
                    if (AmcId != _rhs.AmcId)
                        return false;

                    // Timestamps are equal when both are null or both hold the same bytes in the
                    // same order; one null and one non-null differ.
                    if ((AmcTs == null && _rhs.AmcTs != null) || (AmcTs != null && _rhs.AmcTs == null) || (AmcTs != null && _rhs.AmcTs != null && !AmcTs.SequenceEqual(_rhs.AmcTs)))
                        return false;

                    if (AmcUs != _rhs.AmcUs)
                        return false;

                    if (AmcDt.AddMilliseconds(-AmcDt.Millisecond) != _rhs.AmcDt.AddMilliseconds(-_rhs.AmcDt.Millisecond))
                        return false;
                }

                if (Name != _rhs.Name)
                    return false;

                if (Address1 != _rhs.Address1)
                    return false;

                if (Address2 != _rhs.Address2)
                    return false;

                if (LocalityId != _rhs.LocalityId)
                    return false;

                if (PhoneNumber != _rhs.PhoneNumber)
                    return false;

                if (FaxNumber != _rhs.FaxNumber)
                    return false;

                if (Email != _rhs.Email)
                    return false;

                if (MutNum != _rhs.MutNum)
                    return false;

                if (AmcCode != _rhs.AmcCode)
                    return false;

                if (ConventionType != _rhs.ConventionType)
                    return false;

                if (SecondaryEndPoint != _rhs.SecondaryEndPoint)
                    return false;

                if(Account != _rhs.Account)
                    return false;

                return true;
            }
        }
        #endregion

        #region Data access
        /// <summary>
        /// These four columns back the Id, TimeStampDatas, UserStamp and TimeStamp overrides
        /// further down.
        /// </summary>
        public Guid AmcId { get; set; }
        public Byte[] AmcTs { get; set; }
        public Guid AmcUs { get; set; }
        public DateTime AmcDt { get; set; }

        /// <summary>
        /// ConvertEmptyStringToNull=false keeps an empty input as an empty string rather than null,
        /// in line with the constructor defaults.
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public String Name { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public String Address1 { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public String Address2 { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public String PhoneNumber { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public String FaxNumber { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public String Email { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public String MutNum { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public String AmcCode { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public String ConventionType { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public String SecondaryEndPoint { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public String Account { get; set; }


        /// <summary>
        /// Not stored as a column; listed in NavigationCollections and replaced by InitWith when
        /// navigation properties are copied.
        /// </summary>
        [Ignore]
        public ICollection<AmcSupport> AmcSupports { get; private set; }

        [Ignore]
        public ICollection<AccountancyWriting> AccountancyWritings { get; private set; }
        #endregion

        #region Specific system tools
        /// <summary>
        /// Hands both child collections to the base class, AmcSupports first, for code that walks
        /// related entities.
        /// </summary>
        protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections
        {
            get
            {
                return new IEnumerable<IStructuredEntity>[]
                {
                    AmcSupports,
                    AccountancyWritings
                };
            }
        }

        /// <summary>
        /// Describes the single Locality link as three delegates: one sets the object, one reads
        /// it, and one sets LocalityId from an id.
        /// </summary>
        protected override IEnumerable<NavigationProperty> NavigationProperties
        {
            get
            {
                return new NavigationProperty[]
                {
                    new NavigationProperty(
                        e => Locality = (Locality)e,
                        () => Locality,
                        id => LocalityId = id)
                };
            }
        }

        /// <summary>
        /// Forwards to AmcId and is ignored by the table mapping, so the value is stored only once.
        /// </summary>
        [Ignore]
        public override Guid Id
        {
            get
            {
                return AmcId;
            }
            set
            {
                AmcId = value;
            }
        }

        [Ignore]
        public override Byte[] TimeStampDatas
        {
            get
            {
                return AmcTs;
            }
            set
            {
                AmcTs = value;
            }
        }

        [Ignore]
        public override DateTime TimeStamp
        {
            get
            {
                return AmcDt;
            }
            set
            {
                AmcDt = value;
            }
        }

        [Ignore]
        public override Guid UserStamp
        {
            get
            {
                return AmcUs;
            }
            set
            {
                AmcUs = value;
            }
        }

        /// <summary>
        /// Fixed type tag for every Amc instance.
        /// </summary>
        [Ignore]
        public override eMedicalType MedicalType
        {
            get
            {
                return eMedicalType.Amc;
            }
        }

        /// <summary>
        /// Always reports that this record holds no health data.
        /// </summary>
        [Ignore]
        public override Boolean ContainsHealthData
        {
            get
            {
                return false;
            }
        }
        #endregion

        #region AMC accessors
        /// <summary>
        /// Returns the rows of _amcsSource that match _amcSupport and never returns null; a
        /// management type not listed in the switch, or no match, yields an empty array. _getAmo is
        /// called only on the single-management path. _onlyZeroInAmcCodeAllowed is passed to the
        /// AmcHelper formatting of codes and mutnums.
        /// </summary>
        public static Amc[] GetAmcs(IEnumerable<Amc> _amcsSource, AmcSupport _amcSupport, Func<Amo> _getAmo, Boolean _onlyZeroInAmcCodeAllowed)
        {
            // Compiles the expression and filters eagerly into an array, so each step works on a
            // fixed snapshot and the Length checks below are exact.
            Func<IEnumerable<Amc>, Expression<Func<Amc, bool>>, Amc[]> getAmcs
                = (_amcs, _whereClause) =>
                {
                    Func<Amc, bool> whereClause = _whereClause.Compile();
                    return _amcs.Where(amc => whereClause(amc)).ToArray();
                };
            Amc[] foundedAmcs = null;

            // Formatted once for all branches; the single-management filter formats each
            // candidate's code the same way before comparing.
            String formattedAmcCode = AmcHelper.FormatAmcCode(_amcSupport.AmcCode, _onlyZeroInAmcCodeAllowed);

            switch(_amcSupport.ManagementType)
            {
                case eAmcManagementType.MultipleManagement:
                    // A blank AmcCode on a multiple-management support yields no results.
                    if(!String.IsNullOrWhiteSpace(_amcSupport.AmcCode))
                    {
                        String conventionType = AmcHelper.FormatConventionType(_amcSupport.ConventionType.NullOrTrim());
                        String sep = AmcHelper.FormatSecondaryEndPoint(_amcSupport.SecondaryEndPoint.NullOrTrim(), eAmcManagementType.MultipleManagement);

                        // When neither a convention type nor an end point is given, a Vitale card
                        // support that carries EDI data supplies both. This happens only if that
                        // data yields exactly one convention criterion; zero or several leave both
                        // null.
                        if(conventionType == null && sep == null && _amcSupport.RightsSupportType == eRightsSupportType.VitaleCard && !String.IsNullOrEmpty(_amcSupport.VitaleEdi))
                        {
                            AmcConventionAccessCriterion[] conventions = _amcSupport.GetVitaleEdiConventionAccessCriterions();

                            if(conventions != null && conventions.Length == 1)
                            {
                                AmcConventionAccessCriterion convention = conventions.Single();

                                conventionType = convention.ConventionType;
                                sep = convention.SecondaryEndPoint;
                            }
                        }

                        List<Expression<Func<Amc, Boolean>>> criteria = new List<Expression<Func<Amc, bool>>>();
                        // The first criterion excludes single-management rows and requires the
                        // formatted code. The convention type is added only when it is known, and
                        // the end point only when the convention type is also known.
                        criteria.Add(amc => amc.ConventionType != AmcConvention.SingleManagementConventionType && amc.AmcCode == formattedAmcCode);
                        if(!String.IsNullOrWhiteSpace(conventionType))
                        {
                            criteria.Add(amc => amc.ConventionType == conventionType);
                            if(!String.IsNullOrWhiteSpace(sep))
                                criteria.Add(amc => amc.SecondaryEndPoint == sep);
                        }

                        Expression<Func<Amc, Boolean>> whereClause = null;
                        // Each criterion is combined with the earlier ones and run over the
                        // previous result, and the loop stops as soon as exactly one row remains.
                        // Example: three rows share the code, the convention narrows them to one,
                        // and the end point test never runs. If no step reaches one, the last
                        // step's result is returned, whether several rows or none.
                        foreach(Expression<Func<Amc, Boolean>> criterion in criteria)
                        {
                            if(whereClause == null)
                                whereClause = criterion;
                            else
                                whereClause = whereClause.And(criterion);

                            foundedAmcs = getAmcs(foundedAmcs ?? _amcsSource, whereClause);
                            if(foundedAmcs.Length == 1)
                                break;
                        }
                    }
                    else foundedAmcs = new Amc[0];
                    break;

                case eAmcManagementType.SingleManagement:
                case eAmcManagementType.MultipleManagementNamedSinglePayer:
                case eAmcManagementType.SingleManagementWithoutAmcCode:
                    // All three single-management types share this path. The support's mutnum is
                    // formatted and normalized first. When it is blank, the CmuOrAmeType supplies
                    // one, and only if that still leaves it blank does the ContentType switch
                    // below run.
                    String mutnum = AmcHelper.FormatMutnum(_amcSupport.Mutnum, _onlyZeroInAmcCodeAllowed);
                    mutnum = eMutnumHelper.ToStandardMutnum(mutnum);

                    if(String.IsNullOrWhiteSpace(mutnum))
                    {
                        switch(_amcSupport.CmuOrAmeType)
                        {
                            case eCmuOrAmeType.HospitalizedCmuc: mutnum = eMutnumHelper.HospitalizedCmucMutnum; break;
                            case eCmuOrAmeType.HospitalizedCmu: mutnum = eMutnumHelper.HospitalizedCmuMutnum; break;
                            case eCmuOrAmeType.HospitalizedAme: mutnum = eMutnumHelper.HospitalizedAmeMutnum; break;

                            case eCmuOrAmeType.CmucNvlt: mutnum = eMutnumHelper.CmucNvltMutnum; break;
                            case eCmuOrAmeType.CmuC: mutnum = eMutnumHelper.CmucMutnum; break;
                            case eCmuOrAmeType.Cmu: mutnum = eMutnumHelper.CmucMutnum; break;
                        }
                    }

                    if(String.IsNullOrWhiteSpace(mutnum))
                    {
                        switch(_amcSupport.ContentType)
                        {
                            case eAmcSupportContentType.IndividualHospitalizationCmuc: mutnum = eMutnumHelper.HospitalizedCmucMutnum; break;
                            case eAmcSupportContentType.IndividualHospitalizationCmu: mutnum = eMutnumHelper.HospitalizedCmuMutnum; break;
                            case eAmcSupportContentType.IndividualHospitalizationCpami: mutnum = eMutnumHelper.HospitalizedAmeMutnum; break;

                            case eAmcSupportContentType.CmucNvlt: mutnum = eMutnumHelper.CmucNvltMutnum; break;

                            case eAmcSupportContentType.Cmuc: mutnum = eMutnumHelper.CmucMutnum; break;
                            case eAmcSupportContentType.Cmu: mutnum = eMutnumHelper.CmucMutnum; break;

                            // These content types map to a fixed literal mutnum rather than to an
                            // eMutnumHelper value.
                            case eAmcSupportContentType.IndividualHospitalizationSupport: mutnum = "88888888"; break;
                            case eAmcSupportContentType.DoctorsSupport: mutnum = "88888888"; break;
                            case eAmcSupportContentType.DentistsSupport: mutnum = "88888888"; break;
                        }
                    }

                    // An Amo with a code is required, and without one nothing is found. Nothing is
                    // found either when both the mutnum and the formatted code are blank.
                    Amo amo = (_getAmo != null) ? _getAmo() : null;
                    if(amo == null || amo.ToAmoCode() == null)
                    {
                        foundedAmcs = new Amc[0];
                    }
                    else if(String.IsNullOrWhiteSpace(mutnum) && String.IsNullOrWhiteSpace(formattedAmcCode))
                    {
                        foundedAmcs = new Amc[0];
                    }
                    else
                    {
                        // Only rows with the single-management convention type are candidates; the
                        // fallback helpers also search this same list.
                        Amc[] singleManagementAmcs = getAmcs(_amcsSource, amc => amc.ConventionType == AmcConvention.SingleManagementConventionType);

                        Amc[] amcsWithSameSecondaryEndPoint = singleManagementAmcs
                            .Where(amc =>
                            {
                                Boolean secondaryEndPointIsSame;
                                // A blank end point, or one made only of '?' at the full
                                // SecondaryEndPointLength, accepts any Amo. Otherwise each '?'
                                // stands for one digit, and the pattern is tested against the end
                                // point that AmcHelper builds from the Amo.
                                if(String.IsNullOrWhiteSpace(amc.SecondaryEndPoint)  ||  amc.SecondaryEndPoint == new string('?', AmcHelper.SecondaryEndPointLength))
                                    secondaryEndPointIsSame = true;
                                else
                                {
                                    Regex regex = ConvertSecondaryEndPointToRegex(amc.SecondaryEndPoint);
                                    secondaryEndPointIsSame = regex.IsMatch(AmcHelper.BuildSingleManagementSecondaryEndPoint(amo));
                                }

                                return secondaryEndPointIsSame;
                            })
                            .ToArray();

                        if(amcsWithSameSecondaryEndPoint.Length > 0)
                        {
                            Amc[] firstFilteredAmcs;
                            // A known code is tried first, with both sides formatted before
                            // comparing; the mutnum rules below run only when no code matches.
                            if(!String.IsNullOrWhiteSpace(formattedAmcCode))
                            {
                                firstFilteredAmcs = amcsWithSameSecondaryEndPoint
                                    .Where(amc => AmcHelper.FormatAmcCode(amc.AmcCode, _onlyZeroInAmcCodeAllowed) == formattedAmcCode)
                                    .ToArray();
                            }
                            else firstFilteredAmcs = new Amc[0];

                            // From here the mutnum decides: a pure generic mutnum, a specific one,
                            // a code usable as a mutnum, or the pure generic fallback.
                            if(firstFilteredAmcs.Length == 0)
                            {
                                String pureGenericMutnum = AmcHelper.BuildPureGenericMutnum();

                                if(!String.IsNullOrWhiteSpace(mutnum))
                                {
                                    // When the support itself carries the pure generic mutnum,
                                    // only pure generic rows are kept.
                                    if(mutnum == pureGenericMutnum)
                                    {
                                        Amc[] stillFilteredAmcs = amcsWithSameSecondaryEndPoint
                                            .Where(amc => amc.MutNum == pureGenericMutnum)
                                            .ToArray();

                                        if(stillFilteredAmcs.Length > 1)
                                        {
                                            // Among several pure generic matches, the one whose
                                            // secondary end point has the fewest '?' wildcards wins;
                                            // First() keeps the earlier of equal counts, so source
                                            // order decides ties.
                                            Amc bestFilteredAmc = stillFilteredAmcs.OrderBy(a => a.SecondaryEndPoint.Count(c => c == '?')).First();
                                            stillFilteredAmcs = new Amc[] { bestFilteredAmc };
                                        }

                                        firstFilteredAmcs = stillFilteredAmcs;
                                    }
                                    else
                                    {
                                        // With a specific mutnum, pure generic rows are dropped
                                        // first, so they cannot match through the wildcard test
                                        // below.
                                        amcsWithSameSecondaryEndPoint = amcsWithSameSecondaryEndPoint
                                            .Where(amc => amc.MutNum != pureGenericMutnum)
                                            .ToArray();

                                        Amc[] stillFilteredAmcs = amcsWithSameSecondaryEndPoint
                                            .Where(amc =>
                                                {
                                                    Boolean mutnumIsSame;
                                                    // A row mutnum containing '?' is matched as a
                                                    // pattern, one digit per '?'. For example, a row
                                                    // mutnum 12?4 accepts a support mutnum 1254; without
                                                    // '?' the values must be equal.
                                                    if(amc.MutNum.Contains('?'))
                                                    {
                                                        Regex mutnumRegex = ConvertMutnumToRegex(amc.MutNum);
                                                        mutnumIsSame = mutnumRegex.IsMatch(mutnum);
                                                    }
                                                    else mutnumIsSame = (amc.MutNum == mutnum);

                                                    return mutnumIsSame;
                                                })
                                            .ToArray();

                                        // No specific mutnum matched, so a nested lookup searches
                                        // the pure generic rows instead.
                                        if(stillFilteredAmcs.Length == 0)
                                        {
                                            stillFilteredAmcs = GetAmcsForPureGenericMutum(singleManagementAmcs, _amcSupport, amo);
                                        }

                                        firstFilteredAmcs = stillFilteredAmcs;
                                    }
                                }
                                else if(AmcHelper.IsAmcCodeAsMutnum(formattedAmcCode))
                                {
                                    // Without a mutnum, a code that AmcHelper accepts as a mutnum
                                    // is retried as one; any other case falls back to the pure
                                    // generic search.
                                    firstFilteredAmcs = GetAmcsForAmcCodeAsMutum(singleManagementAmcs, _amcSupport, amo, _onlyZeroInAmcCodeAllowed);
                                }
                                else
                                {
                                    firstFilteredAmcs = GetAmcsForPureGenericMutum(singleManagementAmcs, _amcSupport, amo);
                                }
                            }

                            foundedAmcs = firstFilteredAmcs;
                        }
                        else foundedAmcs = new Amc[0];

                        // Several matches are reduced in stages. The first four stages apply only
                        // if they leave at least one row, and the last only if it leaves exactly
                        // one, so no stage can empty the result.
                        if(foundedAmcs.Length > 1)
                        {
                            Amc[] filteredAmcs;

                            // Get most accurate AMC
                            filteredAmcs = foundedAmcs.Where(amc => !amc.MutNum.Contains('?') && !amc.SecondaryEndPoint.Contains('?')).ToArray();
                            if(filteredAmcs.Length > 0)
                            {
                                foundedAmcs = filteredAmcs;
                            }
                            else
                            {
                                // If every row has '?' in its end point, rows whose mutnum has no
                                // '?' are still preferred.
                                filteredAmcs = foundedAmcs.Where(amc => !amc.MutNum.Contains('?')).ToArray();
                                if(filteredAmcs.Length > 0)
                                {
                                    foundedAmcs = filteredAmcs;
                                }
                            }

                            // If found with AMC support mutnum or amc code, keep them, else search in generic managements
                            if(foundedAmcs.Length > 1)
                            {
                                // Rows whose end point is entirely '?' are dropped when other rows
                                // remain.
                                filteredAmcs = foundedAmcs.Where(a => a.SecondaryEndPoint != new string('?', AmcHelper.SecondaryEndPointLength)).ToArray();
                                if(filteredAmcs.Length > 0)
                                {
                                    foundedAmcs = filteredAmcs;
                                }
                            }

                            // If found AMC are all generic and if there is a generic AMC that can match, keep only this one
                            if(foundedAmcs.Length > 1)
                            {
                                // Replaces the set with the pure generic lookup's result whenever
                                // that lookup finds anything.
                                filteredAmcs = GetAmcsForPureGenericMutum(singleManagementAmcs, _amcSupport, amo);
                                if(filteredAmcs.Length > 0)
                                    foundedAmcs = filteredAmcs;
                            }

                            // If found AMC are duplicated for same amc, keep only one
                            if(foundedAmcs.Length > 1)
                            {
                                // Compares the raw, unformatted support values and keeps a row
                                // only when exactly one row matches both.
                                filteredAmcs = foundedAmcs.Where(a => a.AmcCode == _amcSupport.AmcCode && a.MutNum == _amcSupport.Mutnum).ToArray();
                                if(filteredAmcs.Length == 1)
                                    foundedAmcs = filteredAmcs;
                            }
                        }
                    }
                    break;
            }

            // Covers management types the switch does not list, which leave the result null.
            return foundedAmcs ?? new Amc[0];
        }

        /// <summary>
        /// Runs the same lookup with _onlyZeroInAmcCodeAllowed set to false.
        /// </summary>
        public static Amc[] GetAmcs(IEnumerable<Amc> _amcsSource, AmcSupport _amcSupport, Func<Amo> _getAmo)
        {
            return GetAmcs(_amcsSource, _amcSupport, _getAmo, false);
        }

        /// <summary>
        /// Turns each '?' into a one-digit class: 12?4 becomes 12[0-9]{1}4, which matches 1234 but
        /// not 12A4. A new Regex is built on every call.
        /// </summary>
        private static Regex ConvertSecondaryEndPointToRegex(String _secondaryEndPoint)
        {
            return new Regex(_secondaryEndPoint.Replace("?", "[0-9]{1}"));
        }

        /// <summary>
        /// Applies the same '?' translation to stored mutnums.
        /// </summary>
        private static Regex ConvertMutnumToRegex(String _mutnum)
        {
            return new Regex(_mutnum.Replace("?", "[0-9]{1}"));
        }

        /// <summary>
        /// Reruns the lookup on the single-management rows, using a copy of the support whose
        /// mutnum is the pure generic one and whose code is empty, so the caller's support is not
        /// changed. The nested pass goes through the three-argument overload, so its formatting
        /// uses _onlyZeroInAmcCodeAllowed false, and it reuses the given Amo instead of calling the
        /// original delegate again.
        /// </summary>
        private static Amc[] GetAmcsForPureGenericMutum(Amc[] _singleManagementAmcs, AmcSupport _amcSupport, Amo _amo)
        {
            AmcSupport amcSupport = _amcSupport.CloneProperties();
            amcSupport.Mutnum = AmcHelper.BuildPureGenericMutnum();
            amcSupport.AmcCode = "";

            Amc[] foundedAmcs = GetAmcs(_singleManagementAmcs, amcSupport, () => _amo);
            return foundedAmcs;
        }

        /// <summary>
        /// Works like the pure generic fallback, but the copy's mutnum is built from the support's
        /// own AmcCode before the code is cleared, and _onlyZeroInAmcCodeAllowed is passed through.
        /// </summary>
        private static Amc[] GetAmcsForAmcCodeAsMutum(Amc[] _singleManagementAmcs, AmcSupport _amcSupport, Amo _amo, Boolean _onlyZeroInAmcCodeAllowed)
        {
            AmcSupport amcSupport = _amcSupport.CloneProperties();
            amcSupport.Mutnum = AmcHelper.BuildAmcCodeAsMutnum(amcSupport.AmcCode);
            amcSupport.AmcCode = "";

            Amc[] foundedAmcs = GetAmcs(_singleManagementAmcs, amcSupport, () => _amo, _onlyZeroInAmcCodeAllowed);
            return foundedAmcs;
        }
        #endregion
    }
}
