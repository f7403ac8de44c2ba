	/*
	 * Author and device ids for a sync. The copy constructor duplicates both from another context.
	 */
	using System;

	namespace Selvolia.Medical.AlbuSoinsV2.Objects
	{
		public class SyncContext
		{
			public SyncContext()
			{

			}
			public SyncContext(SyncContext _rhs)
			{
				AuthorId = _rhs.AuthorId;
				DeviceId = _rhs.DeviceId;
			}
			public Guid AuthorId { get; set; }
			public Guid DeviceId { get; set; }
		}
	}
