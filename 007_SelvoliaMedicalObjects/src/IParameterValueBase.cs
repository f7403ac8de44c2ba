using Selvolia.Data.Entity;
using System;

namespace Selvolia.Medical.Objects
{
	/// <summary>
	/// Interface pour une classe contenant des paramètres software
	/// </summary>
	public interface IParameterValueBase
	{
		/// <summary>
		/// Id du parametre (on garde l'id de l'entité key qui correspond)
		/// </summary>
		Guid Id { get; set; }

		/// <summary>
		/// Pour la synchronisation
		/// </summary>
		byte[] TimeStampDatas { get; set; }
	}
}
