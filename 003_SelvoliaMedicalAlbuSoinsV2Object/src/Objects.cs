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
        Sequence
    }
}
