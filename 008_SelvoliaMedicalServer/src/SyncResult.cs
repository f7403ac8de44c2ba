/*
 * Holds one synchronization pass's results as a separate typed result list for each synchronized
 * entity kind, plus the server time they were taken at. The constructor gives every list an empty
 * result, so callers can read or merge any of them without null checks. GetFromTarget maps a
 * synchronizer type to the matching list as the non-generic Result that SyncResultBase works with.
 * AddFrom folds another SyncResult into this one: it first settles the server time, then, if
 * asked, removes from the incoming lists the entries this side already holds, and finally asks
 * each list here to merge its counterpart.
 */
using System;
using System.Linq;
using Selvolia.Data.Entity;
using Selvolia.Medical.Objects;

namespace Selvolia.Medical.Server
{
    /// <summary>
    /// The enum and base result types fill SyncResultBase's generic slots, so code written against
    /// the base can reach any entity list here through GetFromTarget alone.
    /// </summary>
    public class SyncResult : SyncResultBase<eSynchronizerType, Result>
    {
        /// <summary>
        /// Every result property is filled here, so a new instance never has null lists, and
        /// AddFrom can run on it right away. ServerDateTime is not set and stays DateTime.MinValue,
        /// which AddFrom treats as "no time yet".
        /// </summary>
        public SyncResult()
        {
            Locality = new EntityResult<Locality>();
            Patient = new EntityResult<Patient>();
            Ged = new EntityResult<Ged>();
            AmcSupport = new EntityResult<AmcSupport>();
            Amc = new EntityResult<Amc>();
            AmcConvention = new EntityResult<AmcConvention>();
            AmcGrouping = new EntityResult<AmcGrouping>();
            AmcCorrespondence = new EntityResult<AmcCorrespondence>();
            AmoSupport = new EntityResult<AmoSupport>();
            Amo = new EntityResult<Amo>();
            Prescriber = new EntityResult<Prescriber>();
            Prescription = new EntityResult<Prescription>();
            Treatment = new EntityResult<Treatment>();
            TreatmentCare = new EntityResult<TreatmentCare>();
            Ngap = new EntityResult<Ngap>();
            Hp = new EntityResult<Hp>();
            HpExecute = new EntityResult<HpExecute>();
            TreatmentInterval = new EntityResult<TreatmentInterval>();
            Media = new EntityResult<Media>();
            Rdv = new EntityResult<Rdv>();
            RdvTreatmentCare = new EntityResult<RdvTreatmentCare>();
            Planning = new EntityResult<Planning>();
            Parameter = new EntityResult<Parameter>();
            Zone = new EntityResult<Zone>();
            Absence = new EntityResult<Absence>();
            // The obsolete Guid list is still created and merged in AddFrom, so reading it on a
            // fresh instance returns an empty result and not null.
            TodoPrescription = new GuidResult();
            TodoPrescriptionFullInfo = new AppFullIdentifierResult();
            TodoPrescriptionToRenew = new AppFullIdentifierResult();
            RdvAssociation = new EntityResult<RdvAssociation>();
        }

        /// <summary>
        /// Stays DateTime.MinValue until a caller sets it or AddFrom copies it from a merged
        /// result.
        /// </summary>
        public DateTime ServerDateTime { get; set; }
        /// <summary>
        /// The result properties have public setters, so a caller can replace or null them. AddFrom
        /// and GetFromTarget read them without null checks.
        /// </summary>
        public Result<Locality> Locality { get; set; }
        public Result<Patient> Patient { get; set; }
        public Result<Ged> Ged { get; set; }
        public Result<AmcSupport> AmcSupport { get; set; }
        public Result<Amc> Amc { get; set; }
        public Result<AmcConvention> AmcConvention { get; set; }
        public Result<AmcGrouping> AmcGrouping { get; set; }
        public Result<AmcCorrespondence> AmcCorrespondence { get; set; }
        public Result<AmoSupport> AmoSupport { get; set; }
        public Result<Amo> Amo { get; set; }
        public Result<Prescriber> Prescriber { get; set; }
        public Result<Prescription> Prescription { get; set; }
        public Result<Treatment> Treatment { get; set; }
        public Result<TreatmentCare> TreatmentCare { get; set; }
        public Result<Ngap> Ngap { get; set; }
        public Result<Hp> Hp { get; set; }
        public Result<HpExecute> HpExecute { get; set; }
        public Result<TreatmentInterval> TreatmentInterval { get; set; }
        public Result<Media> Media { get; set; }
        public Result<Rdv> Rdv { get; set; }
        public Result<RdvTreatmentCare> RdvTreatmentCare { get; set; }
        public Result<Planning> Planning { get; set; }
        public Result<Parameter> Parameter { get; set; }
        public Result<Zone> Zone { get; set; }
        public Result<Absence> Absence { get; set; }
        [Obsolete]
        public Result<Guid> TodoPrescription { get; set; }
        /// <summary>
        /// Holds AppFullIdentifier values, not entities, so AddFrom's duplicate check compares the
        /// values themselves and not a FullIdentifier taken from an entity.
        /// </summary>
        public Result<AppFullIdentifier> TodoPrescriptionFullInfo { get; set; }
        public Result<AppFullIdentifier> TodoPrescriptionToRenew { get; set; }
        public Result<RdvAssociation> RdvAssociation { get; set; }

        /// <summary>
        /// Returns the property itself, not a copy, so anything a caller changes on the returned
        /// Result shows up on this SyncResult. For example, Patient returns the Patient list, and
        /// Error returns null.
        /// </summary>
        public override Result GetFromTarget(eSynchronizerType _target)
        {
            // Each case returns directly. Only a value that matches no case reaches the throw
            // after the switch.
            switch (_target)
            {
                case eSynchronizerType.Absence:
                    return Absence;
                case eSynchronizerType.Amc:
                    return Amc;
                case eSynchronizerType.AmcConvention:
                    return AmcConvention;
                case eSynchronizerType.AmcCorrespondence:
                    return AmcCorrespondence;
                case eSynchronizerType.AmcGrouping:
                    return AmcGrouping;
                case eSynchronizerType.AmcSupport:
                    return AmcSupport;
                case eSynchronizerType.Amo:
                    return Amo;
                case eSynchronizerType.AmoSupport:
                    return AmoSupport;
                // Error has no list of its own, so callers must handle a null return for it and
                // not expect a result.
                case eSynchronizerType.Error:
                    return null;
                case eSynchronizerType.Ged:
                    return Ged;
                case eSynchronizerType.Hp:
                    return Hp;
                case eSynchronizerType.HpExecute:
                    return HpExecute;
                case eSynchronizerType.Locality:
                    return Locality;
                case eSynchronizerType.Media:
                    return Media;
                case eSynchronizerType.Ngap:
                    return Ngap;
                case eSynchronizerType.Parameter:
                    return Parameter;
                case eSynchronizerType.Patient:
                    return Patient;
                case eSynchronizerType.Planning:
                    return Planning;
                case eSynchronizerType.Prescriber:
                    return Prescriber;
                case eSynchronizerType.Prescription:
                    return Prescription;
                case eSynchronizerType.Rdv:
                    return Rdv;
                case eSynchronizerType.RdvTreatmentCare:
                    return RdvTreatmentCare;
                case eSynchronizerType.TodoPrescription:
                    return TodoPrescriptionFullInfo;
                case eSynchronizerType.TodoPrescriptionToRenew:
                    return TodoPrescriptionToRenew;
                case eSynchronizerType.Treatment:
                    return Treatment;
                case eSynchronizerType.TreatmentCare:
                    return TreatmentCare;
                case eSynchronizerType.TreatmentInterval:
                    return TreatmentInterval;
                case eSynchronizerType.Zone:
                    return Zone;
                case eSynchronizerType.RdvAssociation:
                    return RdvAssociation;
            }
            // Any enum value that is not listed, including a raw integer cast to
            // eSynchronizerType, ends here. Adding a synchronizer type therefore needs a new case
            // and a matching property, or the call throws.
            throw new InvalidEnumException<eSynchronizerType>(_target);
        }

        /// <summary>
        /// Changes this instance and, when _removeDuplicates is true, also changes _sr: matching
        /// entries are removed from _sr's own lists before the merge. A null _sr throws on the
        /// first line, when ServerDateTime is read.
        /// </summary>
        public void AddFrom(SyncResult _sr, bool _removeDuplicates = false)
        {
            // Keeps the earlier of the two server times, so the merged result is stamped with the
            // oldest point both results cover. For example, merging 10:05 into 10:00 keeps 10:00.
            // A default ServerDateTime on this side (DateTime.MinValue, as in a freshly constructed
            // SyncResult) takes the time of _sr, while a default on _sr's side still wins.
            ServerDateTime = ServerDateTime == DateTime.MinValue || _sr.ServerDateTime < ServerDateTime ? _sr.ServerDateTime : ServerDateTime;
            // Duplicate removal is opt-in. Without it, every entry of _sr is passed to the
            // per-list merges, even one whose identifier this side already holds.
            if (_removeDuplicates == true)
            {
                // The Any check skips building an identifier query when _sr has nothing of this
                // kind to filter. Each block below repeats the same pattern for one entity kind.
                if (_sr.Locality.Items.Any() == true)
                {
                    // Select is deferred, so the identifiers are read again from this side's
                    // current Items on each call of the RemoveAll predicate. The cost grows with
                    // the product of both list sizes, for example 100 here and 50 incoming gives
                    // up to 5000 comparisons.
                    var localityIds = Locality.Items.Select(l => l.FullIdentifier);
                    // Only entries whose FullIdentifier already exists on this side are removed.
                    // Two entries within _sr that share an identifier both stay, because they are
                    // never compared with each other. For example, if this side holds identifiers
                    // A and B and _sr holds B, C and C, _sr is left with C and C.
                    _sr.Locality.Items.RemoveAll(e => localityIds.Contains(e.FullIdentifier));
                }
                if (_sr.Patient.Items.Any() == true)
                {
                    var patientIds = Patient.Items.Select(l => l.FullIdentifier);
                    _sr.Patient.Items.RemoveAll(e => patientIds.Contains(e.FullIdentifier));
                }
                if (_sr.Ged.Items.Any() == true)
                {
                    var gedIds = Ged.Items.Select(l => l.FullIdentifier);
                    _sr.Ged.Items.RemoveAll(e => gedIds.Contains(e.FullIdentifier));
                }
                if (_sr.AmcSupport.Items.Any() == true)
                {
                    var amcSupportIds = AmcSupport.Items.Select(l => l.FullIdentifier);
                    _sr.AmcSupport.Items.RemoveAll(e => amcSupportIds.Contains(e.FullIdentifier));
                }
                if (_sr.Amc.Items.Any() == true)
                {
                    var amcIds = Amc.Items.Select(l => l.FullIdentifier);
                    _sr.Amc.Items.RemoveAll(e => amcIds.Contains(e.FullIdentifier));
                }
                if (_sr.AmcConvention.Items.Any() == true)
                {
                    var amcConventionIds = AmcConvention.Items.Select(l => l.FullIdentifier);
                    _sr.AmcConvention.Items.RemoveAll(e => amcConventionIds.Contains(e.FullIdentifier));
                }
                if (_sr.AmcGrouping.Items.Any() == true)
                {
                    var amcGroupingIds = AmcGrouping.Items.Select(l => l.FullIdentifier);
                    _sr.AmcGrouping.Items.RemoveAll(e => amcGroupingIds.Contains(e.FullIdentifier));
                }
                if (_sr.AmcCorrespondence.Items.Any() == true)
                {
                    var amcCorrespondenceIds = AmcCorrespondence.Items.Select(l => l.FullIdentifier);
                    _sr.AmcCorrespondence.Items.RemoveAll(e => amcCorrespondenceIds.Contains(e.FullIdentifier));
                }
                if (_sr.AmoSupport.Items.Any() == true)
                {
                    var amoSupportIds = AmoSupport.Items.Select(l => l.FullIdentifier);
                    _sr.AmoSupport.Items.RemoveAll(e => amoSupportIds.Contains(e.FullIdentifier));
                }
                if (_sr.Amo.Items.Any() == true)
                {
                    var amoIds = Amo.Items.Select(l => l.FullIdentifier);
                    _sr.Amo.Items.RemoveAll(e => amoIds.Contains(e.FullIdentifier));
                }
                if (_sr.Prescriber.Items.Any() == true)
                {
                    var prescriberIds = Prescriber.Items.Select(l => l.FullIdentifier);
                    _sr.Prescriber.Items.RemoveAll(e => prescriberIds.Contains(e.FullIdentifier));
                }
                if (_sr.Prescription.Items.Any() == true)
                {
                    var prescriptionIds = Prescription.Items.Select(l => l.FullIdentifier);
                    _sr.Prescription.Items.RemoveAll(e => prescriptionIds.Contains(e.FullIdentifier));
                }
                if (_sr.Treatment.Items.Any() == true)
                {
                    var treatmentIds = Treatment.Items.Select(l => l.FullIdentifier);
                    _sr.Treatment.Items.RemoveAll(e => treatmentIds.Contains(e.FullIdentifier));
                }
                if (_sr.TreatmentCare.Items.Any() == true)
                {
                    var treatmentCareIds = TreatmentCare.Items.Select(l => l.FullIdentifier);
                    _sr.TreatmentCare.Items.RemoveAll(e => treatmentCareIds.Contains(e.FullIdentifier));
                }
                if (_sr.Ngap.Items.Any() == true)
                {
                    var ngapIds = Ngap.Items.Select(l => l.FullIdentifier);
                    _sr.Ngap.Items.RemoveAll(e => ngapIds.Contains(e.FullIdentifier));
                }
                if (_sr.Hp.Items.Any() == true)
                {
                    var hpIds = Hp.Items.Select(l => l.FullIdentifier);
                    _sr.Hp.Items.RemoveAll(e => hpIds.Contains(e.FullIdentifier));
                }
                if (_sr.HpExecute.Items.Any() == true)
                {
                    var hpExecuteIds = HpExecute.Items.Select(l => l.FullIdentifier);
                    _sr.HpExecute.Items.RemoveAll(e => hpExecuteIds.Contains(e.FullIdentifier));
                }
                if (_sr.TreatmentInterval.Items.Any() == true)
                {
                    var treatmentIntervalIds = TreatmentInterval.Items.Select(l => l.FullIdentifier);
                    _sr.TreatmentInterval.Items.RemoveAll(e => treatmentIntervalIds.Contains(e.FullIdentifier));
                }
                if (_sr.Media.Items.Any() == true)
                {
                    var mediaIds = Media.Items.Select(l => l.FullIdentifier);
                    _sr.Media.Items.RemoveAll(e => mediaIds.Contains(e.FullIdentifier));
                }
                if (_sr.Rdv.Items.Any() == true)
                {
                    var rdvIds = Rdv.Items.Select(l => l.FullIdentifier);
                    _sr.Rdv.Items.RemoveAll(e => rdvIds.Contains(e.FullIdentifier));
                }
                if (_sr.RdvTreatmentCare.Items.Any() == true)
                {
                    var rdvTreatmentCareIds = RdvTreatmentCare.Items.Select(l => l.FullIdentifier);
                    _sr.RdvTreatmentCare.Items.RemoveAll(e => rdvTreatmentCareIds.Contains(e.FullIdentifier));
                }
                if (_sr.Planning.Items.Any() == true)
                {
                    var planningIds = Planning.Items.Select(l => l.FullIdentifier);
                    _sr.Planning.Items.RemoveAll(e => planningIds.Contains(e.FullIdentifier));
                }
                if (_sr.Parameter.Items.Any() == true)
                {
                    var parameterIds = Parameter.Items.Select(l => l.FullIdentifier);
                    _sr.Parameter.Items.RemoveAll(e => parameterIds.Contains(e.FullIdentifier));
                }
                if (_sr.Zone.Items.Any() == true)
                {
                    var zoneIds = Zone.Items.Select(l => l.FullIdentifier);
                    _sr.Zone.Items.RemoveAll(e => zoneIds.Contains(e.FullIdentifier));
                }
                if (_sr.Absence.Items.Any() == true)
                {
                    var absenceIds = Absence.Items.Select(l => l.FullIdentifier);
                    _sr.Absence.Items.RemoveAll(e => absenceIds.Contains(e.FullIdentifier));
                }
                if (_sr.TodoPrescription.Items.Any() == true)
                {
                    // Here the list itself is used, with no projection, and Contains scans it for
                    // each candidate.
                    var todoPrescriptionIds = TodoPrescription.Items;
                    _sr.TodoPrescription.Items.RemoveAll(e => todoPrescriptionIds.Contains(e));
                }
                if (_sr.TodoPrescriptionFullInfo.Items.Any() == true)
                {
                    // Reuses the variable name from the block above. This is allowed because each
                    // one is declared inside its own if block.
                    var todoPrescriptionIds = TodoPrescriptionFullInfo.Items;
                    _sr.TodoPrescriptionFullInfo.Items.RemoveAll(e => todoPrescriptionIds.Contains(e));
                }
                if (_sr.TodoPrescriptionToRenew.Items.Any() == true)
                {
                    var todoPrescriptionToRenewIds = TodoPrescriptionToRenew.Items;
                    _sr.TodoPrescriptionToRenew.Items.RemoveAll(e => todoPrescriptionToRenewIds.Contains(e));
                }
                // Same pattern as the entity lists above: RdvAssociation entries are matched on
                // FullIdentifier, not on the whole value.
                if (_sr.RdvAssociation.Items.Any() == true)
                {
                    var rdvAssociationIds = RdvAssociation.Items.Select(a => a.FullIdentifier);
                    _sr.RdvAssociation.Items.RemoveAll(e => rdvAssociationIds.Contains(e.FullIdentifier));
                }

            }

            // The merges run after duplicate removal, so each list's AddFrom sees only the entries
            // left in _sr. What each merge does with them is up to that result type's own AddFrom.
            Locality.AddFrom(_sr.Locality);
            Patient.AddFrom(_sr.Patient);
            Ged.AddFrom(_sr.Ged);
            AmcSupport.AddFrom(_sr.AmcSupport);
            Amc.AddFrom(_sr.Amc);
            AmcConvention.AddFrom(_sr.AmcConvention);
            AmcGrouping.AddFrom(_sr.AmcGrouping);
            AmcCorrespondence.AddFrom(_sr.AmcCorrespondence);
            AmoSupport.AddFrom(_sr.AmoSupport);
            Amo.AddFrom(_sr.Amo);
            Prescriber.AddFrom(_sr.Prescriber);
            Prescription.AddFrom(_sr.Prescription);
            Treatment.AddFrom(_sr.Treatment);
            TreatmentCare.AddFrom(_sr.TreatmentCare);
            Ngap.AddFrom(_sr.Ngap);
            Hp.AddFrom(_sr.Hp);
            HpExecute.AddFrom(_sr.HpExecute);
            TreatmentInterval.AddFrom(_sr.TreatmentInterval);
            Media.AddFrom(_sr.Media);
            Rdv.AddFrom(_sr.Rdv);
            RdvTreatmentCare.AddFrom(_sr.RdvTreatmentCare);
            Planning.AddFrom(_sr.Planning);
            Parameter.AddFrom(_sr.Parameter);
            Zone.AddFrom(_sr.Zone);
            Absence.AddFrom(_sr.Absence);
            // The obsolete Guid list is merged along with the others, so its contents keep
            // building up across merges even though GetFromTarget never returns it.
            TodoPrescription.AddFrom(_sr.TodoPrescription);
            TodoPrescriptionFullInfo.AddFrom(_sr.TodoPrescriptionFullInfo);
            TodoPrescriptionToRenew.AddFrom(_sr.TodoPrescriptionToRenew);
            // Each property here needs both a merge line and, for duplicate removal, a block
            // above. A property added to the class but left out of either is not fully merged.
            RdvAssociation.AddFrom(_sr.RdvAssociation);
        }
    }
}
