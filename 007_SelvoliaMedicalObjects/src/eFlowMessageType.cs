/*
 * Flow message kinds stored as byte with explicit values; Description attributes give French
 * labels.
 */
using System.ComponentModel;

namespace Selvolia.Medical.Objects
{
	/// <summary>
	/// eFlowMessageType
	/// </summary>
	public enum eFlowMessageType : byte
	{
		[Description("Flux de test")]
		Test = 84	,

		[Description("Flux de démonstration")]
		Proof = 68	,

		[Description("Flux réel")]
		Real = 82,
	}
}
