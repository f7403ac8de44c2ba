	/*
	 * Base for entities that carry an author id, which subclasses may override.
	 */
	using System;

	namespace Selvolia.Medical.AlbuSoinsV2.Objects
	{
		public abstract class AuteurEntity<T> : Entity<T>
			where T : AuteurEntity<T>
		{
			public virtual Guid AuteurId { get; set; }
		}
}
