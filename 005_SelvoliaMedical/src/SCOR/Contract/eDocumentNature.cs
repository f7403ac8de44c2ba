namespace Selvolia.Medical.SCOR.Contract
{
	/// <summary>
	/// Nature of a scanned document sent with an invoice; 0 while none is chosen.
	/// </summary>
	public enum eDocumentNature : short
	{
		None = 0
	}
}
