/*
 * Defines the stored SQLite row for a patient's DSI sheet, plus the change-tracking operations
 * that the generic mobile-object base class calls on it. The copy constructor duplicates every
 * stored column. InitWith pulls values from another instance and reports whether anything changed.
 * Merge performs a three-way, column-by-column merge of a historical snapshot, an incoming update
 * and a local edit. IsSame tests equality column by column. DsiId, DsiTs, DsiUs and DsiDt back the
 * base class's Id, TimeStampDatas, UserStamp and TimeStamp overrides, and the related objects
 * reach the base through NavigationProperties and NavigationCollections.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using SQLite;
using Selvolia.Medical.Contract;
using Selvolia.Compta;
using Newtonsoft.Json;
using Selvolia.Data.Entity;

namespace Selvolia.Medical.Objects
{
    /// <summary>
    /// Représente la Fiche DSI du patient
    /// </summary>
    [TableAttribute("Dsi")]
    public class Dsi : EvbeTecMobileObject<Dsi>
    {
        #region Construction

        /// <summary>
        /// Every instance starts with an empty, non-null plannings set, so NavigationCollections
        /// and callers can enumerate it before any related data is attached. Hp, Patient,
        /// Prescriber and Prescription start as null.
        /// </summary>
        public Dsi()
        {
            // A HashSet ignores a second Add of an element it already considers equal, using
            // whatever equality DsiPlanning defines, so duplicate plannings collapse into one
            // entry.
            DsiPlannings = new HashSet<DsiPlanning>();
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="_rhs"></param>
        public Dsi( Dsi _rhs )
            : this()
        {
            // Only the stored columns declared in this class are copied. Hp, Patient, Prescriber
            // and Prescription stay null and DsiPlannings stays the fresh empty set from this(),
            // so the copy carries foreign-key ids but no related objects.
            DsiId = _rhs.DsiId;
            // Right after this() the local DsiTs is normally null, so this branch usually runs
            // whenever the source has a timestamp. The array reference is taken over from _rhs,
            // not cloned, so changing its bytes later changes both objects' timestamps.
            if ( ( DsiTs == null && _rhs.DsiTs != null ) || ( DsiTs != null && _rhs.DsiTs == null ) )
            {
                // Taking the source reference also covers the case where the source is null, which
                // clears a local array.
                DsiTs = _rhs.DsiTs;
            }
            else if ( _rhs.DsiTs != null && DsiTs != null && !DsiTs.SequenceEqual( _rhs.DsiTs ) )
            {
                // Reached only when both arrays exist and SequenceEqual finds different bytes.
                // When the bytes match, the existing array is kept. When both are null, nothing is
                // assigned.
                DsiTs = _rhs.DsiTs;
            }
            // User and date stamps are copied exactly, including Guid.Empty and the milliseconds
            // of DsiDt. InitWith behaves differently: it skips an empty source user and ignores
            // millisecond differences.
            DsiUs = _rhs.DsiUs;
            DsiDt = _rhs.DsiDt;
            // Enum columns are value types, so each assignment gives this object an independent
            // value that later edits to _rhs cannot reach.
            StateHearing = _rhs.StateHearing;
            StateMoodBehavior = _rhs.StateMoodBehavior;
            StateSensoryCommunication = _rhs.StateSensoryCommunication;
            StateFoodThirst = _rhs.StateFoodThirst;
            StateContinent = _rhs.StateContinent;
            StateMovingAbility = _rhs.StateMovingAbility;
            StateHygiene = _rhs.StateHygiene;
            StateSkin = _rhs.StateSkin;
            StateRiskEsquarre = _rhs.StateRiskEsquarre;
            // Nullable ints are copied with their null state, so a source without a value produces
            // a copy without a value rather than zero.
            StateRiskEsquarreNorton = _rhs.StateRiskEsquarreNorton;
            StatePain = _rhs.StatePain;
            StatePainEVA = _rhs.StatePainEVA;
            StateSocialLife = _rhs.StateSocialLife;
            StateSupport = _rhs.StateSupport;
            StateAwareHealth = _rhs.StateAwareHealth;
            StateAutonomy = _rhs.StateAutonomy;
            StateInterventionOtherThanIDE = _rhs.StateInterventionOtherThanIDE;
            // Strings are immutable, so sharing the reference with _rhs cannot let one object
            // alter the other's text. Null and the empty string are each carried over as they are.
            StateInterventionOtherThanIDEDetail = _rhs.StateInterventionOtherThanIDEDetail;
            StateEnvironment = _rhs.StateEnvironment;
            StateHeight = _rhs.StateHeight;
            StateWeight = _rhs.StateWeight;
            StatePenibilityPhysical = _rhs.StatePenibilityPhysical;
            StatePenibilityPhysicalCause = _rhs.StatePenibilityPhysicalCause;
            StatePenibilityPsychologic = _rhs.StatePenibilityPsychologic;
            StatePenibilityPsychologicCause = _rhs.StatePenibilityPsychologicCause;
            StatePenibilityEnvironmental = _rhs.StatePenibilityEnvironmental;
            StatePenibilityEnvironmentalCause = _rhs.StatePenibilityEnvironmentalCause;
            // The Overview columns are nullable ints, so a null in the source stays null here
            // rather than becoming zero.
            OverviewLearn = _rhs.OverviewLearn;
            OverviewRecreate = _rhs.OverviewRecreate;
            OverviewKeepBusy = _rhs.OverviewKeepBusy;
            OverviewAct = _rhs.OverviewAct;
            OverviewCommunicate = _rhs.OverviewCommunicate;
            OverviewAvoidDangers = _rhs.OverviewAvoidDangers;
            OverviewWash = _rhs.OverviewWash;
            OverviewKeepWarm = _rhs.OverviewKeepWarm;
            OverviewDressUndress = _rhs.OverviewDressUndress;
            OverviewSleep = _rhs.OverviewSleep;
            OverviewPosture = _rhs.OverviewPosture;
            OverviewDefecate = _rhs.OverviewDefecate;
            OverviewDrinkEat = _rhs.OverviewDrinkEat;
            OverviewBreathe = _rhs.OverviewBreathe;
            // Goal flags are plain bools copied one for one; there is no null state to preserve.
            GoalProtect = _rhs.GoalProtect;
            GoalMaintain = _rhs.GoalMaintain;
            GoalMonitor = _rhs.GoalMonitor;
            GoalReinsert = _rhs.GoalReinsert;
            GoalRestore = _rhs.GoalRestore;
            GoalPromote = _rhs.GoalPromote;
            GoalReadaptation = _rhs.GoalReadaptation;
            GoalPrevent = _rhs.GoalPrevent;
            GoalCompensate = _rhs.GoalCompensate;
            GoalTeach = _rhs.GoalTeach;
            GoalInsertion = _rhs.GoalInsertion;
            // Session counts are non-nullable ints, copied without any range check, so zero or
            // negative values pass through unchanged.
            NatureSessionNbPerDay = _rhs.NatureSessionNbPerDay;
            NatureSessionNbPerWeek = _rhs.NatureSessionNbPerWeek;
            NatureSessionNbPassagePerDay = _rhs.NatureSessionNbPassagePerDay;
            NatureSessionNbWeeks = _rhs.NatureSessionNbWeeks;
            NatureSessionNbMonths = _rhs.NatureSessionNbMonths;
            NatureSessionSundayOrPublicHoliday = _rhs.NatureSessionSundayOrPublicHoliday;
            NatureSessionNbEvening = _rhs.NatureSessionNbEvening;
            NatureSessionNbMorning = _rhs.NatureSessionNbMorning;
            // Nullable dates keep their full precision here, including milliseconds, unlike the
            // truncated comparisons in InitWith and IsSame.
            NatureSessionStartDate = _rhs.NatureSessionStartDate;
            NatureProgrammNbPerDay = _rhs.NatureProgrammNbPerDay;
            NatureProgrammNbPerWeek = _rhs.NatureProgrammNbPerWeek;
            NatureProgrammNbPassagePerDay = _rhs.NatureProgrammNbPassagePerDay;
            NatureProgrammNbDays = _rhs.NatureProgrammNbDays;
            NatureProgrammSundayOrPublicHoliday = _rhs.NatureProgrammSundayOrPublicHoliday;
            NatureProgrammStartDate = _rhs.NatureProgrammStartDate;
            NatureSurveillanceNbWeeks = _rhs.NatureSurveillanceNbWeeks;
            NatureSurveillanceNbMonths = _rhs.NatureSurveillanceNbMonths;
            NatureSurveillanceStartDate = _rhs.NatureSurveillanceStartDate;
            PatientLocation = _rhs.PatientLocation;
            PrescriptionDate = _rhs.PrescriptionDate;
            PlanningOtherRisk = _rhs.PlanningOtherRisk;
            // Foreign-key ids are copied, but the matching navigation objects are not. On the new
            // instance the keys are set while Patient, Prescriber, Hp and Prescription remain
            // null.
            PatientId = _rhs.PatientId;
            PrescriberId = _rhs.PrescriberId;
            HpId = _rhs.HpId;
            SignedDt = _rhs.SignedDt;
            Number = _rhs.Number;
            // Signed and SignedDt are copied separately and nothing checks them against each
            // other, so the copy mirrors whatever combination the source holds.
            Signed = _rhs.Signed;
            Evaluation1 = _rhs.Evaluation1;
            Evaluation2 = _rhs.Evaluation2;
            Evaluation3 = _rhs.Evaluation3;
            Evaluation4 = _rhs.Evaluation4;
            Evaluation5 = _rhs.Evaluation5;
            // PrescriptionId is nullable, so a sheet without a linked prescription copies as null.
            PrescriptionId = _rhs.PrescriptionId;
        }

        /// <summary>
        /// Updates this instance from _rhs and returns true when at least one value changed,
        /// including changes found by the base class. _includeMedicalProperties gates only the four
        /// stamp columns in this override; every other column is always compared and copied.
        /// _includeTimeStampChanges decides whether a differing DsiTs counts as a change.
        /// _includeNavigationProperties copies the related-object references and forces a true
        /// result.
        /// </summary>
        protected override bool InitWith( Dsi _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges )
        {
            // The base result seeds the flag, so a change found only in base-class state still
            // makes this method return true even when no Dsi column differs.
            bool lHasChanged = base.InitWith( _rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges );
            if ( _includeMedicalProperties )
            {
                // With _includeMedicalProperties set, this object takes _rhs's DsiId. Without it,
                // the local id stays and only content columns are copied.
                if ( DsiId != _rhs.DsiId )
                {
                    DsiId = _rhs.DsiId;
                    lHasChanged = true;
                }
                // A differing timestamp is always copied, but it marks a change only when
                // _includeTimeStampChanges is true. A caller can therefore refresh DsiTs without
                // that refresh alone making the result true.
                if ( ( DsiTs == null && _rhs.DsiTs != null ) || ( DsiTs != null && _rhs.DsiTs == null ) )
                {
                    DsiTs = _rhs.DsiTs;
                    // Using |= keeps an earlier true. With _includeTimeStampChanges false the flag
                    // is left exactly as it was, so the copy above goes unreported.
                    lHasChanged |= _includeTimeStampChanges;
                }
                else if ( _rhs.DsiTs != null && DsiTs != null && !DsiTs.SequenceEqual( _rhs.DsiTs ) )
                {
                    // Same reporting rule as the null/non-null case above: the new bytes are
                    // stored, but they count as a change only on request.
                    DsiTs = _rhs.DsiTs;
                    lHasChanged |= _includeTimeStampChanges;
                }
                // A source user of Guid.Empty never overwrites the current user, so an incoming
                // object without a user stamp cannot clear it. IsSame has no such exception, so
                // after this call IsSame(_rhs, true) can still report a difference on DsiUs.
                if ( DsiUs != _rhs.DsiUs && _rhs.DsiUs != Guid.Empty )
                {
                    DsiUs = _rhs.DsiUs;
                    lHasChanged = true;
                }
                // Both dates lose their millisecond part before comparing. For example,
                // 10:15:30.120 and 10:15:30.870 both become 10:15:30.000, count as equal and leave
                // DsiDt untouched. Only whole milliseconds are removed, so values that differ by
                // ticks finer than one millisecond still compare unequal.
                if (DsiDt.AddMilliseconds(-DsiDt.Millisecond) != _rhs.DsiDt.AddMilliseconds(-_rhs.DsiDt.Millisecond))
                {
                    // On a real difference the full source value, milliseconds included, is stored
                    // rather than the truncated one used for the test.
                    DsiDt = _rhs.DsiDt;
                    lHasChanged = true;
                }
            }
            // From here on each column follows one pattern: compare with !=, copy only on a
            // difference, and set the flag. The result is therefore true exactly when some value
            // differs, and matching columns are never reassigned. Enum columns compare by
            // underlying value.
            if (StateHearing != _rhs.StateHearing)
            {
                StateHearing = _rhs.StateHearing;
                lHasChanged = true;
            }
            if (StateMoodBehavior != _rhs.StateMoodBehavior)
            {
                StateMoodBehavior = _rhs.StateMoodBehavior;
                lHasChanged = true;
            }
            if (StateSensoryCommunication != _rhs.StateSensoryCommunication)
            {
                StateSensoryCommunication = _rhs.StateSensoryCommunication;
                lHasChanged = true;
            }
            if (StateFoodThirst != _rhs.StateFoodThirst)
            {
                StateFoodThirst = _rhs.StateFoodThirst;
                lHasChanged = true;
            }
            if (StateContinent != _rhs.StateContinent)
            {
                StateContinent = _rhs.StateContinent;
                lHasChanged = true;
            }
            if (StateMovingAbility != _rhs.StateMovingAbility)
            {
                StateMovingAbility = _rhs.StateMovingAbility;
                lHasChanged = true;
            }
            if (StateHygiene != _rhs.StateHygiene)
            {
                StateHygiene = _rhs.StateHygiene;
                lHasChanged = true;
            }
            if (StateSkin != _rhs.StateSkin)
            {
                StateSkin = _rhs.StateSkin;
                lHasChanged = true;
            }
            // The two pressure-sore risk columns are compared independently, so changing only the
            // int? score still counts as a change even when the enum state matches.
            if (StateRiskEsquarre != _rhs.StateRiskEsquarre)
            {
                StateRiskEsquarre = _rhs.StateRiskEsquarre;
                lHasChanged = true;
            }
            if (StateRiskEsquarreNorton != _rhs.StateRiskEsquarreNorton)
            {
                StateRiskEsquarreNorton = _rhs.StateRiskEsquarreNorton;
                lHasChanged = true;
            }
            if (StatePain != _rhs.StatePain)
            {
                StatePain = _rhs.StatePain;
                lHasChanged = true;
            }
            // The lifted != on int? treats null and any value as different and two nulls as equal.
            // Going from null to 0 therefore counts as a change, while null to null does not.
            if (StatePainEVA != _rhs.StatePainEVA)
            {
                StatePainEVA = _rhs.StatePainEVA;
                lHasChanged = true;
            }
            if (StateSocialLife != _rhs.StateSocialLife)
            {
                StateSocialLife = _rhs.StateSocialLife;
                lHasChanged = true;
            }
            if (StateSupport != _rhs.StateSupport)
            {
                StateSupport = _rhs.StateSupport;
                lHasChanged = true;
            }
            if (StateAwareHealth != _rhs.StateAwareHealth)
            {
                StateAwareHealth = _rhs.StateAwareHealth;
                lHasChanged = true;
            }
            if (StateAutonomy != _rhs.StateAutonomy)
            {
                StateAutonomy = _rhs.StateAutonomy;
                lHasChanged = true;
            }
            if (StateInterventionOtherThanIDE != _rhs.StateInterventionOtherThanIDE)
            {
                StateInterventionOtherThanIDE = _rhs.StateInterventionOtherThanIDE;
                lHasChanged = true;
            }
            // String != compares content ordinally and is case-sensitive, so differences in case
            // or whitespace count as changes, and null versus an empty string also counts as a
            // change.
            if (StateInterventionOtherThanIDEDetail != _rhs.StateInterventionOtherThanIDEDetail)
            {
                StateInterventionOtherThanIDEDetail = _rhs.StateInterventionOtherThanIDEDetail;
                lHasChanged = true;
            }
            if (StateEnvironment != _rhs.StateEnvironment)
            {
                StateEnvironment = _rhs.StateEnvironment;
                lHasChanged = true;
            }
            // Height and weight are held as strings, so "70" and "70.0" differ here; no numeric
            // normalisation takes place before the comparison.
            if (StateHeight != _rhs.StateHeight)
            {
                StateHeight = _rhs.StateHeight;
                lHasChanged = true;
            }
            if (StateWeight != _rhs.StateWeight)
            {
                StateWeight = _rhs.StateWeight;
                lHasChanged = true;
            }
            // Each hardship flag and its cause text are compared separately, so clearing the flag
            // while leaving the cause text in place changes only the bool.
            if (StatePenibilityPhysical != _rhs.StatePenibilityPhysical)
            {
                StatePenibilityPhysical = _rhs.StatePenibilityPhysical;
                lHasChanged = true;
            }
            if (StatePenibilityPhysicalCause != _rhs.StatePenibilityPhysicalCause)
            {
                StatePenibilityPhysicalCause = _rhs.StatePenibilityPhysicalCause;
                lHasChanged = true;
            }
            if (StatePenibilityPsychologic != _rhs.StatePenibilityPsychologic)
            {
                StatePenibilityPsychologic = _rhs.StatePenibilityPsychologic;
                lHasChanged = true;
            }
            if (StatePenibilityPsychologicCause != _rhs.StatePenibilityPsychologicCause)
            {
                StatePenibilityPsychologicCause = _rhs.StatePenibilityPsychologicCause;
                lHasChanged = true;
            }
            if (StatePenibilityEnvironmental != _rhs.StatePenibilityEnvironmental)
            {
                StatePenibilityEnvironmental = _rhs.StatePenibilityEnvironmental;
                lHasChanged = true;
            }
            if (StatePenibilityEnvironmentalCause != _rhs.StatePenibilityEnvironmentalCause)
            {
                StatePenibilityEnvironmentalCause = _rhs.StatePenibilityEnvironmentalCause;
                lHasChanged = true;
            }
            // The Overview ints use lifted comparison: 2 to null, null to 2 and 2 to 3 each set
            // the flag, while null to null does not.
            if (OverviewLearn != _rhs.OverviewLearn)
            {
                OverviewLearn = _rhs.OverviewLearn;
                lHasChanged = true;
            }
            if (OverviewRecreate != _rhs.OverviewRecreate)
            {
                OverviewRecreate = _rhs.OverviewRecreate;
                lHasChanged = true;
            }
            if (OverviewKeepBusy != _rhs.OverviewKeepBusy)
            {
                OverviewKeepBusy = _rhs.OverviewKeepBusy;
                lHasChanged = true;
            }
            if (OverviewAct != _rhs.OverviewAct)
            {
                OverviewAct = _rhs.OverviewAct;
                lHasChanged = true;
            }
            if (OverviewCommunicate != _rhs.OverviewCommunicate)
            {
                OverviewCommunicate = _rhs.OverviewCommunicate;
                lHasChanged = true;
            }
            if (OverviewAvoidDangers != _rhs.OverviewAvoidDangers)
            {
                OverviewAvoidDangers = _rhs.OverviewAvoidDangers;
                lHasChanged = true;
            }
            if (OverviewWash != _rhs.OverviewWash)
            {
                OverviewWash = _rhs.OverviewWash;
                lHasChanged = true;
            }
            if (OverviewKeepWarm != _rhs.OverviewKeepWarm)
            {
                OverviewKeepWarm = _rhs.OverviewKeepWarm;
                lHasChanged = true;
            }
            if (OverviewDressUndress != _rhs.OverviewDressUndress)
            {
                OverviewDressUndress = _rhs.OverviewDressUndress;
                lHasChanged = true;
            }
            if (OverviewSleep != _rhs.OverviewSleep)
            {
                OverviewSleep = _rhs.OverviewSleep;
                lHasChanged = true;
            }
            if (OverviewPosture != _rhs.OverviewPosture)
            {
                OverviewPosture = _rhs.OverviewPosture;
                lHasChanged = true;
            }
            if (OverviewDefecate != _rhs.OverviewDefecate)
            {
                OverviewDefecate = _rhs.OverviewDefecate;
                lHasChanged = true;
            }
            if (OverviewDrinkEat != _rhs.OverviewDrinkEat)
            {
                OverviewDrinkEat = _rhs.OverviewDrinkEat;
                lHasChanged = true;
            }
            if (OverviewBreathe != _rhs.OverviewBreathe)
            {
                OverviewBreathe = _rhs.OverviewBreathe;
                lHasChanged = true;
            }
            // Goal flags compare as plain bools; any flip in either direction marks a change.
            if (GoalProtect != _rhs.GoalProtect)
            {
                GoalProtect = _rhs.GoalProtect;
                lHasChanged = true;
            }
            if (GoalMaintain != _rhs.GoalMaintain)
            {
                GoalMaintain = _rhs.GoalMaintain;
                lHasChanged = true;
            }
            if (GoalMonitor != _rhs.GoalMonitor)
            {
                GoalMonitor = _rhs.GoalMonitor;
                lHasChanged = true;
            }
            if (GoalReinsert != _rhs.GoalReinsert)
            {
                GoalReinsert = _rhs.GoalReinsert;
                lHasChanged = true;
            }
            if (GoalRestore != _rhs.GoalRestore)
            {
                GoalRestore = _rhs.GoalRestore;
                lHasChanged = true;
            }
            if (GoalPromote != _rhs.GoalPromote)
            {
                GoalPromote = _rhs.GoalPromote;
                lHasChanged = true;
            }
            if (GoalReadaptation != _rhs.GoalReadaptation)
            {
                GoalReadaptation = _rhs.GoalReadaptation;
                lHasChanged = true;
            }
            if (GoalPrevent != _rhs.GoalPrevent)
            {
                GoalPrevent = _rhs.GoalPrevent;
                lHasChanged = true;
            }
            if (GoalCompensate != _rhs.GoalCompensate)
            {
                GoalCompensate = _rhs.GoalCompensate;
                lHasChanged = true;
            }
            if (GoalTeach != _rhs.GoalTeach)
            {
                GoalTeach = _rhs.GoalTeach;
                lHasChanged = true;
            }
            if (GoalInsertion != _rhs.GoalInsertion)
            {
                GoalInsertion = _rhs.GoalInsertion;
                lHasChanged = true;
            }
            // Session counts are compared as raw ints with no range rule. For example, a change
            // from 0 to 0 leaves the flag alone, while 1 to 2 sets it.
            if (NatureSessionNbPerDay != _rhs.NatureSessionNbPerDay)
            {
                NatureSessionNbPerDay = _rhs.NatureSessionNbPerDay;
                lHasChanged = true;
            }
            if (NatureSessionNbPerWeek != _rhs.NatureSessionNbPerWeek)
            {
                NatureSessionNbPerWeek = _rhs.NatureSessionNbPerWeek;
                lHasChanged = true;
            }
            if (NatureSessionNbPassagePerDay != _rhs.NatureSessionNbPassagePerDay)
            {
                NatureSessionNbPassagePerDay = _rhs.NatureSessionNbPassagePerDay;
                lHasChanged = true;
            }
            if (NatureSessionNbWeeks != _rhs.NatureSessionNbWeeks)
            {
                NatureSessionNbWeeks = _rhs.NatureSessionNbWeeks;
                lHasChanged = true;
            }
            if (NatureSessionNbMonths != _rhs.NatureSessionNbMonths)
            {
                NatureSessionNbMonths = _rhs.NatureSessionNbMonths;
                lHasChanged = true;
            }
            if (NatureSessionSundayOrPublicHoliday != _rhs.NatureSessionSundayOrPublicHoliday)
            {
                NatureSessionSundayOrPublicHoliday = _rhs.NatureSessionSundayOrPublicHoliday;
                lHasChanged = true;
            }
            if (NatureSessionNbEvening != _rhs.NatureSessionNbEvening)
            {
                NatureSessionNbEvening = _rhs.NatureSessionNbEvening;
                lHasChanged = true;
            }
            if (NatureSessionNbMorning != _rhs.NatureSessionNbMorning)
            {
                NatureSessionNbMorning = _rhs.NatureSessionNbMorning;
                lHasChanged = true;
            }
            // Nullable dates use the same millisecond truncation as DsiDt, computed on local
            // copies. lOldDate and lNewDate serve only the test, and the untruncated source value
            // is what gets stored. A null on one side stays null, so null versus any date counts
            // as a change.
            DateTime? lOldDate = (NatureSessionStartDate == null) ? (DateTime?) null : NatureSessionStartDate.Value.AddMilliseconds( -NatureSessionStartDate.Value.Millisecond );
            DateTime? lNewDate = (_rhs.NatureSessionStartDate == null) ? (DateTime?) null : _rhs.NatureSessionStartDate.Value.AddMilliseconds( -_rhs.NatureSessionStartDate.Value.Millisecond );
            // Two nulls are equal through the lifted operator, so a sheet with no session start
            // date on either side does not set the flag.
            if ( lOldDate != lNewDate )
            {
                NatureSessionStartDate = _rhs.NatureSessionStartDate;
                lHasChanged = true;
            }
            // Programme columns repeat the session pattern. They have a day count in place of
            // weeks and months, and no morning or evening counts.
            if (NatureProgrammNbPerDay != _rhs.NatureProgrammNbPerDay)
            {
                NatureProgrammNbPerDay = _rhs.NatureProgrammNbPerDay;
                lHasChanged = true;
            }
            if (NatureProgrammNbPerWeek != _rhs.NatureProgrammNbPerWeek)
            {
                NatureProgrammNbPerWeek = _rhs.NatureProgrammNbPerWeek;
                lHasChanged = true;
            }
            if (NatureProgrammNbPassagePerDay != _rhs.NatureProgrammNbPassagePerDay)
            {
                NatureProgrammNbPassagePerDay = _rhs.NatureProgrammNbPassagePerDay;
                lHasChanged = true;
            }
            if (NatureProgrammNbDays != _rhs.NatureProgrammNbDays)
            {
                NatureProgrammNbDays = _rhs.NatureProgrammNbDays;
                lHasChanged = true;
            }
            if (NatureProgrammSundayOrPublicHoliday != _rhs.NatureProgrammSundayOrPublicHoliday)
            {
                NatureProgrammSundayOrPublicHoliday = _rhs.NatureProgrammSundayOrPublicHoliday;
                lHasChanged = true;
            }
            // lOldDate and lNewDate are reused for each nullable date. Each pair is recomputed
            // right before its comparison, so no value carries over from the previous field.
            lOldDate = ( NatureProgrammStartDate == null ) ? ( DateTime? ) null : NatureProgrammStartDate.Value.AddMilliseconds( -NatureProgrammStartDate.Value.Millisecond );
            lNewDate = (_rhs.NatureProgrammStartDate == null) ? (DateTime?)null : _rhs.NatureProgrammStartDate.Value.AddMilliseconds(-_rhs.NatureProgrammStartDate.Value.Millisecond);
            if ( lOldDate != lNewDate )
            {
                NatureProgrammStartDate = _rhs.NatureProgrammStartDate;
                lHasChanged = true;
            }
            // Surveillance has only week and month counts plus a start date, and each is compared
            // on its own.
            if (NatureSurveillanceNbWeeks != _rhs.NatureSurveillanceNbWeeks)
            {
                NatureSurveillanceNbWeeks = _rhs.NatureSurveillanceNbWeeks;
                lHasChanged = true;
            }
            if (NatureSurveillanceNbMonths != _rhs.NatureSurveillanceNbMonths)
            {
                NatureSurveillanceNbMonths = _rhs.NatureSurveillanceNbMonths;
                lHasChanged = true;
            }
            lOldDate = ( NatureSurveillanceStartDate == null ) ? ( DateTime? ) null : NatureSurveillanceStartDate.Value.AddMilliseconds( -NatureSurveillanceStartDate.Value.Millisecond );
            lNewDate = (_rhs.NatureSurveillanceStartDate == null) ? (DateTime?)null : _rhs.NatureSurveillanceStartDate.Value.AddMilliseconds(-_rhs.NatureSurveillanceStartDate.Value.Millisecond);
            if ( lOldDate != lNewDate )
            {
                NatureSurveillanceStartDate = _rhs.NatureSurveillanceStartDate;
                lHasChanged = true;
            }
            // The location enum compares by value, like the State enums.
            if (PatientLocation != _rhs.PatientLocation)
            {
                PatientLocation = _rhs.PatientLocation;
                lHasChanged = true;
            }
            // The prescription date gets the same truncated, null-aware test. For example, stored
            // 08:00:00.500 versus incoming 08:00:00.000 is no change.
            lOldDate = ( PrescriptionDate == null ) ? ( DateTime? ) null : PrescriptionDate.Value.AddMilliseconds( -PrescriptionDate.Value.Millisecond );
            lNewDate = (_rhs.PrescriptionDate == null) ? (DateTime?)null : _rhs.PrescriptionDate.Value.AddMilliseconds(-_rhs.PrescriptionDate.Value.Millisecond);
            if ( lOldDate != lNewDate)
            {
                PrescriptionDate = _rhs.PrescriptionDate;
                lHasChanged = true;
            }
            if (PlanningOtherRisk != _rhs.PlanningOtherRisk)
            {
                PlanningOtherRisk = _rhs.PlanningOtherRisk;
                lHasChanged = true;
            }
            // Foreign keys are compared whatever the navigation flag says. With
            // _includeNavigationProperties false, ids can change here while Patient, Prescriber,
            // Hp and Prescription still reference the previously attached objects.
            if (PatientId != _rhs.PatientId)
            {
                PatientId = _rhs.PatientId;
                lHasChanged = true;
            }
            // Nullable Guid comparison treats null as distinct from Guid.Empty and from any id, so
            // unlinking a prescriber counts as a change.
            if (PrescriberId != _rhs.PrescriberId)
            {
                PrescriberId = _rhs.PrescriberId;
                lHasChanged = true;
            }
            if (HpId != _rhs.HpId)
            {
                HpId = _rhs.HpId;
                lHasChanged = true;
            }
            // SignedDt gets the truncated comparison too, so a re-signature inside the same
            // second, differing only in milliseconds, is not detected.
            lOldDate = (SignedDt == null) ? (DateTime?)null : SignedDt.Value.AddMilliseconds(-SignedDt.Value.Millisecond);
            lNewDate = (_rhs.SignedDt == null) ? (DateTime?)null : _rhs.SignedDt.Value.AddMilliseconds(-_rhs.SignedDt.Value.Millisecond);
            if (lOldDate != lNewDate)
            {
                SignedDt = _rhs.SignedDt;
                lHasChanged = true;
            }
            // Number is a plain int copied on any difference; nothing here enforces uniqueness or
            // ordering.
            if (Number != _rhs.Number)
            {
                Number = _rhs.Number;
                lHasChanged = true;
            }
            // The signed flag and its date are separate checks, so either one changing alone is
            // enough to return true.
            if (Signed != _rhs.Signed)
            {
                Signed = _rhs.Signed;
                lHasChanged = true;
            }
            // The five free-text evaluations use ordinal string comparison, each on its own, so
            // editing one does not touch the others.
            if (Evaluation1 != _rhs.Evaluation1)
            {
                Evaluation1 = _rhs.Evaluation1;
                lHasChanged = true;
            }
            if (Evaluation2 != _rhs.Evaluation2)
            {
                Evaluation2 = _rhs.Evaluation2;
                lHasChanged = true;
            }
            if (Evaluation3 != _rhs.Evaluation3)
            {
                Evaluation3 = _rhs.Evaluation3;
                lHasChanged = true;
            }
            if (Evaluation4 != _rhs.Evaluation4)
            {
                Evaluation4 = _rhs.Evaluation4;
                lHasChanged = true;
            }
            if (Evaluation5 != _rhs.Evaluation5)
            {
                Evaluation5 = _rhs.Evaluation5;
                lHasChanged = true;
            }
            // The prescription link follows the same nullable-Guid rule as PrescriberId and HpId.
            if (PrescriptionId != _rhs.PrescriptionId)
            {
                PrescriptionId = _rhs.PrescriptionId;
                lHasChanged = true;
            }
            // Navigation references are taken over without comparing them, and the flag is set to
            // true unconditionally. Asking for navigation properties therefore always makes the
            // method report a change, even when every value matched.
            if ( _includeNavigationProperties )
            {
                lHasChanged = true;
                Hp = _rhs.Hp;
                Patient = _rhs.Patient;
                Prescriber = _rhs.Prescriber;
                // DsiPlannings becomes the same collection instance as _rhs's. Later additions or
                // removals through either object are seen by both, and if _rhs holds null, so does
                // this object.
                DsiPlannings = _rhs.DsiPlannings;
                Prescription = _rhs.Prescription;
            }
            // The result combines the base result, the stamp checks (when requested), every
            // content column and the navigation override.
            return lHasChanged;
        }

        /// <summary>
        /// Three-way merge into this instance: _historycalEntity is the common ancestor,
        /// _editedEntity carries the local changes and _updatedEntity the other side's. For each
        /// column, the local value wins only when the local side changed it and the update left it
        /// as in the ancestor. In every other case, including both sides changing it, the update's
        /// value is taken. The stamp columns and navigation properties are not assigned here. The
        /// three arguments are only read.
        /// </summary>
        protected override void Merge( Dsi _historycalEntity, Dsi _updatedEntity, Dsi _editedEntity )
        {
            // The base class merges its own state first; the Dsi columns below do not depend on
            // what it did.
            base.Merge( _historycalEntity, _updatedEntity, _editedEntity );
            // Example with enum values A, B, C: ancestor A, edited B, updated A gives B, since
            // only the local side changed. Ancestor A, edited B, updated C gives C, a conflict
            // that the update wins. Ancestor A, edited A, updated C gives C.
            if ( _historycalEntity.StateHearing != _editedEntity.StateHearing )
            {
                // The local value survives only if the update left this column as it was in the
                // ancestor.
                if ( _historycalEntity.StateHearing == _updatedEntity.StateHearing )
                    StateHearing = _editedEntity.StateHearing;
                else
                    StateHearing = _updatedEntity.StateHearing;
            }
            else
                StateHearing = _updatedEntity.StateHearing;
            // Each State column repeats the rule on its own, so a merged sheet can mix local
            // values for some columns with updated values for others.
            if ( _historycalEntity.StateMoodBehavior != _editedEntity.StateMoodBehavior )
            {
                if ( _historycalEntity.StateMoodBehavior == _updatedEntity.StateMoodBehavior )
                    StateMoodBehavior = _editedEntity.StateMoodBehavior;
                else
                    StateMoodBehavior = _updatedEntity.StateMoodBehavior;
            }
            else
                StateMoodBehavior = _updatedEntity.StateMoodBehavior;
            if ( _historycalEntity.StateSensoryCommunication != _editedEntity.StateSensoryCommunication )
            {
                if ( _historycalEntity.StateSensoryCommunication == _updatedEntity.StateSensoryCommunication )
                    StateSensoryCommunication = _editedEntity.StateSensoryCommunication;
                else
                    StateSensoryCommunication = _updatedEntity.StateSensoryCommunication;
            }
            else
                StateSensoryCommunication = _updatedEntity.StateSensoryCommunication;
            if ( _historycalEntity.StateFoodThirst != _editedEntity.StateFoodThirst )
            {
                if ( _historycalEntity.StateFoodThirst == _updatedEntity.StateFoodThirst )
                    StateFoodThirst = _editedEntity.StateFoodThirst;
                else
                    StateFoodThirst = _updatedEntity.StateFoodThirst;
            }
            else
                StateFoodThirst = _updatedEntity.StateFoodThirst;
            if ( _historycalEntity.StateContinent != _editedEntity.StateContinent )
            {
                if ( _historycalEntity.StateContinent == _updatedEntity.StateContinent )
                    StateContinent = _editedEntity.StateContinent;
                else
                    StateContinent = _updatedEntity.StateContinent;
            }
            else
                StateContinent = _updatedEntity.StateContinent;
            if ( _historycalEntity.StateMovingAbility != _editedEntity.StateMovingAbility )
            {
                if ( _historycalEntity.StateMovingAbility == _updatedEntity.StateMovingAbility )
                    StateMovingAbility = _editedEntity.StateMovingAbility;
                else
                    StateMovingAbility = _updatedEntity.StateMovingAbility;
            }
            else
                StateMovingAbility = _updatedEntity.StateMovingAbility;
            if ( _historycalEntity.StateHygiene != _editedEntity.StateHygiene )
            {
                if ( _historycalEntity.StateHygiene == _updatedEntity.StateHygiene )
                    StateHygiene = _editedEntity.StateHygiene;
                else
                    StateHygiene = _updatedEntity.StateHygiene;
            }
            else
                StateHygiene = _updatedEntity.StateHygiene;
            if ( _historycalEntity.StateSkin != _editedEntity.StateSkin )
            {
                if ( _historycalEntity.StateSkin == _updatedEntity.StateSkin )
                    StateSkin = _editedEntity.StateSkin;
                else
                    StateSkin = _updatedEntity.StateSkin;
            }
            else
                StateSkin = _updatedEntity.StateSkin;
            if ( _historycalEntity.StateRiskEsquarre != _editedEntity.StateRiskEsquarre )
            {
                if ( _historycalEntity.StateRiskEsquarre == _updatedEntity.StateRiskEsquarre )
                    StateRiskEsquarre = _editedEntity.StateRiskEsquarre;
                else
                    StateRiskEsquarre = _updatedEntity.StateRiskEsquarre;
            }
            else
                StateRiskEsquarre = _updatedEntity.StateRiskEsquarre;
            if ( _historycalEntity.StateRiskEsquarreNorton != _editedEntity.StateRiskEsquarreNorton )
            {
                if ( _historycalEntity.StateRiskEsquarreNorton == _updatedEntity.StateRiskEsquarreNorton )
                    StateRiskEsquarreNorton = _editedEntity.StateRiskEsquarreNorton;
                else
                    StateRiskEsquarreNorton = _updatedEntity.StateRiskEsquarreNorton;
            }
            else
                StateRiskEsquarreNorton = _updatedEntity.StateRiskEsquarreNorton;
            // The pain state and its int? score are merged separately, so the result can take the
            // state from the edit and the score from the update when each side changed only one.
            if ( _historycalEntity.StatePain != _editedEntity.StatePain )
            {
                if ( _historycalEntity.StatePain == _updatedEntity.StatePain )
                    StatePain = _editedEntity.StatePain;
                else
                    StatePain = _updatedEntity.StatePain;
            }
            else
                StatePain = _updatedEntity.StatePain;
            // Nullable ints merge with lifted equality. Ancestor null, edited 3, updated null
            // keeps 3; ancestor null, edited 3, updated 5 takes 5; ancestor 3, edited null,
            // updated 3 gives null.
            if ( _historycalEntity.StatePainEVA != _editedEntity.StatePainEVA )
            {
                if ( _historycalEntity.StatePainEVA == _updatedEntity.StatePainEVA )
                    StatePainEVA = _editedEntity.StatePainEVA;
                else
                    StatePainEVA = _updatedEntity.StatePainEVA;
            }
            else
                StatePainEVA = _updatedEntity.StatePainEVA;
            if ( _historycalEntity.StateSocialLife != _editedEntity.StateSocialLife )
            {
                if ( _historycalEntity.StateSocialLife == _updatedEntity.StateSocialLife )
                    StateSocialLife = _editedEntity.StateSocialLife;
                else
                    StateSocialLife = _updatedEntity.StateSocialLife;
            }
            else
                StateSocialLife = _updatedEntity.StateSocialLife;
            if ( _historycalEntity.StateSupport != _editedEntity.StateSupport )
            {
                if ( _historycalEntity.StateSupport == _updatedEntity.StateSupport )
                    StateSupport = _editedEntity.StateSupport;
                else
                    StateSupport = _updatedEntity.StateSupport;
            }
            else
                StateSupport = _updatedEntity.StateSupport;
            if ( _historycalEntity.StateAwareHealth != _editedEntity.StateAwareHealth )
            {
                if ( _historycalEntity.StateAwareHealth == _updatedEntity.StateAwareHealth )
                    StateAwareHealth = _editedEntity.StateAwareHealth;
                else
                    StateAwareHealth = _updatedEntity.StateAwareHealth;
            }
            else
                StateAwareHealth = _updatedEntity.StateAwareHealth;
            if ( _historycalEntity.StateAutonomy != _editedEntity.StateAutonomy )
            {
                if ( _historycalEntity.StateAutonomy == _updatedEntity.StateAutonomy )
                    StateAutonomy = _editedEntity.StateAutonomy;
                else
                    StateAutonomy = _updatedEntity.StateAutonomy;
            }
            else
                StateAutonomy = _updatedEntity.StateAutonomy;
            if ( _historycalEntity.StateInterventionOtherThanIDE != _editedEntity.StateInterventionOtherThanIDE )
            {
                if ( _historycalEntity.StateInterventionOtherThanIDE == _updatedEntity.StateInterventionOtherThanIDE )
                    StateInterventionOtherThanIDE = _editedEntity.StateInterventionOtherThanIDE;
                else
                    StateInterventionOtherThanIDE = _updatedEntity.StateInterventionOtherThanIDE;
            }
            else
                StateInterventionOtherThanIDE = _updatedEntity.StateInterventionOtherThanIDE;
            // Strings merge on exact ordinal content. If both sides changed "x" to the same "y",
            // the update branch is taken and the result is "y" anyway. A case-only change counts
            // as an edit.
            if ( _historycalEntity.StateInterventionOtherThanIDEDetail != _editedEntity.StateInterventionOtherThanIDEDetail )
            {
                if ( _historycalEntity.StateInterventionOtherThanIDEDetail == _updatedEntity.StateInterventionOtherThanIDEDetail )
                    StateInterventionOtherThanIDEDetail = _editedEntity.StateInterventionOtherThanIDEDetail;
                else
                    StateInterventionOtherThanIDEDetail = _updatedEntity.StateInterventionOtherThanIDEDetail;
            }
            else
                StateInterventionOtherThanIDEDetail = _updatedEntity.StateInterventionOtherThanIDEDetail;
            if ( _historycalEntity.StateEnvironment != _editedEntity.StateEnvironment )
            {
                if ( _historycalEntity.StateEnvironment == _updatedEntity.StateEnvironment )
                    StateEnvironment = _editedEntity.StateEnvironment;
                else
                    StateEnvironment = _updatedEntity.StateEnvironment;
            }
            else
                StateEnvironment = _updatedEntity.StateEnvironment;
            // Height and weight strings merge independently. For example, a local weight edit
            // survives an update that changed only the height.
            if ( _historycalEntity.StateHeight != _editedEntity.StateHeight )
            {
                if ( _historycalEntity.StateHeight == _updatedEntity.StateHeight )
                    StateHeight = _editedEntity.StateHeight;
                else
                    StateHeight = _updatedEntity.StateHeight;
            }
            else
                StateHeight = _updatedEntity.StateHeight;
            if ( _historycalEntity.StateWeight != _editedEntity.StateWeight )
            {
                if ( _historycalEntity.StateWeight == _updatedEntity.StateWeight )
                    StateWeight = _editedEntity.StateWeight;
                else
                    StateWeight = _updatedEntity.StateWeight;
            }
            else
                StateWeight = _updatedEntity.StateWeight;
            // For a bool the rule reduces to this: take the edited value if only the edit flipped
            // the flag, otherwise take the update's value.
            if ( _historycalEntity.StatePenibilityPhysical != _editedEntity.StatePenibilityPhysical )
            {
                if ( _historycalEntity.StatePenibilityPhysical == _updatedEntity.StatePenibilityPhysical )
                    StatePenibilityPhysical = _editedEntity.StatePenibilityPhysical;
                else
                    StatePenibilityPhysical = _updatedEntity.StatePenibilityPhysical;
            }
            else
                StatePenibilityPhysical = _updatedEntity.StatePenibilityPhysical;
            if ( _historycalEntity.StatePenibilityPhysicalCause != _editedEntity.StatePenibilityPhysicalCause )
            {
                if ( _historycalEntity.StatePenibilityPhysicalCause == _updatedEntity.StatePenibilityPhysicalCause )
                    StatePenibilityPhysicalCause = _editedEntity.StatePenibilityPhysicalCause;
                else
                    StatePenibilityPhysicalCause = _updatedEntity.StatePenibilityPhysicalCause;
            }
            else
                StatePenibilityPhysicalCause = _updatedEntity.StatePenibilityPhysicalCause;
            if ( _historycalEntity.StatePenibilityPsychologic != _editedEntity.StatePenibilityPsychologic )
            {
                if ( _historycalEntity.StatePenibilityPsychologic == _updatedEntity.StatePenibilityPsychologic )
                    StatePenibilityPsychologic = _editedEntity.StatePenibilityPsychologic;
                else
                    StatePenibilityPsychologic = _updatedEntity.StatePenibilityPsychologic;
            }
            else
                StatePenibilityPsychologic = _updatedEntity.StatePenibilityPsychologic;
            if ( _historycalEntity.StatePenibilityPsychologicCause != _editedEntity.StatePenibilityPsychologicCause )
            {
                if ( _historycalEntity.StatePenibilityPsychologicCause == _updatedEntity.StatePenibilityPsychologicCause )
                    StatePenibilityPsychologicCause = _editedEntity.StatePenibilityPsychologicCause;
                else
                    StatePenibilityPsychologicCause = _updatedEntity.StatePenibilityPsychologicCause;
            }
            else
                StatePenibilityPsychologicCause = _updatedEntity.StatePenibilityPsychologicCause;
            if ( _historycalEntity.StatePenibilityEnvironmental != _editedEntity.StatePenibilityEnvironmental )
            {
                if ( _historycalEntity.StatePenibilityEnvironmental == _updatedEntity.StatePenibilityEnvironmental )
                    StatePenibilityEnvironmental = _editedEntity.StatePenibilityEnvironmental;
                else
                    StatePenibilityEnvironmental = _updatedEntity.StatePenibilityEnvironmental;
            }
            else
                StatePenibilityEnvironmental = _updatedEntity.StatePenibilityEnvironmental;
            if ( _historycalEntity.StatePenibilityEnvironmentalCause != _editedEntity.StatePenibilityEnvironmentalCause )
            {
                if ( _historycalEntity.StatePenibilityEnvironmentalCause == _updatedEntity.StatePenibilityEnvironmentalCause )
                    StatePenibilityEnvironmentalCause = _editedEntity.StatePenibilityEnvironmentalCause;
                else
                    StatePenibilityEnvironmentalCause = _updatedEntity.StatePenibilityEnvironmentalCause;
            }
            else
                StatePenibilityEnvironmentalCause = _updatedEntity.StatePenibilityEnvironmentalCause;
            // The Overview ints follow the same three-way rule as the other nullable ints.
            // Clearing a value to null locally survives only if the update still holds the
            // ancestor's value.
            if ( _historycalEntity.OverviewLearn != _editedEntity.OverviewLearn )
            {
                if ( _historycalEntity.OverviewLearn == _updatedEntity.OverviewLearn )
                    OverviewLearn = _editedEntity.OverviewLearn;
                else
                    OverviewLearn = _updatedEntity.OverviewLearn;
            }
            else
                OverviewLearn = _updatedEntity.OverviewLearn;
            if ( _historycalEntity.OverviewRecreate != _editedEntity.OverviewRecreate )
            {
                if ( _historycalEntity.OverviewRecreate == _updatedEntity.OverviewRecreate )
                    OverviewRecreate = _editedEntity.OverviewRecreate;
                else
                    OverviewRecreate = _updatedEntity.OverviewRecreate;
            }
            else
                OverviewRecreate = _updatedEntity.OverviewRecreate;
            if ( _historycalEntity.OverviewKeepBusy != _editedEntity.OverviewKeepBusy )
            {
                if ( _historycalEntity.OverviewKeepBusy == _updatedEntity.OverviewKeepBusy )
                    OverviewKeepBusy = _editedEntity.OverviewKeepBusy;
                else
                    OverviewKeepBusy = _updatedEntity.OverviewKeepBusy;
            }
            else
                OverviewKeepBusy = _updatedEntity.OverviewKeepBusy;
            if ( _historycalEntity.OverviewAct != _editedEntity.OverviewAct )
            {
                if ( _historycalEntity.OverviewAct == _updatedEntity.OverviewAct )
                    OverviewAct = _editedEntity.OverviewAct;
                else
                    OverviewAct = _updatedEntity.OverviewAct;
            }
            else
                OverviewAct = _updatedEntity.OverviewAct;
            if ( _historycalEntity.OverviewCommunicate != _editedEntity.OverviewCommunicate )
            {
                if ( _historycalEntity.OverviewCommunicate == _updatedEntity.OverviewCommunicate )
                    OverviewCommunicate = _editedEntity.OverviewCommunicate;
                else
                    OverviewCommunicate = _updatedEntity.OverviewCommunicate;
            }
            else
                OverviewCommunicate = _updatedEntity.OverviewCommunicate;
            if ( _historycalEntity.OverviewAvoidDangers != _editedEntity.OverviewAvoidDangers )
            {
                if ( _historycalEntity.OverviewAvoidDangers == _updatedEntity.OverviewAvoidDangers )
                    OverviewAvoidDangers = _editedEntity.OverviewAvoidDangers;
                else
                    OverviewAvoidDangers = _updatedEntity.OverviewAvoidDangers;
            }
            else
                OverviewAvoidDangers = _updatedEntity.OverviewAvoidDangers;
            if ( _historycalEntity.OverviewWash != _editedEntity.OverviewWash )
            {
                if ( _historycalEntity.OverviewWash == _updatedEntity.OverviewWash )
                    OverviewWash = _editedEntity.OverviewWash;
                else
                    OverviewWash = _updatedEntity.OverviewWash;
            }
            else
                OverviewWash = _updatedEntity.OverviewWash;
            if ( _historycalEntity.OverviewKeepWarm != _editedEntity.OverviewKeepWarm )
            {
                if ( _historycalEntity.OverviewKeepWarm == _updatedEntity.OverviewKeepWarm )
                    OverviewKeepWarm = _editedEntity.OverviewKeepWarm;
                else
                    OverviewKeepWarm = _updatedEntity.OverviewKeepWarm;
            }
            else
                OverviewKeepWarm = _updatedEntity.OverviewKeepWarm;
            if ( _historycalEntity.OverviewDressUndress != _editedEntity.OverviewDressUndress )
            {
                if ( _historycalEntity.OverviewDressUndress == _updatedEntity.OverviewDressUndress )
                    OverviewDressUndress = _editedEntity.OverviewDressUndress;
                else
                    OverviewDressUndress = _updatedEntity.OverviewDressUndress;
            }
            else
                OverviewDressUndress = _updatedEntity.OverviewDressUndress;
            if ( _historycalEntity.OverviewSleep != _editedEntity.OverviewSleep )
            {
                if ( _historycalEntity.OverviewSleep == _updatedEntity.OverviewSleep )
                    OverviewSleep = _editedEntity.OverviewSleep;
                else
                    OverviewSleep = _updatedEntity.OverviewSleep;
            }
            else
                OverviewSleep = _updatedEntity.OverviewSleep;
            if ( _historycalEntity.OverviewPosture != _editedEntity.OverviewPosture )
            {
                if ( _historycalEntity.OverviewPosture == _updatedEntity.OverviewPosture )
                    OverviewPosture = _editedEntity.OverviewPosture;
                else
                    OverviewPosture = _updatedEntity.OverviewPosture;
            }
            else
                OverviewPosture = _updatedEntity.OverviewPosture;
            if ( _historycalEntity.OverviewDefecate != _editedEntity.OverviewDefecate )
            {
                if ( _historycalEntity.OverviewDefecate == _updatedEntity.OverviewDefecate )
                    OverviewDefecate = _editedEntity.OverviewDefecate;
                else
                    OverviewDefecate = _updatedEntity.OverviewDefecate;
            }
            else
                OverviewDefecate = _updatedEntity.OverviewDefecate;
            if ( _historycalEntity.OverviewDrinkEat != _editedEntity.OverviewDrinkEat )
            {
                if ( _historycalEntity.OverviewDrinkEat == _updatedEntity.OverviewDrinkEat )
                    OverviewDrinkEat = _editedEntity.OverviewDrinkEat;
                else
                    OverviewDrinkEat = _updatedEntity.OverviewDrinkEat;
            }
            else
                OverviewDrinkEat = _updatedEntity.OverviewDrinkEat;
            if ( _historycalEntity.OverviewBreathe != _editedEntity.OverviewBreathe )
            {
                if ( _historycalEntity.OverviewBreathe == _updatedEntity.OverviewBreathe )
                    OverviewBreathe = _editedEntity.OverviewBreathe;
                else
                    OverviewBreathe = _updatedEntity.OverviewBreathe;
            }
            else
                OverviewBreathe = _updatedEntity.OverviewBreathe;
            // Goal flags follow the bool case. If both sides flip the same flag in the same
            // direction, the result agrees with both.
            if ( _historycalEntity.GoalProtect != _editedEntity.GoalProtect )
            {
                if ( _historycalEntity.GoalProtect == _updatedEntity.GoalProtect )
                    GoalProtect = _editedEntity.GoalProtect;
                else
                    GoalProtect = _updatedEntity.GoalProtect;
            }
            else
                GoalProtect = _updatedEntity.GoalProtect;
            if ( _historycalEntity.GoalMaintain != _editedEntity.GoalMaintain )
            {
                if ( _historycalEntity.GoalMaintain == _updatedEntity.GoalMaintain )
                    GoalMaintain = _editedEntity.GoalMaintain;
                else
                    GoalMaintain = _updatedEntity.GoalMaintain;
            }
            else
                GoalMaintain = _updatedEntity.GoalMaintain;
            if ( _historycalEntity.GoalMonitor != _editedEntity.GoalMonitor )
            {
                if ( _historycalEntity.GoalMonitor == _updatedEntity.GoalMonitor )
                    GoalMonitor = _editedEntity.GoalMonitor;
                else
                    GoalMonitor = _updatedEntity.GoalMonitor;
            }
            else
                GoalMonitor = _updatedEntity.GoalMonitor;
            if ( _historycalEntity.GoalReinsert != _editedEntity.GoalReinsert )
            {
                if ( _historycalEntity.GoalReinsert == _updatedEntity.GoalReinsert )
                    GoalReinsert = _editedEntity.GoalReinsert;
                else
                    GoalReinsert = _updatedEntity.GoalReinsert;
            }
            else
                GoalReinsert = _updatedEntity.GoalReinsert;
            if ( _historycalEntity.GoalRestore != _editedEntity.GoalRestore )
            {
                if ( _historycalEntity.GoalRestore == _updatedEntity.GoalRestore )
                    GoalRestore = _editedEntity.GoalRestore;
                else
                    GoalRestore = _updatedEntity.GoalRestore;
            }
            else
                GoalRestore = _updatedEntity.GoalRestore;
            if ( _historycalEntity.GoalPromote != _editedEntity.GoalPromote )
            {
                if ( _historycalEntity.GoalPromote == _updatedEntity.GoalPromote )
                    GoalPromote = _editedEntity.GoalPromote;
                else
                    GoalPromote = _updatedEntity.GoalPromote;
            }
            else
                GoalPromote = _updatedEntity.GoalPromote;
            if ( _historycalEntity.GoalReadaptation != _editedEntity.GoalReadaptation )
            {
                if ( _historycalEntity.GoalReadaptation == _updatedEntity.GoalReadaptation )
                    GoalReadaptation = _editedEntity.GoalReadaptation;
                else
                    GoalReadaptation = _updatedEntity.GoalReadaptation;
            }
            else
                GoalReadaptation = _updatedEntity.GoalReadaptation;
            if ( _historycalEntity.GoalPrevent != _editedEntity.GoalPrevent )
            {
                if ( _historycalEntity.GoalPrevent == _updatedEntity.GoalPrevent )
                    GoalPrevent = _editedEntity.GoalPrevent;
                else
                    GoalPrevent = _updatedEntity.GoalPrevent;
            }
            else
                GoalPrevent = _updatedEntity.GoalPrevent;
            if ( _historycalEntity.GoalCompensate != _editedEntity.GoalCompensate )
            {
                if ( _historycalEntity.GoalCompensate == _updatedEntity.GoalCompensate )
                    GoalCompensate = _editedEntity.GoalCompensate;
                else
                    GoalCompensate = _updatedEntity.GoalCompensate;
            }
            else
                GoalCompensate = _updatedEntity.GoalCompensate;
            if ( _historycalEntity.GoalTeach != _editedEntity.GoalTeach )
            {
                if ( _historycalEntity.GoalTeach == _updatedEntity.GoalTeach )
                    GoalTeach = _editedEntity.GoalTeach;
                else
                    GoalTeach = _updatedEntity.GoalTeach;
            }
            else
                GoalTeach = _updatedEntity.GoalTeach;
            if ( _historycalEntity.GoalInsertion != _editedEntity.GoalInsertion )
            {
                if ( _historycalEntity.GoalInsertion == _updatedEntity.GoalInsertion )
                    GoalInsertion = _editedEntity.GoalInsertion;
                else
                    GoalInsertion = _updatedEntity.GoalInsertion;
            }
            else
                GoalInsertion = _updatedEntity.GoalInsertion;
            // Session counts merge with no arithmetic. Ancestor 2, edited 3, updated 4 gives 4
            // rather than combining the increments.
            if ( _historycalEntity.NatureSessionNbPerDay != _editedEntity.NatureSessionNbPerDay )
            {
                if ( _historycalEntity.NatureSessionNbPerDay == _updatedEntity.NatureSessionNbPerDay )
                    NatureSessionNbPerDay = _editedEntity.NatureSessionNbPerDay;
                else
                    NatureSessionNbPerDay = _updatedEntity.NatureSessionNbPerDay;
            }
            else
                NatureSessionNbPerDay = _updatedEntity.NatureSessionNbPerDay;
            if ( _historycalEntity.NatureSessionNbPerWeek != _editedEntity.NatureSessionNbPerWeek )
            {
                if ( _historycalEntity.NatureSessionNbPerWeek == _updatedEntity.NatureSessionNbPerWeek )
                    NatureSessionNbPerWeek = _editedEntity.NatureSessionNbPerWeek;
                else
                    NatureSessionNbPerWeek = _updatedEntity.NatureSessionNbPerWeek;
            }
            else
                NatureSessionNbPerWeek = _updatedEntity.NatureSessionNbPerWeek;
            if ( _historycalEntity.NatureSessionNbPassagePerDay != _editedEntity.NatureSessionNbPassagePerDay )
            {
                if ( _historycalEntity.NatureSessionNbPassagePerDay == _updatedEntity.NatureSessionNbPassagePerDay )
                    NatureSessionNbPassagePerDay = _editedEntity.NatureSessionNbPassagePerDay;
                else
                    NatureSessionNbPassagePerDay = _updatedEntity.NatureSessionNbPassagePerDay;
            }
            else
                NatureSessionNbPassagePerDay = _updatedEntity.NatureSessionNbPassagePerDay;
            if ( _historycalEntity.NatureSessionNbWeeks != _editedEntity.NatureSessionNbWeeks )
            {
                if ( _historycalEntity.NatureSessionNbWeeks == _updatedEntity.NatureSessionNbWeeks )
                    NatureSessionNbWeeks = _editedEntity.NatureSessionNbWeeks;
                else
                    NatureSessionNbWeeks = _updatedEntity.NatureSessionNbWeeks;
            }
            else
                NatureSessionNbWeeks = _updatedEntity.NatureSessionNbWeeks;
            if ( _historycalEntity.NatureSessionNbMonths != _editedEntity.NatureSessionNbMonths )
            {
                if ( _historycalEntity.NatureSessionNbMonths == _updatedEntity.NatureSessionNbMonths )
                    NatureSessionNbMonths = _editedEntity.NatureSessionNbMonths;
                else
                    NatureSessionNbMonths = _updatedEntity.NatureSessionNbMonths;
            }
            else
                NatureSessionNbMonths = _updatedEntity.NatureSessionNbMonths;
            if ( _historycalEntity.NatureSessionSundayOrPublicHoliday != _editedEntity.NatureSessionSundayOrPublicHoliday )
            {
                if ( _historycalEntity.NatureSessionSundayOrPublicHoliday == _updatedEntity.NatureSessionSundayOrPublicHoliday )
                    NatureSessionSundayOrPublicHoliday = _editedEntity.NatureSessionSundayOrPublicHoliday;
                else
                    NatureSessionSundayOrPublicHoliday = _updatedEntity.NatureSessionSundayOrPublicHoliday;
            }
            else
                NatureSessionSundayOrPublicHoliday = _updatedEntity.NatureSessionSundayOrPublicHoliday;
            if ( _historycalEntity.NatureSessionNbEvening != _editedEntity.NatureSessionNbEvening )
            {
                if ( _historycalEntity.NatureSessionNbEvening == _updatedEntity.NatureSessionNbEvening )
                    NatureSessionNbEvening = _editedEntity.NatureSessionNbEvening;
                else
                    NatureSessionNbEvening = _updatedEntity.NatureSessionNbEvening;
            }
            else
                NatureSessionNbEvening = _updatedEntity.NatureSessionNbEvening;
            if ( _historycalEntity.NatureSessionNbMorning != _editedEntity.NatureSessionNbMorning )
            {
                if ( _historycalEntity.NatureSessionNbMorning == _updatedEntity.NatureSessionNbMorning )
                    NatureSessionNbMorning = _editedEntity.NatureSessionNbMorning;
                else
                    NatureSessionNbMorning = _updatedEntity.NatureSessionNbMorning;
            }
            else
                NatureSessionNbMorning = _updatedEntity.NatureSessionNbMorning;
            // Dates are compared here at full precision, unlike in InitWith and IsSame. A value
            // that differs from the ancestor only in milliseconds therefore counts as a local edit
            // or an update.
            DateTime? lHistoOldDate = _historycalEntity.NatureSessionStartDate; 
            DateTime? lEditedOldDate = _editedEntity.NatureSessionStartDate;
            if ( lHistoOldDate != lEditedOldDate )
            {
                // lNewDate actually holds the ancestor value, and lEditedOldDate is reused for the
                // update's value. The test is therefore ancestor equals update, the same rule used
                // for the other columns.
                DateTime? lNewDate = _historycalEntity.NatureSessionStartDate;
                lEditedOldDate = _updatedEntity.NatureSessionStartDate;
                if ( lNewDate == lEditedOldDate )
                    NatureSessionStartDate = _editedEntity.NatureSessionStartDate;
                else
                    NatureSessionStartDate = _updatedEntity.NatureSessionStartDate;
            }
            else
                NatureSessionStartDate = _updatedEntity.NatureSessionStartDate;
            // Programme columns are merged one by one with the same rule, independently of the
            // session columns merged above.
            if ( _historycalEntity.NatureProgrammNbPerDay != _editedEntity.NatureProgrammNbPerDay )
            {
                if ( _historycalEntity.NatureProgrammNbPerDay == _updatedEntity.NatureProgrammNbPerDay )
                    NatureProgrammNbPerDay = _editedEntity.NatureProgrammNbPerDay;
                else
                    NatureProgrammNbPerDay = _updatedEntity.NatureProgrammNbPerDay;
            }
            else
                NatureProgrammNbPerDay = _updatedEntity.NatureProgrammNbPerDay;
            if ( _historycalEntity.NatureProgrammNbPerWeek != _editedEntity.NatureProgrammNbPerWeek )
            {
                if ( _historycalEntity.NatureProgrammNbPerWeek == _updatedEntity.NatureProgrammNbPerWeek )
                    NatureProgrammNbPerWeek = _editedEntity.NatureProgrammNbPerWeek;
                else
                    NatureProgrammNbPerWeek = _updatedEntity.NatureProgrammNbPerWeek;
            }
            else
                NatureProgrammNbPerWeek = _updatedEntity.NatureProgrammNbPerWeek;
            if ( _historycalEntity.NatureProgrammNbPassagePerDay != _editedEntity.NatureProgrammNbPassagePerDay )
            {
                if ( _historycalEntity.NatureProgrammNbPassagePerDay == _updatedEntity.NatureProgrammNbPassagePerDay )
                    NatureProgrammNbPassagePerDay = _editedEntity.NatureProgrammNbPassagePerDay;
                else
                    NatureProgrammNbPassagePerDay = _updatedEntity.NatureProgrammNbPassagePerDay;
            }
            else
                NatureProgrammNbPassagePerDay = _updatedEntity.NatureProgrammNbPassagePerDay;
            if ( _historycalEntity.NatureProgrammNbDays != _editedEntity.NatureProgrammNbDays )
            {
                if ( _historycalEntity.NatureProgrammNbDays == _updatedEntity.NatureProgrammNbDays )
                    NatureProgrammNbDays = _editedEntity.NatureProgrammNbDays;
                else
                    NatureProgrammNbDays = _updatedEntity.NatureProgrammNbDays;
            }
            else
                NatureProgrammNbDays = _updatedEntity.NatureProgrammNbDays;
            if ( _historycalEntity.NatureProgrammSundayOrPublicHoliday != _editedEntity.NatureProgrammSundayOrPublicHoliday )
            {
                if ( _historycalEntity.NatureProgrammSundayOrPublicHoliday == _updatedEntity.NatureProgrammSundayOrPublicHoliday )
                    NatureProgrammSundayOrPublicHoliday = _editedEntity.NatureProgrammSundayOrPublicHoliday;
                else
                    NatureProgrammSundayOrPublicHoliday = _updatedEntity.NatureProgrammSundayOrPublicHoliday;
            }
            else
                NatureProgrammSundayOrPublicHoliday = _updatedEntity.NatureProgrammSundayOrPublicHoliday;
            // The date locals are reused for each nullable date and reloaded before each test, so
            // no value leaks between fields.
            lHistoOldDate = _historycalEntity.NatureProgrammStartDate;
            lEditedOldDate = _editedEntity.NatureProgrammStartDate;
            if ( lHistoOldDate != lEditedOldDate )
            {
                DateTime? lNewDate = _historycalEntity.NatureProgrammStartDate;
                lEditedOldDate = _updatedEntity.NatureProgrammStartDate;
                if ( lNewDate == lEditedOldDate )
                    NatureProgrammStartDate = _editedEntity.NatureProgrammStartDate;
                else
                    NatureProgrammStartDate = _updatedEntity.NatureProgrammStartDate;
            }
            else
                NatureProgrammStartDate = _updatedEntity.NatureProgrammStartDate;
            // Surveillance week and month counts merge separately. Changing weeks locally and
            // months remotely keeps both changes.
            if ( _historycalEntity.NatureSurveillanceNbWeeks != _editedEntity.NatureSurveillanceNbWeeks )
            {
                if ( _historycalEntity.NatureSurveillanceNbWeeks == _updatedEntity.NatureSurveillanceNbWeeks )
                    NatureSurveillanceNbWeeks = _editedEntity.NatureSurveillanceNbWeeks;
                else
                    NatureSurveillanceNbWeeks = _updatedEntity.NatureSurveillanceNbWeeks;
            }
            else
                NatureSurveillanceNbWeeks = _updatedEntity.NatureSurveillanceNbWeeks;
            if ( _historycalEntity.NatureSurveillanceNbMonths != _editedEntity.NatureSurveillanceNbMonths )
            {
                if ( _historycalEntity.NatureSurveillanceNbMonths == _updatedEntity.NatureSurveillanceNbMonths )
                    NatureSurveillanceNbMonths = _editedEntity.NatureSurveillanceNbMonths;
                else
                    NatureSurveillanceNbMonths = _updatedEntity.NatureSurveillanceNbMonths;
            }
            else
                NatureSurveillanceNbMonths = _updatedEntity.NatureSurveillanceNbMonths;
            // Same full-precision, null-aware date rule: ancestor null, edited a date, updated
            // null keeps the edited date.
            lHistoOldDate = _historycalEntity.NatureSurveillanceStartDate;
            lEditedOldDate = _editedEntity.NatureSurveillanceStartDate;
            if ( lHistoOldDate != lEditedOldDate )
            {
                DateTime? lNewDate = _historycalEntity.NatureSurveillanceStartDate;
                lEditedOldDate = _updatedEntity.NatureSurveillanceStartDate;
                if ( lNewDate == lEditedOldDate )
                    NatureSurveillanceStartDate = _editedEntity.NatureSurveillanceStartDate;
                else
                    NatureSurveillanceStartDate = _updatedEntity.NatureSurveillanceStartDate;
            }
            else
                NatureSurveillanceStartDate = _updatedEntity.NatureSurveillanceStartDate;
            // Location merges by enum value with the standard rule.
            if ( _historycalEntity.PatientLocation != _editedEntity.PatientLocation )
            {
                if ( _historycalEntity.PatientLocation == _updatedEntity.PatientLocation )
                    PatientLocation = _editedEntity.PatientLocation;
                else
                    PatientLocation = _updatedEntity.PatientLocation;
            }
            else
                PatientLocation = _updatedEntity.PatientLocation;
            // The prescription date follows the same three-way date rule. Two nulls are equal, so
            // no date on any side leaves it null.
            lHistoOldDate = _historycalEntity.PrescriptionDate;
            lEditedOldDate = _editedEntity.PrescriptionDate;
            if ( lHistoOldDate != lEditedOldDate )
            {
                DateTime? lNewDate = _historycalEntity.PrescriptionDate;
                lEditedOldDate = _updatedEntity.PrescriptionDate;
                if ( lNewDate == lEditedOldDate )
                    PrescriptionDate = _editedEntity.PrescriptionDate;
                else
                    PrescriptionDate = _updatedEntity.PrescriptionDate;
            }
            else
                PrescriptionDate = _updatedEntity.PrescriptionDate;
            // Free-text risk merges on exact content, as the other strings do.
            if ( _historycalEntity.PlanningOtherRisk != _editedEntity.PlanningOtherRisk )
            {
                if ( _historycalEntity.PlanningOtherRisk == _updatedEntity.PlanningOtherRisk )
                    PlanningOtherRisk = _editedEntity.PlanningOtherRisk;
                else
                    PlanningOtherRisk = _updatedEntity.PlanningOtherRisk;
            }
            else
                PlanningOtherRisk = _updatedEntity.PlanningOtherRisk;
            // PatientId is a non-nullable Guid compared directly. Changing it here does not
            // re-point the Patient navigation property.
            if ( _historycalEntity.PatientId != _editedEntity.PatientId )
            {
                if ( _historycalEntity.PatientId == _updatedEntity.PatientId )
                    PatientId = _editedEntity.PatientId;
                else
                    PatientId = _updatedEntity.PatientId;
            }
            else
                PatientId = _updatedEntity.PatientId;
            // Inside the branch the two Guid? locals swap meaning: lEditedGuid is reloaded with
            // the ancestor id and lHistoricalGuid with the update's id. The inner test is still
            // ancestor equals update.
            Guid? lHistoricalGuid = _historycalEntity.PrescriberId; 
            Guid? lEditedGuid = _editedEntity.PrescriberId;
            if ( lHistoricalGuid != lEditedGuid )
            {
                lEditedGuid = _historycalEntity.PrescriberId;
                lHistoricalGuid = _updatedEntity.PrescriberId;
                if ( lEditedGuid == lHistoricalGuid )
                    PrescriberId = _editedEntity.PrescriberId;
                else
                    PrescriberId = _updatedEntity.PrescriberId;
            }
            else
                PrescriberId = _updatedEntity.PrescriberId;
            // HpId reuses the same locals with the same swap, so the names do not describe what
            // they hold inside the branch.
            lHistoricalGuid = _historycalEntity.HpId; 
            lEditedGuid = _editedEntity.HpId;
            if ( lHistoricalGuid != lEditedGuid )
            {
                lEditedGuid = _historycalEntity.HpId;
                lHistoricalGuid = _updatedEntity.HpId;
                if ( lEditedGuid == lHistoricalGuid )
                    HpId = _editedEntity.HpId;
                else
                    HpId = _updatedEntity.HpId;
            }
            else
                HpId = _updatedEntity.HpId;
            // SignedDt merges at full precision with the standard rule.
            lHistoOldDate = _historycalEntity.SignedDt; 
            lEditedOldDate = _editedEntity.SignedDt;
            if ( lHistoOldDate != lEditedOldDate )
            {
                DateTime? lNewDate = _historycalEntity.SignedDt;
                lEditedOldDate = _updatedEntity.SignedDt;
                if ( lNewDate == lEditedOldDate )
                    SignedDt = _editedEntity.SignedDt;
                else
                    SignedDt = _updatedEntity.SignedDt;
            }
            else
                SignedDt = _updatedEntity.SignedDt;
            if ( _historycalEntity.Number != _editedEntity.Number )
            {
                if ( _historycalEntity.Number == _updatedEntity.Number )
                    Number = _editedEntity.Number;
                else
                    Number = _updatedEntity.Number;
            }
            else
                Number = _updatedEntity.Number;
            // Signed and SignedDt merge independently. If the edit changed only Signed and the
            // update changed only SignedDt, the result takes the flag from one and the date from
            // the other.
            if ( _historycalEntity.Signed != _editedEntity.Signed )
            {
                if ( _historycalEntity.Signed == _updatedEntity.Signed )
                    Signed = _editedEntity.Signed;
                else
                    Signed = _updatedEntity.Signed;
            }
            else
                Signed = _updatedEntity.Signed;
            // Each evaluation text merges on its own, so different sides can supply different
            // evaluations.
            if ( _historycalEntity.Evaluation1 != _editedEntity.Evaluation1 )
            {
                if ( _historycalEntity.Evaluation1 == _updatedEntity.Evaluation1 )
                    Evaluation1 = _editedEntity.Evaluation1;
                else
                    Evaluation1 = _updatedEntity.Evaluation1;
            }
            else
                Evaluation1 = _updatedEntity.Evaluation1;
            if ( _historycalEntity.Evaluation2 != _editedEntity.Evaluation2 )
            {
                if ( _historycalEntity.Evaluation2 == _updatedEntity.Evaluation2 )
                    Evaluation2 = _editedEntity.Evaluation2;
                else
                    Evaluation2 = _updatedEntity.Evaluation2;
            }
            else
                Evaluation2 = _updatedEntity.Evaluation2;
            if ( _historycalEntity.Evaluation3 != _editedEntity.Evaluation3 )
            {
                if ( _historycalEntity.Evaluation3 == _updatedEntity.Evaluation3 )
                    Evaluation3 = _editedEntity.Evaluation3;
                else
                    Evaluation3 = _updatedEntity.Evaluation3;
            }
            else
                Evaluation3 = _updatedEntity.Evaluation3;
            if ( _historycalEntity.Evaluation4 != _editedEntity.Evaluation4 )
            {
                if ( _historycalEntity.Evaluation4 == _updatedEntity.Evaluation4 )
                    Evaluation4 = _editedEntity.Evaluation4;
                else
                    Evaluation4 = _updatedEntity.Evaluation4;
            }
            else
                Evaluation4 = _updatedEntity.Evaluation4;
            if ( _historycalEntity.Evaluation5 != _editedEntity.Evaluation5 )
            {
                if ( _historycalEntity.Evaluation5 == _updatedEntity.Evaluation5 )
                    Evaluation5 = _editedEntity.Evaluation5;
                else
                    Evaluation5 = _updatedEntity.Evaluation5;
            }
            else
                Evaluation5 = _updatedEntity.Evaluation5;
            // PrescriptionId uses the same swapped Guid? locals. Null counts as a value, so one
            // side unlinking the prescription is handled like any other change.
            lHistoricalGuid = _historycalEntity.PrescriptionId; 
            lEditedGuid = _editedEntity.PrescriptionId;
            if ( lHistoricalGuid != lEditedGuid )
            {
                lEditedGuid = _historycalEntity.PrescriptionId;
                lHistoricalGuid = _updatedEntity.PrescriptionId;
                if ( lEditedGuid == lHistoricalGuid )
                    PrescriptionId = _editedEntity.PrescriptionId;
                else
                    PrescriptionId = _updatedEntity.PrescriptionId;
            }
            else
                PrescriptionId = _updatedEntity.PrescriptionId;
        }

        /// <summary>
        /// Reports whether _rhs holds the same values, stopping at the first difference. The base
        /// check runs first. _includeMedicalProperties adds the four stamp columns. Navigation
        /// properties and DsiPlannings are never compared, so two sheets with different attached
        /// objects but equal columns are the same.
        /// </summary>
        public override bool IsSame( Dsi _rhs, bool _includeMedicalProperties )
        {
            // A base-class difference ends the test before any Dsi column is examined.
            if ( !base.IsSame( _rhs, _includeMedicalProperties ) )
                return false;
            if ( _includeMedicalProperties )
            {
                // Identity counts only when stamp columns are requested, so two rows with
                // different ids but equal content compare as the same without that flag.
                if ( DsiId != _rhs.DsiId )
                    return false;
                // Null and non-null differ and two nulls are equal. Two arrays are equal when
                // SequenceEqual finds the same bytes in the same order, so sharing a reference is
                // not required.
                if ( ( DsiTs == null && _rhs.DsiTs != null ) || ( DsiTs != null && _rhs.DsiTs == null ) || ( DsiTs != null && _rhs.DsiTs != null && !DsiTs.SequenceEqual( _rhs.DsiTs ) ) )
                    return false;
                // Compared strictly, including Guid.Empty, unlike InitWith, which will not copy an
                // empty source user.
                if ( DsiUs != _rhs.DsiUs )
                    return false;
                // The same truncation as InitWith: 12:00:00.001 and 12:00:00.999 are equal, while
                // 12:00:00.999 and 12:00:01.000 are not.
                if (DsiDt.AddMilliseconds(-DsiDt.Millisecond) != _rhs.DsiDt.AddMilliseconds(-_rhs.DsiDt.Millisecond))
                    return false;
            }
            // The remaining checks follow column declaration order; the order only decides which
            // difference ends the scan, not the result.
            if ( StateHearing != _rhs.StateHearing )
                return false;
            if ( StateMoodBehavior != _rhs.StateMoodBehavior )
                return false;
            if ( StateSensoryCommunication != _rhs.StateSensoryCommunication )
                return false;
            if ( StateFoodThirst != _rhs.StateFoodThirst )
                return false;
            if ( StateContinent != _rhs.StateContinent )
                return false;
            if ( StateMovingAbility != _rhs.StateMovingAbility )
                return false;
            if ( StateHygiene != _rhs.StateHygiene )
                return false;
            if ( StateSkin != _rhs.StateSkin )
                return false;
            if ( StateRiskEsquarre != _rhs.StateRiskEsquarre )
                return false;
            // The lifted int? comparison applies, so null and 0 are reported as different.
            if ( StateRiskEsquarreNorton != _rhs.StateRiskEsquarreNorton )
                return false;
            if ( StatePain != _rhs.StatePain )
                return false;
            if ( StatePainEVA != _rhs.StatePainEVA )
                return false;
            if ( StateSocialLife != _rhs.StateSocialLife )
                return false;
            if ( StateSupport != _rhs.StateSupport )
                return false;
            if ( StateAwareHealth != _rhs.StateAwareHealth )
                return false;
            if ( StateAutonomy != _rhs.StateAutonomy )
                return false;
            if ( StateInterventionOtherThanIDE != _rhs.StateInterventionOtherThanIDE )
                return false;
            // Ordinal string comparison: null and "" are different, and so are strings differing
            // only in case.
            if ( StateInterventionOtherThanIDEDetail != _rhs.StateInterventionOtherThanIDEDetail )
                return false;
            if ( StateEnvironment != _rhs.StateEnvironment )
                return false;
            if ( StateHeight != _rhs.StateHeight )
                return false;
            if ( StateWeight != _rhs.StateWeight )
                return false;
            if ( StatePenibilityPhysical != _rhs.StatePenibilityPhysical )
                return false;
            if ( StatePenibilityPhysicalCause != _rhs.StatePenibilityPhysicalCause )
                return false;
            if ( StatePenibilityPsychologic != _rhs.StatePenibilityPsychologic )
                return false;
            if ( StatePenibilityPsychologicCause != _rhs.StatePenibilityPsychologicCause )
                return false;
            if ( StatePenibilityEnvironmental != _rhs.StatePenibilityEnvironmental )
                return false;
            if ( StatePenibilityEnvironmentalCause != _rhs.StatePenibilityEnvironmentalCause )
                return false;
            if ( OverviewLearn != _rhs.OverviewLearn )
                return false;
            if ( OverviewRecreate != _rhs.OverviewRecreate )
                return false;
            if ( OverviewKeepBusy != _rhs.OverviewKeepBusy )
                return false;
            if ( OverviewAct != _rhs.OverviewAct )
                return false;
            if ( OverviewCommunicate != _rhs.OverviewCommunicate )
                return false;
            if ( OverviewAvoidDangers != _rhs.OverviewAvoidDangers )
                return false;
            if ( OverviewWash != _rhs.OverviewWash )
                return false;
            if ( OverviewKeepWarm != _rhs.OverviewKeepWarm )
                return false;
            if ( OverviewDressUndress != _rhs.OverviewDressUndress )
                return false;
            if ( OverviewSleep != _rhs.OverviewSleep )
                return false;
            if ( OverviewPosture != _rhs.OverviewPosture )
                return false;
            if ( OverviewDefecate != _rhs.OverviewDefecate )
                return false;
            if ( OverviewDrinkEat != _rhs.OverviewDrinkEat )
                return false;
            if ( OverviewBreathe != _rhs.OverviewBreathe )
                return false;
            if ( GoalProtect != _rhs.GoalProtect )
                return false;
            if ( GoalMaintain != _rhs.GoalMaintain )
                return false;
            if ( GoalMonitor != _rhs.GoalMonitor )
                return false;
            if ( GoalReinsert != _rhs.GoalReinsert )
                return false;
            if ( GoalRestore != _rhs.GoalRestore )
                return false;
            if ( GoalPromote != _rhs.GoalPromote )
                return false;
            if ( GoalReadaptation != _rhs.GoalReadaptation )
                return false;
            if ( GoalPrevent != _rhs.GoalPrevent )
                return false;
            if ( GoalCompensate != _rhs.GoalCompensate )
                return false;
            if ( GoalTeach != _rhs.GoalTeach )
                return false;
            if ( GoalInsertion != _rhs.GoalInsertion )
                return false;
            if ( NatureSessionNbPerDay != _rhs.NatureSessionNbPerDay )
                return false;
            if ( NatureSessionNbPerWeek != _rhs.NatureSessionNbPerWeek )
                return false;
            if ( NatureSessionNbPassagePerDay != _rhs.NatureSessionNbPassagePerDay )
                return false;
            if ( NatureSessionNbWeeks != _rhs.NatureSessionNbWeeks )
                return false;
            if ( NatureSessionNbMonths != _rhs.NatureSessionNbMonths )
                return false;
            if ( NatureSessionSundayOrPublicHoliday != _rhs.NatureSessionSundayOrPublicHoliday )
                return false;
            if ( NatureSessionNbEvening != _rhs.NatureSessionNbEvening )
                return false;
            if ( NatureSessionNbMorning != _rhs.NatureSessionNbMorning )
                return false;
            // Nullable dates are truncated to the second as in InitWith, so IsSame and InitWith
            // agree on which date changes matter.
            DateTime? lOldDate = (NatureSessionStartDate == null) ? (DateTime?)null : NatureSessionStartDate.Value.AddMilliseconds(-NatureSessionStartDate.Value.Millisecond);
            DateTime? lNewDate = (_rhs.NatureSessionStartDate == null) ? (DateTime?)null : _rhs.NatureSessionStartDate.Value.AddMilliseconds(-_rhs.NatureSessionStartDate.Value.Millisecond);
            if ( lOldDate != lNewDate )
                return false;
            if ( NatureProgrammNbPerDay != _rhs.NatureProgrammNbPerDay )
                return false;
            if ( NatureProgrammNbPerWeek != _rhs.NatureProgrammNbPerWeek )
                return false;
            if ( NatureProgrammNbPassagePerDay != _rhs.NatureProgrammNbPassagePerDay )
                return false;
            if ( NatureProgrammNbDays != _rhs.NatureProgrammNbDays )
                return false;
            if ( NatureProgrammSundayOrPublicHoliday != _rhs.NatureProgrammSundayOrPublicHoliday )
                return false;
            lOldDate = (NatureProgrammStartDate == null) ? (DateTime?)null : NatureProgrammStartDate.Value.AddMilliseconds(-NatureProgrammStartDate.Value.Millisecond);
            lNewDate = (_rhs.NatureProgrammStartDate == null) ? (DateTime?)null : _rhs.NatureProgrammStartDate.Value.AddMilliseconds(-_rhs.NatureProgrammStartDate.Value.Millisecond);
            if ( lOldDate != lNewDate )
                return false;
            if ( NatureSurveillanceNbWeeks != _rhs.NatureSurveillanceNbWeeks )
                return false;
            if ( NatureSurveillanceNbMonths != _rhs.NatureSurveillanceNbMonths )
                return false;
            lOldDate = (NatureSurveillanceStartDate == null) ? (DateTime?)null : NatureSurveillanceStartDate.Value.AddMilliseconds(-NatureSurveillanceStartDate.Value.Millisecond);
            lNewDate = (_rhs.NatureSurveillanceStartDate == null) ? (DateTime?)null : _rhs.NatureSurveillanceStartDate.Value.AddMilliseconds(-_rhs.NatureSurveillanceStartDate.Value.Millisecond);
            if ( lOldDate != lNewDate)
                return false;
            // Location compares by enum value.
            if ( PatientLocation != _rhs.PatientLocation )
                return false;
            lOldDate = (PrescriptionDate == null) ? (DateTime?)null : PrescriptionDate.Value.AddMilliseconds(-PrescriptionDate.Value.Millisecond);
            lNewDate = (_rhs.PrescriptionDate == null) ? (DateTime?)null : _rhs.PrescriptionDate.Value.AddMilliseconds(-_rhs.PrescriptionDate.Value.Millisecond);
            if ( lOldDate != lNewDate)
                return false;
            if ( PlanningOtherRisk != _rhs.PlanningOtherRisk )
                return false;
            // Ids are compared by value, while the attached objects are ignored, so equal keys are
            // enough even when Patient or Prescriber hold different instances.
            if ( PatientId != _rhs.PatientId )
                return false;
            if ( PrescriberId != _rhs.PrescriberId )
                return false;
            if ( HpId != _rhs.HpId )
                return false;
            lOldDate = (SignedDt == null) ? (DateTime?)null : SignedDt.Value.AddMilliseconds(-SignedDt.Value.Millisecond);
            lNewDate = (_rhs.SignedDt == null) ? (DateTime?)null : _rhs.SignedDt.Value.AddMilliseconds(-_rhs.SignedDt.Value.Millisecond);
            // A null and a set signature date always differ; two nulls match.
            if ( lOldDate != lNewDate)
                return false;
            if ( Number != _rhs.Number )
                return false;
            if ( Signed != _rhs.Signed )
                return false;
            // Evaluation texts are compared one after another with ordinal equality.
            if ( Evaluation1 != _rhs.Evaluation1 )
                return false;
            if ( Evaluation2 != _rhs.Evaluation2 )
                return false;
            if ( Evaluation3 != _rhs.Evaluation3 )
                return false;
            if ( Evaluation4 != _rhs.Evaluation4 )
                return false;
            if ( Evaluation5 != _rhs.Evaluation5 )
                return false;
            // The last column; passing it means every compared value matched.
            if ( PrescriptionId != _rhs.PrescriptionId )
                return false;
            return true;
        }
        #endregion
      
        #region Fields
       /// <summary>
       /// Primary key of the row. The Id override reads and writes it, so setting either one
       /// changes both.
       /// </summary>
       public System.Guid DsiId { get; set; } 
       /// <summary>
       /// Row version bytes, exposed as TimeStampDatas. The class compares them by content with
       /// SequenceEqual, and they may be null.
       /// </summary>
       public byte[] DsiTs { get; set; } 
       /// <summary>
       /// User stamp, exposed as UserStamp. InitWith never replaces it with Guid.Empty.
       /// </summary>
       public System.Guid DsiUs { get; set; } 
       /// <summary>
       /// Update time, exposed as TimeStamp. InitWith and IsSame ignore its millisecond part; the
       /// copy constructor and storage keep it.
       /// </summary>
       public System.DateTime DsiDt { get; set; } 
       /// <summary>
       /// State columns use eDsiStateValue. The class only compares and copies them by value and
       /// attaches no meaning to particular members.
       /// </summary>
       public eDsiStateValue StateHearing { get; set; } 
       public eDsiStateValue StateMoodBehavior { get; set; } 
       public eDsiStateValue StateSensoryCommunication { get; set; } 
       public eDsiStateValue StateFoodThirst { get; set; } 
       public eDsiStateValue StateContinent { get; set; } 
       public eDsiStateValue StateMovingAbility { get; set; } 
       public eDsiStateValue StateHygiene { get; set; } 
       public eDsiStateValue StateSkin { get; set; } 
       public eDsiStateValue StateRiskEsquarre { get; set; } 
       /// <summary>
       /// Nullable score stored next to its enum state; null is distinct from zero in every
       /// comparison here.
       /// </summary>
       public int? StateRiskEsquarreNorton { get; set; } 
       public eDsiStateValue StatePain { get; set; } 
       public int? StatePainEVA { get; set; } 
       public eDsiStateValue StateSocialLife { get; set; } 
       public eDsiStateValue StateSupport { get; set; } 
       public eDsiStateValue StateAwareHealth { get; set; } 
       public eDsiStateValue StateAutonomy { get; set; } 
       public eDsiStateValue StateInterventionOtherThanIDE { get; set; } 
       /// <summary>
       /// ConvertEmptyStringToNull = false asks data-annotation consumers such as model binding to
       /// keep "" rather than turning it into null. This matters because every comparison in this
       /// class treats "" and null as different values.
       /// </summary>
       [DisplayFormat( ConvertEmptyStringToNull = false )]
       public string StateInterventionOtherThanIDEDetail { get; set; } 
       public eDsiStateValue StateEnvironment { get; set; } 
       /// <summary>
       /// Height is free text, so any unit or format entered is kept verbatim and compared as text.
       /// </summary>
       [DisplayFormat( ConvertEmptyStringToNull = false )]
       public string StateHeight { get; set; } 
       [DisplayFormat( ConvertEmptyStringToNull = false )]
       public string StateWeight { get; set; } 
       /// <summary>
       /// Each hardship flag has a matching cause string; nothing here clears the cause when the
       /// flag is false.
       /// </summary>
       public bool StatePenibilityPhysical { get; set; } 
       [DisplayFormat( ConvertEmptyStringToNull = false )]
       public string StatePenibilityPhysicalCause { get; set; } 
       public bool StatePenibilityPsychologic { get; set; } 
       [DisplayFormat( ConvertEmptyStringToNull = false )]
       public string StatePenibilityPsychologicCause { get; set; } 
       public bool StatePenibilityEnvironmental { get; set; } 
       [DisplayFormat( ConvertEmptyStringToNull = false )]
       public string StatePenibilityEnvironmentalCause { get; set; } 
       /// <summary>
       /// Fourteen nullable int Overview columns. Null stays distinct from any number in copy,
       /// InitWith, Merge and IsSame.
       /// </summary>
       public int? OverviewLearn { get; set; } 
       public int? OverviewRecreate { get; set; } 
       public int? OverviewKeepBusy { get; set; } 
       public int? OverviewAct { get; set; } 
       public int? OverviewCommunicate { get; set; } 
       public int? OverviewAvoidDangers { get; set; } 
       public int? OverviewWash { get; set; } 
       public int? OverviewKeepWarm { get; set; } 
       public int? OverviewDressUndress { get; set; } 
       public int? OverviewSleep { get; set; } 
       public int? OverviewPosture { get; set; } 
       public int? OverviewDefecate { get; set; } 
       public int? OverviewDrinkEat { get; set; } 
       public int? OverviewBreathe { get; set; } 
       /// <summary>
       /// Eleven independent goal flags. Any combination, including none or all, is accepted.
       /// </summary>
       public bool GoalProtect { get; set; } 
       public bool GoalMaintain { get; set; } 
       public bool GoalMonitor { get; set; } 
       public bool GoalReinsert { get; set; } 
       public bool GoalRestore { get; set; } 
       public bool GoalPromote { get; set; } 
       public bool GoalReadaptation { get; set; } 
       public bool GoalPrevent { get; set; } 
       public bool GoalCompensate { get; set; } 
       public bool GoalTeach { get; set; } 
       public bool GoalInsertion { get; set; } 
       /// <summary>
       /// Session planning counts are plain ints with default 0 and no enforced range.
       /// </summary>
       public int NatureSessionNbPerDay { get; set; } 
       public int NatureSessionNbPerWeek { get; set; } 
       public int NatureSessionNbPassagePerDay { get; set; } 
       public int NatureSessionNbWeeks { get; set; } 
       public int NatureSessionNbMonths { get; set; } 
       public bool NatureSessionSundayOrPublicHoliday { get; set; } 
       public int NatureSessionNbEvening { get; set; } 
       public int NatureSessionNbMorning { get; set; } 
       /// <summary>
       /// Nullable start date, compared to the second by InitWith and IsSame and exactly by Merge.
       /// </summary>
       public System.DateTime? NatureSessionStartDate { get; set; } 
       /// <summary>
       /// Programme planning mirrors the session block with a day count and its own nullable start
       /// date.
       /// </summary>
       public int NatureProgrammNbPerDay { get; set; } 
       public int NatureProgrammNbPerWeek { get; set; } 
       public int NatureProgrammNbPassagePerDay { get; set; } 
       public int NatureProgrammNbDays { get; set; } 
       public bool NatureProgrammSundayOrPublicHoliday { get; set; } 
       public System.DateTime? NatureProgrammStartDate { get; set; } 
       /// <summary>
       /// Surveillance planning has week and month counts and its own nullable start date.
       /// </summary>
       public int NatureSurveillanceNbWeeks { get; set; } 
       public int NatureSurveillanceNbMonths { get; set; } 
       public System.DateTime? NatureSurveillanceStartDate { get; set; } 
       /// <summary>
       /// Enum-typed location, compared and merged by value.
       /// </summary>
       public eDsiLocation PatientLocation { get; set; } 
       public System.DateTime? PrescriptionDate { get; set; } 
       /// <summary>
       /// Free-text planning risk; "" is kept distinct from null, as with the other annotated
       /// strings.
       /// </summary>
       [DisplayFormat( ConvertEmptyStringToNull = false )]
       public string PlanningOtherRisk { get; set; } 
       /// <summary>
       /// Required patient key (non-nullable Guid), paired with the Patient navigation property
       /// through NavigationProperties.
       /// </summary>
       public System.Guid PatientId { get; set; } 
       /// <summary>
       /// Optional key paired with the Prescriber navigation property; null is a valid value
       /// throughout this class.
       /// </summary>
       public System.Guid? PrescriberId { get; set; } 
       /// <summary>
       /// Optional key paired with the Hp navigation property; null is a valid value throughout
       /// this class.
       /// </summary>
       public System.Guid? HpId { get; set; } 
       /// <summary>
       /// Nullable signature date, kept separate from the Signed flag; no code here keeps the two
       /// consistent.
       /// </summary>
       public System.DateTime? SignedDt { get; set; } 
       /// <summary>
       /// Plain int copied and compared with no uniqueness or sequence rule in this class.
       /// </summary>
       public int Number { get; set; } 
       public bool Signed { get; set; } 
       /// <summary>
       /// Five free-text evaluation slots, all carrying the same empty-string annotation.
       /// </summary>
       [DisplayFormat( ConvertEmptyStringToNull = false )]
       public string Evaluation1 { get; set; } 
       [DisplayFormat( ConvertEmptyStringToNull = false )]
       public string Evaluation2 { get; set; } 
       [DisplayFormat( ConvertEmptyStringToNull = false )]
       public string Evaluation3 { get; set; } 
       [DisplayFormat( ConvertEmptyStringToNull = false )]
       public string Evaluation4 { get; set; } 
       [DisplayFormat( ConvertEmptyStringToNull = false )]
       public string Evaluation5 { get; set; } 
       /// <summary>
       /// Optional prescription key paired with the Prescription navigation property.
       /// </summary>
       public System.Guid? PrescriptionId { get; set; } 
        #endregion

        #region DI
        /// <summary>
        /// [Ignore] keeps SQLite-net from mapping this property to a column; the relation is stored
        /// only through the matching id column.
        /// </summary>
        [Ignore]
        public Hp Hp { get; set; } 
        [Ignore]
        public Patient Patient { get; set; } 
        [Ignore]
        public Prescriber Prescriber { get; set; } 
        /// <summary>
        /// The private setter lets outside code add to or remove from the set, while only this
        /// class, in InitWith, can replace the instance.
        /// </summary>
        [Ignore]
        public ICollection<DsiPlanning> DsiPlannings { get; private set; } 
        [Ignore]
        public Prescription Prescription { get; set; } 
        #endregion

        #region ObjectStamp Members
        /// <summary>
        /// Gets/Sets the ObjectId for the current object.
        /// </summary>
        [Ignore]
        public override Guid Id
        {
            // Id has no column of its own; it forwards to DsiId, which SQLite maps, so the base
            // class and the table share one value.
            get { return DsiId; }
            set { DsiId = value; }
        }

        /// <summary>
        /// Gets/Sets the timestamp for the current object.
        /// </summary>
        [Ignore]
        public override byte[] TimeStampDatas
        {
            // Reads and writes the same array reference as DsiTs, without copying it.
            get { return DsiTs; }
            set { DsiTs = value; }
        }

        /// <summary>
        /// Gets/Sets the userid of the creator of this object.
        /// </summary>
        [Ignore]
        public override Guid UserStamp
        {
            // Forwards to DsiUs, so base-class code that sets UserStamp also changes the stored
            // column.
            get { return DsiUs; }
            set { DsiUs = value; }
        }

        /// <summary>
        /// Gets/Sets the datetime at which this object has been updated.
        /// </summary>
        [Ignore]
        public override System.DateTime TimeStamp
        {
            // Forwards to DsiDt; base-class code sees the stored value with full precision.
            get { return DsiDt; }
            set { DsiDt = value; }
        }
        #endregion

        #region IStructuredResource Members

        [Ignore]
        public override eMedicalType MedicalType
        {
            // A constant that tags every instance of this class with the same medical type.
            get { return eMedicalType.Dsi; }
        }

        [Ignore]
        public override bool ContainsHealthData
        {
            // Always true for this type, with no dependence on which columns are filled.
            get { return true; }
        }

        /// <summary>
        /// Hands the base class the child collections to walk. A new one-element array is built on
        /// every read, and it holds the current DsiPlannings reference, which after InitWith may be
        /// a collection shared with another instance.
        /// </summary>
        protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections
        {
            get
            {
                return new[]
                {
                    DsiPlannings
                };
            }
        }
        protected override IEnumerable<NavigationProperty> NavigationProperties
        {
            get
            {
                // Each entry pairs a setter that casts the incoming entity to the expected type, a
                // getter for the current reference, and a setter for the matching foreign key. The
                // cast throws InvalidCastException for an entity of another type. The object
                // setter and the id setter are separate delegates, so neither updates the other on
                // its own. A fresh array and fresh delegates are built on every read.
                return new[]
                {
                    new NavigationProperty( _e => Hp = ( Hp )_e , () => Hp , _id => HpId = _id ),
                    new NavigationProperty( _e => Patient = ( Patient )_e , () => Patient , _id => PatientId = _id ),
                    new NavigationProperty( _e => Prescriber = ( Prescriber )_e , () => Prescriber , _id => PrescriberId = _id ),
                    new NavigationProperty( _e => Prescription = ( Prescription )_e , () => Prescription , _id => PrescriptionId = _id )
                };
            }
        }
        #endregion

    }
}
