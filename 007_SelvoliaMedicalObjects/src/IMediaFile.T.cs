using Selvolia.Medical.Objects;

namespace Selvolia.Medical.Objects
{
	/// <summary>
	/// Interface de base pour un media
	/// </summary>
	public interface IMediaFile<T> : IMediaFile
	{
		/// <summary>
		/// Decoupe le pdf en plusieurs pdf
		/// </summary>
		T SplitPdf();
	}
}
