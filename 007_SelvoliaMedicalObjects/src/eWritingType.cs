namespace Selvolia.Compta
{
    /// <summary>
    /// Kind of account an accounting writing line is posted to; 0 while none is set.
    /// </summary>
    public enum eWritingType : short
    {
        None = 0
    }
}
