/*
 * Adds first and last names to an author-owned entity.
 */
using System;
using Selvolia.Data.Entity;

namespace Selvolia.Medical.AlbuSoinsV2.Objects
{
	public abstract class PersonEntity<TEntity> : AuteurEntity<TEntity> where TEntity : PersonEntity<TEntity>
	{
		public string Prenom { get; set; }

		public string Nom { get; set; }

		/// <summary>
		/// Puts Nom before Prenom, each passed through Proper. A null part adds nothing, and Trim
		/// removes the leftover space.
		/// </summary>
		public String FullName { get { return (Nom?.Proper() + " " + Prenom?.Proper()).Trim(); } }
	}
}
