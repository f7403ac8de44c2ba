	/*
	 * Parameters for a push: the payload plus the author and device context. Every constructor
	 * ends up running the default one, so Data always starts as a new empty PushData.
	 */
	using System;
	using Selvolia.Medical.Server;

	namespace Selvolia.Medical.AlbuSoinsV2.Objects
	{
		public class PushParameters : PushParametersBase
		{

			public PushData Data { get; set; }
			public SyncContext SyncContext { get; set; }

			public PushParameters() : base()
			{
				Data = new PushData();
			}
			/// <summary>
			/// Copies only AuthorId and DeviceId into a new SyncContext rather than keeping the
			/// passed instance. A null argument throws NullReferenceException.
			/// </summary>
			public PushParameters(SyncContext _syncContext) : this(_syncContext.AuthorId, _syncContext.DeviceId)
			{

			}
			public PushParameters(Guid _auteurId, Guid _deviceId) : this()
			{
				SyncContext = new SyncContext
				{
					AuthorId = _auteurId,
					DeviceId = _deviceId
				};
			}
		}
}
