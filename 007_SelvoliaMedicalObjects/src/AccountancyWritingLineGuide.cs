using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Newtonsoft.Json;

#if !WM
using Selvolia.Data.Entity;
using System.Collections.Generic;
#endif

#if STANDALONE_CLIENT
using SQLite;
#endif

namespace Selvolia.Medical.Objects
{
	/// <summary>
	/// AccountancyWritingLineGuide entity partial class, used this class to complement wizard generated entity class
	/// </summary>
	#if STANDALONE_CLIENT
	[global::SQLite.Table("AccountancyWritingLineGuide")]
	#endif
	public partial class AccountancyWritingLineGuide : EvbeTecMobileObject<AccountancyWritingLineGuide>
    {
		#region CTor/DTor

		/// <summary>
		/// Default ctor
		/// </summary>
		public AccountancyWritingLineGuide() : base()
		{
            InitPartial();
		}

		/// <summary>
		/// Copy Ctor
		/// </summary>
		public AccountancyWritingLineGuide(AccountancyWritingLineGuide _rhs) : this()
		{			
			AccountancyWritingLineGuideId = _rhs.AccountancyWritingLineGuideId;            
            if((AccountancyWritingLineGuideTs == null && _rhs.AccountancyWritingLineGuideTs != null) ||
               (AccountancyWritingLineGuideTs != null && _rhs.AccountancyWritingLineGuideTs == null))
            {
                AccountancyWritingLineGuideTs = _rhs.AccountancyWritingLineGuideTs;
            }
            else if((_rhs.AccountancyWritingLineGuideTs != null) && (AccountancyWritingLineGuideTs != null) && (!AccountancyWritingLineGuideTs.SequenceEqual(_rhs.AccountancyWritingLineGuideTs)))
            {
                AccountancyWritingLineGuideTs = _rhs.AccountancyWritingLineGuideTs;
            }
			AccountancyWritingLineGuideUs = _rhs.AccountancyWritingLineGuideUs;
			AccountancyWritingLineGuideDt = _rhs.AccountancyWritingLineGuideDt;
			AccountancyWritingGuideId = _rhs.AccountancyWritingGuideId;
			LineNumber = _rhs.LineNumber;
			Entitled = _rhs.Entitled;
			FiscalYearAccountId = _rhs.FiscalYearAccountId;
			DebitAmount = _rhs.DebitAmount;
			CreditAmount = _rhs.CreditAmount;			
		}	
		#endregion

		#region Public methods

		/// <summary>
		/// Can be used by clients to detect updates between the current object and a more recent one
		/// </summary>
		public override bool IsSame(AccountancyWritingLineGuide _rhs, bool _includeMedicalProperties)
		{
			if(!base.IsSame(_rhs, _includeMedicalProperties))
				return false;

			if (_includeMedicalProperties)
			{
				if (this.AccountancyWritingLineGuideId != _rhs.AccountancyWritingLineGuideId)
					return false;
	            if ((this.AccountancyWritingLineGuideTs == null && _rhs.AccountancyWritingLineGuideTs != null) ||
	            	(this.AccountancyWritingLineGuideTs != null && _rhs.AccountancyWritingLineGuideTs == null))
	            {
	                return false;
	            }
	            else if((_rhs.AccountancyWritingLineGuideTs != null) && (this.AccountancyWritingLineGuideTs != null) && (!this.AccountancyWritingLineGuideTs.SequenceEqual(_rhs.AccountancyWritingLineGuideTs)))
	            {
	                return false;
	            }
				if (this.AccountancyWritingLineGuideUs != _rhs.AccountancyWritingLineGuideUs)
					return false;			
				if (this.AccountancyWritingLineGuideDt.AddMilliseconds(-this.AccountancyWritingLineGuideDt.Millisecond) != _rhs.AccountancyWritingLineGuideDt.AddMilliseconds(-_rhs.AccountancyWritingLineGuideDt.Millisecond))
					return false;
			}
			if (this.AccountancyWritingGuideId != _rhs.AccountancyWritingGuideId)
				return false;
			if (this.LineNumber != _rhs.LineNumber)
				return false;
			if (this.Entitled != _rhs.Entitled)
				return false;
			if (this.FiscalYearAccountId != _rhs.FiscalYearAccountId)
				return false;
			if (this.DebitAmount != _rhs.DebitAmount)
				return false;
			if (this.CreditAmount != _rhs.CreditAmount)
				return false;			

			return true;
		}
		#endregion

		#region public Properties, for strongly typed navigation properties through Dto's simple properties

		/// <summary>
		/// Get or Set the AccountancyWritingLineGuide primary key value
		///<para/> Notes for controllers : Do not use this accessor, controllers are in charge only of setting and retrieving simple and navigation properties through generated controls and window components
		/// </summary>
		public Guid AccountancyWritingLineGuideId { get; set; }
			
		/// <summary>
		///  Get or Set the AccountancyWritingLineGuideTs object change local version
		///<para/> Used by rules and framework internally :  Inheritors wishing to take into account the TimeStampDatas object change should Do not use this accessor, rules are in charge of copying and detect changes through DeepCopy() and IsSame() method
		///<para/> Not suitable for local versioning on device - EF7 issue HasConcurrencyToken no more supported -
		/// </summary>
		public byte[] AccountancyWritingLineGuideTs { get; set; }
			
		/// <summary>
		/// Get or Set the AccountancyWritingLineGuide object change local version
		/// </summary>
		/// <remarks>
		/// <para/> Used by rules and framework internally : Do not use this accessor, rules are in charge of copying and detect changes thanks to framework sevices
		/// </remarks>
		public Guid AccountancyWritingLineGuideUs { get; set; }

		/// <summary>
		/// Get or Set the AccountancyWritingLineGuide timestamp (dates at which object changes are recorded)
		/// </summary>
		/// <remarks>
		/// <para/> Used by rules and framework internally : Do not use this accessor, rules are in charge of  copying and detect changes thanks to framework sevices
		/// </remarks>
		public DateTime AccountancyWritingLineGuideDt { get; set; }


		/// <summary>
		///  Get or Set the AccountancyWritingGuide foreign key
		/// </summary>
		/// <remarks>
		/// <para/> Getter and setter should not be used for AccountancyWritingGuide relationship retrieval and manipulation
		/// Navigation property setter should be called for updates
		/// Call CollectionDto.GetNavigationProperty<TEntityType>("AccountancyWritingGuide") if really needed  
		/// To be able to use a lambda expression for nested query and modifications, see FirstOrDefault methods of navigation properties collections
		/// <para/> Mapped properties are internally used by the serialization/deserialization engine to retrieve navigation properties through services
		///<para>Hypermedia-driven endpoint AccountancyWritingLineGuide/GenericRelationship/{id}/AccountancyWritingGuide</para>
		///<para>Hypermedia-driven endpoint AccountancyWritingLineGuide/AccountancyWritingGuide/{id}</para>
		/// </remarks>		
		public Guid AccountancyWritingGuideId { get; set; }		

		/// <summary>
		/// Get or Set the LineNumber scalar property
		/// </summary>
		/// <remarks>
		/// <para/> Mapped properties are internally used by the serialization/deserialization engine
		/// </remarks>
		public short LineNumber { get; set; }

		/// <summary>
		/// Get or Set the Entitled scalar property
		/// </summary>
		/// <remarks>
		/// <para/> Mapped properties are internally used by the serialization/deserialization engine
		/// </remarks>
		[DisplayFormat(ConvertEmptyStringToNull = false)]
		public string Entitled { get; set; }

		/// <summary>
		///  Get or Set the FiscalYearAccount foreign key
		/// </summary>
		/// <remarks>
		/// <para/> Getter and setter should not be used for FiscalYearAccount relationship retrieval and manipulation
		/// Navigation property setter should be called for updates
		/// Call CollectionDto.GetNavigationProperty<TEntityType>("FiscalYearAccount") if really needed  
		/// To be able to use a lambda expression for nested query and modifications, see FirstOrDefault methods of navigation properties collections
		/// <para/> Mapped properties are internally used by the serialization/deserialization engine to retrieve navigation properties through services
		///<para>Hypermedia-driven endpoint AccountancyWritingLineGuide/GenericRelationship/{id}/FiscalYearAccount</para>
		///<para>Hypermedia-driven endpoint AccountancyWritingLineGuide/FiscalYearAccount/{id}</para>
		/// </remarks>		
		public Guid? FiscalYearAccountId { get; set; }		

		/// <summary>
		/// Get or Set the DebitAmount scalar property
		/// </summary>
		/// <remarks>
		/// <para/> Mapped properties are internally used by the serialization/deserialization engine
		/// </remarks>
		public decimal? DebitAmount { get; set; }

		/// <summary>
		/// Get or Set the CreditAmount scalar property
		/// </summary>
		/// <remarks>
		/// <para/> Mapped properties are internally used by the serialization/deserialization engine
		/// </remarks>
		public decimal? CreditAmount { get; set; }
		
		/// <summary>
		/// Get or Set the AccountancyWritingGuide navigation property
		/// </summary>
		/// <remarks>
		/// <para/> Stubs are provided for serialization and deserialization and should not be used as dataset for database updates
		/// <para/> Hypermedia-driven endpoint AccountancyWritingLineGuide/AccountancyWritingGuide/{id}	     
		/// </remarks>
#if STANDALONE_CLIENT
		[global::SQLite.Ignore]
#endif
		public AccountancyWritingGuide AccountancyWritingGuide { get; set; }

		/// <summary>
		/// Get or Set the FiscalYearAccount navigation property
		/// </summary>
		/// <remarks>
		/// <para/> Stubs are provided for serialization and deserialization and should not be used as dataset for database updates
		/// <para/> Hypermedia-driven endpoint AccountancyWritingLineGuide/FiscalYearAccount/{id}	     
		/// </remarks>
#if STANDALONE_CLIENT
		[global::SQLite.Ignore]
#endif
		public FiscalYearAccount FiscalYearAccount { get; set; }
		#endregion
		#region Private methods

		/// <summary>
		/// Initialization partial method to be implemented by inheritors for a specific CTor behavior
		/// </summary>
		partial void InitPartial();

		/// <summary>
		/// Dto copy method
		/// </summary>
		/// <remarks> 
		/// <para/> Used by rules and framework internally. 
		/// <para/> Rules are in charge of calling InitWith() method at updates, to ensure supported extensions behavior and controller updates
		/// </remarks> 
		protected override bool InitWith(AccountancyWritingLineGuide _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges)
		{
			var retValue = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);
			if(_includeMedicalProperties)
			{
				if(this.AccountancyWritingLineGuideId != _rhs.AccountancyWritingLineGuideId) {
					AccountancyWritingLineGuideId = _rhs.AccountancyWritingLineGuideId;
					retValue = true;
				}
	            if((this.AccountancyWritingLineGuideTs == null && _rhs.AccountancyWritingLineGuideTs != null) ||
	               (this.AccountancyWritingLineGuideTs != null && _rhs.AccountancyWritingLineGuideTs == null))
	            {
	                AccountancyWritingLineGuideTs = _rhs.AccountancyWritingLineGuideTs;
		            retValue |= _includeTimeStampChanges;
	            }
	            else if((_rhs.AccountancyWritingLineGuideTs != null) && (this.AccountancyWritingLineGuideTs != null) && (!this.AccountancyWritingLineGuideTs.SequenceEqual(_rhs.AccountancyWritingLineGuideTs)))
	            {
	                AccountancyWritingLineGuideTs = _rhs.AccountancyWritingLineGuideTs;
		            retValue |= _includeTimeStampChanges;
	            }
				if(this.AccountancyWritingLineGuideUs != _rhs.AccountancyWritingLineGuideUs &&
					_rhs.AccountancyWritingLineGuideUs != Guid.Empty) {
					AccountancyWritingLineGuideUs = _rhs.AccountancyWritingLineGuideUs;
					retValue = true;
				}
				if(this.AccountancyWritingLineGuideDt.AddMilliseconds(-this.AccountancyWritingLineGuideDt.Millisecond) != _rhs.AccountancyWritingLineGuideDt.AddMilliseconds(-_rhs.AccountancyWritingLineGuideDt.Millisecond)) {
					AccountancyWritingLineGuideDt = _rhs.AccountancyWritingLineGuideDt;
					retValue = true;
				}
			}
			if(this.AccountancyWritingGuideId != _rhs.AccountancyWritingGuideId) {
			AccountancyWritingGuideId = _rhs.AccountancyWritingGuideId;
				retValue = true;
			}
			if(this.LineNumber != _rhs.LineNumber) {
			LineNumber = _rhs.LineNumber;
				retValue = true;
			}
			if(this.Entitled != _rhs.Entitled) {
			Entitled = _rhs.Entitled;
				retValue = true;
			}
			if(this.FiscalYearAccountId != _rhs.FiscalYearAccountId) {
			FiscalYearAccountId = _rhs.FiscalYearAccountId;
				retValue = true;
			}
			if(this.DebitAmount != _rhs.DebitAmount) {
			DebitAmount = _rhs.DebitAmount;
				retValue = true;
			}
			if(this.CreditAmount != _rhs.CreditAmount) {
			CreditAmount = _rhs.CreditAmount;
				retValue = true;
			}
			if(_includeNavigationProperties)
			{
				retValue = true;
				this.AccountancyWritingGuide = _rhs.AccountancyWritingGuide;
				this.FiscalYearAccount = _rhs.FiscalYearAccount;
			}
			return retValue;
		}

		/// <summary>
		/// Merge method
		/// </summary>
		/// <remarks>
		/// <para/> Merge of the "this" and _updatedEntity, to take into account __historycalEntity
		/// </remarks>
		protected override void Merge(AccountancyWritingLineGuide _historycalEntity,AccountancyWritingLineGuide _updatedEntity, AccountancyWritingLineGuide _editedEntity)
		{
			base.Merge(_historycalEntity, _updatedEntity, _editedEntity);
			if(_historycalEntity.AccountancyWritingGuideId != _editedEntity.AccountancyWritingGuideId ){
				if(_historycalEntity.AccountancyWritingGuideId == _updatedEntity.AccountancyWritingGuideId )
					AccountancyWritingGuideId = _editedEntity.AccountancyWritingGuideId;
				else
					AccountancyWritingGuideId = _updatedEntity.AccountancyWritingGuideId;
			}
			else
				AccountancyWritingGuideId = _updatedEntity.AccountancyWritingGuideId;
			if(_historycalEntity.LineNumber != _editedEntity.LineNumber ){
				if(_historycalEntity.LineNumber == _updatedEntity.LineNumber )
					LineNumber = _editedEntity.LineNumber;
				else
					LineNumber = _updatedEntity.LineNumber;
			}
			else
				LineNumber = _updatedEntity.LineNumber;
			if(_historycalEntity.Entitled != _editedEntity.Entitled ){
				if(_historycalEntity.Entitled == _updatedEntity.Entitled )
					Entitled = _editedEntity.Entitled;
				else
					Entitled = _updatedEntity.Entitled;
			}
			else
				Entitled = _updatedEntity.Entitled;
			if(_historycalEntity.FiscalYearAccountId != _editedEntity.FiscalYearAccountId ){
				if(_historycalEntity.FiscalYearAccountId == _updatedEntity.FiscalYearAccountId )
					FiscalYearAccountId = _editedEntity.FiscalYearAccountId;
				else
					FiscalYearAccountId = _updatedEntity.FiscalYearAccountId;
			}
			else
				FiscalYearAccountId = _updatedEntity.FiscalYearAccountId;
			if(_historycalEntity.DebitAmount != _editedEntity.DebitAmount ){
				if(_historycalEntity.DebitAmount == _updatedEntity.DebitAmount )
					DebitAmount = _editedEntity.DebitAmount;
				else
					DebitAmount = _updatedEntity.DebitAmount;
			}
			else
				DebitAmount = _updatedEntity.DebitAmount;
			if(_historycalEntity.CreditAmount != _editedEntity.CreditAmount ){
				if(_historycalEntity.CreditAmount == _updatedEntity.CreditAmount )
					CreditAmount = _editedEntity.CreditAmount;
				else
					CreditAmount = _updatedEntity.CreditAmount;
			}
			else
				CreditAmount = _updatedEntity.CreditAmount;
		}
		#endregion

		#region Navigation Properties configuration
#region IMobileObject interface

#if STANDALONE_CLIENT
		[global::SQLite.Ignore]
#endif
		public override System.Guid Id { get { return AccountancyWritingLineGuideId; } set { AccountancyWritingLineGuideId = value; } }

#if STANDALONE_CLIENT
		[global::SQLite.Ignore]
#endif
		public override System.DateTime TimeStamp { get { return AccountancyWritingLineGuideDt; } set { AccountancyWritingLineGuideDt = value; } }

#if STANDALONE_CLIENT
		[global::SQLite.Ignore]
#endif
		public override byte[] TimeStampDatas { get { return AccountancyWritingLineGuideTs; } set { AccountancyWritingLineGuideTs = value; } }

#if STANDALONE_CLIENT
		[global::SQLite.Ignore]
#endif
		public  override System.Guid UserStamp { get { return AccountancyWritingLineGuideUs; } set { AccountancyWritingLineGuideUs = value; } }

#if STANDALONE_CLIENT
		[global::SQLite.Ignore]
#endif
		public override bool ContainsHealthData
	    {
	        get { return false; }
	    }

#if STANDALONE_CLIENT
		[global::SQLite.Ignore]
#endif
		public override eMedicalType MedicalType
	    {
	        get { return eMedicalType.AccountancyWritingLineGuide; }
	    }
#endregion
#if !WM
#region NavigationCollections
		//Config for navigation collections
		protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections
		{
			get
			{
				return new List<IEnumerable<IStructuredEntity>>{};
			}
		}
#endregion
#region NavigationProperties
		//Config for navigation properties		
		protected override IEnumerable<NavigationProperty> NavigationProperties
		{
			get { return new List<NavigationProperty> {  
				new NavigationProperty(
					e => this.AccountancyWritingGuide = (AccountancyWritingGuide) e,
					() => this.AccountancyWritingGuide,
					id => AccountancyWritingGuideId = id),
				new NavigationProperty(
					e => this.FiscalYearAccount = (FiscalYearAccount) e,
					() => this.FiscalYearAccount,
					id => FiscalYearAccountId = id)
				}; 
			}
		} 
#endregion
#endif
		#endregion
	}
}
