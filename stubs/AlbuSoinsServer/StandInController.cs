// Stand-in for the real AlbuSoins sync server: what its controllers share. One controller is made
// per request, like MVC does, around the server's in-memory state and the request itself (for the
// actions that read a multipart form).
using System.Threading.Tasks;
using System.Web.Mvc;

namespace AlbuSoinsServer
{
    public abstract class StandInController
    {
        protected StandInController(Call _request)
        {
            Request = _request;
            State = _request.State;
        }

        protected Call Request { get; }

        protected ServerState State { get; }

        protected static Task<ActionResult> Done(ActionResult _result) => Task.FromResult(_result);
    }
}
