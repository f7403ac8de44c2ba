/*
 * Empty base class; PushData derives from it and adds all content.
 */
namespace Selvolia.Medical.Server
{
    public class PushDataBase
	{
     }
}
