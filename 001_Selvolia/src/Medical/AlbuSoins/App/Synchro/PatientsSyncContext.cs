/*
 * Tracks which sync action applies to each patient and each author, keyed by the objects
 * themselves.
 */
using Selvolia.Medical.AlbuSoinsV2.Objects;
using System.Collections.Generic;

namespace Selvolia.Medical.AlbuSoins.App.Synchro
{
  internal class PatientsSyncContext : WithPatientSyncContext
  {
    public PatientsSyncContext() => this.Init();

    public PatientsSyncContext(WithPatientSyncContext _rhs)
      : base(_rhs)
    {
      // Both maps start empty here too; the other context only feeds the base constructor.
      this.Init();
    }

    private void Init()
    {
      this.Patients = new Dictionary<Patient, eSyncAction>();
      this.Auteurs = new Dictionary<Auteur, eSyncAction>();
    }

    public Dictionary<Patient, eSyncAction> Patients { get; private set; }

    public Dictionary<Auteur, eSyncAction> Auteurs { get; private set; }
  }
}
