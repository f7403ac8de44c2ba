/*
 * Declares empty ActionResult and FileContentResult classes in the System.Web.Mvc namespace.
 */
namespace System.Web.Mvc
{
    public class ActionResult
    {
    }

    public class FileContentResult
    {
    }
}
