/*
 * Maps the Media table: an author-owned item keyed by MediaId, with a path string and a media
 * type.
 */
using System;
using SQLite;

namespace Selvolia.Medical.AlbuSoinsV2.Objects
{
	[Table("Media")]
	public class Media : AuteurEntity<Media>
	{
		[PrimaryKey]
		public Guid MediaId { get; set; }

		[Ignore]
		public override Guid Id { get { return MediaId; } set { MediaId = value; } }

		public String Path { get; set; }

		public eMediaType Type { get; set; }
	}
}
