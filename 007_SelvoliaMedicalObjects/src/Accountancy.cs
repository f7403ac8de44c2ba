#region using
using Selvolia.Data.Entity;
using Newtonsoft.Json;
using Selvolia.Medical.Contract;
using System;
using System.Collections.Generic;
using SQLite;
using System.ComponentModel.DataAnnotations;
using System.Linq;
#endregion using
namespace Selvolia.Medical.Objects
{
   /// <summary>
   /// Pour stockage dans la base de donnée Sqlite du Client.
   /// </summary>
   [Table("Accountancy")]
	public class Accountancy : EvbeTecMobileObject<Accountancy>
	{
#region Constructors
	   /// <summary>
      /// Initializes a new instance of the Accountancy class.
      /// </summary>
      public Accountancy()
      {
         // Initials starts as an empty string rather than null, so a new record compares and saves
         // with "" until it is given a value.
         Initials = "";
         // The navigation collections start empty, so NavigationCollections never hands a null
         // collection to the base class. InitWith can still replace them with whatever the other
         // instance holds.
         Assets = new HashSet<Asset>();
         FiscalYears = new HashSet<FiscalYear>();
         AccountancyHps = new HashSet<AccountancyHp>();
         AccountancyUserRights = new HashSet<AccountancyUserRight>();
         Accounts = new HashSet<Account>();
      }
      /// <summary>
      /// Intializes a new instance of the Accountancy class for deep cloning.
      /// </summary>
      public Accountancy(Accountancy _rhs) : this()
      {
         this.AccountancyId = _rhs.AccountancyId;
         // When this constructor runs, this.AccountancyTs is always null, so only the first two
         // branches can be taken. The timestamp array is shared with _rhs, not copied element by
         // element.
         if (this.AccountancyTs == null  &&  _rhs.AccountancyTs == null)
         {
         }
         else if (this.AccountancyTs == null  &&  _rhs.AccountancyTs != null)
         {
            this.AccountancyTs = _rhs.AccountancyTs;
         }
         else if (this.AccountancyTs != null  && _rhs.AccountancyTs == null)
         {
            this.AccountancyTs = _rhs.AccountancyTs;
         }
         else if (_rhs.AccountancyTs != null  &&  this.AccountancyTs != null  &&  !this.AccountancyTs.SequenceEqual(_rhs.AccountancyTs))
         {
            this.AccountancyTs = _rhs.AccountancyTs;
         }
         // Unlike InitWith, this copy takes AccountancyUs even when it is Guid.Empty, and keeps
         // AccountancyDt with its milliseconds.
         this.AccountancyUs = _rhs.AccountancyUs;
         this.AccountancyDt = _rhs.AccountancyDt;
         // The navigation collections are not copied. A clone starts with the empty sets made by
         // the parameterless constructor.
         this.Initials = _rhs.Initials;
         this.StructureName = _rhs.StructureName;
         this.ActivityEntitled = _rhs.ActivityEntitled;
         this.SiretNumber = _rhs.SiretNumber;
         this.TaxReturnReportType = _rhs.TaxReturnReportType;
         this.KindType = _rhs.KindType;
         this.FirstName = _rhs.FirstName;
         this.LastName = _rhs.LastName;
         this.Address1 = _rhs.Address1;
         this.Address2 = _rhs.Address2;
         this.LocalityId = _rhs.LocalityId;
         this.AccountancyType = _rhs.AccountancyType;
      }
	   #endregion Constructors
		#region Standard Methods
      /// <summary>
      /// Initialize this instance with the complete data from rhs.  
      /// Return true if any values in this changed as a result.
      /// </summary>
      protected override bool InitWith(Accountancy _rhs,
         bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges)
      {
         // The base result is the starting value, so a change found by the base class is never
         // cleared here.
         bool isSomethingChanged = base.InitWith(_rhs, 
            _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);
         // Id, timestamp bytes, user stamp and date are only refreshed when the medical properties
         // are requested. Otherwise the local row identity and stamps stay as they are.
         if (_includeMedicalProperties)
         {
            if (this.AccountancyId != _rhs.AccountancyId)
            {
               this.AccountancyId = _rhs.AccountancyId;
               isSomethingChanged = true;
            }
            // A timestamp that differs only counts as a change when _includeTimeStampChanges is
            // set. The bytes are still taken from _rhs either way, so a refresh can update the
            // timestamp silently.
            if (this.AccountancyTs == null  &&  _rhs.AccountancyTs == null)
            {
            }
            else if (this.AccountancyTs == null  &&  _rhs.AccountancyTs != null)
            {
               this.AccountancyTs = _rhs.AccountancyTs;
               isSomethingChanged |= _includeTimeStampChanges;
            }
            else if (this.AccountancyTs != null  && _rhs.AccountancyTs == null)
            {
               this.AccountancyTs = _rhs.AccountancyTs;
               isSomethingChanged |= _includeTimeStampChanges;
            }
            else if (_rhs.AccountancyTs != null  &&  this.AccountancyTs != null  &&  !this.AccountancyTs.SequenceEqual(_rhs.AccountancyTs))
            {
               this.AccountancyTs = _rhs.AccountancyTs;
               isSomethingChanged |= _includeTimeStampChanges;
            }
            // An empty user stamp from _rhs never overwrites a known one. So copying from a record
            // whose user stamp was never set keeps the local value.
            if (this.AccountancyUs != _rhs.AccountancyUs  &&  _rhs.AccountancyUs != Guid.Empty)
            {
               this.AccountancyUs = _rhs.AccountancyUs;
               isSomethingChanged = true;
			   }
			   // Both dates are truncated to whole seconds before comparing. For example,
			   // 10:00:00.120 and 10:00:00.870 count as equal and the local value is kept, so a
			   // store that drops milliseconds does not trigger a change on every refresh.
			   if (this.AccountancyDt.AddMilliseconds(-this.AccountancyDt.Millisecond) != _rhs.AccountancyDt.AddMilliseconds(-_rhs.AccountancyDt.Millisecond))
            {
               this.AccountancyDt = _rhs.AccountancyDt;
               isSomethingChanged = true;
			   }
         }

         // Business fields are refreshed whatever the flags are. The string comparisons are
         // ordinal, and null differs from "".
         if (this.Initials != _rhs.Initials)
         {
            this.Initials = _rhs.Initials;
            isSomethingChanged = true;
         }
         if (this.StructureName != _rhs.StructureName)
         {
            this.StructureName = _rhs.StructureName;
            isSomethingChanged = true;
         }
         if (this.ActivityEntitled != _rhs.ActivityEntitled)
         {
            this.ActivityEntitled = _rhs.ActivityEntitled;
            isSomethingChanged = true;
         }
         if (this.SiretNumber != _rhs.SiretNumber)
         {
            this.SiretNumber = _rhs.SiretNumber;
            isSomethingChanged = true;
         }
         if (this.TaxReturnReportType != _rhs.TaxReturnReportType)
         {
            this.TaxReturnReportType = _rhs.TaxReturnReportType;
            isSomethingChanged = true;
         }
         if (this.KindType != _rhs.KindType)
         {
            this.KindType = _rhs.KindType;
            isSomethingChanged = true;
         }
         if (this.FirstName != _rhs.FirstName)
         {
            this.FirstName = _rhs.FirstName;
            isSomethingChanged = true;
         }
         if (this.LastName != _rhs.LastName)
         {
            this.LastName = _rhs.LastName;
            isSomethingChanged = true;
         }
         if (this.Address1 != _rhs.Address1)
         {
            this.Address1 = _rhs.Address1;
            isSomethingChanged = true;
         }
         if (this.Address2 != _rhs.Address2)
         {
            this.Address2 = _rhs.Address2;
            isSomethingChanged = true;
         }
         if (this.LocalityId != _rhs.LocalityId)
         {
            this.LocalityId = _rhs.LocalityId;
            isSomethingChanged = true;
         }
         if (this.AccountancyType != _rhs.AccountancyType)
         {
            this.AccountancyType = _rhs.AccountancyType;
            isSomethingChanged = true;
         }

         // When navigation is included, the result is always reported as changed, even if the
         // collections already match. The collection instances are shared with _rhs, not copied.
         if (_includeNavigationProperties)
         {
            isSomethingChanged = true;
            this.Assets = _rhs.Assets;
            this.FiscalYears = _rhs.FiscalYears;
            this.AccountancyHps = _rhs.AccountancyHps;
            this.AccountancyUserRights = _rhs.AccountancyUserRights;
            this.Accounts = _rhs.Accounts;
         }
         return (isSomethingChanged);
      }
      /// <summary>
      /// Merge the 'same' rules of historyical, updated and edited entities into this entity (where and if useful).
      /// </summary>
      protected override void Merge(Accountancy _historycalEntity, Accountancy _updatedEntity, Accountancy _editedEntity)
      {
         // Three-way merge, applied in the same way to every business field. If the user's edit
         // changed a field and the server copy still matches the historical one, the edit is kept.
         // If both changed it, the server value wins. If the user did not change it, the server
         // value is taken. Identity, stamps and collections are left to the base class.
         base.Merge(_historycalEntity, _updatedEntity, _editedEntity);
         // Example: historical "AB", edited "AC", updated "AB" gives "AC". If updated were "AD",
         // the result would be "AD".
         if (_historycalEntity.Initials != _editedEntity.Initials)
         {
            if (_historycalEntity.Initials == _updatedEntity.Initials)
               this.Initials = _editedEntity.Initials;
            else // les deux ont évolué de façon différente
               this.Initials = _updatedEntity.Initials; // last Update win
         }
         else // pas de modif de l'utilisateur -> on prend ce qui existe déjà
            this.Initials = _updatedEntity.Initials;
         if (_historycalEntity.StructureName != _editedEntity.StructureName)
         {
            if (_historycalEntity.StructureName == _updatedEntity.StructureName)
               this.StructureName = _editedEntity.StructureName;
            else // les deux ont évolué de façon différente
               this.StructureName = _updatedEntity.StructureName; // last Update win
         }
         else // pas de modif de l'utilisateur -> on prend ce qui existe déjà
            this.StructureName = _updatedEntity.StructureName;
         if (_historycalEntity.ActivityEntitled != _editedEntity.ActivityEntitled)
         {
            if (_historycalEntity.ActivityEntitled == _updatedEntity.ActivityEntitled)
               this.ActivityEntitled = _editedEntity.ActivityEntitled;
            else // les deux ont évolué de façon différente
               this.ActivityEntitled = _updatedEntity.ActivityEntitled; // last Update win
         }
         else // pas de modif de l'utilisateur -> on prend ce qui existe déjà
            this.ActivityEntitled = _updatedEntity.ActivityEntitled;
         if (_historycalEntity.SiretNumber != _editedEntity.SiretNumber)
         {
            if (_historycalEntity.SiretNumber == _updatedEntity.SiretNumber)
               this.SiretNumber = _editedEntity.SiretNumber;
            else // les deux ont évolué de façon différente
               this.SiretNumber = _updatedEntity.SiretNumber; // last Update win
         }
         else // pas de modif de l'utilisateur -> on prend ce qui existe déjà
            this.SiretNumber = _updatedEntity.SiretNumber;
         if (_historycalEntity.TaxReturnReportType != _editedEntity.TaxReturnReportType)
         {
            if (_historycalEntity.TaxReturnReportType == _updatedEntity.TaxReturnReportType)
               this.TaxReturnReportType = _editedEntity.TaxReturnReportType;
            else // les deux ont évolué de façon différente
               this.TaxReturnReportType = _updatedEntity.TaxReturnReportType; // last Update win
         }
         else // pas de modif de l'utilisateur -> on prend ce qui existe déjà
            this.TaxReturnReportType = _updatedEntity.TaxReturnReportType;
         if (_historycalEntity.KindType != _editedEntity.KindType)
         {
            if (_historycalEntity.KindType == _updatedEntity.KindType)
               this.KindType = _editedEntity.KindType;
            else // les deux ont évolué de façon différente
               this.KindType = _updatedEntity.KindType; // last Update win
         }
         else // pas de modif de l'utilisateur -> on prend ce qui existe déjà
            this.KindType = _updatedEntity.KindType;
         if (_historycalEntity.FirstName != _editedEntity.FirstName)
         {
            if (_historycalEntity.FirstName == _updatedEntity.FirstName)
               this.FirstName = _editedEntity.FirstName;
            else // les deux ont évolué de façon différente
               this.FirstName = _updatedEntity.FirstName; // last Update win
         }
         else // pas de modif de l'utilisateur -> on prend ce qui existe déjà
            this.FirstName = _updatedEntity.FirstName;
         if (_historycalEntity.LastName != _editedEntity.LastName)
         {
            if (_historycalEntity.LastName == _updatedEntity.LastName)
               this.LastName = _editedEntity.LastName;
            else // les deux ont évolué de façon différente
               this.LastName = _updatedEntity.LastName; // last Update win
         }
         else // pas de modif de l'utilisateur -> on prend ce qui existe déjà
            this.LastName = _updatedEntity.LastName;
         if (_historycalEntity.Address1 != _editedEntity.Address1)
         {
            if (_historycalEntity.Address1 == _updatedEntity.Address1)
               this.Address1 = _editedEntity.Address1;
            else // les deux ont évolué de façon différente
               this.Address1 = _updatedEntity.Address1; // last Update win
         }
         else // pas de modif de l'utilisateur -> on prend ce qui existe déjà
            this.Address1 = _updatedEntity.Address1;
         if (_historycalEntity.Address2 != _editedEntity.Address2)
         {
            if (_historycalEntity.Address2 == _updatedEntity.Address2)
               this.Address2 = _editedEntity.Address2;
            else // les deux ont évolué de façon différente
               this.Address2 = _updatedEntity.Address2; // last Update win
         }
         else // pas de modif de l'utilisateur -> on prend ce qui existe déjà
            this.Address2 = _updatedEntity.Address2;
         if (_historycalEntity.LocalityId != _editedEntity.LocalityId)
         {
            if (_historycalEntity.LocalityId == _updatedEntity.LocalityId)
               this.LocalityId = _editedEntity.LocalityId;
            else // les deux ont évolué de façon différente
               this.LocalityId = _updatedEntity.LocalityId; // last Update win
         }
         else // pas de modif de l'utilisateur -> on prend ce qui existe déjà
            this.LocalityId = _updatedEntity.LocalityId;
         if (_historycalEntity.AccountancyType != _editedEntity.AccountancyType)
         {
            if (_historycalEntity.AccountancyType == _updatedEntity.AccountancyType)
               this.AccountancyType = _editedEntity.AccountancyType;
            else // les deux ont évolué de façon différente
               this.AccountancyType = _updatedEntity.AccountancyType; // last Update win
         }
         else // pas de modif de l'utilisateur -> on prend ce qui existe déjà
            this.AccountancyType = _updatedEntity.AccountancyType;
      }
      /// <summary>
      /// Return true if _rhs is functionnaly the same (without looking at referential integrity) than the current object.
      /// Note that row ids are checked with medical data only
      /// </summary>
      public override bool IsSame(Accountancy _rhs, bool _includeMedicalProperties)
      {
         // Unlike InitWith, every field here takes part in the comparison, including a Guid.Empty
         // user stamp. So two records that InitWith would treat as in step can still be reported
         // as different.
         if (!base.IsSame(_rhs, _includeMedicalProperties))
            return (false);
         if (_includeMedicalProperties)
         {
            if (this.AccountancyId != _rhs.AccountancyId)
               return (false);
            // Timestamps compare by content. Null and an empty array are different, and two nulls
            // are equal.
            if (this.AccountancyTs == null  &&  _rhs.AccountancyTs == null)
            {
            }
            else if (this.AccountancyTs == null  &&  _rhs.AccountancyTs != null)
            {
               return (false);
            }
            else if (this.AccountancyTs != null  && _rhs.AccountancyTs == null)
            {
               return (false);
            }
            else if (_rhs.AccountancyTs != null  &&  this.AccountancyTs != null  &&  !this.AccountancyTs.SequenceEqual(_rhs.AccountancyTs))
            {
               return (false);
            }
            if (this.AccountancyUs != _rhs.AccountancyUs)
               return (false);
            // Seconds-level comparison, same truncation as in InitWith.
            if (this.AccountancyDt.AddMilliseconds(-this.AccountancyDt.Millisecond) != _rhs.AccountancyDt.AddMilliseconds(-_rhs.AccountancyDt.Millisecond))
               return (false);
         }
         // Navigation collections are never compared, so two records with different children can
         // still be the same.
         if (this.Initials != _rhs.Initials)
            return (false);
         if (this.StructureName != _rhs.StructureName)
            return (false);
         if (this.ActivityEntitled != _rhs.ActivityEntitled)
            return (false);
         if (this.SiretNumber != _rhs.SiretNumber)
            return (false);
         if (this.TaxReturnReportType != _rhs.TaxReturnReportType)
            return (false);
         if (this.KindType != _rhs.KindType)
            return (false);
         if (this.FirstName != _rhs.FirstName)
            return (false);
         if (this.LastName != _rhs.LastName)
            return (false);
         if (this.Address1 != _rhs.Address1)
            return (false);
         if (this.Address2 != _rhs.Address2)
            return (false);
         if (this.LocalityId != _rhs.LocalityId)
            return (false);
         if (this.AccountancyType != _rhs.AccountancyType)
            return (false);
         return (true);
      }
		#endregion Standard Methods
		#region Properties
      public System.Guid AccountancyId { get; set; }
      public byte[] AccountancyTs { get; set; }
      public System.Guid AccountancyUs { get; set; }
      public System.DateTime AccountancyDt { get; set; }

      /// <summary>
      /// Keeps "" as "" instead of turning it into null, so the ordinal comparisons in InitWith,
      /// Merge and IsSame see the same value after binding.
      /// </summary>
      [DisplayFormat(ConvertEmptyStringToNull = false)]
      public System.String Initials { get; set; }
      [DisplayFormat(ConvertEmptyStringToNull = false)]
      public System.String StructureName { get; set; }
      [DisplayFormat(ConvertEmptyStringToNull = false)]
      public System.String ActivityEntitled { get; set; }
      [DisplayFormat(ConvertEmptyStringToNull = false)]
      public System.String SiretNumber { get; set; }
      public eAccountancyTaxReturnReportType TaxReturnReportType { get; set; }
      public eKindType? KindType { get; set; }
      [DisplayFormat(ConvertEmptyStringToNull = false)]
      public System.String FirstName { get; set; }
      [DisplayFormat(ConvertEmptyStringToNull = false)]
      public System.String LastName { get; set; }
      [DisplayFormat(ConvertEmptyStringToNull = false)]
      public System.String Address1 { get; set; }
      [DisplayFormat(ConvertEmptyStringToNull = false)]
      public System.String Address2 { get; set; }
      public System.Guid? LocalityId { get; set; }
      public eAccountancyType AccountancyType { get; set; }
		
      /// <summary>
      /// Collections are not columns in the SQLite table. They live only in memory and are filled
      /// through the navigation structure.
      /// </summary>
      [Ignore]
      public ICollection<Asset> Assets { get; private set; }
      [Ignore]
      public ICollection<FiscalYear> FiscalYears { get; private set; }
      [Ignore]
      public ICollection<AccountancyHp> AccountancyHps { get; private set; }
      [Ignore]
      public ICollection<AccountancyUserRight> AccountancyUserRights { get; private set; }
      [Ignore]
      public ICollection<Account> Accounts { get; private set; }
		#endregion Properties
		#region IStructuredEntity
      /// <summary>
      /// Gets the navigations collections.
      /// </summary>
      /// <value>The navigations collections.</value>
      protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections
      {
         get
         {
            // The order here is the order in which the base class walks the child collections.
            return new IEnumerable<IStructuredEntity>[] { Assets, FiscalYears, AccountancyHps, AccountancyUserRights, Accounts };
         }
      }

      /// <summary>
      /// Gets the navigation properties.
      /// </summary>
      /// <value>The navigation properties.</value>
      protected override IEnumerable<NavigationProperty> NavigationProperties
      {
         get
         {
            // The accountancy has no parent reference of its own. It only owns child collections.
            return new NavigationProperty[0];
         }
      }
      #endregion IStructuredEntity

	   #region IMedicalEntity
      /// <summary>
      /// Gets the identifier.
      /// </summary>
      /// <value>The identifier.</value>
      [Ignore]
      public override Guid Id
      {
         // Id is a view over AccountancyId, so changing either one changes the other. It is
         // ignored as a column to avoid storing the value twice.
         get
         {
            return this.AccountancyId;
         }
         set
         {
            this.AccountancyId = value;
         }
      }
      /// <summary>
      /// Gets the time stamp.
      /// </summary>
      /// <value>The time stamp.</value>
      [Ignore]
      public override System.DateTime TimeStamp
      {
         get
         {
            return this.AccountancyDt;
         }
         set
         {
            this.AccountancyDt = value;
         }
      }
      /// <summary>
      /// Gets the time stamp datas.
      /// </summary>
      /// <value>The time stamp datas.</value>
      [Ignore]
      public override byte[] TimeStampDatas
      {
         get
         {
            return this.AccountancyTs;
         }
         set
         {
            this.AccountancyTs = value;
         }
      }
      /// <summary>
      /// Gets the User stamp.
      /// </summary>
      /// <value>The User stamp.</value>
      [Ignore]
      public override Guid UserStamp
      {
         get
         {
            return this.AccountancyUs;
         }
         set
         {
            this.AccountancyUs = value;
         }
      }
      /// <summary>
      /// Gets a value indicating whether this instance contains health data.
      /// </summary>
      /// <value><c>true</c> if this instance contains health data; otherwise, <c>false</c>.</value>
      [Ignore]
      public override bool ContainsHealthData
      {
         get
         {
            // Always false, so this record is never treated as holding health data whatever its
            // fields contain.
            return (false);
         }
      }
      /// <summary>
      /// Gets the type of the medical.
      /// </summary>
      /// <value>The type of the medical.</value>
      [Ignore]
      public override eMedicalType MedicalType
      {
         get
         {
            return eMedicalType.Accountancy;
         }
      }
	   #endregion IMedicalEntity
   }
}
