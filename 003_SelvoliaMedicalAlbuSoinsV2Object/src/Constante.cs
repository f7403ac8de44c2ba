/*
 * Maps the Constante table: an author-owned named item.
 */
using System;
using SQLite;
using Selvolia.Data.Entity;

namespace Selvolia.Medical.AlbuSoinsV2.Objects
{
	[Table("Constante")]
	public class Constante : AuteurEntity<Constante>, IWithNom, IWithEventType
	{
		[PrimaryKey]
		public Guid ConstanteId { get; set; }

		[Ignore]
		public override Guid Id { get { return ConstanteId; } set { ConstanteId = value; } }

		public string Nom { get; set; }


		/// <summary>
		/// Has no setter, so every Constante reports eEvenementType.Constante whatever else it
		/// holds.
		/// </summary>
		public eEvenementType EventType { get { return eEvenementType.Constante; } }
	}
}
