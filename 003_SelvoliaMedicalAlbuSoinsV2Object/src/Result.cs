	using System;
	using System.Collections.Generic;
	using Selvolia.Medical.Server;

	namespace Selvolia.Medical.AlbuSoinsV2.Objects
	{
		public abstract class Result : ResultCommon
		{
			/// <summary>
			/// Retourne la taille max d'une page de résultat pour la cible <paramref name="_target"/> donnée
			/// </summary>
			/// <param name="_target">Cible </param>
			/// <returns></returns>
			public static int ItemsCountLimit(eSynchronizerType _target)
			{
				// The same page size applies to every target. _target is not used.
				return 5000;
			}

			public Result()
			{
				DeletedIds = new List<Guid>();
			}

			public List<Guid> DeletedIds { get; set; }

			/// <summary>
			/// Merges another page into this one. _from must be of the same concrete type.
			/// </summary>
			public void AddFrom(Result _from)
			{
				AddFromCore(_from);
			}

			protected virtual void AddFromCore(Result _from)
			{
				DeletedIds.AddRange(_from.DeletedIds);
			}

			public override bool HasUpdate
			{
				get { return DeletedIds.Count > 0; }
			}
		}
	}
