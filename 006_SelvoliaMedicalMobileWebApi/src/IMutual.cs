/*
 * Describes a mutual record on top of IAlbusMobileCore as JSON-named properties, mostly strings,
 * plus open and forced flags, an optional date range and a management type.
 */
using Selvolia.Medical.SesamVitale.Objects;
using Newtonsoft.Json;
using System;

namespace Selvolia.Medical.Mobile.WebApi
{
	public interface IMutual : IAlbusMobileCore
	{
		[JsonProperty("Name")]
		string Name { set; get; }

		[JsonProperty("Provenance")]
		string Provenance { set; get; }

		[JsonProperty("Mutnum")]
		string Mutnum { set; get; }

		[JsonProperty("AmcRnmNumber")]
		string AmcRnmNumber { set; get; }

		[JsonProperty("ConventionType")]
		string ConventionType { set; get; }

		[JsonProperty("SecondaryCriterion")]
		string SecondaryCriterion { set; get; }

		[JsonProperty("AdherentNumber")]
		string AdherentNumber { set; get; }

		[JsonProperty("AmcAssuredId")]
		string AmcAssuredId { set; get; }

		[JsonProperty("IsOpen")]
		bool IsOpen { set; get; }

		[JsonProperty("IsForced")]
		bool IsForced { set; get; }

		/// <summary>
		/// StartDate and EndDate are nullable, so either bound of the period may be absent.
		/// </summary>
		[JsonProperty("StartDate")]
		DateTime? StartDate { set; get; }

		[JsonProperty("EndDate")]
		DateTime? EndDate { set; get; }

		[JsonProperty("FormulaCode")]
		string FormulaCode { set; get; }

		[JsonProperty("FormulaExpression")]
		string FormulaExpression { set; get; }

		[JsonProperty("ManagementType")]
		eAmcManagementType ManagementType { set; get; }

		[JsonProperty("DataMatrix")]
		string DataMatrix { set; get; }

		/// <summary>
		/// IsEmpty is read-only and has no JsonProperty name, so each implementation decides when a
		/// record counts as empty.
		/// </summary>
		bool IsEmpty { get; }
	}
}
