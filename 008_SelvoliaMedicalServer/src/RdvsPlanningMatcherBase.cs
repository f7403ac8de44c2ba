/*
 * Assigns each rdv its care location, zone and HpExecute through caller-supplied setters, using
 * data from abstract loaders that a subclass provides. MatchRdvWithPlanning drives the flow. It
 * first calls GetRdvCareLocationInfos and GetRdvZoneInfos, and the latter builds on
 * GetPatientZoneInfos. It then takes the hp from the rdv's own ids, or for rdvs with neither, from
 * plannings matched on date, zone and planning type. Lookups by RdvId use local dictionaries, so
 * duplicate RdvIds in the input throw. RemoveRdvsWithAbsences is a separate static filter over
 * rdvs and patient absences.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Selvolia.Medical.Objects;

namespace Selvolia.Medical.Server
{
	public abstract class RdvsPlanningMatcherBase
	{
		/// <summary>
		/// Supplies the loader of treatment zone ids for Patient-type rdvs, used by
		/// GetRdvZoneInfos.
		/// </summary>
		protected abstract IRdvTreatmentInfoGetter<TRdv, RdvTreatmentZoneInfo, Guid?> GetRdvTreatmentZoneInfoGetter<TRdv>() where TRdv : IPlanningMatchableRdv;
		protected abstract IRdvTreatmentInfoGetter<TRdv, RdvTreatmentCareLocationInfo, eCareLocationType> GetRdvTreatmentCareLocationInfoGetter<TRdv>() where TRdv : IPlanningMatchableRdv;
		protected abstract int SelectBySplitCount { get; }

		/// <summary>
		/// MatchRdvWithPlanning indexes this lookup and throws KeyNotFoundException for any
		/// resolved zone id absent from it.
		/// </summary>
		protected abstract Dictionary<Guid, Zone> GetZonesDictionary(Guid[] _zoneIds);
		protected abstract ZonePriorityInfo[] GetZoneInfos(Guid[] _zoneIds);
		protected abstract Dictionary<Guid, HpExecute> GetHpExecutesWithPhysicalDictionary();
		protected abstract Planning[] LoadPlannings(DateTime _from, DateTime _to, Guid?[] _zoneIds);
		protected abstract PlanningSlotParameter LoadPlanningSlotParams();
		protected abstract PatientZoneInfo[] LoadPatientZoneInfos(Guid[] _patientIds);
		protected abstract LocalityZoneInfo[] LoadLocalityZoneInfos(Guid[] _localityIds);

		public void MatchRdvWithPlanning<TRdv>(
			TRdv[] _rdvs,
			Action<TRdv, HpExecute> _hpSetter,
			Action<TRdv, Zone> _zoneSetter,
			Action<TRdv, eRdvCareLocationType> _careLocationSetter)
			where TRdv : IPlanningMatchableRdv
		{
			// Starting from the extreme values lets the first rdv set both bounds. With an empty
			// array they stay inverted, but then no rdv lacks an hp and LoadPlannings is never
			// called.
			DateTime fromDate = DateTime.MaxValue, toDate = DateTime.MinValue;
			_rdvs.ForEach(r =>
				{
					fromDate = DateTimeTools.MinDate(fromDate, r.RdvDateTime);
					toDate = DateTimeTools.MaxDate(toDate, r.RdvDateTime);
				});
			// Only the date parts are kept, matching the Date-only key used in the planning join
			// below.
			fromDate = fromDate.Date; toDate = toDate.Date;

			#region Zone
			RdvCareLocationInfo<TRdv>[] rdvCareLocationInfos = GetRdvCareLocationInfos(_rdvs);
			RdvZoneInfo<TRdv>[] rdvZoneInfos = GetRdvZoneInfos(_rdvs);

			Guid[] rootZoneIds = rdvZoneInfos.Select(rzi => rzi.BuildRdvZoneId()).Where(id => id.HasValue).Select(id => id.Value).Distinct().ToArray();

			Dictionary<Guid, Zone> zonesById = null;
			// Zones are fetched only when at least one rdv resolves to a zone; otherwise zonesById
			// stays null.
			if (rootZoneIds.Length > 0)
			{
				zonesById = GetZonesDictionary(rootZoneIds);
			}

			// ToDictionary throws ArgumentException if two rdvs share an RdvId.
			Dictionary<Guid, TRdv> rdvRdvById = _rdvs.ToDictionary(rdv => rdv.RdvId);
			Dictionary<Guid, eRdvCareLocationType> rdvsCareLocations = new Dictionary<Guid, eRdvCareLocationType>();

			// Patient-type rdvs with no treatment care location get no entry, so the setter is not
			// called for them, and the planning join later falls back to rdv.CareLocation or
			// Cabinet.
			foreach (var rci in rdvCareLocationInfos)
			{
				TRdv rdv = rdvRdvById[rci.RdvId];
				// A care location set on the rdv itself overrides the derived one, and
				// CareLocationSource records which of the two won.
				eRdvCareLocationType careLocationType = (rdv.CareLocation != null ? rdv.CareLocation.Value : rci.CareLocation);

				// Only the first care location per rdv is kept for the planning type computed
				// below.
				if (!rdvsCareLocations.ContainsKey(rdv.RdvId)) rdvsCareLocations.Add(rdv.RdvId, careLocationType);

				eRdvCareLocationSource careLocationSource = (rdv.CareLocation != null ? eRdvCareLocationSource.Rdv : eRdvCareLocationSource.Specialty);
				rdv.CareLocationSource = careLocationSource;

				_careLocationSetter(rdv, careLocationType);
			}

			Dictionary<Guid, Guid?> rdvsZoneIds = new Dictionary<Guid, Guid?>();
			foreach (var rzi in rdvZoneInfos)
			{
				eRdvZoneSource rdvZoneSource;
				Guid? rdvZoneId = rzi.BuildRdvZoneId(out rdvZoneSource);

				Zone zone = null;
				if (rdvZoneId != null)
				{
					// A zone id missing from the loaded zones aborts the whole match.
					if (!zonesById.ContainsKey(rdvZoneId.Value))
					{
						throw new KeyNotFoundException("La zone " + rdvZoneId.Value + " n'existe pas pour le rendez-vous " + rzi.Rdv.RdvId + ".");
					}

					zone = zonesById[rdvZoneId.Value];
				}

				TRdv rdv = rdvRdvById[rzi.Rdv.RdvId];
				if (!rdvsZoneIds.ContainsKey(rdv.RdvId)) rdvsZoneIds.Add(rdv.RdvId, rdvZoneId);
				rdv.ZoneSource = rdvZoneSource;
				_zoneSetter(rdv, zone);
			}
			// Distinct zone ids, possibly including null, that restrict which plannings are
			// loaded.
			Guid?[] zoneIds2 = rdvsZoneIds.Values.Distinct().ToArray();

			var hpExecuteDictionary = GetHpExecutesWithPhysicalDictionary();
			#endregion

			#region Hp
			List<TRdv> rdvsWithoutHp = new List<TRdv>();
			// An hp already on the rdv wins: InvoicedHpExecuteId first, then HpExecuteId. The
			// indexer throws KeyNotFoundException when that id is not among the loaded executes.
			foreach (TRdv rdv in _rdvs)
			{
				if (rdv.InvoicedHpExecuteId != null)
				{
					// HpSource is Specialty when the invoiced id equals HpExecuteId, and Rdv when
					// it differs.
					rdv.HpSource = (rdv.InvoicedHpExecuteId == rdv.HpExecuteId ? eRdvHpSource.Specialty : eRdvHpSource.Rdv);
					_hpSetter(rdv, hpExecuteDictionary[rdv.InvoicedHpExecuteId.Value]);
				}
				else if (rdv.HpExecuteId != null)
				{
					rdv.HpSource = eRdvHpSource.Specialty;
					_hpSetter(rdv, hpExecuteDictionary[rdv.HpExecuteId.Value]);
				}
				else
				{
					rdv.HpSource = eRdvHpSource.None;
					// HpSource stays None for these rdvs even if a planning supplies their hp
					// below.
					rdvsWithoutHp.Add(rdv);
				}
			}

			if (rdvsWithoutHp.Count > 0)
			{
				Planning[] plannings = LoadPlannings(fromDate, toDate, zoneIds2);

				PlanningSlotParameter planningSlotParams = LoadPlanningSlotParams() ?? PlanningSlotParameter.Default;

				// Inner join on anonymous keys compared by value. An rdv on 2 March in zone Z with
				// type T gets the hp of each planning dated 2 March for Z and T. With several
				// matches the setter runs once per planning; with none it is not called.
				rdvsWithoutHp.Join(
					plannings,
					rdv =>
					{
						// Every rdv must have received a zone entry in the zone loop above.
						if (!rdvsZoneIds.ContainsKey(rdv.RdvId))
						{
							throw new KeyNotFoundException("Impossible de retrouver la zone pour le rdv " + rdv.RdvId);
						}

						// The planning type depends on the slot parameters and on the care
						// location kept above, falling back to the rdv's own care location or
						// Cabinet.
						return new
						{
							Date = rdv.RdvDateTime.Date,
							ZoneId = rdvsZoneIds[rdv.RdvId],
							Type = rdv.DeterminePlanningType(planningSlotParams, true, rdvsCareLocations.ContainsKey(rdv.RdvId) ? rdvsCareLocations[rdv.RdvId] : (rdv.CareLocation ?? eRdvCareLocationType.Cabinet))
						};
					},
					planning => new { Date = planning.Date, ZoneId = planning.ZoneId, Type = planning.Type },
					(rdv, planning) => new
					{
						Rdv = rdv,
						Planning = planning
					}

				).ForEach(joinResult => _hpSetter(joinResult.Rdv, hpExecuteDictionary[joinResult.Planning.HpExecuteId]));
			}
			#endregion
		}

		/// <summary>
		/// Builds one RdvZoneInfo per input rdv, holding its patient zone, its locality zone and
		/// one chosen treatment zone. BuildRdvZoneId decides later which of these is used.
		/// </summary>
		public RdvZoneInfo<TRdv>[] GetRdvZoneInfos<TRdv>(TRdv[] _genericRdvs) where TRdv : IPlanningMatchableRdv
		{
			var patientRdvInfos = _genericRdvs.Select(rdv => new
			{
				RdvId = rdv.RdvId,
				PatientId = rdv.PatientId
			}).ToArray();

			// Only Patient-type rdvs go to the treatment zone loader; the others end with a null
			// treatment zone.
			TRdv[] rdvsWithPatient = _genericRdvs.Where(rdv => rdv.Type == eRdvType.Patient).ToArray();

			var rdvByRdvIds = _genericRdvs.ToDictionary(rdv => rdv.RdvId);

			var treatmentZoneInfoGetter = this.GetRdvTreatmentZoneInfoGetter<TRdv>();
			var rdvTreatmentZoneInfos = treatmentZoneInfoGetter.Load(rdvsWithPatient);

			PatientZoneInfo[] patientZoneInfos = GetPatientZoneInfos(_genericRdvs);

			Guid[] zoneIds = rdvTreatmentZoneInfos.Where(info => info.TreatmentZoneId != null).Select(info => info.TreatmentZoneId.Value).Distinct().ToArray();
			// GetZoneInfos is called even when zoneIds is empty.
			var trtOrderedZones = GetZoneInfos(zoneIds);

			// Left join: a treatment zone with no priority info keeps a null priority level.
			var rdvJoinedPriorityLevel = from rdvTreatmentZoneInfo in rdvTreatmentZoneInfos
										 join trtZoneInfo in trtOrderedZones on rdvTreatmentZoneInfo.TreatmentZoneId equals (Guid?)trtZoneInfo.ZoneId into joinedTrtZoneInfos
										 from trtZoneInfo in joinedTrtZoneInfos.DefaultIfEmpty()
										 select new
										 {
											 RdvId = rdvTreatmentZoneInfo.RdvId,
											 TreatmentZoneId = rdvTreatmentZoneInfo.TreatmentZoneId,
											 TreatmentPriorityLevel = (trtZoneInfo == null ? (short?)null : trtZoneInfo.PriorityLevel)
										 };

			// The two left joins keep at least one row per rdv. An rdv with a null PatientId
			// matches no patient data, so its patient and locality zones are null. Distinct drops
			// identical rows, since anonymous types compare by value.
			var joinedRdvInfos = (from patientRdvInfo in patientRdvInfos
								 join rdvTreatmentZoneProrityLevelInfo in rdvJoinedPriorityLevel on patientRdvInfo.RdvId equals rdvTreatmentZoneProrityLevelInfo.RdvId into rdvTreatmentZoneProrityLevelDatas
								 from rdvTreatmentZoneProrityLevelData in rdvTreatmentZoneProrityLevelDatas.DefaultIfEmpty()

								 join patientData in patientZoneInfos
								 on patientRdvInfo.PatientId equals (Guid?)patientData.PatientId into patientDatas
								 from patientData in patientDatas.DefaultIfEmpty()
								 select new
								 {
									 RdvId = patientRdvInfo.RdvId,
									 PatientZoneId = patientData?.PatientZoneId,
									 LocalityZoneId = patientData?.LocalityZoneId,
									 TreatmentZoneId = rdvTreatmentZoneProrityLevelData?.TreatmentZoneId,
									 TreatmentZonePriorityLevel = rdvTreatmentZoneProrityLevelData?.TreatmentPriorityLevel
								 }).Distinct().ToArray();

			// Rows are grouped back per rdv, and patient fields come from the first row. The
			// treatment zone with the highest priority level wins, with null counting as 0 and
			// ties going to the earlier row because OrderByDescending is stable. For example,
			// levels 2, none and 5 pick the level-5 zone.
			var rdvZoneInfos = from info in joinedRdvInfos
							   group info by info.RdvId into g
							   let rdvId = g.Key
							   let rdv = rdvByRdvIds[rdvId]
							   let info = g.First()
							   select new RdvZoneInfo<TRdv>()
							   {
								   Rdv = rdv,
								   PatientId = rdv.PatientId,
								   PatientZoneId = info.PatientZoneId,
								   LocalityZoneId = info.LocalityZoneId,

								   TreatmentZoneId = g
								   .OrderByDescending(info2 => info2.TreatmentZonePriorityLevel.GetValueOrDefault())
								   .Select(info2 => info2.TreatmentZoneId)
								   .FirstOrDefault()
							   };

			return rdvZoneInfos.ToArray();
		}

		/// <summary>
		/// Returns one entry per Patient-type rdv with treatment care locations, combined by
		/// DetermineFromCareLocations. It adds one entry per other rdv, from its own CareLocation
		/// or Cabinet.
		/// </summary>
		public RdvCareLocationInfo<TRdv>[] GetRdvCareLocationInfos<TRdv>(TRdv[] _genericRdvs) where TRdv : IPlanningMatchableRdv
		{
			TRdv[] rdvsWithPatient = _genericRdvs.Where(rdv => rdv.Type == eRdvType.Patient).ToArray();
			TRdv[] rdvWithoutPatient = _genericRdvs.Where(rdv => rdv.Type != eRdvType.Patient).ToArray();

			var treatmentCareLocationInfoGetter = GetRdvTreatmentCareLocationInfoGetter<TRdv>();
			var rdvTreatmentCareLocationInfos = treatmentCareLocationInfoGetter.Load(rdvsWithPatient);

			var rdvByRdvIds = _genericRdvs.ToDictionary(rdv => rdv.RdvId);

			// The rdv lookup throws KeyNotFoundException if the loader returns an RdvId not among
			// the inputs.
			var rdvCareLocationFromTreatments = rdvTreatmentCareLocationInfos.GroupBy(i => i.RdvId).Select(g => new RdvCareLocationInfo<TRdv>()
			{
				RdvId = g.Key,
				Rdv = rdvByRdvIds[g.Key],
				CareLocation = eRdvCareLocationHelper.DetermineFromCareLocations(g.Select(i => i.CareLocation).ToArray())
			});

			var rdvCareLocationFromRdvs = rdvWithoutPatient.Select(r => new RdvCareLocationInfo<TRdv>()
			{
				RdvId = r.RdvId,
				Rdv = rdvByRdvIds[r.RdvId],
				CareLocation = (r.CareLocation?? eRdvCareLocationType.Cabinet)
			});
				
			return rdvCareLocationFromTreatments.Concat(rdvCareLocationFromRdvs).ToArray();
		}

		/// <summary>
		/// Returns a PatientZoneInfo for each distinct non-null PatientId, with fields left null
		/// where nothing was found.
		/// </summary>
		private PatientZoneInfo[] GetPatientZoneInfos<TRdv>(TRdv[] _genericRdvs) where TRdv : IPlanningMatchableRdv
		{
			PatientZoneInfo[] patientInfos;
			Guid[] localityIds;
			Guid[] loadPatientFromRdv;

			// Already attached Patient and Locality objects are reused only when the runtime type
			// is exactly Rdv[], so that only unattached patients and localities are loaded.
			if (_genericRdvs.GetType() == typeof(Rdv[]))
			{
				Rdv[] _rdvs = ((object)_genericRdvs as Rdv[]);

				loadPatientFromRdv = _rdvs.Where(rdv => rdv.PatientId != null && rdv.Patient == null).Select(rdv => rdv.PatientId.Value).Distinct().ToArray();

				Patient[] patientRdvsLoadedFromPatient = _rdvs.Where(rdv => rdv.PatientId != null && rdv.Patient != null).Select(rdv => rdv.Patient).Distinct(p => p.PatientId).ToArray();
				patientInfos = patientRdvsLoadedFromPatient.Select(p => new PatientZoneInfo() { PatientId = p.PatientId, PatientZoneId = p.ZoneId, LocalityId = p.LocalityId, LocalityZoneId = p.Locality?.ZoneId }).ToArray();

				// Only localities that are referenced but not attached need their zone loaded.
				localityIds = patientRdvsLoadedFromPatient
					.Where(p => p.LocalityId != null && p.Locality == null).Select(p => p.LocalityId.Value).Distinct().ToArray();
			}
			else
			{
				// Other rdv types expose no attached patient, so every patient id is loaded.
				loadPatientFromRdv = _genericRdvs.Where(rdv => rdv.PatientId != null).Select(rdv => rdv.PatientId.Value).Distinct().ToArray();
				patientInfos = new PatientZoneInfo[0];
				localityIds = new Guid[0];
			}

			if (loadPatientFromRdv.Length > 0)
			{
				PatientZoneInfo[] patientData = LoadPatientZoneInfos(loadPatientFromRdv);
				// The localities of loaded patients are queued for loading too. A locality info
				// found later replaces the LocalityZoneId returned here.
				Guid[] patientLocalityIds = patientData.Where(info => info.LocalityId != null).Select(info => info.LocalityId.Value).Distinct().ToArray();

				localityIds = localityIds.Concat(patientLocalityIds).Distinct().ToArray();
				patientInfos = patientInfos.Concat(patientData).ToArray();
			}

			Guid[] patientIds = _genericRdvs.Where(rdv => rdv.PatientId != null).Select(rdv => rdv.PatientId.Value).Distinct().ToArray();
			// The left join over distinct patient ids builds fresh objects, so the update below
			// leaves patientInfos untouched. A patient with no info gets a row of nulls.
			PatientZoneInfo[] resultInfos = IEnumerableGExtensions.LeftJoin(
				patientIds,
				patientInfos, patientId => patientId, patientInfo => patientInfo.PatientId,
				(patientId, patientInfo) => new { patientId = patientId, patientInfo = patientInfo })
				.Select(joinResult => new PatientZoneInfo()
				{
					PatientId = joinResult.patientId,
					LocalityId = joinResult.patientInfo?.LocalityId,
					PatientZoneId = joinResult.patientInfo?.PatientZoneId,
					LocalityZoneId = joinResult.patientInfo?.LocalityZoneId
				})
				.ToArray();

			if (localityIds.Length > 0)
			{
				LocalityZoneInfo[] localityInfos = LoadLocalityZoneInfos(localityIds);

				// Each loaded locality sets LocalityZoneId on every result sharing its LocalityId.
				// Patients whose locality is not returned keep their previous value.
				localityInfos.Join(
					resultInfos, localityInfo => (Guid?)(localityInfo.LocalityId), lzi => lzi.LocalityId,
					(localityInfo, patientZoneInfo) => new
					{
						localityInfo = localityInfo,
						patientZoneInfo = patientZoneInfo
					})
					.ForEach(joinResult => { joinResult.patientZoneInfo.LocalityZoneId = joinResult.localityInfo.ZoneId; });
			}

			return resultInfos;
		}

		/// <summary>
		/// Returns the rdvs of _rdvs that have no PatientId, plus the rdvs of _santeRdvs not
		/// covered by an absence of their patient. Rdvs of _rdvs that have a PatientId appear only
		/// through _santeRdvs.
		/// </summary>
		public static TRdv[] RemoveRdvsWithAbsences<TRdv>(TRdv[] _rdvs, TRdv[] _santeRdvs, Absence[] _absences)
			where TRdv : IPlanningMatchableRdv
		{
			// Each sante rdv is grouped with its patient's absences and kept only when none of
			// them Contains it, so two absences drop the rdv if either covers it. Distinct by
			// RdvId removes repeats.
			TRdv[] santeRdvsWithAbsence = IEnumerableGExtensions.LeftJoin(
				_santeRdvs, _absences, rdv => rdv.PatientId, absence => (Guid?)absence.PatientId,
				(rdv, absence) => new
				{
					rdv = rdv,
					absence = absence
				})
				.GroupBy(o => o.rdv)
				.Where(g => !g.Where(o => o.absence != null).Any(o => o.absence.Contains(g.Key)))
				.Select(g => g.Key).Distinct(rdv => rdv.RdvId).ToArray();

			// On conserve les rdvs non médicaux car on ne gère pas leurs absences.
			TRdv[] rdvs = _rdvs.Where(rdv => !rdv.PatientId.HasValue).Concat(santeRdvsWithAbsence).ToArray();

			return rdvs;
		}
	}
}
