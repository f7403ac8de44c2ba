/*
 * Models one treatment row stored in the "Treatment" SQLite table, with its care period, duration
 * settings, flags and links to a prescription, a health professional and a zone. The overridden
 * Id, TimeStampDatas, TimeStamp and UserStamp properties let the base class read and write the
 * row's id and stamp columns (TreatmentId, TreatmentTs, TreatmentDt, TreatmentUs). InitWith, Merge
 * and IsSame each handle the scalar columns: InitWith copies them and reports a change, Merge
 * resolves them three ways, and IsSame compares them. The copy constructor copies the columns and
 * then calls InitWithPartial for the care dates. GetRythmDescription builds a French rhythm label
 * from the intervals, and UpdateCareDates moves the care period forward by reading the linked
 * Prescription.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Selvolia.Data.Entity;
using Newtonsoft.Json;

namespace Selvolia.Medical.Objects
{
   [SQLite.Table("Treatment")] // IMPORTANT if not specified, nugget assumes the table is "Treatment" and we cannot change remove this line (including when renaming the class)
    public class Treatment : EvbeTecMobileObject<Treatment>
    {
        #region Overrides
        /// <summary>
        /// Maps the base identity onto the stored TreatmentId column; Ignore keeps SQLite from
        /// adding a separate Id column next to it.
        /// </summary>
        [SQLite.Ignore]
        public override Guid Id
        {
            get { return TreatmentId; }
            set { TreatmentId = value; }
        }

        [SQLite.Ignore]
        public override byte[] TimeStampDatas
        {
            get { return TreatmentTs; }
            set { TreatmentTs = value; }
        }

        [SQLite.Ignore]
        public override DateTime TimeStamp
        {
            get { return TreatmentDt; }
            set { TreatmentDt = value; }
        }

        [SQLite.Ignore]
        public override Guid UserStamp
        {
            get { return TreatmentUs; }
            set { TreatmentUs = value; }
        }

        /// <summary>
        /// Always Treatment, whatever the instance holds.
        /// </summary>
        [SQLite.Ignore]
        public override eMedicalType MedicalType { get { return eMedicalType.Treatment; } }

        /// <summary>
        /// A constant true: every treatment is reported as carrying health data.
        /// </summary>
        [SQLite.Ignore]
        public override bool ContainsHealthData { get { return true; } }

        [EFChangeProperty(true)]
        public DateTime CareBeginDate { get; set; }
        
        [EFChangeProperty(true)]
        public DateTime? CareEndDate { get; set; }
        #endregion

        #region Methodes
        /// <summary>
        /// Copies the two care dates on top of whatever the base partial copy handles, and returns
        /// true if the base copy or either date changed anything.
        /// </summary>
        protected override bool InitWithPartial(Treatment _entity)
        {
            // The base result is kept, so a base-side change is not lost when the dates themselves
            // are equal.
            bool _bUpd = base.InitWithPartial(_entity);

            if (CareBeginDate != _entity.CareBeginDate)
            {
                CareBeginDate = _entity.CareBeginDate;
                _bUpd = true;
            }

            if (CareEndDate != _entity.CareEndDate)
            {
                CareEndDate = _entity.CareEndDate;
                _bUpd = true;
            }

            return _bUpd;
        }

        /// <summary>
        /// Retourne le libellé de rythme de la séance
        /// </summary>
        /// <param name="_summary">True pour un rendu court</param>
        public string GetRythmDescription(bool _summary = false)
        {
            // Captured by the date lambda below and updated on each call, so the year rule depends
            // on string.Join enumerating the sorted dates in order, one at a time.
            DateTime? previousDate = null;

            // Returns null when there are no intervals. The first interval's IntervalType decides
            // the format for the whole set. WeekDays sorts Monday first: ((int)d + 6) % 7 maps
            // Monday 1 to 0 and Sunday 0 to 6. The full form adds "s" to each day name, so two
            // days give "Tous les lundis, jeudis". CalendarDates with Rdvs duration gives count
            // over duration, e.g. 3 intervals and CareDuration 10 give "3/10 séances". Otherwise
            // it lists at most 4 dates and adds ", …" beyond that. An IntervalType outside the
            // listed values throws.
            return (TreatmentIntervals == null || TreatmentIntervals.Count == 0) ? null :

                TreatmentIntervals.First().IntervalType switch
                {
                    eCareIntervalType.None => null,
                    eCareIntervalType.AllDays => "Tous les jours",
                    eCareIntervalType.IntervalInDays => $"Tous les {TreatmentIntervals.First().IntervalInDays} jours",
                    eCareIntervalType.WeekDays => (_summary ?
                                                    ""
                                                    : "Tous les ")
                                                  + string.Join(", ",
                                                    TreatmentIntervals.Select(ti => ti.PassingDayOfWeek)
                                                        // on ré-arrange l'ordre pour commencer par monday (lundi)
                                                        .OrderBy(d => ((int)d + 6) % 7)
                                                        // pour les abrev, en fr, il n'y a pas de point
                                                        // l'index du tableau commence à sunday = 0 (en fr: dimanche)
                                                        .Select(d => (_summary ? System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.AbbreviatedDayNames : System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.DayNames)[(int)d]
                                                                     + (_summary ? "" : "s"))
                                                  ),
                    eCareIntervalType.CalendarDates => IsRdvCareDurationType() ?
                                                        $"{TreatmentIntervals.Count}/{CareDuration} séance{(CareDuration > 1 ? "s" : "")}"
                                                        : (_summary /*max 4 dates sur une ligne*/
                                                            ? ""
                                                            : "Aux dates suivantes : ")
                                                            + string.Join(", ",
                                                                TreatmentIntervals.OrderBy(ti => ti.PassingDate).Take(4).Select(ti =>
                                                                {
                                                                    // l'année est affichée dès qu'elle change
                                                                    var v = ti.PassingDate.ToString(previousDate.HasValue && previousDate.Value.Year != ti.PassingDate.Year
                                                                        ? "dd/MM/yy"
                                                                        : (_summary ? "dd/MM" : "dd/MM/yy"));
                                                                    // In summary mode the first date is dd/MM, and a
                                                                    // later date only shows dd/MM/yy when its year
                                                                    // differs from the previous one. For 30/12/24,
                                                                    // 02/01/25 and 05/01/25 this gives "30/12, 02/01/25,
                                                                    // 05/01". The full form always uses dd/MM/yy.
                                                                    previousDate = ti.PassingDate;
                                                                    return v;
                                                                })
                                                           )
                                                           + (TreatmentIntervals.Count > 4 ? ", …" : ""),
                    _ => throw new InvalidEnumException<eCareIntervalType>(TreatmentIntervals.First().IntervalType)
                };
        }

        /// <summary>
        /// Retourne true si la durée est en nb de Rdvs
        /// </summary>
        public bool IsRdvCareDurationType()
        {
            // Only Rdvs counts as an appointment-based duration. The five other known values give
            // false, and any other value throws instead of silently returning false.
            return CareDurationType switch
            {
                eCareDurationType.Rdvs => true,

                eCareDurationType.Acts or
                eCareDurationType.Days or
                eCareDurationType.Weeks or
                eCareDurationType.Months or
                eCareDurationType.Unspecified => false,

                _ => throw new InvalidEnumException<eCareDurationType>(CareDurationType)
            };
        }

        /// <summary>
        /// Moves the care period according to CareDurationType. _forRenew adds one extra unit for
        /// Days, Weeks and Months and is the only trigger for Unspecified. Prescription must be
        /// loaded, because its IsolatedCare flag is read before anything else.
        /// </summary>
        public void UpdateCareDates(bool _forRenew)
        {
            // Every branch below reads CareEndDate.Value or uses it as an anchor, so a null end
            // date is refused before any field is touched.
            if (CareEndDate == null)
                throw new InvalidOperationException("Cette fonction ne peut être appellé si CareEndDate est null");

            // Only the isolated-care branch uses this copy. There it is overwritten with the day
            // after the current begin, so the old end date plays no part.
            var newEndDate = CareEndDate.Value;

            /// Cas particuliers pour les traitements isolés:
            if (Prescription.IsolatedCare == true)
            {
                // Renouv: Commencent toujours (si le max est actif) c'est que cela corresond au prochain jour
                CareBeginDate = newEndDate = CareBeginDate.AddDays(1);
                // Begin and end both become the day after the old begin date, e.g. a begin date of
                // 01/03 gives 02/03 for both. This applies whether or not _forRenew is set. An
                // IsolatedCare value other than true goes to the else branch.
                CareEndDate = newEndDate; // ici ce n'est pas un bug: on force une date de fin du lendemain pour se plier au max
            }
            else
            {
                // Pas de calcul, on garde les dates
                if (CareDurationType == eCareDurationType.Acts)
                {
                    // For Acts, the period restarts at the old end date and is left open, with no
                    // end date computed.
                    CareBeginDate = CareEndDate.Value;
                    CareEndDate = null;
                }
                // On fait à minima 
                else if (CareDurationType == eCareDurationType.Unspecified)
                {
                    // Du au max qui ne doit pas raboter les dates en cas de renouv
                    if (_forRenew)
                    {
                        // La date de fin devient la date de début et la date de fin prend en conservant sa durté
                        int days = CareEndDate.Value.Subtract(CareBeginDate).Days;

                        // The new period starts on the old end date and keeps the same day span
                        // plus one. For 01/03 to 10/03 the span is 9, so begin becomes 10/03 and
                        // end becomes 20/03. Outside a renewal, Unspecified leaves both dates as
                        // they were.
                        CareBeginDate = CareEndDate.Value;
                        // The span is measured before CareBeginDate is overwritten on the previous
                        // line, so the order of these two statements matters.
                        CareEndDate = CareBeginDate.AddDays(days + (_forRenew ? 1 : 0));
                    }
                }
                else
                {
                    // On renewal the new period starts on the old end date before the end is
                    // recomputed. Days, 10, old end 10/03: begin 10/03, then 10/03 plus 11 gives
                    // 21/03, and the last line gives 20/03. Without renewal the current begin date
                    // is kept.
                    if (_forRenew)
                        CareBeginDate = CareEndDate.Value;

                    // The switch gives the exclusive end, and the line after it subtracts one day
                    // to get the last included day. Days, 10, no renew, begin 01/03: 11/03, then
                    // 10/03. On renew, Days, Weeks and Months each add one extra
                    // unit. Weeks, 2, renew, begin 01/03: (2+1)*7 = 21, so 22/03, then 21/03.
                    // AddMonths clamps to the month's last day, e.g. 31/01 plus 1 month gives
                    // 28/02 or 29/02.
                    CareEndDate = CareDurationType switch
                    {
                        eCareDurationType.Acts => throw new InvalidEnumException<eCareDurationType>(CareDurationType),
                        eCareDurationType.Unspecified => throw new InvalidEnumException<eCareDurationType>(CareDurationType),
                        eCareDurationType.Days => CareBeginDate.AddDays(CareDuration + (_forRenew ? 1 : 0)),
                        eCareDurationType.Weeks => CareBeginDate.AddDays((CareDuration + (_forRenew ? 1 : 0)) * 7),
                        eCareDurationType.Months => CareBeginDate.AddMonths(CareDuration + (_forRenew ? 1 : 0))
                        ,
                        _ => CareEndDate
                    };

                    // This runs after every switch arm, including the default arm that keeps the
                    // current end date, so a duration type outside the listed values still moves
                    // the end date back by one day.
                    CareEndDate = CareEndDate.Value.AddDays(-1);
                }
            }
        }
        #endregion

        #region Constructeur

        /// <summary>
        /// Starts both child collections as empty sets, so GetRythmDescription and
        /// NavigationCollections find empty collections rather than null on a new instance.
        /// </summary>
        public Treatment()
        {
            TreatmentCares = new HashSet<TreatmentCare>();
            TreatmentIntervals = new HashSet<TreatmentInterval>();
        }

        /// <summary>
        /// Copies the scalar columns and, through CopyCtorInitialisation, the care dates. The
        /// navigation references are not copied, so the new instance starts with empty
        /// TreatmentCares and TreatmentIntervals and no Prescription, CareBeginHp or Zone.
        /// </summary>
        public Treatment(Treatment _rhs)
            : this()
        {
            // The id is copied directly here, unlike InitWith, which copies it only when medical
            // properties are included.
            TreatmentId = _rhs.TreatmentId;
            // TreatmentTs is always null at this point, so only the first test can pass, and it
            // copies the timestamp whenever the source has one. The array reference is shared with
            // _rhs, not cloned.
            if (TreatmentTs == null && _rhs.TreatmentTs != null ||
                TreatmentTs != null && _rhs.TreatmentTs == null) TreatmentTs = _rhs.TreatmentTs;
            else if (_rhs.TreatmentTs != null && TreatmentTs != null &&
                     !TreatmentTs.SequenceEqual(_rhs.TreatmentTs)) TreatmentTs = _rhs.TreatmentTs;
            TreatmentUs = _rhs.TreatmentUs;
            TreatmentDt = _rhs.TreatmentDt;
            PrescriptionId = _rhs.PrescriptionId;
            CareDurationType = _rhs.CareDurationType;
            CareDuration = _rhs.CareDuration;
            IncreaseOnFirstSaturday = _rhs.IncreaseOnFirstSaturday;
            IncreaseOnPublicHolidayDisabled = _rhs.IncreaseOnPublicHolidayDisabled;
            CareOnPublicHoliday = _rhs.CareOnPublicHoliday;
            CareComment = _rhs.CareComment;
            MciPalliativeSupport = _rhs.MciPalliativeSupport;
            MciAddingDisabled = _rhs.MciAddingDisabled;
            MauAddingDisabled = _rhs.MauAddingDisabled;
            CareLocation = _rhs.CareLocation;
            CareBeginHpId = _rhs.CareBeginHpId;
            Reminder = _rhs.Reminder;
            ZoneId = _rhs.ZoneId;
            RequestedCareBeginDate = _rhs.RequestedCareBeginDate;
            // Must stay after the field copies above: InitWithPartial compares against the new
            // values and fills CareBeginDate and CareEndDate, which nothing else in this
            // constructor sets.
            CopyCtorInitialisation(_rhs);
        }

        /// <summary>
        /// Gathers the constructor's trailing initialisation in one place; today it only runs
        /// InitWithPartial and ignores its result.
        /// </summary>
        private void CopyCtorInitialisation(Treatment _rhs)
        {
            InitWithPartial(_rhs);
        }

        /// <summary>
        /// Copies each column from _rhs that differs and returns true if any change should count.
        /// The id and stamp columns are copied only when _includeMedicalProperties is set. A
        /// timestamp difference is copied but counts as a change only when _includeTimeStampChanges
        /// is set.
        /// </summary>
        protected override bool InitWith(Treatment _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges)
        {
            // Starts from the base result, so the later assignments only raise the flag and never
            // clear it.
            bool bHasUpdated = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);
            // Id, timestamp bytes, user stamp and date stamp are handled only here, so a call
            // without medical properties leaves all four untouched.
            if (_includeMedicalProperties)
            {
                if (TreatmentId != _rhs.TreatmentId)
                {
                    TreatmentId = _rhs.TreatmentId;
                    bHasUpdated = true;
                }

                // The bytes are copied when exactly one side is null or when the contents differ.
                // Compared with SequenceEqual, two equal arrays in different instances count as
                // the same.
                if (TreatmentTs == null && _rhs.TreatmentTs != null ||
                    TreatmentTs != null && _rhs.TreatmentTs == null)
                {
                    TreatmentTs = _rhs.TreatmentTs;
                    bHasUpdated |= _includeTimeStampChanges;
                }
                else if (_rhs.TreatmentTs != null && TreatmentTs != null &&
                        !TreatmentTs.SequenceEqual(_rhs.TreatmentTs))
                {
                    TreatmentTs = _rhs.TreatmentTs;
                    bHasUpdated |= _includeTimeStampChanges;
                }
                // An empty Guid from _rhs never overwrites the current user stamp, so an unset
                // source keeps the existing stamp.
                if (TreatmentUs != _rhs.TreatmentUs && _rhs.TreatmentUs != new Guid())
                {
                    TreatmentUs = _rhs.TreatmentUs;
                    bHasUpdated = true;
                }
                // The whole-millisecond part of each date is removed before comparing, so
                // 10:00:00.250 and 10:00:00.900 count as equal and are not copied.
                if (TreatmentDt.AddMilliseconds(-TreatmentDt.Millisecond) != _rhs.TreatmentDt.AddMilliseconds(-_rhs.TreatmentDt.Millisecond))
                {
                    TreatmentDt = _rhs.TreatmentDt;
                    bHasUpdated = true;
                }
            } // _includeMedicalProperties

            // These columns are copied whatever the flags are, each raising the change flag only
            // when its value differs.
            if (PrescriptionId != _rhs.PrescriptionId)
            {
                PrescriptionId = _rhs.PrescriptionId;
                bHasUpdated = true;
            }
            if (CareDurationType != _rhs.CareDurationType)
            {
                CareDurationType = _rhs.CareDurationType;
                bHasUpdated = true;
            }
            if (CareDuration != _rhs.CareDuration)
            {
                CareDuration = _rhs.CareDuration;
                bHasUpdated = true;
            }
            if (IncreaseOnFirstSaturday != _rhs.IncreaseOnFirstSaturday)
            {
                IncreaseOnFirstSaturday = _rhs.IncreaseOnFirstSaturday;
                bHasUpdated = true;
            }
            if (IncreaseOnPublicHolidayDisabled != _rhs.IncreaseOnPublicHolidayDisabled)
            {
                IncreaseOnPublicHolidayDisabled = _rhs.IncreaseOnPublicHolidayDisabled;
                bHasUpdated = true;
            }
            if (CareOnPublicHoliday != _rhs.CareOnPublicHoliday)
            {
                CareOnPublicHoliday = _rhs.CareOnPublicHoliday;
                bHasUpdated = true;
            }
            if (CareComment != _rhs.CareComment)
            {
                CareComment = _rhs.CareComment;
                bHasUpdated = true;
            }
            if (MciPalliativeSupport != _rhs.MciPalliativeSupport)
            {
                MciPalliativeSupport = _rhs.MciPalliativeSupport;
                bHasUpdated = true;
            }
            if (MciAddingDisabled != _rhs.MciAddingDisabled)
            {
                MciAddingDisabled = _rhs.MciAddingDisabled;
                bHasUpdated = true;
            }
            if (MauAddingDisabled != _rhs.MauAddingDisabled)
            {
                MauAddingDisabled = _rhs.MauAddingDisabled;
                bHasUpdated = true;
            }
            if (CareLocation != _rhs.CareLocation)
            {
                CareLocation = _rhs.CareLocation;
                bHasUpdated = true;
            }
            if (CareBeginHpId != _rhs.CareBeginHpId)
            {
                CareBeginHpId = _rhs.CareBeginHpId;
                bHasUpdated = true;
            }
            if (Reminder != _rhs.Reminder)
            {
                Reminder = _rhs.Reminder;
                bHasUpdated = true;
            }
            if (ZoneId != _rhs.ZoneId)
            {
                ZoneId = _rhs.ZoneId;
                bHasUpdated = true;
            }
            // A change is when exactly one side has a value, or when both have values that still
            // differ after the milliseconds are removed. Two null values count as unchanged.
            if (RequestedCareBeginDate.HasValue && _rhs.RequestedCareBeginDate.HasValue
              && RequestedCareBeginDate.Value.AddMilliseconds(-RequestedCareBeginDate.Value.Millisecond) != _rhs.RequestedCareBeginDate.Value.AddMilliseconds(-_rhs.RequestedCareBeginDate.Value.Millisecond)
              || RequestedCareBeginDate.HasValue != _rhs.RequestedCareBeginDate.HasValue)
            {

                RequestedCareBeginDate = _rhs.RequestedCareBeginDate;
                bHasUpdated = true;
            }

            // When set, the references are always reassigned and always reported as a change, even
            // if they are already the same objects. The collections become the very instances held
            // by _rhs.
            if (_includeNavigationProperties)
            {
                bHasUpdated = true;
                Prescription = _rhs.Prescription;
                TreatmentCares = _rhs.TreatmentCares;
                TreatmentIntervals = _rhs.TreatmentIntervals;
                CareBeginHp = _rhs.CareBeginHp;
                Zone = _rhs.Zone;
            }
            return bHasUpdated;
        }

        /// <summary>
        /// Three-way merge for each column: an edit is kept only when the base value (historical)
        /// still equals the other side's value (updated). Otherwise updated wins. Historical 5,
        /// edited 7, updated 5 gives 7. Historical 5, edited 7, updated 6 gives 6. When edited
        /// equals historical, updated is taken.
        /// </summary>
        protected override void Merge(Treatment _historycalEntity, Treatment _updatedEntity, Treatment _editedEntity)
        {
            base.Merge(_historycalEntity, _updatedEntity, _editedEntity);
            // The id and stamp columns are not merged at this level; the base Merge call above
            // receives all three entities.
            if (_historycalEntity.PrescriptionId != _editedEntity.PrescriptionId)
            {
                if (_historycalEntity.PrescriptionId == _updatedEntity.PrescriptionId)
                    PrescriptionId = _editedEntity.PrescriptionId;
                else
                    PrescriptionId = _updatedEntity.PrescriptionId;
            }
            else
                PrescriptionId = _updatedEntity.PrescriptionId;
            if (_historycalEntity.CareDurationType != _editedEntity.CareDurationType)
            {
                if (_historycalEntity.CareDurationType == _updatedEntity.CareDurationType)
                    CareDurationType = _editedEntity.CareDurationType;
                else
                    CareDurationType = _updatedEntity.CareDurationType;
            }
            else
                CareDurationType = _updatedEntity.CareDurationType;
            if (_historycalEntity.CareDuration != _editedEntity.CareDuration)
            {
                if (_historycalEntity.CareDuration == _updatedEntity.CareDuration)
                    CareDuration = _editedEntity.CareDuration;
                else
                    CareDuration = _updatedEntity.CareDuration;
            }
            else
                CareDuration = _updatedEntity.CareDuration;
            if (_historycalEntity.IncreaseOnFirstSaturday != _editedEntity.IncreaseOnFirstSaturday)
            {
                if (_historycalEntity.IncreaseOnFirstSaturday == _updatedEntity.IncreaseOnFirstSaturday)
                    IncreaseOnFirstSaturday = _editedEntity.IncreaseOnFirstSaturday;
                else
                    IncreaseOnFirstSaturday = _updatedEntity.IncreaseOnFirstSaturday;
            }
            else
                IncreaseOnFirstSaturday = _updatedEntity.IncreaseOnFirstSaturday;
            if (_historycalEntity.IncreaseOnPublicHolidayDisabled != _editedEntity.IncreaseOnPublicHolidayDisabled)
            {
                if (_historycalEntity.IncreaseOnPublicHolidayDisabled == _updatedEntity.IncreaseOnPublicHolidayDisabled)
                    IncreaseOnPublicHolidayDisabled = _editedEntity.IncreaseOnPublicHolidayDisabled;
                else
                    IncreaseOnPublicHolidayDisabled = _updatedEntity.IncreaseOnPublicHolidayDisabled;
            }
            else
                IncreaseOnPublicHolidayDisabled = _updatedEntity.IncreaseOnPublicHolidayDisabled;
            if (_historycalEntity.CareOnPublicHoliday != _editedEntity.CareOnPublicHoliday)
            {
                if (_historycalEntity.CareOnPublicHoliday == _updatedEntity.CareOnPublicHoliday)
                    CareOnPublicHoliday = _editedEntity.CareOnPublicHoliday;
                else
                    CareOnPublicHoliday = _updatedEntity.CareOnPublicHoliday;
            }
            else
                CareOnPublicHoliday = _updatedEntity.CareOnPublicHoliday;
            if (_historycalEntity.CareComment != _editedEntity.CareComment)
            {
                if (_historycalEntity.CareComment == _updatedEntity.CareComment)
                    CareComment = _editedEntity.CareComment;
                else
                    CareComment = _updatedEntity.CareComment;
            }
            else
                CareComment = _updatedEntity.CareComment;
            if (_historycalEntity.MciPalliativeSupport != _editedEntity.MciPalliativeSupport)
            {
                if (_historycalEntity.MciPalliativeSupport == _updatedEntity.MciPalliativeSupport)
                    MciPalliativeSupport = _editedEntity.MciPalliativeSupport;
                else
                    MciPalliativeSupport = _updatedEntity.MciPalliativeSupport;
            }
            else
                MciPalliativeSupport = _updatedEntity.MciPalliativeSupport;
            if (_historycalEntity.MciAddingDisabled != _editedEntity.MciAddingDisabled)
            {
                if (_historycalEntity.MciAddingDisabled == _updatedEntity.MciAddingDisabled)
                    MciAddingDisabled = _editedEntity.MciAddingDisabled;
                else
                    MciAddingDisabled = _updatedEntity.MciAddingDisabled;
            }
            else
                MciAddingDisabled = _updatedEntity.MciAddingDisabled;
            if (_historycalEntity.MauAddingDisabled != _editedEntity.MauAddingDisabled)
            {
                if (_historycalEntity.MauAddingDisabled == _updatedEntity.MauAddingDisabled)
                    MauAddingDisabled = _editedEntity.MauAddingDisabled;
                else
                    MauAddingDisabled = _updatedEntity.MauAddingDisabled;
            }
            else
                MauAddingDisabled = _updatedEntity.MauAddingDisabled;
            if (_historycalEntity.CareLocation != _editedEntity.CareLocation)
            {
                if (_historycalEntity.CareLocation == _updatedEntity.CareLocation)
                    CareLocation = _editedEntity.CareLocation;
                else
                    CareLocation = _updatedEntity.CareLocation;
            }
            else
                CareLocation = _updatedEntity.CareLocation;
            if (_historycalEntity.CareBeginHpId != _editedEntity.CareBeginHpId)
            {
                if (_historycalEntity.CareBeginHpId == _updatedEntity.CareBeginHpId)
                    CareBeginHpId = _editedEntity.CareBeginHpId;
                else
                    CareBeginHpId = _updatedEntity.CareBeginHpId;
            }
            else
                CareBeginHpId = _updatedEntity.CareBeginHpId;
            if (_historycalEntity.Reminder != _editedEntity.Reminder)
            {
                if (_historycalEntity.Reminder == _updatedEntity.Reminder)
                    Reminder = _editedEntity.Reminder;
                else
                    Reminder = _updatedEntity.Reminder;
            }
            else
                Reminder = _updatedEntity.Reminder;
            if (_historycalEntity.ZoneId != _editedEntity.ZoneId)
            {
                if (_historycalEntity.ZoneId == _updatedEntity.ZoneId)
                    ZoneId = _editedEntity.ZoneId;
                else
                    ZoneId = _updatedEntity.ZoneId;
            }
            else
                ZoneId = _updatedEntity.ZoneId;
            if (_historycalEntity.RequestedCareBeginDate != _editedEntity.RequestedCareBeginDate)
            {
                if (_historycalEntity.RequestedCareBeginDate == _updatedEntity.RequestedCareBeginDate)
                    RequestedCareBeginDate = _editedEntity.RequestedCareBeginDate;
                else
                    RequestedCareBeginDate = _updatedEntity.RequestedCareBeginDate;
            }
            else
                RequestedCareBeginDate = _updatedEntity.RequestedCareBeginDate;
        }

        /// <summary>
        /// Returns false at the first column that differs, after the base check. It uses the same
        /// millisecond-stripped date tests as InitWith, with the id and stamp columns checked only
        /// under _includeMedicalProperties.
        /// </summary>
        public override bool IsSame(Treatment _rhs, bool _includeMedicalProperties)
        {
            if (!base.IsSame(_rhs, _includeMedicalProperties))
                return false;
            if (_includeMedicalProperties)
            {
                if (TreatmentId != _rhs.TreatmentId)
                    return false;
                // The timestamps differ when exactly one side is null or when the byte contents
                // differ. Both null counts as the same.
                if ((TreatmentTs == null && _rhs.TreatmentTs != null ||
                    TreatmentTs != null && _rhs.TreatmentTs == null) ||
                 TreatmentTs != null && _rhs.TreatmentTs != null &&
                    !TreatmentTs.SequenceEqual(_rhs.TreatmentTs))
                    return false;
                // Unlike InitWith, an empty Guid here is not skipped: any difference in the user
                // stamp makes the entities unequal.
                if (TreatmentUs != _rhs.TreatmentUs)
                    return false;
                if (TreatmentDt.AddMilliseconds(-TreatmentDt.Millisecond) != _rhs.TreatmentDt.AddMilliseconds(-_rhs.TreatmentDt.Millisecond))
                    return false;
            } // _includeMedicalProperties
            if (PrescriptionId != _rhs.PrescriptionId)
                return false;
            if (CareDurationType != _rhs.CareDurationType)
                return false;
            if (CareDuration != _rhs.CareDuration)
                return false;
            if (IncreaseOnFirstSaturday != _rhs.IncreaseOnFirstSaturday)
                return false;
            if (IncreaseOnPublicHolidayDisabled != _rhs.IncreaseOnPublicHolidayDisabled)
                return false;
            if (CareOnPublicHoliday != _rhs.CareOnPublicHoliday)
                return false;
            if (CareComment != _rhs.CareComment)
                return false;
            if (MciPalliativeSupport != _rhs.MciPalliativeSupport)
                return false;
            if (MciAddingDisabled != _rhs.MciAddingDisabled)
                return false;
            if (MauAddingDisabled != _rhs.MauAddingDisabled)
                return false;
            if (CareLocation != _rhs.CareLocation)
                return false;
            if (CareBeginHpId != _rhs.CareBeginHpId)
                return false;
            if (Reminder != _rhs.Reminder)
                return false;
            if (ZoneId != _rhs.ZoneId)
                return false;
            // Two null values match, one null and one set do not, and two set values are compared
            // with their milliseconds removed.
            if (RequestedCareBeginDate.HasValue && _rhs.RequestedCareBeginDate.HasValue
              && RequestedCareBeginDate.Value.AddMilliseconds(-RequestedCareBeginDate.Value.Millisecond) != _rhs.RequestedCareBeginDate.Value.AddMilliseconds(-_rhs.RequestedCareBeginDate.Value.Millisecond)
              || RequestedCareBeginDate.HasValue != _rhs.RequestedCareBeginDate.HasValue)
                return false;
            return true;
        }

        #endregion

        /// <summary>
        /// Returns the two child collections as instances, so anything that walks them sees the
        /// objects held by this entity at the time of the call.
        /// </summary>
        protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections
        {
            get
            {
                return new IEnumerable<IStructuredEntity>[] { TreatmentCares, TreatmentIntervals };
            }
        }

        /// <summary>
        /// Each entry pairs a setter that casts the entity and assigns it, a getter, and a setter
        /// for the matching id column. Passing an entity of the wrong type to a setter fails on the
        /// cast.
        /// </summary>
        protected override IEnumerable<NavigationProperty> NavigationProperties
        {
            get
            {
                return new NavigationProperty[] {
                    new NavigationProperty(e => Prescription = (Prescription)e, () => Prescription, id => PrescriptionId = id),
                    new NavigationProperty(e => CareBeginHp = (HpExecute)e, () => CareBeginHp, id => CareBeginHpId = id),
                    new NavigationProperty(e => Zone = (Zone)e, () => Zone, id => ZoneId = id) };
            }
        }
        /// <summary>
        /// Stored key column, also reachable as Id.
        /// </summary>
        public Guid TreatmentId { get; set; }
        /// <summary>
        /// Stored timestamp bytes, also reachable as TimeStampDatas. Equality checks in this class
        /// compare its contents, not the reference.
        /// </summary>
        public byte[] TreatmentTs { get; set; }
        public Guid TreatmentUs { get; set; }
        public DateTime TreatmentDt { get; set; }
        public Guid PrescriptionId { get; set; }
        /// <summary>
        /// Drives both UpdateCareDates and IsRdvCareDurationType; each of those throws for values
        /// it does not list.
        /// </summary>
        public eCareDurationType CareDurationType { get; set; }
        /// <summary>
        /// Units of CareDurationType: days, weeks, months or appointments, depending on the type.
        /// </summary>
        public short CareDuration { get; set; }
        public bool IncreaseOnFirstSaturday { get; set; }
        public bool IncreaseOnPublicHolidayDisabled { get; set; }
        public bool CareOnPublicHoliday { get; set; }
        /// <summary>
        /// Keeps an empty comment as an empty string instead of letting data-annotation binding
        /// turn it into null.
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string CareComment { get; set; }
        public bool MciPalliativeSupport { get; set; }
        public bool MciAddingDisabled { get; set; }
        public bool MauAddingDisabled { get; set; }
        public eCareLocationType CareLocation { get; set; }
        /// <summary>
        /// Null when no health professional is linked; the CareBeginHp entry in
        /// NavigationProperties writes this column.
        /// </summary>
        public Guid? CareBeginHpId { get; set; }
        public eReminderDelay Reminder { get; set; }
        public Guid? ZoneId { get; set; }
        public DateTime? RequestedCareBeginDate { get; set; }
        /// <summary>
        /// Navigation references and collections below are not stored as columns; they are filled
        /// through NavigationProperties, NavigationCollections or InitWith.
        /// </summary>
        [SQLite.Ignore]
        public Prescription Prescription { get; set; }
        /// <summary>
        /// The setter is private, so only the constructor and InitWith replace this collection;
        /// elsewhere it can only be modified in place.
        /// </summary>
        [SQLite.Ignore]
        public ICollection<TreatmentCare> TreatmentCares { get; private set; }
        [SQLite.Ignore]
        public ICollection<TreatmentInterval> TreatmentIntervals { get; private set; }
        [SQLite.Ignore]
        public HpExecute CareBeginHp { get; set; }

        [SQLite.Ignore]
        public Zone Zone { get; set; }

        /// <summary>
        /// The copy constructor, InitWith, Merge and IsSame leave this count and InvoicedCount out.
        /// </summary>
        public int? NotInvoicedCount { get; set; }

        public int? InvoicedCount { get; set; }

    }
}
