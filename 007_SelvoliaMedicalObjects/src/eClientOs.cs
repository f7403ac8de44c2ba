namespace Selvolia.Medical.Contract.Mobile
{
    /// <summary>
    /// Operating system of the client that created a record; 0 when it is not known.
    /// </summary>
    public enum eClientOs : short
    {
        Unknown = 0
    }
}
