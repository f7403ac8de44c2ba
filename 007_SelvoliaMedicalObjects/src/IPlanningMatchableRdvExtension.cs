/*
 * Classifies an appointment into a planning type from its care location and its time of day.
 */
using System;

namespace Selvolia.Medical.Objects
{
    public static class IPlanningMatchableRdvExtension
    {

        #region Methods

        /// <summary>
        /// A missing care location falls back to _defaultCareLocation, and the method throws if
        /// both are empty. Cabinet with usePermanency returns Permanency whatever the hour.
        /// Otherwise the slots are half-open: with starts of 07:00, 12:00 and 18:00, an appointment
        /// at 12:00 is Afternoon and one at 06:30 throws.
        /// </summary>
        public static ePlanningType DeterminePlanningType(this IPlanningMatchableRdv rdv,PlanningSlotParameter _planningSlots, bool usePermanency = true, eRdvCareLocationType? _defaultCareLocation = null)
        {
            eRdvCareLocationType? careLocation = rdv.CareLocation.HasValue ? rdv.CareLocation : _defaultCareLocation;
            if (!careLocation.HasValue)
                throw new Exception("Le CareLocation n'est pas renseignée sur le rendez-vous");
            if (careLocation.Value == eRdvCareLocationType.Cabinet && usePermanency)
                return ePlanningType.Permanency;

            if (rdv.RdvDateTime.TimeOfDay >= _planningSlots.MorningStart && rdv.RdvDateTime.TimeOfDay < _planningSlots.AfternoonStart)
                return ePlanningType.Morning;

            if (rdv.RdvDateTime.TimeOfDay >= _planningSlots.AfternoonStart && rdv.RdvDateTime.TimeOfDay < _planningSlots.EveningStart)
                return ePlanningType.Afternoon;
           
            if (rdv.RdvDateTime.TimeOfDay >= _planningSlots.EveningStart)
                return ePlanningType.Evening;

            throw new InvalidOperationException("L'heure n'est comprise dans aucune plage");

        }

        #endregion

    }

}
