namespace Selvolia.Medical.Objects
{
	/// <summary>
	/// eFseDreTransmissionState
	/// </summary>
	public enum eFseDreTransmissionState : short
	{
		/// <summary>
		/// Non standalone
		/// </summary>
		NotReadyToTransmit = 1,
		
		/// <summary>
		/// Fse à valider
		/// </summary>
		ToTransmit = 2,
		
		/// <summary>
		/// Fse ayant le flag valider
		/// </summary>
		Transmitted = 3,
	}
}
