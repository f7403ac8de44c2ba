namespace Selvolia.Medical.AlbuSoinsV2.Synchro
{
    /// <summary>
    /// Interface for defining Items paging
    /// </summary>
    public interface IRemainingInfo
    {
        /// <summary>
        /// Items left on the server after the current page.
        /// </summary>
        int RemainingAfter { get; set; }
    }
}
