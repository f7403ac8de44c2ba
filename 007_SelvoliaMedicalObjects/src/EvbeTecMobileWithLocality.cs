/*
 * Base for mobile entities tied to a locality: it stores the locality id, keeps the Locality
 * object out of SQLite, flattens it into named serialisation entries and builds a one-line postal
 * address. InitSerialization copies the name, zip code and zone name, then sets Locality to null,
 * so GetInlineAdress called afterwards leaves out the postcode and town.
 */
using System;

namespace Selvolia.Medical.Objects
{
	/// <summary>
	/// Contient une ville
	/// </summary>
	public abstract class EvbeTecMobileWithLocality<T> : EvbeTecMobileObject<T>
		where T : EvbeTecMobileWithLocality<T>
	{
		/// <summary>
		/// Serialisation keys; when there is no Locality, only the first two are written, as empty
		/// strings.
		/// </summary>
		private const string LocalityName = "LocalityName";
		private const string LocalityZC = "LocalityZC";
		private const string LocalityZoneName = "LocalityZoneName";

		#region locality

		/// <summary>
		/// Id de la ville
		/// </summary>
		public Guid? LocalityId { get; set; }
	
		/// <summary>
		/// Ville
		/// </summary>
		[SQLite.Ignore]
		public virtual Locality Locality { get; set; }

		#endregion

		#region Serialisation

		/// <summary>
		/// initialisation des sérialisations
		/// </summary>
		protected override void InitSerialization()
		{
			// Gestion des villes
			if (this.Locality != null)
			{
				this.AddSerialisation(LocalityName, this.Locality.Name);
				this.AddSerialisation(LocalityZC, this.Locality.ZipCode);
				this.AddSerialisation(LocalityZoneName, this.Locality.Zone == null ? "" : this.Locality.Zone.Name);
				this.Locality = null;
			}
			else
			{
				this.AddSerialisation(LocalityName, "");
				this.AddSerialisation(LocalityZC, "");
			}
		}

		#endregion

		/// <summary>
		/// Renvoi l'adresse inline
		/// </summary>
		/// <returns>l'adresse</returns>
		public String GetInlineAdress(string _adress1, string _adress2, bool addDashSeparator = true)
		{
			string adress = "";
			if (!string.IsNullOrWhiteSpace(_adress1))
				adress += _adress1;
			if (!string.IsNullOrWhiteSpace(_adress2))
			{
				if (string.IsNullOrWhiteSpace(adress))
					adress = _adress2;
				else
					adress += string.Format(" {0}", _adress2);
			}

			if (this.Locality != null)
			{
				if (string.IsNullOrWhiteSpace(adress))
					adress = this.Locality.ZipCode;
				else
					adress += string.Format(addDashSeparator? "{1} {0}":" {0}", this.Locality.ZipCode,addDashSeparator? " -":"");

				if (string.IsNullOrWhiteSpace(adress))
					adress = this.Locality.Name;
				else
					adress += string.Format(" {0}", this.Locality.Name);
			}
			return adress;
		}
	}
}
