namespace Selvolia.Medical.AlbuSoinsV2.Synchro
{
    /// <summary>
    /// Marks what the app sends back to tell the server a pulled record was received.
    /// </summary>
    public interface IDischarge
    {
    }
}
