namespace Selvolia.Dmp.Contract
{
    /// <summary>
    /// Kind of consent a patient gave; 0 while none is recorded.
    /// </summary>
    public enum eConsent : short
    {
        None = 0
    }
}
