/*
 * Appointment data read when matching against the planning: id, type, patient, date and time, plus
 * zone, care location and HpExecute, each paired with a source enum, and separate invoiced
 * HpExecute and zone ids.
 */
using Selvolia.Medical;
using System;


namespace Selvolia.Medical.Objects
{
	/// <summary>
	/// Interface pour les rdvs utilisés dans le matching planning du 1rdv
	/// </summary>
	public interface IPlanningMatchableRdv
	{
		Guid RdvId { get; set; }
		eRdvType Type { get; set; }
		Guid? PatientId { get; set; }
		Guid? ZoneId { get; set; }
		eRdvZoneSource ZoneSource { get; set; }
		Zone Zone { get; set; }
		DateTime RdvDateTime { get; set; }
		eRdvCareLocationSource CareLocationSource { get; set; }
		eRdvCareLocationType? CareLocation { get; set; }
		Guid? HpExecuteId { get; set; }
		eRdvHpSource HpSource { get; set; }
		HpExecute HpExecute { get; set; }
		Guid? InvoicedHpExecuteId { get; set; }
		Guid? InvoicedZoneId { get; set; }
	}
}
