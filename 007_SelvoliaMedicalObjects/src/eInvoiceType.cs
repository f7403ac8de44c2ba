/*
 * Invoice kinds stored as short: a plain invoice is 0, and asset variants start at 10.
 */
namespace Selvolia.Medical.Objects
{
	/// <summary>
	/// eInvoiceType
	/// </summary>
	public enum eInvoiceType : short
	{
		Invoice = 0,

		AssetOnInvoice = 10,

		AssetOnDRE = 11,

		AssetOnFSE = 12
	}
}
