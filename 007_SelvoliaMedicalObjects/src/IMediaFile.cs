using Selvolia.Data.Entity;
using System;

namespace Selvolia.Medical.Objects
{
	/// <summary>
	/// Interface de base pour un media
	/// </summary>
	public interface IMediaFile : IMediaFilePath
	{
		/// <summary>
		/// Identifiant du proprietaire
		/// </summary>
		Guid OwnerId { get; set; }

		/// <summary>
		/// Date de creation
		/// </summary>
		DateTime CreationDate { get; set; }
	}
}
