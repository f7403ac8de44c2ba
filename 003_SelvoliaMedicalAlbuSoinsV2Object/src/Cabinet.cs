/*
 * Maps the Cabinet table. Id is marked Ignore and aliases CabinetId, so either name sets the
 * primary key.
 */
using System;
using SQLite;
using Selvolia.Data.Entity;

namespace Selvolia.Medical.AlbuSoinsV2.Objects
{
	[Table("Cabinet")]
	public class Cabinet : ICabinet
	{
		[PrimaryKey]
		public Guid CabinetId { get; set; }

		[Ignore]
		public Guid Id
		{
			get { return CabinetId; }
			set { CabinetId = value; }
		}
		
		public string Name { get; set; }

		public bool IsAssociatedToAuthor { get; set; }
	}
}
