/*
 * Adds customer fields to IPerson: identity, birthday, observation, treatment count, timestamp and
 * flags, each with a JsonProperty name equal to its own.
 */
using Newtonsoft.Json;
using System;

namespace Selvolia.Medical.Mobile.WebApi
{
	public interface ICustomer : IPerson
	{
		[JsonProperty("TimeStamp")]
		string TimeStamp { set; get; }

		[JsonProperty("FirstName")]
		string FirstName { set; get; }

		[JsonProperty("Observation")]
		string Observation { set; get; }

		[JsonProperty("BirthdayDate")]
		DateTime BirthdayDate { set; get; }

		[JsonProperty("SocialSecurityNumber")]
		string SocialSecurityNumber { set; get; }

		[JsonProperty("NbTreatment")]
		int NbTreatment { set; get; }

		/// <summary>
		/// Unlike the other properties, Flags carries no JsonProperty name.
		/// </summary>
		ushort Flags { get; set; }
	}
}
