namespace Selvolia.Medical.Objects
{
	/// <summary>
	/// Interface pour une classe contenant des paramètres software
	/// et ayant un key 
	/// </summary>
	public interface IParameterValueWithMachineName : IParameterValueBase
	{
		/// <summary>
		/// Le nom du PC sur lequel s'applique le parametre
		/// DetailDeRéglage = PC 
		/// </summary>
		string MachineName { get; set; }
	}
}
