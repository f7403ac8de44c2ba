/*
 * Defines the response payloads the mobile web API builds on top of ResultBase: a generic customer
 * list and the login reply. GetCustomersResult either carries a customer sequence or only a status
 * copied from another result, and its getter never returns null. The prescriber and maintenance
 * constructors set LoginType to Prescripteur and the Toolbox factory sets it to Toolbox. The
 * parameterless and error constructors leave it at the enum default. Zero counts, empty
 * identifiers and null texts are mostly left out of serialized output.
 */
namespace Selvolia.Medical.Mobile.WebApi
{
	using System;
	using System.Collections.Generic;
	using System.Runtime.Serialization;
	using System.Xml.Serialization;

	using Newtonsoft.Json;

	[DataContract(Namespace="")]
	public class GetCustomersResult<TCustomer> : ResultBase
	{
		#region Fields
		private	IEnumerable<TCustomer>	customers;
		#endregion

		#region Constructors
		public GetCustomersResult()
		{
		}

		/// <summary>
		/// Takes the status through ResultBase's copy constructor; Customers then falls back to an
		/// empty array.
		/// </summary>
		public GetCustomersResult(
			ResultBase	_result)
			: base(_result)
		{
		}

		public GetCustomersResult(
			eAccessResult	_result, 
			string			_error)
			:base(_result, _error)
		{
		}

		/// <summary>
		/// The implicit base() call runs ResultBase(), so the status is Success.
		/// </summary>
		public GetCustomersResult(
			IEnumerable<TCustomer>	_customers)
		{
			customers = _customers;
		}
		#endregion

		#region Properties
		[DataMember]
		public	IEnumerable<TCustomer>	Customers
		{
			get
			{
				// Replaces a null sequence with an empty array and stores it, so callers and
				// serializers get an empty list rather than null, even after the setter was given
				// null.
				return (customers ?? (customers = new TCustomer[0]));
			}
			set
			{
				customers = value;
			}
		}
		#endregion
	}

	[DataContract(Namespace="")]
	public class LoginResult : ResultBase
	{
		#region Fields
		private	string				disabledTools;
		private	eAppCompteType		loginType;
		private Guid				sessionId;
		private	int					prescripteurCount;
		private	int					customerCount;
		private	string				customersFeatureMessage;
		private	bool				disableUpdateCustomerObservationFeature;
		private string				name;
		private string				firstName;
		private string				login;
		private bool				isGedReady;
		private	bool				isASNetworkOptionActivated;
		/// <summary>
		/// The data member is this private field, so it is serialized under the name sugarEmail;
		/// the SugarEmail property carries no attribute.
		/// </summary>
		[DataMember(EmitDefaultValue=false)]
		[XmlAttribute]
		private	string	sugarEmail;
		#endregion

		#region Constructors
		public LoginResult()
		{
		}

		public LoginResult(
			eAccessResult	_result, 
			string			_error)
			: base(_result, _error)
		{
		}
		
		/// <summary>
		/// Maintenance reply: an empty session and zero counts, which serialization then omits.
		/// Result is overwritten to Maintenance last, because the chained constructors end in
		/// ResultBase(), which sets Success.
		/// </summary>
		public LoginResult(
			string	_customersFeatureMessage, 
			bool	_disableUpdateCustomerObservationFeature)
			: this(
				Guid.Empty, 
				0, 
				0, 
				_customersFeatureMessage, 
				_disableUpdateCustomerObservationFeature,
				false,
				"")
		{
			Result	=	eAccessResult.Maintenance;
		}

		/// <summary>
		/// Shared by the factory and the prescriber constructor, so every login built through them
		/// has its account type set before other fields.
		/// </summary>
		private	LoginResult(
			eAppCompteType	_loginType)
		{
			loginType	=	_loginType;
		}

		/// <summary>
		/// Unlike the prescriber path, counts, feature message and sugar email stay unset, so they
		/// are omitted when serialized. GED readiness is forced to true.
		/// </summary>
		public static LoginResult Toolbox(
			Guid	_sessionId, 
			string	_login, 
			string	_name, 
			string	_firstName)
		{
			return
				new LoginResult(
					eAppCompteType.Toolbox)
				{
					login		=	_login.EmptyIfNull()	.Trim(), 
					name		=	_name.EmptyIfNull()		.Trim(), 
					firstName	=	_firstName.EmptyIfNull().Trim(),
					isGedReady	=	true,
					sessionId	=	_sessionId
				};
		}

		/// <summary>
		/// Chains to the private constructor, which sets LoginType to Prescripteur and, through
		/// ResultBase(), sets Result to Success.
		/// </summary>
		public LoginResult(
			Guid	_sessionId, 
			int		_prescripteurCount, 
			int		_customerCount, 
			string	_customersFeatureMessage, 
			bool	_disableUpdateCustomerObservationFeature,
			bool	_isGedReady,
			string	_sugarEmail)
			: this(
				eAppCompteType.Prescripteur)
		{
			sessionId						=	_sessionId;
			prescripteurCount				=	_prescripteurCount;
			customerCount					=	_customerCount;
			customersFeatureMessage			=	_customersFeatureMessage;
			disableUpdateCustomerObservationFeature	=	_disableUpdateCustomerObservationFeature;
			isGedReady	=	_isGedReady;
			sugarEmail	=	_sugarEmail;
		}
		#endregion

		#region Properties
		[XmlAttribute]
		[DataMember(EmitDefaultValue=false)]
		public	string				DisabledTools
		{
			get { return disabledTools; }
			set { disabledTools = value; }
		}

		/// <summary>
		/// Emitted even at the enum's default value, so clients receive an account type even in
		/// error replies that never set one.
		/// </summary>
		[XmlAttribute]
		[DataMember(EmitDefaultValue=true)]
		public eAppCompteType LoginType
		{
			get { return loginType; }
			set { loginType = value; }
		}

		[XmlAttribute]
		[DataMember(EmitDefaultValue=false)]
		public Guid SessionId
		{
			get { return sessionId; }
			set { sessionId = value; }
		}

		/// <summary>
		/// Both serializers drop a zero count: the data contract through EmitDefaultValue, and
		/// Json.NET through DefaultValueHandling.Ignore.
		/// </summary>
		[DataMember(EmitDefaultValue=false)]
		[JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore)]
		public int PrescripteurCount
		{
			get { return prescripteurCount; }
			set { prescripteurCount = value; }
		}

		[DataMember(EmitDefaultValue=false)]
		[JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore)]
		public int CustomerCount
		{
			get { return customerCount; }
			set { customerCount = value; }
		}
		
		[DataMember(EmitDefaultValue=false)]
		[JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore)]
		public string CustomersFeatureMessage
		{
			get { return customersFeatureMessage; }
			set { customersFeatureMessage = value; }
		}
		
		[DataMember(EmitDefaultValue=false)]
		[JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore)]
		public bool DisableUpdateCustomerObservationFeature
		{
			get { return disableUpdateCustomerObservationFeature; }
			set { disableUpdateCustomerObservationFeature = value; }
		}
		
		[DataMember(EmitDefaultValue=false)]
		[XmlAttribute]
		public string Name
		{
			get { return name; }
			set { name = value; }
		}
		
		[DataMember(EmitDefaultValue=false)]
		[XmlAttribute]
		[JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore)]
		public string FirstName
		{
			get { return firstName; }
			set { firstName = value; }
		}
		
		[DataMember(EmitDefaultValue=false)]
		[XmlAttribute]
		[JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore)]
		public string Login
		{
			get { return login; }
			set { login = value; }
		}
		
		/// <summary>
		/// Emitted even when false, unlike the count and text members above.
		/// </summary>
		[DataMember]
		[XmlAttribute]
		public bool IsGedReady
		{
			get { return isGedReady; }
			set { isGedReady = value; }
		}

		[DataMember]
		[XmlAttribute]
		public bool IsASNetworkOptionActivated
		{
			get { return isASNetworkOptionActivated; }
			set { isASNetworkOptionActivated = value; }
		}
		
		/// <summary>
		/// Without an attribute, this property is not a data member; the value goes out only
		/// through the sugarEmail field.
		/// </summary>
		public string SugarEmail
		{
			get	{ return sugarEmail; }
			set	{ sugarEmail = value; }
		}
		
		/// <summary>
		/// No constructor here fills the cabinet list or the default cabinet id, so they stay null
		/// unless the caller sets them, and null is still emitted.
		/// </summary>
		[DataMember]
		public IEnumerable<CabinetInfo>	Cabinets{ get; set; }
		
		[DataMember]
		public Guid? DefaultCabinetId{ get; set; }
		#endregion
	}
}
