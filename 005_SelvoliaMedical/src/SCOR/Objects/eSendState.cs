/*
 * Enumerates send states as short values grouped in bands: 0–4, 10–16, 20–26, 30–33 and 40–42. The
 * gaps, such as 1 and 5–9, are not members. Descriptions are French display labels, and several
 * repeat, so a label does not identify one state.
 */
using System.ComponentModel;

namespace Selvolia.Medical.SCOR.Objects
{
	public enum eSendState : short
    {
        [Description("à valider")]
        ToControl = 0,
        /// <summary>
        /// ToSendPaper (2) and ToTreatManually (11) share this description, so reversing a label to
        /// a value cannot tell them apart.
        /// </summary>
        [Description("à traiter manuellement")]
        ToSendPaper = 2,
        [Description("à renumériser")]
        ToRescan = 3,
        [Description("nouveau")]
        New = 4,
        [Description("à transmettre")]
        ToTransmit = 10,
        [Description("à traiter manuellement")]
        ToTreatManually = 11,
        [Description("sauvegarde CDROM")]
        ToSendCdROM = 12,
        [Description("à reconstituer")]
        ToReconstitute = 13,
        /// <summary>
        /// ToReconstituteRelay (14) and ToRelay (15) share the label "à retransmettre".
        /// </summary>
        [Description("à retransmettre")]
        ToReconstituteRelay = 14,
        [Description("à retransmettre")]
        ToRelay = 15,
        /// <summary>
        /// PaperToTransmit (16) uses the same label as ToTransmit (10).
        /// </summary>
        [Description("à transmettre")]
        PaperToTransmit = 16,
        [Description("émis")]
        Transmitted = 20,
        [Description("réémis")]
        Relayed = 21,
        [Description("émis en attente")]
        TransmittedPending = 25,
        [Description("réémis en attente")]
        RelayedPending = 26,
        [Description("émis AM")]
        ReceivedAM = 30,
        [Description("envoyé (CD-ROM)")]
        CdRomSent = 32,
        [Description("reconstitué")]
        Reconstituted = 33,
        [Description("archivé")]
        Archived = 40,
        [Description("lot de FSE rejeté")]
        FseBatchRejected = 41,
        [Description("collecte Papier")]
        PaperSent = 42
    }
}
