/*
 * Gives three sending modes, each with an upper-case description. Teletransmission is 0, so it is
 * the default value.
 */
using System.ComponentModel;

namespace Selvolia.Medical.SCOR.Objects
{
	public enum eInfoModeEnvoi : short
    {
        [Description("TELETRANS")]
        Teletransmission = 0,
        [Description("CDROM")]
        CdRom = 1,
        [Description("PAPIER")]
        Papier = 2
    }
}
