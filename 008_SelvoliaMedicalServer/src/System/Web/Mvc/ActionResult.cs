/*
 * Declares empty ActionResult and FileContentResult types under System.Web.Mvc.
 */
namespace System.Web.Mvc
{
    public class ActionResult
    {
        public ActionResult()
        {
            
        }
    }

    public class FileContentResult
    {
    }
}
