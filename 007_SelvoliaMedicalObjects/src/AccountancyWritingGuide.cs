/*
 * Defines a persisted accounting-document template with scalar fields, a set of template lines and
 * a link to a fiscal year. The copy constructor, InitWith, Merge and IsSame all walk the same
 * field list: the key, AccountancyWritingGuideTs, AccountancyWritingGuideUs,
 * AccountancyWritingGuideDt, then eight business fields. The four stamp-like members are handled
 * only when medical properties are requested. The Id, TimeStamp, TimeStampDatas and UserStamp
 * overrides map the base class's generic members onto those prefixed columns. The navigation
 * overrides expose the line set and the fiscal-year reference to the base class.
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
    /// Classe représentant un modèle de pièce comptable
    /// </summary>
    [Table("AccountancyWritingGuide")]
    public class AccountancyWritingGuide : EvbeTecMobileObject<AccountancyWritingGuide>
    {
        /// <summary>
        /// Constructeur public
        /// </summary>
        public AccountancyWritingGuide()
            : base()
        {
            // GuideName starts as an empty string, while PayerName, CheckReference and Voucher
            // keep the default null until something assigns them.
            GuideName = String.Empty;
            // The line collection is created here because its setter is private, so after
            // construction it is never null unless InitWith later copies in a null from the
            // source.
            AccountancyWritingLineGuides = new HashSet<AccountancyWritingLineGuide>();
        }
        /// <summary>
        /// Constructeur public permettant de cloner un objet source
        /// </summary>
        /// <param name="_rhs"></param>
        public AccountancyWritingGuide(AccountancyWritingGuide _rhs)
            : this()
        {
            // The copy takes scalar values only: the line set stays the empty set created by
            // this(), and FiscalYear is not copied.
            AccountancyWritingGuideId = _rhs.AccountancyWritingGuideId;
            // Replaces AccountancyWritingGuideTs only when exactly one side is null or the byte
            // contents differ; when a copy happens the source's array instance is shared, not
            // duplicated.
            if ((AccountancyWritingGuideTs == null && _rhs.AccountancyWritingGuideTs != null) ||
                (AccountancyWritingGuideTs != null && _rhs.AccountancyWritingGuideTs == null))
            {
                AccountancyWritingGuideTs = _rhs.AccountancyWritingGuideTs;
            }
            else if (_rhs.AccountancyWritingGuideTs != null && AccountancyWritingGuideTs != null)
            {
                if (!_rhs.AccountancyWritingGuideTs.SequenceEqual(AccountancyWritingGuideTs))
                {
                    AccountancyWritingGuideTs = _rhs.AccountancyWritingGuideTs;
                }
            }
            // AccountancyWritingGuideUs and AccountancyWritingGuideDt are copied unconditionally
            // here, unlike InitWith, which skips an empty user key and ignores millisecond
            // differences.
            AccountancyWritingGuideUs = _rhs.AccountancyWritingGuideUs;
            AccountancyWritingGuideDt = _rhs.AccountancyWritingGuideDt;

            AccountancyWritingType = _rhs.AccountancyWritingType;
            PayerType = _rhs.PayerType;
            PayerName = _rhs.PayerName;
            PaymentMode = _rhs.PaymentMode;
            GuideName = _rhs.GuideName;
            CheckReference = _rhs.CheckReference;
            Voucher = _rhs.Voucher;
            FiscalYearId = _rhs.FiscalYearId;
        }

        /// <summary>
        /// Procédure de copie des donnée à partir d'un autre objet médical de même type
        /// </summary>
        /// <param name="_rhs"></param>
        /// <param name="_includeNavigationProperties"></param>
        /// <param name="_includeMedicalProperties"></param>
        protected override bool InitWith(AccountancyWritingGuide _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges)
        {
            // The result starts from the base class's answer, and each field that differs below
            // forces it to true, so the return value reports whether anything was overwritten.
            bool objectHasChanged = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);
            // The key and the three stamp fields are synchronised only when medical properties are
            // requested; the business fields after this block are always compared and copied.
            if (_includeMedicalProperties == true)
            {
                if (AccountancyWritingGuideId != _rhs.AccountancyWritingGuideId)
                {
                    AccountancyWritingGuideId = _rhs.AccountancyWritingGuideId;
                    objectHasChanged = true;
                }
                // The same null-or-content test as the copy constructor; for example an empty
                // array against null counts as a difference, while two separate arrays holding the
                // same bytes do not.
                if ((AccountancyWritingGuideTs == null && _rhs.AccountancyWritingGuideTs != null) ||
                    (AccountancyWritingGuideTs != null && _rhs.AccountancyWritingGuideTs == null))
                {
                    AccountancyWritingGuideTs = _rhs.AccountancyWritingGuideTs;
                    // A timestamp change is still applied, but it only marks the object as changed
                    // when the caller asked for timestamp changes to count.
                    objectHasChanged |= _includeTimeStampChanges;
                }
                else if (_rhs.AccountancyWritingGuideTs != null && AccountancyWritingGuideTs != null)
                {
                    if (!_rhs.AccountancyWritingGuideTs.SequenceEqual(AccountancyWritingGuideTs))
                    {
                        AccountancyWritingGuideTs = _rhs.AccountancyWritingGuideTs;
                        objectHasChanged |= _includeTimeStampChanges;
                    }
                }
                // A source user key equal to Guid.Empty never overwrites the current one, so a
                // source that carries no user key leaves the existing value in place.
                if (AccountancyWritingGuideUs != _rhs.AccountancyWritingGuideUs
                    && _rhs.AccountancyWritingGuideUs != Guid.Empty) //pour ne pas spouillet la référence durant la synchro.
                {
                    AccountancyWritingGuideUs = _rhs.AccountancyWritingGuideUs;
                    objectHasChanged = true;
                }
                // Subtracting each value's own Millisecond component makes values that differ only
                // in whole milliseconds compare equal: 10:00:00.120 and 10:00:00.870 both reduce
                // to 10:00:00.000, so no copy happens and nothing is flagged.
                if (AccountancyWritingGuideDt.AddMilliseconds(-AccountancyWritingGuideDt.Millisecond) != _rhs.AccountancyWritingGuideDt.AddMilliseconds(-_rhs.AccountancyWritingGuideDt.Millisecond))
                {
                    AccountancyWritingGuideDt = _rhs.AccountancyWritingGuideDt;
                    objectHasChanged = true;
                }
            }
            // Nullable enums compare by value here, so null against a set value counts as a change
            // and two nulls do not.
            if (AccountancyWritingType != _rhs.AccountancyWritingType)
            {
                AccountancyWritingType = _rhs.AccountancyWritingType;
                objectHasChanged = true;
            }
            if (PayerType != _rhs.PayerType)
            {
                PayerType = _rhs.PayerType;
                objectHasChanged = true;
            }
            if (PayerName != _rhs.PayerName)
            {
                PayerName = _rhs.PayerName;
                objectHasChanged = true;
            }
            if (PaymentMode != _rhs.PaymentMode)
            {
                PaymentMode = _rhs.PaymentMode;
                objectHasChanged = true;
            }
            if (GuideName != _rhs.GuideName)
            {
                GuideName = _rhs.GuideName;
                objectHasChanged = true;
            }
            if (CheckReference != _rhs.CheckReference)
            {
                CheckReference = _rhs.CheckReference;
                objectHasChanged = true;
            }
            if (Voucher != _rhs.Voucher)
            {
                Voucher = _rhs.Voucher;
                objectHasChanged = true;
            }
            if (FiscalYearId != _rhs.FiscalYearId)
            {
                FiscalYearId = _rhs.FiscalYearId;
                objectHasChanged = true;
            }
            // Copying navigation members always reports a change, even when the source holds the
            // same references.
            if (_includeNavigationProperties == true)
            {
                objectHasChanged = true;
                // Assignment makes both objects share one collection instance, so later edits to
                // either set are visible through the other.
                AccountancyWritingLineGuides = _rhs.AccountancyWritingLineGuides;
                FiscalYear = _rhs.FiscalYear;
            }
            return objectHasChanged;
        }

        //fusion de 2 entités avec la même origine
        protected override void Merge(AccountancyWritingGuide _historycalEntity, AccountancyWritingGuide _updatedEntity, AccountancyWritingGuide _editedEntity)
        {
            // Each field below is resolved three ways from the common ancestor (historical), the
            // incoming version (updated) and the local version (edited); the key and stamp fields
            // are not handled in this method.
            base.Merge(_historycalEntity, _updatedEntity, _editedEntity);
            // Edited wins only when it changed and updated did not; otherwise updated wins.
            // Example with PayerName: historical "A", updated "A", edited "B" gives "B";
            // historical "A", updated "C", edited "B" gives "C"; historical "A", updated "C",
            // edited "A" gives "C".
            if (_historycalEntity.AccountancyWritingType != _editedEntity.AccountancyWritingType)
            {
                if (_historycalEntity.AccountancyWritingType == _updatedEntity.AccountancyWritingType)
                    AccountancyWritingType = _editedEntity.AccountancyWritingType;
                else
                    AccountancyWritingType = _updatedEntity.AccountancyWritingType;
            }
            else
                AccountancyWritingType = _updatedEntity.AccountancyWritingType;
            if (_historycalEntity.PayerType != _editedEntity.PayerType)
            {
                if (_historycalEntity.PayerType == _updatedEntity.PayerType)
                    PayerType = _editedEntity.PayerType;
                else
                    PayerType = _updatedEntity.PayerType;
            }
            else
                PayerType = _updatedEntity.PayerType;
            if (_historycalEntity.PayerName != _editedEntity.PayerName)
            {
                if (_historycalEntity.PayerName == _updatedEntity.PayerName)
                    PayerName = _editedEntity.PayerName;
                else
                    PayerName = _updatedEntity.PayerName;
            }
            else
                PayerName = _updatedEntity.PayerName;
            if (_historycalEntity.PaymentMode != _editedEntity.PaymentMode)
            {
                if (_historycalEntity.PaymentMode == _updatedEntity.PaymentMode)
                    PaymentMode = _editedEntity.PaymentMode;
                else
                    PaymentMode = _updatedEntity.PaymentMode;
            }
            else
                PaymentMode = _updatedEntity.PaymentMode;
            if (_historycalEntity.GuideName != _editedEntity.GuideName)
            {
                if (_historycalEntity.GuideName == _updatedEntity.GuideName)
                    GuideName = _editedEntity.GuideName;
                else
                    GuideName = _updatedEntity.GuideName;
            }
            else
                GuideName = _updatedEntity.GuideName;
            if (_historycalEntity.CheckReference != _editedEntity.CheckReference)
            {
                if (_historycalEntity.CheckReference == _updatedEntity.CheckReference)
                    CheckReference = _editedEntity.CheckReference;
                else
                    CheckReference = _updatedEntity.CheckReference;
            }
            else
                CheckReference = _updatedEntity.CheckReference;
            if (_historycalEntity.Voucher != _editedEntity.Voucher)
            {
                if (_historycalEntity.Voucher == _updatedEntity.Voucher)
                    Voucher = _editedEntity.Voucher;
                else
                    Voucher = _updatedEntity.Voucher;
            }
            else
                Voucher = _updatedEntity.Voucher;
            if (_historycalEntity.FiscalYearId != _editedEntity.FiscalYearId)
            {
                if (_historycalEntity.FiscalYearId == _updatedEntity.FiscalYearId)
                    FiscalYearId = _editedEntity.FiscalYearId;
                else
                    FiscalYearId = _updatedEntity.FiscalYearId;
            }
            else
                FiscalYearId = _updatedEntity.FiscalYearId;
        }
        /// <summary>
        /// Returns true if passed instance is same as current
        /// </summary>
        /// <param name="_rhs"></param>
        /// <param name="_includeMedicalProperties"></param>
        /// <returns></returns>
        public override Boolean IsSame(AccountancyWritingGuide _rhs, bool _includeMedicalProperties)
        {
            // A difference reported by the base comparison ends the check before any field of this
            // class is examined.
            if (base.IsSame(_rhs, _includeMedicalProperties) == false) return false;
            // The key and stamp fields are compared only on request, so two copies of the same
            // template saved at different moments can still match on business content.
            if (_includeMedicalProperties == true)
            {
                if (AccountancyWritingGuideId != _rhs.AccountancyWritingGuideId) return false;
                // True mismatch when exactly one array is null or the byte contents differ; the
                // third clause runs only after the first two have ruled out a null on the source
                // side.
                if (((AccountancyWritingGuideTs == null) && (_rhs.AccountancyWritingGuideTs != null)) ||
                    ((AccountancyWritingGuideTs != null) && (_rhs.AccountancyWritingGuideTs == null)) ||
                    ((AccountancyWritingGuideTs != null) && (!_rhs.AccountancyWritingGuideTs.SequenceEqual(AccountancyWritingGuideTs)))) return false;
                if (AccountancyWritingGuideUs != _rhs.AccountancyWritingGuideUs) return false;
                // Uses the same millisecond-stripping comparison as InitWith, so the two methods
                // agree on when AccountancyWritingGuideDt counts as unchanged.
                if (AccountancyWritingGuideDt.AddMilliseconds(-AccountancyWritingGuideDt.Millisecond) != _rhs.AccountancyWritingGuideDt.AddMilliseconds(-_rhs.AccountancyWritingGuideDt.Millisecond)) return false;
            }
            // Only scalar fields are compared; the line set and the FiscalYear object do not take
            // part in sameness.
            if (AccountancyWritingType != _rhs.AccountancyWritingType) return false;
            if (PayerType != _rhs.PayerType) return false;
            if (PayerName != _rhs.PayerName) return false;
            if (PaymentMode != _rhs.PaymentMode) return false;
            if (GuideName != _rhs.GuideName) return false;
            if (CheckReference != _rhs.CheckReference) return false;
            if (Voucher != _rhs.Voucher) return false;
            if (FiscalYearId != _rhs.FiscalYearId) return false;
            return true;
        }
        /// <summary>
        /// Propriété représentant la clé technique de la pièce comptable
        /// </summary>
        public Guid AccountancyWritingGuideId { get; set; }
        /// <summary>
        /// Propriété représentant le timestamp de SQl Server
        /// </summary>
        public byte[] AccountancyWritingGuideTs { get; set; }

        /// <summary>
        /// Propriété représentant la clé de l'utilisateur à l'origine de la dernière modification de la ligne en base de donnée
        /// </summary>
        public Guid AccountancyWritingGuideUs { get; set; }
        /// <summary>
        /// Propriété représentant le timestamp formaté à partir du timestamp SQl Server
        /// </summary>
        public DateTime AccountancyWritingGuideDt { get; set; }

        /// <summary>
        /// Représente le type de la pièce comptable
        /// </summary>
        public eAccountancyWritingType? AccountancyWritingType { get; set; }
        /// <summary>
        /// Représente le type du payeur de la pièce comptable 
        /// </summary>
        public ePayerType? PayerType { get; set; }
        /// <summary>
        /// Représente le nom du PAyeur de la pièce comptable
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string PayerName { get; set; }
        /// <summary>
        /// Représente le mode de paiement de la pièce comptable
        /// </summary>
        public ePaymentMode? PaymentMode { get; set; }
        /// <summary>
        /// Représente le nom du modèle de la pièce comptable
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string GuideName { get; set; }
        /// <summary>
        /// Représente la référence du chèque en cas de paiement par chèque
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string CheckReference { get; set; }
        /// <summary>
        /// Réprésente la référence de la pièce comptable (sous la forme YYYYMMnnnn)
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string Voucher { get; set; }
        /// <summary>
        /// Représente la clé technique de l'exercice auquel est rattachée la pièce comptable
        /// </summary>
        public Guid FiscalYearId { get; set; }
        /// <summary>
        /// Navigational property representing the AccountancyWritingLineGuides.
        /// </summary>
        [Ignore]
        public ICollection<AccountancyWritingLineGuide> AccountancyWritingLineGuides { get; private set; }
        /// <summary>
        /// Navigational property representing the FiscalYear.
        /// </summary>
        [Ignore]
        public FiscalYear FiscalYear { get; set; }
        /// <summary>
        /// Read only access to  navigation collections
        /// </summary>
        protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections
        {
            get
            {
                // A new one-element array is built on each read, wrapping the live line set rather
                // than a snapshot of it.
                return new IEnumerable<IStructuredEntity>[]
                {
                    AccountancyWritingLineGuides
                };
            }
        }
        /// <summary>
        /// Accès en lecture seule aux navigations references.
        /// </summary>
        protected override IEnumerable<NavigationProperty> NavigationProperties
        {
            get
            {
                // Supplies three callbacks for the fiscal-year link: store a related entity, read
                // the current one, and write FiscalYearId from a key. The cast throws
                // InvalidCastException if the related entity is not a FiscalYear.
                return new NavigationProperty[] { 
                    new NavigationProperty (
                        relatedEntity => FiscalYear = (FiscalYear)relatedEntity, 
                        () => FiscalYear, 
                        id => FiscalYearId = id) };
            }
        }
        /// <summary>
        /// The four generic overrides are marked Ignore so the SQLite mapper stores only the
        /// prefixed properties behind them, not a second column for each.
        /// </summary>
        [Ignore]
        public override Guid Id
        {
            get
            {
                return AccountancyWritingGuideId;
            }
            set
            {
                AccountancyWritingGuideId = value;
            }
        }
        [Ignore]
        public override DateTime TimeStamp
        {
            get
            {
                return AccountancyWritingGuideDt;
            }
            set
            {
                AccountancyWritingGuideDt = value;
            }
        }
        [Ignore]
        public override byte[] TimeStampDatas
        {
            get
            {
                return AccountancyWritingGuideTs;
            }
            set
            {
                AccountancyWritingGuideTs = value;
            }
        }
        [Ignore]
        public override Guid UserStamp
        {
            get
            {
                return AccountancyWritingGuideUs;
            }
            set
            {
                AccountancyWritingGuideUs = value;
            }
        }
        [Ignore]
        public override Boolean ContainsHealthData
        {
            // This template type always reports that it carries no health data.
            get { return false; }
        }
        [Ignore]
        public override eMedicalType MedicalType
        {
            get
            {
                return eMedicalType.AccountancyWritingGuide;
            }
        }
    }
}
