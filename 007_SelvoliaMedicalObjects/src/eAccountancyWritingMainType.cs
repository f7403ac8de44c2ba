/*
 * Top-level accountancy writing categories, with explicit values 0 to 3.
 */
namespace Selvolia.Medical.Objects
{
	/// <summary>
	/// eAccountancyWritingMainType
	/// </summary>
	public enum eAccountancyWritingMainType
	{
		Revenue = 0,
		Expense = 1,
		FinancialMovement = 2,
		VariousOperation = 3,
	}
}
