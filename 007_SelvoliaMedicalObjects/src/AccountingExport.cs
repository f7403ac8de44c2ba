using System;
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
	/// AccountingExport entity partial class, used this class to complement wizard generated entity class
	/// </summary>
	#if STANDALONE_CLIENT
	[global::SQLite.Table("AccountingExport")]
	#endif
	public partial class AccountingExport : EvbeTecMobileObject<AccountingExport>
    {
		#region CTor/DTor

		/// <summary>
		/// Default ctor
		/// </summary>
		public AccountingExport() : base()
		{
			ExportDate = new DateTime(1899, 12, 31);
			AccountingDate = new DateTime(1899, 12, 31);
			Invoices = new HashSet<Invoice>();
			Deposits = new HashSet<Deposit>();
			WritingLines = new HashSet<WritingLine>();
            InitPartial();
		}

		/// <summary>
		/// Copy Ctor
		/// </summary>
		public AccountingExport(AccountingExport _rhs) : this()
		{			
			AccountingExportId = _rhs.AccountingExportId;            
            if((AccountingExportTs == null && _rhs.AccountingExportTs != null) ||
               (AccountingExportTs != null && _rhs.AccountingExportTs == null))
            {
                AccountingExportTs = _rhs.AccountingExportTs;
            }
            else if((_rhs.AccountingExportTs != null) && (AccountingExportTs != null) && (!AccountingExportTs.SequenceEqual(_rhs.AccountingExportTs)))
            {
                AccountingExportTs = _rhs.AccountingExportTs;
            }
			AccountingExportUs = _rhs.AccountingExportUs;
			AccountingExportDt = _rhs.AccountingExportDt;
			ExportInvoice = _rhs.ExportInvoice;
			ExportPayment = _rhs.ExportPayment;
			ExportDate = _rhs.ExportDate;
			AccountingDate = _rhs.AccountingDate;			
		}	
		#endregion

		#region Public methods

		/// <summary>
		/// Can be used by clients to detect updates between the current object and a more recent one
		/// </summary>
		public override bool IsSame(AccountingExport _rhs, bool _includeMedicalProperties)
		{
			if(!base.IsSame(_rhs, _includeMedicalProperties))
				return false;

			if (_includeMedicalProperties)
			{
				if (this.AccountingExportId != _rhs.AccountingExportId)
					return false;
	            if ((this.AccountingExportTs == null && _rhs.AccountingExportTs != null) ||
	            	(this.AccountingExportTs != null && _rhs.AccountingExportTs == null))
	            {
	                return false;
	            }
	            else if((_rhs.AccountingExportTs != null) && (this.AccountingExportTs != null) && (!this.AccountingExportTs.SequenceEqual(_rhs.AccountingExportTs)))
	            {
	                return false;
	            }
				if (this.AccountingExportUs != _rhs.AccountingExportUs)
					return false;			
				if (this.AccountingExportDt.AddMilliseconds(-this.AccountingExportDt.Millisecond) != _rhs.AccountingExportDt.AddMilliseconds(-_rhs.AccountingExportDt.Millisecond))
					return false;
			}
			if (this.ExportInvoice != _rhs.ExportInvoice)
				return false;
			if (this.ExportPayment != _rhs.ExportPayment)
				return false;
			if (this.ExportDate.AddMilliseconds(-this.ExportDate.Millisecond) != _rhs.ExportDate.AddMilliseconds(-_rhs.ExportDate.Millisecond))
				return false;
			if (this.AccountingDate.AddMilliseconds(-this.AccountingDate.Millisecond) != _rhs.AccountingDate.AddMilliseconds(-_rhs.AccountingDate.Millisecond))
				return false;			

			return true;
		}
		#endregion

		#region public Properties, for strongly typed navigation properties through Dto's simple properties

		/// <summary>
		/// Get or Set the AccountingExport primary key value
		///<para/> Notes for controllers : Do not use this accessor, controllers are in charge only of setting and retrieving simple and navigation properties through generated controls and window components
		/// </summary>
		public Guid AccountingExportId { get; set; }
			
		/// <summary>
		///  Get or Set the AccountingExportTs object change local version
		///<para/> Used by rules and framework internally :  Inheritors wishing to take into account the TimeStampDatas object change should Do not use this accessor, rules are in charge of copying and detect changes through DeepCopy() and IsSame() method
		///<para/> Not suitable for local versioning on device - EF7 issue HasConcurrencyToken no more supported -
		/// </summary>
		public byte[] AccountingExportTs { get; set; }
			
		/// <summary>
		/// Get or Set the AccountingExport object change local version
		/// </summary>
		/// <remarks>
		/// <para/> Used by rules and framework internally : Do not use this accessor, rules are in charge of copying and detect changes thanks to framework sevices
		/// </remarks>
		public Guid AccountingExportUs { get; set; }

		/// <summary>
		/// Get or Set the AccountingExport timestamp (dates at which object changes are recorded)
		/// </summary>
		/// <remarks>
		/// <para/> Used by rules and framework internally : Do not use this accessor, rules are in charge of  copying and detect changes thanks to framework sevices
		/// </remarks>
		public DateTime AccountingExportDt { get; set; }


		/// <summary>
		/// Get or Set the ExportInvoice scalar property
		/// </summary>
		/// <remarks>
		/// <para/> Mapped properties are internally used by the serialization/deserialization engine
		/// </remarks>
		public bool ExportInvoice { get; set; }

		/// <summary>
		/// Get or Set the ExportPayment scalar property
		/// </summary>
		/// <remarks>
		/// <para/> Mapped properties are internally used by the serialization/deserialization engine
		/// </remarks>
		public bool ExportPayment { get; set; }

		/// <summary>
		/// Get or Set the ExportDate scalar property
		/// </summary>
		/// <remarks>
		/// <para/> Mapped properties are internally used by the serialization/deserialization engine
		/// </remarks>
		public DateTime ExportDate { get; set; }

		/// <summary>
		/// Get or Set the AccountingDate scalar property
		/// </summary>
		/// <remarks>
		/// <para/> Mapped properties are internally used by the serialization/deserialization engine
		/// </remarks>
		public DateTime AccountingDate { get; set; }
		
		/// <summary>
		/// Get or Set the Invoices root entry collection
		/// </summary>		
		/// <remarks>
		/// <para/> Hypermedia-driven endpoint AccountingExport/GenericRelationship/{id}/Invoice	 
		/// </remarks>
#if STANDALONE_CLIENT
		[global::SQLite.Ignore]
#endif
		public System.Collections.Generic.ICollection<Invoice> Invoices {
			get;
			private set;
		}
		
		/// <summary>
		/// Get or Set the Deposits root entry collection
		/// </summary>		
		/// <remarks>
		/// <para/> Hypermedia-driven endpoint AccountingExport/GenericRelationship/{id}/Deposit	 
		/// </remarks>
#if STANDALONE_CLIENT
		[global::SQLite.Ignore]
#endif
		public System.Collections.Generic.ICollection<Deposit> Deposits {
			get;
			private set;
		}
		
		/// <summary>
		/// Get or Set the WritingLines root entry collection
		/// </summary>		
		/// <remarks>
		/// <para/> Hypermedia-driven endpoint AccountingExport/GenericRelationship/{id}/WritingLine	 
		/// </remarks>
#if STANDALONE_CLIENT
		[global::SQLite.Ignore]
#endif
		public System.Collections.Generic.ICollection<WritingLine> WritingLines {
			get;
			private set;
		}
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
		protected override bool InitWith(AccountingExport _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges)
		{
			var retValue = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);
			if(_includeMedicalProperties)
			{
				if(this.AccountingExportId != _rhs.AccountingExportId) {
					AccountingExportId = _rhs.AccountingExportId;
					retValue = true;
				}
	            if((this.AccountingExportTs == null && _rhs.AccountingExportTs != null) ||
	               (this.AccountingExportTs != null && _rhs.AccountingExportTs == null))
	            {
	                AccountingExportTs = _rhs.AccountingExportTs;
		            retValue |= _includeTimeStampChanges;
	            }
	            else if((_rhs.AccountingExportTs != null) && (this.AccountingExportTs != null) && (!this.AccountingExportTs.SequenceEqual(_rhs.AccountingExportTs)))
	            {
	                AccountingExportTs = _rhs.AccountingExportTs;
		            retValue |= _includeTimeStampChanges;
	            }
				if(this.AccountingExportUs != _rhs.AccountingExportUs &&
					_rhs.AccountingExportUs != Guid.Empty) {
					AccountingExportUs = _rhs.AccountingExportUs;
					retValue = true;
				}
				if(this.AccountingExportDt.AddMilliseconds(-this.AccountingExportDt.Millisecond) != _rhs.AccountingExportDt.AddMilliseconds(-_rhs.AccountingExportDt.Millisecond)) {
					AccountingExportDt = _rhs.AccountingExportDt;
					retValue = true;
				}
			}
			if(this.ExportInvoice != _rhs.ExportInvoice) {
			ExportInvoice = _rhs.ExportInvoice;
				retValue = true;
			}
			if(this.ExportPayment != _rhs.ExportPayment) {
			ExportPayment = _rhs.ExportPayment;
				retValue = true;
			}
			if(this.ExportDate.AddMilliseconds(-this.ExportDate.Millisecond) != _rhs.ExportDate.AddMilliseconds(-_rhs.ExportDate.Millisecond)) {
			ExportDate = _rhs.ExportDate;
				retValue = true;
			}
			if(this.AccountingDate.AddMilliseconds(-this.AccountingDate.Millisecond) != _rhs.AccountingDate.AddMilliseconds(-_rhs.AccountingDate.Millisecond)) {
			AccountingDate = _rhs.AccountingDate;
				retValue = true;
			}
			if(_includeNavigationProperties)
			{
				retValue = true;
				Invoices = _rhs.Invoices;
				Deposits = _rhs.Deposits;
				WritingLines = _rhs.WritingLines;
			}
			return retValue;
		}

		/// <summary>
		/// Merge method
		/// </summary>
		/// <remarks>
		/// <para/> Merge of the "this" and _updatedEntity, to take into account __historycalEntity
		/// </remarks>
		protected override void Merge(AccountingExport _historycalEntity,AccountingExport _updatedEntity, AccountingExport _editedEntity)
		{
			base.Merge(_historycalEntity, _updatedEntity, _editedEntity);
			if(_historycalEntity.ExportInvoice != _editedEntity.ExportInvoice ){
				if(_historycalEntity.ExportInvoice == _updatedEntity.ExportInvoice )
					ExportInvoice = _editedEntity.ExportInvoice;
				else
					ExportInvoice = _updatedEntity.ExportInvoice;
			}
			else
				ExportInvoice = _updatedEntity.ExportInvoice;
			if(_historycalEntity.ExportPayment != _editedEntity.ExportPayment ){
				if(_historycalEntity.ExportPayment == _updatedEntity.ExportPayment )
					ExportPayment = _editedEntity.ExportPayment;
				else
					ExportPayment = _updatedEntity.ExportPayment;
			}
			else
				ExportPayment = _updatedEntity.ExportPayment;
			if(_historycalEntity.ExportDate != _editedEntity.ExportDate ){
				if(_historycalEntity.ExportDate == _updatedEntity.ExportDate )
					ExportDate = _editedEntity.ExportDate;
				else
					ExportDate = _updatedEntity.ExportDate;
			}
			else
				ExportDate = _updatedEntity.ExportDate;
			if(_historycalEntity.AccountingDate != _editedEntity.AccountingDate ){
				if(_historycalEntity.AccountingDate == _updatedEntity.AccountingDate )
					AccountingDate = _editedEntity.AccountingDate;
				else
					AccountingDate = _updatedEntity.AccountingDate;
			}
			else
				AccountingDate = _updatedEntity.AccountingDate;
		}
		#endregion

		#region Navigation Properties configuration
#region IMobileObject interface

#if STANDALONE_CLIENT
		[global::SQLite.Ignore]
#endif
		public override System.Guid Id { get { return AccountingExportId; } set { AccountingExportId = value; } }

#if STANDALONE_CLIENT
		[global::SQLite.Ignore]
#endif
		public override System.DateTime TimeStamp { get { return AccountingExportDt; } set { AccountingExportDt = value; } }

#if STANDALONE_CLIENT
		[global::SQLite.Ignore]
#endif
		public override byte[] TimeStampDatas { get { return AccountingExportTs; } set { AccountingExportTs = value; } }

#if STANDALONE_CLIENT
		[global::SQLite.Ignore]
#endif
		public  override System.Guid UserStamp { get { return AccountingExportUs; } set { AccountingExportUs = value; } }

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
	        get { return eMedicalType.Accounting; }
	    }
#endregion
#if !WM
#region NavigationCollections
		//Config for navigation collections
		protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections
		{
			get
			{
				return new List<IEnumerable<IStructuredEntity>>{								Invoices
,				Deposits
,				WritingLines
};
			}
		}
#endregion
#region NavigationProperties
		//Config for navigation properties		
		protected override IEnumerable<NavigationProperty> NavigationProperties
		{
			get { return new List<NavigationProperty> { }; }
		} 
#endregion
#endif
		#endregion
	}
}
