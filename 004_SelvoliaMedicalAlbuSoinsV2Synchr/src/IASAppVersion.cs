namespace Selvolia.Medical.AlbuSoinsV2.Synchro
{
    /// <summary>
    /// Marks the version policy the server sends with a login.
    /// </summary>
    public interface IASAppVersion
    {
    }
}
