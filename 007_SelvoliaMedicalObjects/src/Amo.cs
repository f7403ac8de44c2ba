/*
 * Maps one row of the Amo SQLite table, holding a name, contact details, regime, caisse and centre
 * codes, invoice settings and an account. Beyond the columns, it carries three child collections
 * and a Locality link whose LocalityId comes from the EvbeTecMobileWithLocality base. The base's
 * Id, TimeStampDatas, TimeStamp and UserStamp are pointed at AmoId, AmoTs, AmoDt and AmoUs.
 * InitWith copies another instance and reports changes, Merge resolves a historical, an updated
 * and an edited copy, and IsSame compares; each runs the base version first. NavigationCollections
 * and NavigationProperties hand the children and the locality link to the base.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.ComponentModel.DataAnnotations;

using Selvolia.Web;
using Selvolia.Dmp;
using Selvolia.Data.Entity;
using Selvolia.Medical.Objects;
using Selvolia.Medical.SesamVitale.Objects;


using SQLite;
using Newtonsoft.Json;

namespace Selvolia.Medical.Objects
{
    /// <summary>
    /// The table attribute names the Amo table; the SesamVitale interfaces let code that only knows
    /// those interfaces work with an Amo.
    /// </summary>
    [TableAttribute("Amo")]
    public class Amo
        :
        EvbeTecMobileWithLocality<Amo>, Selvolia.Medical.SesamVitale.Objects.IAmo, Selvolia.Medical.SesamVitale.Objects.IRegimeCode, Selvolia.Medical.SesamVitale.Objects.ICaisseCode, Selvolia.Medical.SesamVitale.Objects.ICentreCode
    {
        /// <summary>
        /// Name, Email and the three codes start empty, while Address1, Address2, PhoneNumber,
        /// FaxNumber and Account stay null. The three collections start as empty HashSets so
        /// children can be added without a null check.
        /// </summary>
        public Amo()
        {
            this.Name = "";
            this.Email = "";
            this.RegimeCode = "";
            this.CaisseCode = "";
            this.CentreCode = "";
			this.AmoSupports = new HashSet<AmoSupport>();
			this.TreatmentWorkAccidents = new HashSet<TreatmentWorkAccident>();
			this.AccountancyWritings = new HashSet<AccountancyWriting>();
        }

        /// <summary>
        /// Copies the stored columns from _rhs, including the inherited LocalityId, but neither
        /// Locality nor the child collections, which remain the empty sets created by this(). AmoTs
        /// is assigned, so both instances share one byte array.
        /// </summary>
        public Amo(Amo _rhs)
            : this()
        {
            this.AmoId = _rhs.AmoId;
            this.AmoTs = _rhs.AmoTs;
            this.AmoUs = _rhs.AmoUs;
            this.AmoDt = _rhs.AmoDt;
            this.LocalityId = _rhs.LocalityId;
            this.Name = _rhs.Name;
            this.Address1 = _rhs.Address1;
            this.Address2 = _rhs.Address2;
            this.PhoneNumber = _rhs.PhoneNumber;
            this.FaxNumber = _rhs.FaxNumber;
            this.Email = _rhs.Email;
            this.RegimeCode = _rhs.RegimeCode;
            this.CaisseCode = _rhs.CaisseCode;
            this.CentreCode = _rhs.CentreCode;
            this.InvoicePrintDisabled = _rhs.InvoicePrintDisabled;
            this.InvoiceItemMaxCount = _rhs.InvoiceItemMaxCount;
            this.Account = _rhs.Account;
        }


        public System.Guid AmoId { get; set; }

        /// <summary>
        /// Row-version bytes, compared by content in InitWith and IsSame.
        /// </summary>
        public byte[] AmoTs { get; set; }
        
        /// <summary>
        /// Last user id; InitWith never replaces it with Guid.Empty.
        /// </summary>
        public System.Guid AmoUs { get; set; }
        
        /// <summary>
        /// Change date; InitWith and IsSame ignore its whole milliseconds.
        /// </summary>
        public System.DateTime AmoDt { get; set; }

        /// <summary>
        /// ConvertEmptyStringToNull false keeps empty strings empty under data-annotation binding;
        /// the same applies to every string column below.
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string Name { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string Address1 { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string Address2 { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string PhoneNumber { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string FaxNumber { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string Email { get; set; }

        /// <summary>
        /// RegimeCode, CaisseCode and CentreCode are compared with plain ordinal string equality
        /// everywhere in this class, so "01" and "1" count as different values.
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string RegimeCode { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string CaisseCode { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string CentreCode { get; set; }

        /// <summary>
        /// InitWith, Merge and IsSame treat this and InvoiceItemMaxCount like any other column; the
        /// class itself puts no range on the count.
        /// </summary>
        public bool InvoicePrintDisabled { get; set; }

        public int InvoiceItemMaxCount { get; set; }
        
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string Account { get; set; }


        /// <summary>
        /// Children kept outside the table; the private setter means only this class replaces the
        /// collection, which InitWith does when navigation properties are requested.
        /// </summary>
        [Ignore]
        public ICollection<AmoSupport> AmoSupports { get; private set; }
        [Ignore]
        public ICollection<TreatmentWorkAccident> TreatmentWorkAccidents { get; private set; }
        [Ignore]
        public ICollection<AccountancyWriting> AccountancyWritings { get; private set; }
        

        /// <summary>
        /// Copies _rhs into this instance and returns true when any copied value differed, starting
        /// from the base result. Id, timestamp, user stamp and date are handled only with
        /// _includeMedicalProperties; the locality id and the remaining columns are always compared
        /// and copied.
        /// </summary>
        protected override bool InitWith(Amo _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges)
        {
            bool ret = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);

            if (_includeMedicalProperties)
            {
                if (this.AmoId != _rhs.AmoId)
                {
                    this.AmoId = _rhs.AmoId;
                    ret = true;
                }
                // One side null and the other not: the array is replaced, yet the result turns
                // true only when _includeTimeStampChanges is set, so a pure timestamp refresh can
                // report no change.
                if ((this.AmoTs != null && _rhs.AmoTs == null) || (this.AmoTs == null && _rhs.AmoTs != null))
                {
                    this.AmoTs = _rhs.AmoTs;
                    ret |= _includeTimeStampChanges;
                }
                else if(_rhs.AmoTs != null && this.AmoTs != null && !Enumerable.SequenceEqual(this.AmoTs, _rhs.AmoTs))
                {
                    this.AmoTs = _rhs.AmoTs;
                    ret |= _includeTimeStampChanges;
                }
                // An empty user id on _rhs never replaces a known one.
                if (this.AmoUs != _rhs.AmoUs && _rhs.AmoUs != Guid.Empty)
                {
                    this.AmoUs = _rhs.AmoUs;
                    ret = true;
                }
                // Whole milliseconds are removed before comparing, so 09:30:15.004 and
                // 09:30:15.999 count as equal and no copy happens.
                if (this.AmoDt.AddMilliseconds(-this.AmoDt.Millisecond) != _rhs.AmoDt.AddMilliseconds(-_rhs.AmoDt.Millisecond))
                {
                    this.AmoDt = _rhs.AmoDt;
                    ret = true;
                }
            }
            // Nullable comparison: two nulls are equal, a null against a value differs, and two
            // values compare by value; for example null here and a set id on _rhs copies the id.
            if (this.LocalityId.HasValue != _rhs.LocalityId.HasValue || (this.LocalityId.HasValue && this.LocalityId.GetValueOrDefault() != _rhs.LocalityId.GetValueOrDefault()))
            {
                this.LocalityId = _rhs.LocalityId;
                ret = true;
            }
            if (this.Name != _rhs.Name)
            {
                this.Name = _rhs.Name;
                ret = true;
            }
            if (this.Address1 != _rhs.Address1)
            {
                this.Address1 = _rhs.Address1;
                ret = true;
            }
            if (this.Address2 != _rhs.Address2)
            {
                this.Address2 = _rhs.Address2;
                ret = true;
            }
            if (this.PhoneNumber != _rhs.PhoneNumber)
            {
                this.PhoneNumber = _rhs.PhoneNumber;
                ret = true;
            }
            if (this.FaxNumber != _rhs.FaxNumber)
            {
                this.FaxNumber = _rhs.FaxNumber;
                ret = true;
            }
            if (this.Email != _rhs.Email)
            {
                this.Email = _rhs.Email;
                ret = true;
            }
            if (this.RegimeCode != _rhs.RegimeCode)
            {
                this.RegimeCode = _rhs.RegimeCode;
                ret = true;
            }
            if (this.CaisseCode != _rhs.CaisseCode)
            {
                this.CaisseCode = _rhs.CaisseCode;
                ret = true;
            }
            if (this.CentreCode != _rhs.CentreCode)
            {
                this.CentreCode = _rhs.CentreCode;
                ret = true;
            }
            if (this.InvoicePrintDisabled != _rhs.InvoicePrintDisabled)
            {
                this.InvoicePrintDisabled = _rhs.InvoicePrintDisabled;
                ret = true;
            }
            if (this.InvoiceItemMaxCount != _rhs.InvoiceItemMaxCount)
            {
                this.InvoiceItemMaxCount = _rhs.InvoiceItemMaxCount;
                ret = true;
            }
            if (this.Account != _rhs.Account)
            {
                this.Account = _rhs.Account;
                ret = true;
            }

            // Requesting navigation properties always makes the result true. The collections are
            // assigned by reference, so afterwards this instance and _rhs share the same
            // collection objects and a change through one shows in the other.
            if (_includeNavigationProperties)
            {
                ret = true;
                this.Locality = _rhs.Locality;
                this.AmoSupports = _rhs.AmoSupports;
                this.TreatmentWorkAccidents = _rhs.TreatmentWorkAccidents;
                this.AccountancyWritings = _rhs.AccountancyWritings;
            }

            return ret;
        }

        /// <summary>
        /// Three-way merge into this instance: for each column the edited value is kept only when
        /// it differs from the historical value and the updated value still equals the historical
        /// one; otherwise the updated value wins, so a conflict resolves to the updated side.
        /// </summary>
        protected override void Merge(Amo _historycalEntity, Amo _updatedEntity, Amo _editedEntity)
        {
            base.Merge(_historycalEntity, _updatedEntity, _editedEntity);

            // Worked cases: historical null, edited X, updated null keeps X, because both have no
            // value and historical is null; historical X, edited null, updated Y gives Y, because
            // Y differs from X.
            if (_historycalEntity.LocalityId.HasValue != _editedEntity.LocalityId.HasValue || (_historycalEntity.LocalityId.HasValue && _historycalEntity.LocalityId.GetValueOrDefault() != _editedEntity.LocalityId.GetValueOrDefault()))
            {
                if (_historycalEntity.LocalityId.HasValue == _updatedEntity.LocalityId.HasValue && (_historycalEntity.LocalityId == null || _historycalEntity.LocalityId.GetValueOrDefault() == _updatedEntity.LocalityId.GetValueOrDefault()))
                    this.LocalityId = _editedEntity.LocalityId;
                else
                    this.LocalityId = _updatedEntity.LocalityId;
            }
            else
                this.LocalityId = _updatedEntity.LocalityId;

            // The string, bool and int columns below follow the same rule with direct equality,
            // where two nulls count as equal strings.
            if (_historycalEntity.Name != _editedEntity.Name)
            {
                if (_historycalEntity.Name == _updatedEntity.Name)
                    this.Name = _editedEntity.Name;
                else
                    this.Name = _updatedEntity.Name;
            }
            else
                this.Name = _updatedEntity.Name;

            if (_historycalEntity.Address1 != _editedEntity.Address1)
            {
                if (_historycalEntity.Address1 == _updatedEntity.Address1)
                    this.Address1 = _editedEntity.Address1;
                else
                    this.Address1 = _updatedEntity.Address1;
            }
            else
                this.Address1 = _updatedEntity.Address1;

            if (_historycalEntity.Address2 != _editedEntity.Address2)
            {
                if (_historycalEntity.Address2 == _updatedEntity.Address2)
                    this.Address2 = _editedEntity.Address2;
                else
                    this.Address2 = _updatedEntity.Address2;
            }
            else
                this.Address2 = _updatedEntity.Address2;

            if (_historycalEntity.PhoneNumber != _editedEntity.PhoneNumber)
            {
                if (_historycalEntity.PhoneNumber == _updatedEntity.PhoneNumber)
                    this.PhoneNumber = _editedEntity.PhoneNumber;
                else
                    this.PhoneNumber = _updatedEntity.PhoneNumber;
            }
            else
                this.PhoneNumber = _updatedEntity.PhoneNumber;

            if (_historycalEntity.FaxNumber != _editedEntity.FaxNumber)
            {
                if (_historycalEntity.FaxNumber == _updatedEntity.FaxNumber)
                    this.FaxNumber = _editedEntity.FaxNumber;
                else
                    this.FaxNumber = _updatedEntity.FaxNumber;
            }
            else
                this.FaxNumber = _updatedEntity.FaxNumber;

            if (_historycalEntity.Email != _editedEntity.Email)
            {
                if (_historycalEntity.Email == _updatedEntity.Email)
                    this.Email = _editedEntity.Email;
                else
                    this.Email = _updatedEntity.Email;
            }
            else
                this.Email = _updatedEntity.Email;

            if (_historycalEntity.RegimeCode != _editedEntity.RegimeCode)
            {
                if (_historycalEntity.RegimeCode == _updatedEntity.RegimeCode)
                    this.RegimeCode = _editedEntity.RegimeCode;
                else
                    this.RegimeCode = _updatedEntity.RegimeCode;
            }
            else
                this.RegimeCode = _updatedEntity.RegimeCode;

            if (_historycalEntity.CaisseCode != _editedEntity.CaisseCode)
            {
                if (_historycalEntity.CaisseCode == _updatedEntity.CaisseCode)
                    this.CaisseCode = _editedEntity.CaisseCode;
                else
                    this.CaisseCode = _updatedEntity.CaisseCode;
            }
            else
                this.CaisseCode = _updatedEntity.CaisseCode;

            if (_historycalEntity.CentreCode != _editedEntity.CentreCode)
            {
                if (_historycalEntity.CentreCode == _updatedEntity.CentreCode)
                    this.CentreCode = _editedEntity.CentreCode;
                else
                    this.CentreCode = _updatedEntity.CentreCode;
            }
            else
                this.CentreCode = _updatedEntity.CentreCode;

            if (_historycalEntity.InvoicePrintDisabled != _editedEntity.InvoicePrintDisabled)
            {
                if (_historycalEntity.InvoicePrintDisabled == _updatedEntity.InvoicePrintDisabled)
                    this.InvoicePrintDisabled = _editedEntity.InvoicePrintDisabled;
                else
                    this.InvoicePrintDisabled = _updatedEntity.InvoicePrintDisabled;
            }
            else
                this.InvoicePrintDisabled = _updatedEntity.InvoicePrintDisabled;
            // Example: historical 10, updated 10, edited 20 gives 20; with updated 15 the result
            // is 15.
            if (_historycalEntity.InvoiceItemMaxCount != _editedEntity.InvoiceItemMaxCount)
            {
                if (_historycalEntity.InvoiceItemMaxCount == _updatedEntity.InvoiceItemMaxCount)
                    this.InvoiceItemMaxCount = _editedEntity.InvoiceItemMaxCount;
                else
                    this.InvoiceItemMaxCount = _updatedEntity.InvoiceItemMaxCount;
            }
            else
                this.InvoiceItemMaxCount = _updatedEntity.InvoiceItemMaxCount;

            if (_historycalEntity.Account != _editedEntity.Account)
            {
                if (_historycalEntity.Account == _updatedEntity.Account)
                    this.Account = _editedEntity.Account;
                else
                    this.Account = _updatedEntity.Account;
            }
            else
                this.Account = _updatedEntity.Account;
        }

        /// <summary>
        /// Returns false at the first difference, starting with the base comparison. Medical
        /// properties are checked only when requested, with the same null-aware byte comparison and
        /// millisecond-stripped date as InitWith; unlike InitWith, an empty AmoUs on _rhs still
        /// counts as a difference.
        /// </summary>
        public override bool IsSame(Amo _rhs, bool _includeMedicalProperties)
        {
            if (base.IsSame(_rhs, _includeMedicalProperties) == false)
                return false;

            if (_includeMedicalProperties)
            {
                if (this.AmoId != _rhs.AmoId)
                    return false;

                if ((this.AmoTs != null && _rhs.AmoTs == null) || (this.AmoTs == null && _rhs.AmoTs != null))
                    return false;
                else if (this.AmoTs != null && _rhs.AmoTs != null && !Enumerable.SequenceEqual(this.AmoTs, _rhs.AmoTs))
                    return false;
                if (this.AmoUs != _rhs.AmoUs)
                    return false;
                if (this.AmoDt.AddMilliseconds(-this.AmoDt.Millisecond) != _rhs.AmoDt.AddMilliseconds(-_rhs.AmoDt.Millisecond))
                    return false;
            }

            // Locality is compared with the same null rule as InitWith; the else-if chain then
            // stops at the first differing column.
            if (this.LocalityId.HasValue != _rhs.LocalityId.HasValue || (this.LocalityId.HasValue && this.LocalityId.GetValueOrDefault() != _rhs.LocalityId.GetValueOrDefault()))
                return false;
            else if (this.Name != _rhs.Name)
                return false;
            else if (this.Address1 != _rhs.Address1)
                return false;
            else if (this.Address2 != _rhs.Address2)
                return false;
            else if (this.PhoneNumber != _rhs.PhoneNumber)
                return false;
            else if (this.FaxNumber != _rhs.FaxNumber)
                return false;
            else if (this.Email != _rhs.Email)
                return false;
            else if (this.RegimeCode != _rhs.RegimeCode)
                return false;
            else if (this.CaisseCode != _rhs.CaisseCode)
                return false;
            else if (this.CentreCode != _rhs.CentreCode)
                return false;
            else if (this.InvoicePrintDisabled != _rhs.InvoicePrintDisabled)
                return false;
            else if (this.InvoiceItemMaxCount != _rhs.InvoiceItemMaxCount)
                return false;
            else if (this.Account != _rhs.Account)
                return false;


            return true;
        }

        /// <summary>
        /// The three child collections, in the order AmoSupports, TreatmentWorkAccidents,
        /// AccountancyWritings, each viewed as a sequence of IStructuredEntity for the base.
        /// </summary>
        protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections
        {
            get
            {
                return new IEnumerable<IStructuredEntity>[]{
			        (IEnumerable<IStructuredEntity>) AmoSupports,(IEnumerable<IStructuredEntity>) TreatmentWorkAccidents,(IEnumerable<IStructuredEntity>) AccountancyWritings
                };
            }
        }

        protected override IEnumerable<NavigationProperty> NavigationProperties
        {
            get
            {
                // One link: the setter casts the supplied entity to Locality, the getter returns
                // it, and the id delegate writes LocalityId.
                return new NavigationProperty[]{
			        new NavigationProperty((e) => this.Locality = (Locality)e, () => this.Locality,  (id) => this.LocalityId = id)
                };
            }
        }

        /// <summary>
        /// Base-facing alias of AmoId; Ignore keeps it from becoming a second column with the same
        /// value.
        /// </summary>
        [Ignore]
        public override Guid Id
        {
            get
            {
                return this.AmoId;
            }
            set
            {
                this.AmoId = value;
            }
        }
        /// <summary>
        /// Base-facing alias of AmoTs.
        /// </summary>
        [Ignore]
        public override byte[] TimeStampDatas
        {
            get
            {
                return this.AmoTs;
            }
            set
            {
                this.AmoTs = value;
            }
        }
        /// <summary>
        /// Base-facing alias of AmoDt.
        /// </summary>
        [Ignore]
        public override DateTime TimeStamp
        {
            get
            {
                return this.AmoDt;
            }
            set
            {
                this.AmoDt = value;
            }
        }
        /// <summary>
        /// Base-facing alias of AmoUs.
        /// </summary>
        [Ignore]
        public override Guid UserStamp
        {
            get
            {
                return this.AmoUs;
            }
            set
            {
                this.AmoUs = value;
            }
        }
        /// <summary>
        /// Constant type tag: every instance reports eMedicalType.Amo.
        /// </summary>
        [Ignore]
        public override eMedicalType MedicalType
        {
            get
            {
                return eMedicalType.Amo;
            }
        }
        /// <summary>
        /// Always false for this type.
        /// </summary>
        [Ignore]
        public override bool ContainsHealthData
        {
            get
            {
                return false;
            }
        }
    }
}
