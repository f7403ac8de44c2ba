/*
 * An MVC controller contract with two actions: Push takes PushParameters, Pull takes
 * SyncParameters.
 */
using System.Web.Mvc;

namespace Selvolia.Medical.AlbuSoinsV2.Objects
{
    public interface ISyncController
    {
        ActionResult Push(PushParameters model);

        ActionResult Pull(SyncParameters model);
    }
}
