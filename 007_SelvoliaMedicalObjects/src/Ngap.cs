using System;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Selvolia.Data.Entity;
using SQLite;

namespace Selvolia.Medical.Objects
{
	[Table("Ngap")]
	public class Ngap : EvbeTecMobileObject<Ngap>
	{
		#region IStructuredEntity
		public override Guid Id
		{
			get { return NgapId; }
			set { NgapId = value; }
		}
		public override byte[] TimeStampDatas
		{
			get { return NgapTs; }
			set { NgapTs = value; }
		}
		
		public override DateTime TimeStamp
		{
			get { return NgapDt; }
			set { NgapDt = value; }
		}

		public override Guid UserStamp
		{
			get { return NgapUs; }
			set { NgapUs = value; }
		}
		public override eMedicalType MedicalType
		{
			get { return eMedicalType.Ngap; }
		}
	    #endregion

		public override bool ContainsHealthData
		{
			get { return false; }
		}

		/// <summary>
		/// Returns null when the list string is null. First throws when the list holds only
		/// separators or blanks, for example ";; ;".
		/// </summary>
		static public string GetDefaultAllowanceCode( string _allowanceCodeList )
		{
			string[] tab = ToAllowanceCodes( _allowanceCodeList );
            return tab?.First();
        }

		static public string[] ToAllowanceCodes( string _ngapAllowanceCodeList )
		{
			// Splits on ';' and drops empty or whitespace-only entries without trimming the
			// others. For example, "AMI; AIS;;" gives ["AMI", " AIS"]. A null input gives null
			// rather than an empty array.
			return _ngapAllowanceCodeList?.Split( new[] { ";" } ).Where( code => !string.IsNullOrWhiteSpace( code ) ).ToArray();
		}

		#region constructor
		public Ngap()
		{
			//Init Default valeur
			NgapName = "";
			// The collections are created empty so that code walking NavigationCollections never
			// meets null on a new instance.
			ParentNgapCouples = new HashSet< NgapCouple >();
			ChildNgapCouples = new HashSet< NgapCouple >();
			NgapRules = new HashSet< NgapRule >();
		}

		/// <summary>
		/// Copies only the sync columns and the basic descriptive columns. Billing columns such as
		/// Coefficient, Quantity and AllowanceCodeList are left at their defaults.
		/// </summary>
		public Ngap( Ngap _rhs )
			: this()
		{
			// After this() NgapTs is null, so the timestamp branch below just takes the source
			// array by reference.
			NgapId = _rhs.NgapId;
			if( ( NgapTs == null && _rhs.NgapTs != null ) || ( NgapTs != null && _rhs.NgapTs == null ) )
			{
				NgapTs = _rhs.NgapTs;
			}
			else if( _rhs.NgapTs != null && NgapTs != null && !NgapTs.SequenceEqual( _rhs.NgapTs ) )
			{
				NgapTs = _rhs.NgapTs;
			}
			NgapUs = _rhs.NgapUs;
			NgapDt = _rhs.NgapDt;
			NgapArticleId = _rhs.NgapArticleId;
			CreatedByUser = _rhs.CreatedByUser;
			SpecialityCode = _rhs.SpecialityCode;
			InvoicingGroupName = _rhs.InvoicingGroupName;
			NgapBaseOrder = _rhs.NgapBaseOrder;
			NgapName = _rhs.NgapName;
		}
		#endregion

		#region copy
		/// <summary>
		/// Only the columns listed here take part in change detection. A timestamp difference
		/// counts as a change only when _includeTimeStampChanges is set, and an empty source user
		/// stamp never replaces a local one.
		/// </summary>
		protected override bool InitWith( Ngap _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges )
		{
			bool changed = base.InitWith( _rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges );
			if( _includeMedicalProperties )
			{
				if( NgapId != _rhs.NgapId ) { NgapId = _rhs.NgapId; changed = true; }
				if( ( NgapTs == null && _rhs.NgapTs != null ) || ( NgapTs != null && _rhs.NgapTs == null ) )
				{
					this.NgapTs = _rhs.NgapTs;
					changed |= _includeTimeStampChanges;
				}
				else if( _rhs.NgapTs != null && NgapTs != null && !NgapTs.SequenceEqual( _rhs.NgapTs ) )
				{
					this.NgapTs = _rhs.NgapTs;
					changed |= _includeTimeStampChanges;
				}
				if( NgapUs != _rhs.NgapUs && _rhs.NgapUs != Guid.Empty ) { NgapUs = _rhs.NgapUs; changed = true; }
				if( NgapDt.AddMilliseconds( -NgapDt.Millisecond ) != _rhs.NgapDt.AddMilliseconds( -_rhs.NgapDt.Millisecond ) ) { NgapDt = _rhs.NgapDt; changed = true; }
			}
			if( NgapArticleId != _rhs.NgapArticleId ) { NgapArticleId = _rhs.NgapArticleId; changed = true; }
			if( CreatedByUser != _rhs.CreatedByUser ) { CreatedByUser = _rhs.CreatedByUser; changed = true; }
			if( SpecialityCode != _rhs.SpecialityCode ) { SpecialityCode = _rhs.SpecialityCode; changed = true; }
			if( InvoicingGroupName != _rhs.InvoicingGroupName ) { InvoicingGroupName = _rhs.InvoicingGroupName; changed = true; }
			if( NgapBaseOrder != _rhs.NgapBaseOrder ) { NgapBaseOrder = _rhs.NgapBaseOrder; changed = true; }
			if( NgapName != _rhs.NgapName ) { NgapName = _rhs.NgapName; changed = true; }
			// The navigation values are assigned by reference, so afterwards this instance and
			// _rhs share the same collection objects.
			if( _includeNavigationProperties )
			{
				changed = true;
				NgapArticle = _rhs.NgapArticle;
				ParentNgapCouples = _rhs.ParentNgapCouples;
				ChildNgapCouples = _rhs.ChildNgapCouples;
				NgapRules = _rhs.NgapRules;
			}
			return changed;
		}
		#endregion

		#region Merge
		/// <summary>
		/// Per column, a local edit survives only when the server value still equals the historical
		/// one. Otherwise the server value is taken, so the server wins whenever both sides
		/// changed.
		/// </summary>
		protected override void Merge( Ngap _historycalEntity, Ngap _updatedEntity, Ngap _editedEntity )
		{
			base.Merge( _historycalEntity, _updatedEntity, _editedEntity );
			//si les objets serveurs ou client. ont les mêmes état d'origine, on prend celui de client. qui a plus de chance de ne pas etre null
			if( _historycalEntity.NgapArticleId != _editedEntity.NgapArticleId )
			{
				//Si la valeur du serveur est statique, on prend celle du client.
				if( _historycalEntity.NgapArticleId == _updatedEntity.NgapArticleId )
					NgapArticleId = _editedEntity.NgapArticleId;
				//cas général, on prend celyu du serveur qui est déja valable.
				else
					NgapArticleId = _updatedEntity.NgapArticleId;
			}
			else
				NgapArticleId = _updatedEntity.NgapArticleId;
			//si les objets serveurs ou client. ont les mêmes état d'origine, on prend celui de client. qui a plus de chance de ne pas etre null
			if( _historycalEntity.CreatedByUser != _editedEntity.CreatedByUser )
			{
				//Si la valeur du serveur est statique, on prend celle du client.
				if( _historycalEntity.CreatedByUser == _updatedEntity.CreatedByUser )
					CreatedByUser = _editedEntity.CreatedByUser;
				//cas général, on prend celyu du serveur qui est déja valable.
				else
					CreatedByUser = _updatedEntity.CreatedByUser;
			}
			else
				CreatedByUser = _updatedEntity.CreatedByUser;
			//si les objets serveurs ou client. ont les mêmes état d'origine, on prend celui de client. qui a plus de chance de ne pas etre null
			if( _historycalEntity.SpecialityCode != _editedEntity.SpecialityCode )
			{
				//Si la valeur du serveur est statique, on prend celle du client.
				if( _historycalEntity.SpecialityCode == _updatedEntity.SpecialityCode )
					SpecialityCode = _editedEntity.SpecialityCode;
				//cas général, on prend celyu du serveur qui est déja valable.
				else
					SpecialityCode = _updatedEntity.SpecialityCode;
			}
			else
				SpecialityCode = _updatedEntity.SpecialityCode;
			//si les objets serveurs ou client. ont les mêmes état d'origine, on prend celui de client. qui a plus de chance de ne pas etre null
			if( _historycalEntity.InvoicingGroupName != _editedEntity.InvoicingGroupName )
			{
				//Si la valeur du serveur est statique, on prend celle du client.
				if( _historycalEntity.InvoicingGroupName == _updatedEntity.InvoicingGroupName )
					InvoicingGroupName = _editedEntity.InvoicingGroupName;
				//cas général, on prend celyu du serveur qui est déja valable.
				else
					InvoicingGroupName = _updatedEntity.InvoicingGroupName;
			}
			else
				InvoicingGroupName = _updatedEntity.InvoicingGroupName;
			//si les objets serveurs ou client. ont les mêmes état d'origine, on prend celui de client. qui a plus de chance de ne pas etre null
			if( _historycalEntity.NgapBaseOrder != _editedEntity.NgapBaseOrder )
			{
				//Si la valeur du serveur est statique, on prend celle du client.
				if( _historycalEntity.NgapBaseOrder == _updatedEntity.NgapBaseOrder )
					NgapBaseOrder = _editedEntity.NgapBaseOrder;
				//cas général, on prend celyu du serveur qui est déja valable.
				else
					NgapBaseOrder = _updatedEntity.NgapBaseOrder;
			}
			else
				NgapBaseOrder = _updatedEntity.NgapBaseOrder;
			//si les objets serveurs ou client. ont les mêmes état d'origine, on prend celui de client. qui a plus de chance de ne pas etre null
			if( _historycalEntity.NgapName != _editedEntity.NgapName )
			{
				//Si la valeur du serveur est statique, on prend celle du client.
				if( _historycalEntity.NgapName == _updatedEntity.NgapName )
					NgapName = _editedEntity.NgapName;
				//cas général, on prend celyu du serveur qui est déja valable.
				else
					NgapName = _updatedEntity.NgapName;
			}
			else
				NgapName = _updatedEntity.NgapName;
		}
		#endregion

		#region IsSame
		/// <summary>
		/// Compares the same column set that InitWith copies. Dates ignore their millisecond
		/// component, and timestamps match when both are null or hold equal bytes.
		/// </summary>
		public override bool IsSame( Ngap _rhs, bool _includeMedicalProperties )
		{
			if( !base.IsSame( _rhs, _includeMedicalProperties ) ) return false;
			if( _includeMedicalProperties )
			{
				if( NgapId != _rhs.NgapId ) return false;
				if( NgapTs == null && _rhs.NgapTs != null || NgapTs != null && _rhs.NgapTs == null ) return false;
				if( NgapTs != null && _rhs.NgapTs != null && !NgapTs.SequenceEqual( _rhs.NgapTs ) ) return false;
				if( NgapUs != _rhs.NgapUs ) return false;
				if( NgapDt.AddMilliseconds( -NgapDt.Millisecond ) != _rhs.NgapDt.AddMilliseconds( -_rhs.NgapDt.Millisecond ) ) return false;
			}
			if( NgapArticleId != _rhs.NgapArticleId ) return false;
			if( CreatedByUser != _rhs.CreatedByUser ) return false;
			if( SpecialityCode != _rhs.SpecialityCode ) return false;
			if( InvoicingGroupName != _rhs.InvoicingGroupName ) return false;
			if( NgapBaseOrder != _rhs.NgapBaseOrder ) return false;
			if( NgapName != _rhs.NgapName ) return false;
			return true;
		}
		#endregion

		#region Database columns
		/// <summary>
		///JSon mapping : NgapId <= id
		/// </summary>
		public Guid NgapId { get; set; }
		
		/// <summary>
		///JSon mapping : NgapTs <= ts
		/// </summary>
		public byte[] NgapTs { get; set; }
		
		/// <summary>
		///JSon mapping : NgapUs <= us
		/// </summary>
		public Guid NgapUs { get; set; }
		
		/// <summary>
		///JSon mapping : NgapDt <= dt
		/// </summary>
		public DateTime NgapDt { get; set; }
		
		/// <summary>
		///JSon mapping : NgapArticleId <= i
		/// </summary>
		public Guid? NgapArticleId { get; set; }
		
		/// <summary>
		///JSon mapping : CreatedByUser <= userDefined
		/// </summary>
		public bool CreatedByUser { get; set; }

		/// <summary>
		/// JSon mapping : SpecialityCode <=specialityCode
		/// </summary>
		public eSpecialityCode SpecialityCode { get; set; }

		/// <summary>
		///JSon mapping : InvoicingGroupName <= invoicingGroupName
		/// </summary>
		[DisplayFormat( ConvertEmptyStringToNull = false )]
		public string InvoicingGroupName { get; set; }
		
		/// <summary>
		///JSon mapping : NgapBaseOrder <= ngapOrder
		/// </summary>
		[DisplayFormat( ConvertEmptyStringToNull = false )]
		public string NgapBaseOrder { get; set; }
		
		/// <summary>
		///JSon mapping : NgapName <= name
		/// </summary>
		[DisplayFormat( ConvertEmptyStringToNull = false )]
		public string NgapName { get; set; }
		#endregion

		#region Property Navigation Property
		[Ignore]
		public NgapArticle NgapArticle { get; set; }

		[Ignore]
		public ICollection< NgapCouple > ParentNgapCouples { get; private set; }

		[Ignore]
		public ICollection< NgapCouple > ChildNgapCouples { get; private set; }

		[Ignore]
		public ICollection< NgapRule > NgapRules { get; private set; }

		/// <summary>Liste des collections d'entites  </summary>
		protected override IEnumerable< IEnumerable< IStructuredEntity > > NavigationCollections => new IEnumerable< IStructuredEntity >[] { ParentNgapCouples, ChildNgapCouples, NgapRules };

		protected override IEnumerable< NavigationProperty > NavigationProperties
		{
			get
			{
				return new[]
				       	{
				       		new NavigationProperty(
				       			e => NgapArticle = (NgapArticle)e,
				       			() => NgapArticle,
				       			id => NgapArticleId = id )
				       	};
			}
		}
		#endregion

		#region Property Designation  : Database column , JSON translation , User interface specification 
		[DisplayFormat( ConvertEmptyStringToNull = false )]
		public string Designation { get; set; }
		#endregion

		#region Property BodyPart  : Database column , JSON translation , User interface specification 
		[DisplayFormat( ConvertEmptyStringToNull = false )]
		public string BodyPart { get; set; }
		#endregion

		#region Property Quantity  : Database column , JSON translation , User interface specification 
		public short? Quantity { get; set; }
		#endregion

		#region Property AllowanceCodeList  : Database column , JSON translation , User interface specification 
		[DisplayFormat( ConvertEmptyStringToNull = false )]
		public string AllowanceCodeList { get; set; }
		#endregion

		#region Property Coefficient  : Database column , JSON translation , User interface specification 
		public decimal Coefficient { get; set; }
		#endregion

		#region Property AgreementRequired  : Database column , JSON translation , User interface specification 
		public bool? AgreementRequired { get; set; }
		#endregion

		#region Property Notes  : Database column , JSON translation , User interface specification 
		[DisplayFormat( ConvertEmptyStringToNull = false )]
		public string Notes { get; set; }
		#endregion

		#region Property DefaultRatio  : Database column , JSON translation , User interface specification 
		public short? DefaultRatio { get; set; }
		#endregion

		#region Property AmoSupportedActCount  : Database column , JSON translation , User interface specification 
		public short? AmoSupportedActCount { get; set; }
		#endregion

		#region Property AmoSupportedDurationCount  : Database column , JSON translation , User interface specification 
		public short? AmoSupportedDurationCount { get; set; }
		#endregion

		#region Property AmoSupportedDurationType  : Database column , JSON translation , User interface specification 
		public short? AmoSupportedDurationType { get; set; }
		#endregion

		#region Property AddMauAllowance  : Database column , JSON translation , User interface specification 
		public bool? AddMauAllowance { get; set; }
		#endregion

		#region Property AddMciAllowance  : Database column , JSON translation , User interface specification 
		public bool? AddMciAllowance { get; set; }
		#endregion

		#region Property NightIncreaseForbidden  : Database column , JSON translation , User interface specification 
		public bool? NightIncreaseForbidden { get; set; }
		#endregion

		#region Property PublicHolidayIncreaseForbidden  : Database column , JSON translation , User interface specification 
		public bool? PublicHolidayIncreaseForbidden { get; set; }
		#endregion

		#region Property TravelAllowanceForbidden  : Database column , JSON translation , User interface specification 
		public bool? TravelAllowanceForbidden { get; set; }
		#endregion

		#region Property IfdCode  : Database column , JSON translation , User interface specification 
		[DisplayFormat( ConvertEmptyStringToNull = false )]
		public string IfdCode { get; set; }
		#endregion

		#region Property GroupTreatmentAllowed  : Database column , JSON translation , User interface specification 
		public bool? GroupTreatmentAllowed { get; set; }
		#endregion

		#region Property ParallelTreatmentForbidden  : Database column , JSON translation , User interface specification 
		public bool? ParallelTreatmentForbidden { get; set; }
		#endregion

		#region Property ExtraCare  : Database column , JSON translation , User interface specification 
		public bool? ExtraCare { get; set; }
		#endregion

		#region Property ActivationState  : Database column , JSON translation , User interface specification 
		public eNgapState ActivationState { get; set; }
		#endregion

		#region Non recorded in database property
		/// <summary>
		/// This value is not persisted, so it is lost after a reload and is not carried by sync.
		/// </summary>
		[Ignore, Obsolete( "Non enregistré en base de données, revoir la synchro" )]
		public decimal? SinglePrice { get; set; }
		#endregion

		/// <summary>
		/// The quantity prefix appears only for 2 or more. For example, (2, "AMI", 4.5m) gives "2
		/// AMI 4,5" and (1, "AMI", 4m) gives "AMI 4". The "####.##" format yields an empty string
		/// for zero, and a null coefficient also gives nothing, so Trim removes the trailing space
		/// and leaves just "AMI". Replace turns a '.' decimal separator into ','.
		/// </summary>
		public static string ToCotationText( int? _quantity, string allowanceCode, decimal? _coefficient )
		{
			return string.Format( "{0}{1} {2}", (_quantity != null && (int)_quantity >= 2) ? _quantity + " " : "", allowanceCode ?? "", _coefficient?.ToString( "####.##" ).Replace( ".", "," ) ).Trim();
		}

		public static string ToCotationText( short? _counting, short? _quantity, string _allowanceCode, decimal _coefficient )
		{
			string base_value = ToCotationText( _quantity, _allowanceCode, _coefficient );
			// A count above 1 wraps the text, e.g. 3 with "2 AMI 4" gives "3 x (2 AMI 4)".
			if( _counting != null && _counting > 1 ) base_value = string.Format( "{0} x ({1})", _counting.Value.ToString(), base_value );
			return base_value;
		}

		public string ToCotationText()
		{
			// This relies on the instance GetDefaultAllowanceCode, so it throws under the same
			// conditions as that method.
			return ToCotationText( Quantity, this.GetDefaultAllowanceCode(), Coefficient );
		}

		public string[] AllowanceCodes => ToAllowanceCodes(AllowanceCodeList);

	    public string GetDefaultAllowanceCode()
	    {
		    // Throws when AllowanceCodeList is null, because AllowanceCodes is then null. It also
		    // throws when the list contains no non-blank code.
		    return AllowanceCodes.First();
	    }

	    public bool IsIfdCode()
	    {
		    return IfdCode != null && IfdCode.Length > 0;
	    }

	    public string GetDefaultIfdCode()
	    {
		    // An IfdCode that is null or empty falls back to "IFA". A whitespace-only code counts
		    // as set and is returned as is.
		    return IsIfdCode() ? IfdCode : "IFA";
	    }
	}
}
