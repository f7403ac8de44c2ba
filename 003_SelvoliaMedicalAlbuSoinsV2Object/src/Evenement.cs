/*
 * Maps the Evenement table: a patient event with a description, creation date, tag and type, plus
 * optional links to a media, a detail, a previous event and a complement event. A copy constructor
 * duplicates an existing instance.
 */
using System;
using SQLite;
using Selvolia.Data.Entity;

namespace Selvolia.Medical.AlbuSoinsV2.Objects
{
	[Table("Evenement")]
	public class Evenement : AuteurEntity<Evenement>, IWithPatientId, IWithNom, IWithEventType
	{
		public Evenement()
		{
		}
		/// <summary>
		/// Copies the listed properties one by one. IsEdited, IsPinned and Nom are not copied, so
		/// on the copy they are false, false and null.
		/// </summary>
		public Evenement(Evenement _old)
		{
			EvenementId = _old.EvenementId;
			Description = _old.Description;
			DateCreation = _old.DateCreation;
			Tag = _old.Tag;
			Type = _old.Type;
			EvenementDetailId = _old.EvenementDetailId;
			SyncStatus = _old.SyncStatus;
			AuteurId = _old.AuteurId;
			PatientId = _old.PatientId;
			MediaId = _old.MediaId;
			EvenementPreviousId = _old.EvenementPreviousId;
			EvenementComplementId = _old.EvenementComplementId;
		}

		[PrimaryKey]
		public Guid EvenementId { get; set; }

		[Ignore]
		public override Guid Id { get { return EvenementId; } set { EvenementId = value; } }

		public string Description { get; set; }
		public DateTime DateCreation { get; set; }
		public string Tag { get; set; }
		public eEvenementType Type { get; set; }


		/// <summary>
		/// Always Note, whatever Type holds. This is the IWithEventType value, while Type is a
		/// separate settable property.
		/// </summary>
		public eEvenementType EventType { get { return eEvenementType.Note; } }

		public bool IsEdited { get; set; }

		public Guid PatientId { get; set; }

		public Guid? MediaId { get; set; }

		public Guid? EvenementDetailId { get; set; }

		public Guid? EvenementPreviousId { get; set; }

		public Guid? EvenementComplementId { get; set; }

		public bool IsPinned { get; set; }

		public string Nom { get; set; }
	}
}
