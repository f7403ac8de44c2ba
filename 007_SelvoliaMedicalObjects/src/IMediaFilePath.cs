using Selvolia.Data.Entity;
using System;

namespace Selvolia.Medical.Objects
{
	/// <summary>
	/// Interface de base pour un media
	/// </summary>
	public interface IMediaFilePath
	{
		/// <summary>
		/// Extension and FileName are kept separately, and FileName may be null.
		/// </summary>
		string Extension { get; set; }
		Guid? FileName { get; set; }
		bool IsStatic { get; }
	}
}
