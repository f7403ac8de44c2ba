namespace Selvolia.Medical.Mobile.WebApi
{
	/// <summary>
	/// Kind of customer an account is registered for.
	/// </summary>
	public enum eCustomerType
	{
		Normal = 0,
		Albus = 1
	}
}
