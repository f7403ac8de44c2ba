/*
 * Synchronizes Constante entities entirely through behaviour inherited from NoTsSynchronizer.
 */
using Selvolia.Medical.AlbuSoins.App.Synchro;
using Selvolia.Medical.AlbuSoinsV2.Objects;

namespace Selvolia.Medical.AlbuSoins.App.Synchro
{
    internal class ConstanteSynchronizer : NoTsSynchronizer<Constante>
    {
    }
}
