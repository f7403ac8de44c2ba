using Selvolia.Data.Entity;
using System;

namespace Selvolia.Medical.AlbuSoinsV2.Objects
{
    /// <summary>
    /// Named item; every named item also exposes an event type.
    /// </summary>
    public interface IWithNom : IWithEventType
    {
        String Nom { get; set; }
    }

    public interface IWithEventType : IItem, IItemId<Guid>
    {
        eEvenementType EventType { get; }
    }

    public interface IWithPatientId : IItem, IItemId<Guid>
    {
        Guid PatientId { get; set; }
    }

    /// <summary>
    /// Starts at 1, so 0 is not a defined event type.
    /// </summary>
    public enum eEvenementType
    {
        Note = 1,
        Photo,
        Traitement,
        Soin,
        Constante,
        Memo,
        Sequence,

        // Names used by the app (001).
        // Upper-case spellings.
        NOTE = Note,
        CONSTANTE = Constante,
        // Plain note: Evenement.EventType is Note, and DatabaseManager sorts these first.
        Normal = Note,
        // Voice memo: AddElementViewModel opens the memo screen for it.
        Vocal = Memo,
        // Wound follow-up is a care-act event (Wound.EventType is Soin; sync and routines find wounds among Soin events).
        Wound = Soin,
        // Routine (sequence) recap filters read the events' own types, so each is the plain type.
        rNote = Note,
        rSoin = Soin,
        rConstante = Constante,
        rTraitement = Traitement,
    }
}
