/*
 * Maps the Patient table: names via PersonEntity, plus contact, address, social-security number
 * and medical text fields, with display helpers. GetAge turns DateNaissance into a French age
 * string. GetAvatarImagePath picks an avatar name from NumeroSecu and a hash of the full name.
 * GetCompleteAddress joins whichever of street, postcode and city are filled.
 */
using System;
using SQLite;
using Selvolia.Medical.Server;
using Selvolia.Data.Entity;

namespace Selvolia.Medical.AlbuSoinsV2.Objects
{
	[Table("Patient")]
	public class Patient : PersonEntity<Patient>, IDeletable, IWithPatientId, IEntitySyncV2
	{
		[PrimaryKey]
		public Guid PatientId { get; set; }

		[Ignore]
		public override Guid Id { get { return PatientId; } set { PatientId = value; } }


		#region ancien

		[Ignore]
		[Obsolete("Attention : Dt n'est pas valorisé pour le moment")]
		public DateTime Dt { get { return PatientDt; } set { PatientDt = value; } }

		public DateTime DateNaissance { get; set; }
		public string TelFixe { get; set; }
		public string TelPortable { get; set; }
		public string TelProche { get; set; }
		public string TelMedecin { get; set; }
		public string NumeroSecu { get; set; }
		/// <summary>
		/// Nature du besoin (=motif de prise en charge)
		/// </summary>
		public string HistoireMaladie { get; set; }
		public string Antecedents { get; set; }
		public double Latitude { get; set; }
		public double Longitude { get; set; }
		public string Rue { get; set; }
		public string Cp { get; set; }
		public string Ville { get; set; }
		public string Complement { get; set; }
		public Guid? PhotoId { get; set; }
		public Guid? SignatureId { get; set; }
		public DateTime? SignatureDt { get; set; }
		public Guid? LocalityId { get; set; }
		public byte[] LastSyncDateData { get; set; }

		#endregion


		#region nouveau

		[Ignore]
		[Obsolete("Attention : PatientDt n'est pas valorisé pour le moment")]
		public DateTime PatientDt { get; set; }
		[Ignore]
		[Obsolete("Attention : SyncState n'est pas valorisé pour le moment")]
		public eSyncState SyncState { get; set; }


		/// <summary>
		/// Explicit interface property, separate from the inherited IsDeleted that is computed from
		/// SyncStatus. It is reachable only through an IDeletable reference, and setting it leaves
		/// SyncStatus unchanged.
		/// </summary>
		bool IDeletable.IsDeleted { get; set; }
		#endregion



		public string GetAge()
		{
			var today = DateTime.Today;

			// Calculate the age.
			var age = today.Year - DateNaissance.Year;

			// Go back to the year the person was born in case of a leap year
			if (DateNaissance > today.AddYears(-age)) age--;

			// Under one full year, it falls back to counting months, comparing months only and
			// ignoring days. For example, with a birth in November and today in March of the next
			// year, years are 1 - 1 = 0 and months are 12 + 3 - 11 = 4, giving "4 mois".
			if (age == 0)
			{
				age = (today.Year - DateNaissance.Year) * 12 + today.Month - DateNaissance.Month;
				if (age == 0)
					return "moins d'un mois";
				return age + " mois";
			}
			else if (age == 1)
				return "1 an";
				
			return age + " ans";
		}


		public string LittleAvatarImgPath { get { return GetAvatarImagePath(true); } }

		public string BigAvatarImgPath { get { return GetAvatarImagePath(false); } }

		private string GetAvatarImagePath(bool _littleAvatar)
		{
			bool isMale;
			// An empty or missing number selects the man avatars, and any number starting with "2"
			// selects the woman set.
			if (string.IsNullOrWhiteSpace(NumeroSecu))
				isMale = true;
			else
				isMale = !NumeroSecu.StartsWith("2");

			// The absolute value of the full name's hash picks the variant: five man images and
			// three woman images, numbered from 1. For example, 12 gives man3 or woman1. If the
			// hash is int.MinValue, Math.Abs throws OverflowException.
			var avatarNb = Math.Abs(GetFullName().GetHashCode());

			string prefixe = "";
			if (_littleAvatar)
				prefixe = "ic_";

			if (isMale)
			{
				return string.Format("{0}man{1}", prefixe, (avatarNb%5) + 1);
			}
			else
			{
				return string.Format("{0}woman{1}", prefixe, (avatarNb % 3) + 1);
			}
		}

		/// <summary>
		/// Tests each filled or empty combination of Rue, Cp and Ville, dropping the separator of
		/// any missing part. For example, Rue and Ville alone give "Rue, Ville", and nothing filled
		/// gives "". Whitespace-only counts as filled.
		/// </summary>
		public string GetCompleteAddress()
		{
			bool rue = !String.IsNullOrEmpty(Rue);
			bool cp = !String.IsNullOrEmpty(Cp);
			bool ville = !String.IsNullOrEmpty(Ville);

			if (rue && cp && ville)
				return Rue + ", " + Cp + " " + Ville;
			if (ville && !cp && rue)
				return Rue + ", " + Ville;
			if (ville && cp && !rue)
				return Cp + " " + Ville;
			if (!ville && cp && rue)
				return Rue + ", " + Cp;
			if (!ville && cp && !rue)
				return Cp;
			if (!ville && !cp && rue)
				return Rue;
			if (ville && !cp && !rue)
				return Ville;
			return "";
		}

		public string GetFullName()
		{
			return FullName;
		}
	}
}
