/*
 * Per-entity push outcome with ePushErrorType errors. SavedIds starts null, since nothing here
 * assigns it.
 */
using Selvolia.Medical.Server;
using System;
using System.Collections.Generic;

namespace Selvolia.Medical.AlbuSoinsV2.Objects
{
	public class PushSpecificResult : PushSpecificResultBase<PushError, ePushErrorType>
	{
		public override List<Guid> SavedIds { get; set; }
	}
}
