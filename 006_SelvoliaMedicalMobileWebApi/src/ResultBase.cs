/*
 * Holds the status that every web API response shares: an access result, an optional error text, a
 * maintenance reason and a redirect URL. Data contract serialization leaves out any member that is
 * null or at its default. The parameterless constructor starts at Success with no error, and
 * derived results pass their status up through the other constructors.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Selvolia.Medical.Mobile.WebApi
{
	[DataContract(Namespace="")]
	public class ResultBase
	{
		#region Fields
		private	string				maintenanceReason;
		private	string				error;
		private	eAccessResult		result;
		#endregion

		#region Constructors
		public ResultBase()
			: this(
				eAccessResult.Success)
		{
		}
		
		/// <summary>
		/// Chains to the two-argument constructor with a null error, so Error is left out of
		/// serialized output.
		/// </summary>
		public ResultBase(
			eAccessResult	_result)
			: this(
				_result, 
				null)
		{
		}
		
		public ResultBase(
			eAccessResult	_result, 
			string			_error)
		{
			result	=	_result;
			error	=	_error;
		}

		public ResultBase(
			ResultBase	_rhs)
		{
			result				=	_rhs.result;
			maintenanceReason	=	_rhs.maintenanceReason;
		}
		#endregion

		#region Properties
		[DataMember(EmitDefaultValue=false)]
		public	string				MaintenanceReason
		{
			get { return maintenanceReason; }
			set { maintenanceReason = value; }
		}


		[DataMember(EmitDefaultValue=false)]
		public	string				Error
		{
			get { return error; }
			set { error = value; }
		}
		
		[XmlAttribute]
		[DataMember(EmitDefaultValue=false)]
		public string  RedirectUrl{ get; set; }

		[DataMember(EmitDefaultValue=false)]
		public	eAccessResult		Result
		{
			get { return result; }
			set { result = value; }
		}
		#endregion
	}
}
