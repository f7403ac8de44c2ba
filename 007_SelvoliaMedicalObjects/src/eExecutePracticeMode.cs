/*
 * Practice modes stored as byte, with None as the zero default.
 */
namespace Selvolia.Medical.Objects
{
	public enum eExecutePracticeMode : byte
	{
		None = 0,

		Titulaire = 1,

		Substitute = 2,

		Fictional = 3,

		SubstituteWithCPS = 4,
	}
}
