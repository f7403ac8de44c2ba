#region using
using Selvolia.Data.Entity;
using Newtonsoft.Json;
using Selvolia.Medical.Contract;
using System;
using System.Collections.Generic;
using System.Linq;
using SQLite;
#endregion using
namespace Selvolia.Medical.Objects
{
   /// <summary>
   /// Pour stockage dans la base de donnée Sqlite du Client.
   /// </summary>
   [Table("AccountancyHp")]
   public class AccountancyHp : EvbeTecMobileObject<AccountancyHp>
   {
      #region Constructors
      /// <summary>
      /// Initializes a new instance of the AccountancyHp class.
      /// </summary>
      public AccountancyHp()
      {
      }
      /// <summary>
      /// Intializes a new instance of the AccountancyHp class for deep cloning.
      /// </summary>
      public AccountancyHp(AccountancyHp _rhs) : this()
      {
         // Link record between an accountancy and an Hp. Only the stamps, the two foreign keys and
         // IntegrationMode are copied. The Accountancy and Hp references stay null in a clone.
         this.AccountancyHpId = _rhs.AccountancyHpId;
         // this.AccountancyHpTs is always null here, so the incoming array is simply shared.
         if (this.AccountancyHpTs == null && _rhs.AccountancyHpTs == null)
         {
         }
         else if (this.AccountancyHpTs == null && _rhs.AccountancyHpTs != null)
         {
            this.AccountancyHpTs = _rhs.AccountancyHpTs;
         }
         else if (this.AccountancyHpTs != null && _rhs.AccountancyHpTs == null)
         {
            this.AccountancyHpTs = _rhs.AccountancyHpTs;
         }
         else if (_rhs.AccountancyHpTs != null && this.AccountancyHpTs != null && !this.AccountancyHpTs.SequenceEqual(_rhs.AccountancyHpTs))
         {
            this.AccountancyHpTs = _rhs.AccountancyHpTs;
         }
         // The user stamp is copied even when it is Guid.Empty, unlike in InitWith.
         this.AccountancyHpUs = _rhs.AccountancyHpUs;
         this.AccountancyHpDt = _rhs.AccountancyHpDt;
         this.AccountancyId = _rhs.AccountancyId;
         this.HpId = _rhs.HpId;
         this.IntegrationMode = _rhs.IntegrationMode;
      }
	   #endregion Constructors
		#region Standard Methods
      /// <summary>
      /// Initialize this instance with the complete data from rhs.  
      /// Return true if any values in this changed as a result.
      /// </summary>
      protected override bool InitWith(AccountancyHp _rhs,
         bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges)
      {
         bool isSomethingChanged = base.InitWith(_rhs, 
            _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);
         if (_includeMedicalProperties)
         {
            if (this.AccountancyHpId != _rhs.AccountancyHpId)
            {
               this.AccountancyHpId = _rhs.AccountancyHpId;
               isSomethingChanged = true;
            }
            // A timestamp that differs is always taken, but it only marks the record as changed
            // when _includeTimeStampChanges is set.
            if (this.AccountancyHpTs == null && _rhs.AccountancyHpTs == null)
            {
            }
            else if (this.AccountancyHpTs == null && _rhs.AccountancyHpTs != null)
            {
               this.AccountancyHpTs = _rhs.AccountancyHpTs;
               isSomethingChanged |= _includeTimeStampChanges;
            }
            else if (this.AccountancyHpTs != null && _rhs.AccountancyHpTs == null)
            {
               this.AccountancyHpTs = _rhs.AccountancyHpTs;
               isSomethingChanged |= _includeTimeStampChanges;
            }
            else if (_rhs.AccountancyHpTs != null && this.AccountancyHpTs != null && !this.AccountancyHpTs.SequenceEqual(_rhs.AccountancyHpTs))
            {
               this.AccountancyHpTs = _rhs.AccountancyHpTs;
               isSomethingChanged |= _includeTimeStampChanges;
            }
            // An empty user stamp from _rhs never replaces a local one.
            if (this.AccountancyHpUs != _rhs.AccountancyHpUs && _rhs.AccountancyHpUs != Guid.Empty)
            {
               this.AccountancyHpUs = _rhs.AccountancyHpUs;
               isSomethingChanged = true;
            }
            // Dates are compared to the whole second. For example, 08:15:30.004 and 08:15:30.999
            // are equal, so the local value is kept.
            if (this.AccountancyHpDt.AddMilliseconds(-this.AccountancyHpDt.Millisecond) != _rhs.AccountancyHpDt.AddMilliseconds(-_rhs.AccountancyHpDt.Millisecond))
            {
               this.AccountancyHpDt = _rhs.AccountancyHpDt;
               isSomethingChanged = true;
            }
         }

         // The foreign keys are refreshed even without the medical properties, because they define
         // the link itself.
         if (this.AccountancyId != _rhs.AccountancyId)
         {
            this.AccountancyId = _rhs.AccountancyId;
            isSomethingChanged = true;
         }
         if (this.HpId != _rhs.HpId)
         {
            this.HpId = _rhs.HpId;
            isSomethingChanged = true;
         }
         if (this.IntegrationMode != _rhs.IntegrationMode)
         {
            this.IntegrationMode = _rhs.IntegrationMode;
            isSomethingChanged = true;
         }

         // The referenced objects are shared, not cloned, and this always reports a change. The
         // foreign keys are not re-read from the new references here.
         if (_includeNavigationProperties)
         {
            isSomethingChanged = true;
            this.Accountancy = _rhs.Accountancy;
            this.Hp = _rhs.Hp;
         }
         return (isSomethingChanged);
      }
      /// <summary>
      /// Merge the 'same' rules of historyical, updated and edited entities into this entity (where and if useful).
      /// </summary>
      protected override void Merge(AccountancyHp _historycalEntity, AccountancyHp _updatedEntity, AccountancyHp _editedEntity)
      {
         base.Merge(_historycalEntity, _updatedEntity, _editedEntity);
         // The foreign keys follow the same three-way rule as the other fields. A relink made
         // offline survives only if the server left that key unchanged since the historical copy.
         // Otherwise the server key wins.
         if (_historycalEntity.AccountancyId != _editedEntity.AccountancyId)
         {
            if (_historycalEntity.AccountancyId == _updatedEntity.AccountancyId)
               this.AccountancyId = _editedEntity.AccountancyId;
            else // les deux ont évolué de façon différente
               this.AccountancyId = _updatedEntity.AccountancyId; // last Update win
         }
         else // pas de modif de l'utilisateur -> on prend ce qui existe déjà
            this.AccountancyId = _updatedEntity.AccountancyId;
         if (_historycalEntity.HpId != _editedEntity.HpId)
         {
            if (_historycalEntity.HpId == _updatedEntity.HpId)
               this.HpId = _editedEntity.HpId;
            else // les deux ont évolué de façon différente
               this.HpId = _updatedEntity.HpId; // last Update win
         }
         else // pas de modif de l'utilisateur -> on prend ce qui existe déjà
            this.HpId = _updatedEntity.HpId;
         // Example: historical A, edited B, updated A gives B. With updated C, the result is C.
         if (_historycalEntity.IntegrationMode != _editedEntity.IntegrationMode)
         {
            if (_historycalEntity.IntegrationMode == _updatedEntity.IntegrationMode)
               this.IntegrationMode = _editedEntity.IntegrationMode;
            else // les deux ont évolué de façon différente
               this.IntegrationMode = _updatedEntity.IntegrationMode; // last Update win
         }
         else // pas de modif de l'utilisateur -> on prend ce qui existe déjà
            this.IntegrationMode = _updatedEntity.IntegrationMode;
      }
      /// <summary>
      /// Return true if _rhs is functionnaly the same (without looking at referential integrity) than the current object.
      /// Note that row ids are checked with medical data only
      /// </summary>
      public override bool IsSame(AccountancyHp _rhs, bool _includeMedicalProperties)
      {
         // The user stamp is compared strictly here, including Guid.Empty, so IsSame can be false
         // where InitWith would change nothing.
         if (!base.IsSame(_rhs, _includeMedicalProperties))
            return (false);
         if (_includeMedicalProperties)
         {
            if (this.AccountancyHpId != _rhs.AccountancyHpId)
               return (false);
            if (this.AccountancyHpTs == null && _rhs.AccountancyHpTs == null)
            {
            }
            else if (this.AccountancyHpTs == null && _rhs.AccountancyHpTs != null)
            {
               return (false);
            }
            else if (this.AccountancyHpTs != null && _rhs.AccountancyHpTs == null)
            {
               return (false);
            }
            else if (_rhs.AccountancyHpTs != null && this.AccountancyHpTs != null && !this.AccountancyHpTs.SequenceEqual(_rhs.AccountancyHpTs))
            {
               return (false);
            }
            if (this.AccountancyHpUs != _rhs.AccountancyHpUs)
               return (false);
            if (this.AccountancyHpDt.AddMilliseconds(-this.AccountancyHpDt.Millisecond) != _rhs.AccountancyHpDt.AddMilliseconds(-_rhs.AccountancyHpDt.Millisecond))
               return (false);
         }
         // The referenced objects are not compared, only their ids.
         if (this.AccountancyId != _rhs.AccountancyId)
            return (false);
         if (this.HpId != _rhs.HpId)
            return (false);
         if (this.IntegrationMode != _rhs.IntegrationMode)
            return (false);
         return (true);
      }
      #endregion Standard Methods
      #region Properties
      public System.Guid AccountancyHpId { get; set; }
      public byte[] AccountancyHpTs { get; set; }
      public System.Guid AccountancyHpUs { get; set; }
      public System.DateTime AccountancyHpDt { get; set; }

      public System.Guid AccountancyId { get; set; }
      public System.Guid HpId { get; set; }
      public eIntegrationMode IntegrationMode { get; set; }
		/// <summary>
		/// References are not stored as columns. Only AccountancyId and HpId are persisted.
		/// </summary>
		[Ignore]
      public Accountancy Accountancy { get; set; }
      [Ignore]
      public Hp Hp { get; set; }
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
            // A link record has no child collections.
            return new IEnumerable<IStructuredEntity>[] { };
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
            // Each entry lets the base class set the reference, read it, and write the matching
            // foreign key. The setters cast, so assigning an object of the wrong type throws.
            return new NavigationProperty[]
            {
               new NavigationProperty( e => this.Accountancy = (Accountancy)e, () => this.Accountancy , id => this.AccountancyId = id),
               new NavigationProperty( e => this.Hp = (Hp)e, () => this.Hp , id => this.HpId = id)
            };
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
         get
         {
            return this.AccountancyHpId;
         }
         set
         {
            this.AccountancyHpId = value;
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
            return this.AccountancyHpDt;
         }
         set
         {
            this.AccountancyHpDt = value;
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
            return this.AccountancyHpTs;
         }
         set
         {
            this.AccountancyHpTs = value;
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
            return this.AccountancyHpUs;
         }
         set
         {
            this.AccountancyHpUs = value;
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
            return eMedicalType.AccountancyHp;
         }
      }
      #endregion IMedicalEntity
	}
}
