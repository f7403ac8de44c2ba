/*
 * Holds one treatment care agreement row for a SQLite store and supplies the base class's hooks
 * for copying, change-tracked updating, three-way merging and comparing it. The copy constructor
 * and InitWith both move scalar columns from another instance, and InitWith also reports whether
 * anything differed. Merge reconciles a historical, an updated and an edited copy one field at a
 * time. IsSame uses the same field list and date rounding as InitWith. A new column therefore has
 * to be added to the copy constructor, InitWith, Merge and IsSame together.
 */
using System;
using System.Linq;
#pragma warning disable 108 // Conflit entre un_élément_hérité' et 'nouveau'
namespace Selvolia.Medical.Objects
{

    /// <summary>
    /// Maps the class to the TreatmentCareAgreement table, and members marked with IgnoreAttribute
    /// are left out of that mapping.
    /// </summary>
    [SQLite.TableAttribute("TreatmentCareAgreement")]
    public class TreatmentCareAgreement : EvbeTecMobileObject<TreatmentCareAgreement>
    {
        /// <summary>
        /// The base-class identity and stamp members only forward to the TreatmentCareAgreement*
        /// columns below, so they are ignored to keep the same value from being mapped twice.
        /// Writing Id, for instance, writes TreatmentCareAgreementId.
        /// </summary>
        [SQLite.IgnoreAttribute]
        public override System.Guid Id { get { return TreatmentCareAgreementId; } set { TreatmentCareAgreementId = value; } }
        [SQLite.IgnoreAttribute]
        public override byte[] TimeStampDatas { get { return TreatmentCareAgreementTs; } set { TreatmentCareAgreementTs = value; } }
        [SQLite.IgnoreAttribute]
        public override System.DateTime TimeStamp { get { return TreatmentCareAgreementDt; } set { TreatmentCareAgreementDt = value; } }
        [SQLite.IgnoreAttribute]
        public override System.Guid UserStamp { get { return TreatmentCareAgreementUs; } set { TreatmentCareAgreementUs = value; } }

        /// <summary>
        /// This is a computed constant, so it needs no column, and it tags every instance as a
        /// treatment care agreement.
        /// </summary>
        [SQLite.IgnoreAttribute]
        public override eMedicalType MedicalType { get { return eMedicalType.TreatmentCareAgreement; } }

        /// <summary>
        ///  Returns true if the object contains health data.
        /// </summary>
        [SQLite.IgnoreAttribute]
        public override bool ContainsHealthData { get { return true; } }

        /// <summary>
        /// Initialize the entity
        /// </summary>
        public TreatmentCareAgreement()
        {
            // Strings start empty rather than null, so a new object compares equal to a stored one
            // with empty text in InitWith and IsSame.
            Care = "";
            Reason = "";
            ResponseCode = "";
            // An unset SendDate is 31 December 1899 rather than DateTime.MinValue, and InitWith
            // and IsSame treat it like any other date.
            SendDate = new System.DateTime(1899, 12, 31);
            // The navigation collections start as empty HashSets so they are never null on a new
            // object, and InitWith may later replace them with another instance's sets.
            TreatmentCares = new System.Collections.Generic.HashSet<Selvolia.Medical.Objects.TreatmentCare>();
            InvoiceItems = new System.Collections.Generic.HashSet<Selvolia.Medical.Objects.InvoiceItem>();
        }

        /// <summary>
        /// Initialize the entity
        /// </summary>
        /// <param name="_rhs">The other side entity</param>
        public TreatmentCareAgreement(TreatmentCareAgreement _rhs)
         : this()
        {
            // Every scalar column is copied here, but no navigation member is, so HpExecute stays
            // null and both collections stay the empty sets made by this().
            TreatmentCareAgreementId = _rhs.TreatmentCareAgreementId;
            // After this() the local stamp is always null, so only the first branch can run. It
            // takes the other side's array when that array is non-null, and it shares that array
            // by reference instead of cloning it.
            if ((TreatmentCareAgreementTs == null && _rhs.TreatmentCareAgreementTs != null) || (TreatmentCareAgreementTs != null && _rhs.TreatmentCareAgreementTs == null))
            {
                TreatmentCareAgreementTs = _rhs.TreatmentCareAgreementTs;
            } else if (_rhs.TreatmentCareAgreementTs != null && TreatmentCareAgreementTs != null && !TreatmentCareAgreementTs.SequenceEqual(_rhs.TreatmentCareAgreementTs))
            {
                TreatmentCareAgreementTs = _rhs.TreatmentCareAgreementTs;
            }
            TreatmentCareAgreementUs = _rhs.TreatmentCareAgreementUs;
            TreatmentCareAgreementDt = _rhs.TreatmentCareAgreementDt;
            HpExecuteId = _rhs.HpExecuteId;
            SendDate = _rhs.SendDate;
            CalculateCare = _rhs.CalculateCare;
            Care = _rhs.Care;
            Reason = _rhs.Reason;
            ResponseCode = _rhs.ResponseCode;
            IsUrgent = _rhs.IsUrgent;
            IsActeSerieAboveTreshold = _rhs.IsActeSerieAboveTreshold;
        }

        /// <summary>
        /// Overwrites this instance from _rhs and returns true when at least one copied value
        /// differed, starting from the base result so that a change found there is kept. Identity
        /// and stamps are touched only when _includeMedicalProperties is true. Stamp byte changes
        /// count only when _includeTimeStampChanges is true. Navigation members are copied only
        /// when _includeNavigationProperties is true.
        /// </summary>
        protected override bool InitWith(TreatmentCareAgreement _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges)
        {
            var hasChanged = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);

            if (_includeMedicalProperties)
            {
                if (TreatmentCareAgreementId != _rhs.TreatmentCareAgreementId)
                {
                    TreatmentCareAgreementId = _rhs.TreatmentCareAgreementId;
                    hasChanged = true;
                }
            
                // The array is copied when one side is null and the other is not, or when
                // SequenceEqual finds different bytes, but that copy marks a change only if the
                // caller asked for timestamp changes.
                if ((TreatmentCareAgreementTs == null && _rhs.TreatmentCareAgreementTs != null) || (TreatmentCareAgreementTs != null && _rhs.TreatmentCareAgreementTs == null))
                {
                    TreatmentCareAgreementTs = _rhs.TreatmentCareAgreementTs;
                    hasChanged |= _includeTimeStampChanges;
                } else if (_rhs.TreatmentCareAgreementTs != null && TreatmentCareAgreementTs != null && !TreatmentCareAgreementTs.SequenceEqual(_rhs.TreatmentCareAgreementTs))
                {
                    TreatmentCareAgreementTs = _rhs.TreatmentCareAgreementTs;
                    hasChanged |= _includeTimeStampChanges;
                }
                // An empty incoming user stamp never overwrites the local one. For example, a
                // local X and an incoming Guid.Empty leave X in place and report no change.
                if (TreatmentCareAgreementUs != _rhs.TreatmentCareAgreementUs && _rhs.TreatmentCareAgreementUs != Guid.Empty)
                {
                    TreatmentCareAgreementUs = _rhs.TreatmentCareAgreementUs;
                    hasChanged = true;
                }
            
                // Both dates have their millisecond part subtracted before comparing, so
                // 10:00:00.250 and 10:00:00.900 count as equal and the local value is kept.
                if (TreatmentCareAgreementDt.AddMilliseconds(-TreatmentCareAgreementDt.Millisecond) != _rhs.TreatmentCareAgreementDt.AddMilliseconds(-_rhs.TreatmentCareAgreementDt.Millisecond))
                {
                    TreatmentCareAgreementDt = _rhs.TreatmentCareAgreementDt;
                    hasChanged = true;
                }
            }
            // Fields from here to the end are always synchronised, whatever the flags say.
            if (HpExecuteId != _rhs.HpExecuteId)
            {
                HpExecuteId = _rhs.HpExecuteId;
                hasChanged = true;
            }
            if (SendDate.AddMilliseconds(-SendDate.Millisecond) != _rhs.SendDate.AddMilliseconds(-_rhs.SendDate.Millisecond))
            {
                SendDate = _rhs.SendDate;
                hasChanged = true;
            }
            if (CalculateCare != _rhs.CalculateCare)
            {
                CalculateCare = _rhs.CalculateCare;
                hasChanged = true;
            }
            if (Care != _rhs.Care)
            {
                Care = _rhs.Care;
                hasChanged = true;
            }
            if (Reason != _rhs.Reason)
            {
                Reason = _rhs.Reason;
                hasChanged = true;
            }
            if (ResponseCode != _rhs.ResponseCode)
            {
                ResponseCode = _rhs.ResponseCode;
                hasChanged = true;
            }
            if (IsUrgent != _rhs.IsUrgent)
            {
                IsUrgent = _rhs.IsUrgent;
                hasChanged = true;
            }
            if (IsActeSerieAboveTreshold != _rhs.IsActeSerieAboveTreshold)
            {
                IsActeSerieAboveTreshold = _rhs.IsActeSerieAboveTreshold;
                hasChanged = true;
            }
            // Asking for navigation members always reports a change, even when the same references
            // are assigned. The collections become the very instances held by _rhs, so later adds
            // through either object show up in both.
            if (_includeNavigationProperties)
            {
                hasChanged = true;
                HpExecute = _rhs.HpExecute;
                TreatmentCares = _rhs.TreatmentCares;
                InvoiceItems = _rhs.InvoiceItems;
            }
            

            return hasChanged;
        }

        /// <summary>
        /// Performs a three-way merge per field. The edited value wins only when it differs from
        /// the historical value and the updated entity still holds the historical value; in every
        /// other case, including when both sides changed, the updated value is taken. For example,
        /// with Care historical "A", edited "B" and updated "A", the result is "B", but with
        /// updated "C" it is "C". Identity, stamps and navigation members are not merged here.
        /// </summary>
        protected override void Merge(TreatmentCareAgreement _historycalEntity, TreatmentCareAgreement _updatedEntity, TreatmentCareAgreement _editedEntity)
        {
            base.Merge(_historycalEntity, _updatedEntity, _editedEntity);      
            if (_historycalEntity.HpExecuteId != _editedEntity.HpExecuteId)
            {
                if (_historycalEntity.HpExecuteId == _updatedEntity.HpExecuteId)
                    HpExecuteId = _editedEntity.HpExecuteId;
                else
                    HpExecuteId = _updatedEntity.HpExecuteId;
            }
            else
            {
                HpExecuteId = _updatedEntity.HpExecuteId;
            }            
            // Unlike InitWith and IsSame, this comparison is exact, so dates that differ only in
            // milliseconds count as an edit.
            if (_historycalEntity.SendDate != _editedEntity.SendDate)
            {
                if (_historycalEntity.SendDate == _updatedEntity.SendDate)
                    SendDate = _editedEntity.SendDate;
                else
                    SendDate = _updatedEntity.SendDate;
            }
            else
            {
                SendDate = _updatedEntity.SendDate;
            }            
            if (_historycalEntity.CalculateCare != _editedEntity.CalculateCare)
            {
                if (_historycalEntity.CalculateCare == _updatedEntity.CalculateCare)
                    CalculateCare = _editedEntity.CalculateCare;
                else
                    CalculateCare = _updatedEntity.CalculateCare;
            }
            else
            {
                CalculateCare = _updatedEntity.CalculateCare;
            }            
            if (_historycalEntity.Care != _editedEntity.Care)
            {
                if (_historycalEntity.Care == _updatedEntity.Care)
                    Care = _editedEntity.Care;
                else
                    Care = _updatedEntity.Care;
            }
            else
            {
                Care = _updatedEntity.Care;
            }            
            if (_historycalEntity.Reason != _editedEntity.Reason)
            {
                if (_historycalEntity.Reason == _updatedEntity.Reason)
                    Reason = _editedEntity.Reason;
                else
                    Reason = _updatedEntity.Reason;
            }
            else
            {
                Reason = _updatedEntity.Reason;
            }            
            if (_historycalEntity.ResponseCode != _editedEntity.ResponseCode)
            {
                if (_historycalEntity.ResponseCode == _updatedEntity.ResponseCode)
                    ResponseCode = _editedEntity.ResponseCode;
                else
                    ResponseCode = _updatedEntity.ResponseCode;
            }
            else
            {
                ResponseCode = _updatedEntity.ResponseCode;
            }            
            if (_historycalEntity.IsUrgent != _editedEntity.IsUrgent)
            {
                if (_historycalEntity.IsUrgent == _updatedEntity.IsUrgent)
                    IsUrgent = _editedEntity.IsUrgent;
                else
                    IsUrgent = _updatedEntity.IsUrgent;
            }
            else
            {
                IsUrgent = _updatedEntity.IsUrgent;
            }            
            if (_historycalEntity.IsActeSerieAboveTreshold != _editedEntity.IsActeSerieAboveTreshold)
            {
                if (_historycalEntity.IsActeSerieAboveTreshold == _updatedEntity.IsActeSerieAboveTreshold)
                    IsActeSerieAboveTreshold = _editedEntity.IsActeSerieAboveTreshold;
                else
                    IsActeSerieAboveTreshold = _updatedEntity.IsActeSerieAboveTreshold;
            }
            else
            {
                IsActeSerieAboveTreshold = _updatedEntity.IsActeSerieAboveTreshold;
            }            
        }

        /// <summary>
        /// Compare the entity with an other one
        /// </summary>
        /// <param name="_rhs">The object to compare</param>
        /// <param name="_includeMedicalProperties">True to compare all properties, false to compare only standard properties</param>
        /// <returns>True if are the same</returns>
        public override bool IsSame(TreatmentCareAgreement _rhs, bool _includeMedicalProperties)
        {
            // Returns false at the first difference. It runs the base check first, then identity
            // and stamps only when _includeMedicalProperties is true, then the scalar fields, and
            // it never compares navigation members.
            if (!base.IsSame(_rhs, _includeMedicalProperties))
                return false;
            if (_includeMedicalProperties)
            {
                if (TreatmentCareAgreementId != _rhs.TreatmentCareAgreementId)
                    return false;
                if ((TreatmentCareAgreementTs == null && _rhs.TreatmentCareAgreementTs != null) || (TreatmentCareAgreementTs != null && _rhs.TreatmentCareAgreementTs == null) || (TreatmentCareAgreementTs != null && _rhs.TreatmentCareAgreementTs != null && !TreatmentCareAgreementTs.SequenceEqual(_rhs.TreatmentCareAgreementTs)))
                    return false;
                // Unlike InitWith, this check does not skip an empty user stamp on either side.
                if (TreatmentCareAgreementUs != _rhs.TreatmentCareAgreementUs)
                    return false;
                // Uses the same millisecond-stripping rule as InitWith, so dates that InitWith
                // leaves unchanged also pass here.
                if (TreatmentCareAgreementDt.AddMilliseconds(-TreatmentCareAgreementDt.Millisecond) != _rhs.TreatmentCareAgreementDt.AddMilliseconds(-_rhs.TreatmentCareAgreementDt.Millisecond))
                    return false;
            }
            if (HpExecuteId != _rhs.HpExecuteId)
                return false;
            if (SendDate.AddMilliseconds(-SendDate.Millisecond) != _rhs.SendDate.AddMilliseconds(-_rhs.SendDate.Millisecond))
                return false;
            if (CalculateCare != _rhs.CalculateCare)
                return false;
            if (Care != _rhs.Care)
                return false;
            if (Reason != _rhs.Reason)
                return false;
            if (ResponseCode != _rhs.ResponseCode)
                return false;
            if (IsUrgent != _rhs.IsUrgent)
                return false;
            if (IsActeSerieAboveTreshold != _rhs.IsActeSerieAboveTreshold)
                return false;
            return true;
        }
        public Guid TreatmentCareAgreementId { get; set; }   
        
        public byte[] TreatmentCareAgreementTs { get; set; }   
        
        public Guid TreatmentCareAgreementUs { get; set; }   
        
        public System.DateTime TreatmentCareAgreementDt { get; set; }   
        
        /// <summary>
        /// Nullable foreign key, where null means no HpExecute is linked, and NavigationProperties
        /// exposes a setter for it.
        /// </summary>
        public Guid? HpExecuteId { get; set; }   
        
        public System.DateTime SendDate { get; set; }   
        
        public bool CalculateCare { get; set; }   
        
        /// <summary>
        /// ConvertEmptyStringToNull = false keeps empty text as empty when data annotations bind
        /// these fields, which matches the empty defaults set in the constructor.
        /// </summary>
        [System.ComponentModel.DataAnnotations.DisplayFormatAttribute(ConvertEmptyStringToNull = false)]
        public string Care { get; set; }   
        
        [System.ComponentModel.DataAnnotations.DisplayFormatAttribute(ConvertEmptyStringToNull = false)]
        public string Reason { get; set; }   
        
        [System.ComponentModel.DataAnnotations.DisplayFormatAttribute(ConvertEmptyStringToNull = false)]
        public string ResponseCode { get; set; }   
        
        public bool IsUrgent { get; set; }   
        
        public bool IsActeSerieAboveTreshold { get; set; }   
        
        /// <summary>
        /// The linked HpExecute entity is kept in memory only, and its key is stored in
        /// HpExecuteId.
        /// </summary>
        [SQLite.IgnoreAttribute]
        public Selvolia.Medical.Objects.HpExecute HpExecute { get; set; }   
        
        /// <summary>
        /// Navigation property Selvolia.Medical.Objects.TreatmentCareAgreements.TreatmentCareAgreement to Selvolia.Medical.Objects.TreatmentCare
        /// </summary>
        [SQLite.IgnoreAttribute]
        public System.Collections.Generic.ICollection<Selvolia.Medical.Objects.TreatmentCare> TreatmentCares { get; private set; }   
        
        /// <summary>
        /// Navigation property Selvolia.Medical.Objects.TreatmentCareAgreements.TreatmentCareAgreement to Selvolia.Medical.Objects.InvoiceItem
        /// </summary>
        [SQLite.IgnoreAttribute]
        public System.Collections.Generic.ICollection<Selvolia.Medical.Objects.InvoiceItem> InvoiceItems { get; private set; }   
        

        /// <summary>
        /// List the navigation properties
        /// </summary>
        protected override System.Collections.Generic.IEnumerable<System.Collections.Generic.IEnumerable<Selvolia.Data.Entity.IStructuredEntity>> NavigationCollections
        {
            get
            {
                // Returns both child collections in a fixed order, TreatmentCares then
                // InvoiceItems. A fresh array is built on each read, so it reflects a collection
                // that InitWith has replaced.
                return new System.Collections.Generic.IEnumerable<Selvolia.Data.Entity.IStructuredEntity>[] { TreatmentCares, InvoiceItems };
            }
        }

        protected override System.Collections.Generic.IEnumerable<Selvolia.Data.Entity.NavigationProperty> NavigationProperties
        {
            get
            {
                // Declares one entry for the HpExecute reference with three delegates. The first
                // casts the supplied entity and throws InvalidCastException for any other type.
                // The second returns the current reference, and the third writes the foreign key
                // HpExecuteId.
                return new[] { new Selvolia.Data.Entity.NavigationProperty(e => HpExecute = (Selvolia.Medical.Objects.HpExecute)e, () => HpExecute, id => HpExecuteId = id)
                           };
            }
        }

    }
}
