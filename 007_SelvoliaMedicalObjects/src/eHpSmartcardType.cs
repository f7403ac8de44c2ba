using System.ComponentModel;
namespace Selvolia.Medical.Objects
{
	/// <summary>
	/// eHpSmartcardType
	/// </summary>
	public enum eHpSmartcardType : short
	{
		/// <summary>
		/// CPS
		/// </summary>
		[Description("CPS")]
		CPS = 0,

		/// <summary>
		/// CPF
		/// </summary>
		[Description("CPF")]
		CPF = 1,

		/// <summary>
		/// CPE ou CDE
		/// </summary>
		[Description("CPE/CDE")]
		CPE_CDE = 2,
	}
}
