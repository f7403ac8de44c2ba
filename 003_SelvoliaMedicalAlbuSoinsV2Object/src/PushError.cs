/*
 * Push error typed by ePushErrorType. The second constructor fills in the entity id and message.
 */
using Selvolia.Medical.Server;
using System;

namespace Selvolia.Medical.AlbuSoinsV2.Objects
{
	public class PushError : PushErrorBase<ePushErrorType>
	{
		public PushError()
		{

		}
		public PushError(Guid _entityId, string _message)
		{
			EntityId = _entityId;
			Message = _message;
		}
	}
}
