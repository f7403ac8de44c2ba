using Selvolia.Data.Entity;
using System;

namespace Selvolia.Medical.Objects
{
	/// <summary>
	/// Interface Medical
	/// </summary>
	public interface IMedicalObject : IStructuredEntity, IEntity<eMedicalType>
	{
		/// <summary>
		/// Type
		/// </summary>
		eMedicalType MedicalType { get; }

		/// <summary>
		/// Indique si l'application contient des données de santé
		/// </summary>
		bool ContainsHealthData { get; }
	}
}
