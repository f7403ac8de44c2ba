/*
 * Pairs a byte payload with the id of the entity it belongs to. Either constructor may be used.
 */
using System;

namespace Selvolia.Medical.AlbuSoinsV2.Objects
{
	public class BinaryData
	{
		public Guid AssociatedEntityId { get; set; }
		public byte[] Data { get; set; }

		public BinaryData()
		{

		}
		public BinaryData(Guid associatedEntityId, byte[] data)
		{
			AssociatedEntityId = associatedEntityId;
			Data = data;
		}
	}
}
