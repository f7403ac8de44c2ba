using Selvolia.Medical.Objects;
using System;

namespace Selvolia.Medical.Server
{
	/// <summary>
	/// Base class to build zone ID to use with a rdv.
	/// </summary>
	/// <typeparam name="TRdv">Type of rdv.</typeparam>
	public class RdvZoneInfo<TRdv>
		where TRdv : IPlanningMatchableRdv
	{
		#region Properties

		/// <summary>
		/// The patient ID.
		/// </summary>
		public Guid? PatientId { get; set; }

		/// <summary>
		/// The patient's zone ID.
		/// </summary>
		public Guid? PatientZoneId { get; set; }

		/// <summary>
		/// The locality zone ID.
		/// </summary>
		public Guid? LocalityZoneId { get; set; }

		/// <summary>
		/// The treatment zone ID.
		/// </summary>
		public Guid? TreatmentZoneId { get; set; }

		/// <summary>
		/// The rdv.
		/// </summary>
		public TRdv Rdv { get; set; }
		#endregion

		#region Methods

		/// <summary>
		/// Determine the rdv zone ID to use.
		/// </summary>
		/// <returns>The rdv zone ID to use.</returns>
		public Guid? BuildRdvZoneId()
		{
			// Same zone resolution for callers that do not need to know where the zone came from.
			eRdvZoneSource _source;
			return BuildRdvZoneId(out _source);
		}

		/// <summary>
		/// Determine the rdv zone ID to use.
		/// </summary>
		/// <param name="_source">The source for the resulting ID. See <remarks /> for possible values.</param>
		/// <returns>The rdv zone ID to use.</returns>
		/// <remarks>
		/// <para>
		/// \c _source has the following values:
		/// <list type="bullet">
		/// <item><description>0: never default value but meant to occur when BuildRdvZoneId returns null.</description></item>
		/// <item><description>1: <see cref="Rdv.InvoicedZoneId" />.</description></item>
		/// <item><description>2: <see cref="Rdv.ZoneId" />.</description></item>
		/// <item><description>3: <see cref="TreatmentZoneId" />.</description></item>
		/// <item><description>4: <see cref="PatientZoneId" />.</description></item>
		/// <item><description>5: <see cref="LocalityZoneId" />.</description></item>
		/// </list>
		/// </para>
		/// </remarks>
		public Guid? BuildRdvZoneId(out eRdvZoneSource _source)
		{
			// Zero is kept only when every candidate is null and the method returns null.
			_source = 0;
			// Priority order: invoiced zone, rdv zone, treatment zone, patient zone, locality
			// zone; the first non-null value wins.
			if (Rdv.InvoicedZoneId != null)
			{
				// An invoiced zone that equals the rdv zone is reported as the rdv zone, so the
				// invoiced source means the zone was changed for invoicing.
				_source = (Rdv.InvoicedZoneId == Rdv.ZoneId ? eRdvZoneSource.Rdv : eRdvZoneSource.InvoicedRdv);
				return Rdv.InvoicedZoneId;
			}
			else if (Rdv.ZoneId != null)
			{
				_source = eRdvZoneSource.Rdv;
				return Rdv.ZoneId;
			}
			else if (TreatmentZoneId != null)
			{
				_source = eRdvZoneSource.Treatment;
				return TreatmentZoneId;
			}
			else if (PatientZoneId != null)
			{
				_source = eRdvZoneSource.Zone;
				return PatientZoneId;
			}
			else if (LocalityZoneId != null)
			{
				_source = eRdvZoneSource.Locality;
				return LocalityZoneId;
			}
			else
				return null;
		}
		#endregion
	}
}
