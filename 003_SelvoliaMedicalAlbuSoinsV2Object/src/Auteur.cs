/*
 * Maps the Auteur table. The primary key is the inherited AuteurId, so Id and AuteurId read and
 * write one value.
 */
using System;
using SQLite;

namespace Selvolia.Medical.AlbuSoinsV2.Objects
{
	[Table("Auteur")]
	public class Auteur : PersonEntity<Auteur>
	{
		[PrimaryKey]
		public override Guid AuteurId { get; set; }

		[Ignore]
		public override Guid Id { get { return AuteurId; } set { AuteurId = value; } }

		public string Telephone { get; set; }
		public string Email { get; set; }
		public bool VersionReseau { get; set; }
	}
}
