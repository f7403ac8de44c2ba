namespace Selvolia.Medical.Mobile.WebApi
{
	/// <summary>
	/// Marks the data that the mobile web API exchanges with the practice software.
	/// </summary>
	public interface IAlbusMobileCore
	{
	}
}
