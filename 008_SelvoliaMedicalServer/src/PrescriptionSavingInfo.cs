using Selvolia.Medical.Objects;
using System;
using System.Collections.Generic;

namespace Selvolia.Medical.Server
{
	/// <summary>
	/// Contain the necessary informations to save a prescription.
	/// </summary>
	public abstract class PrescriptionSavingInfoBase
	{
		#region Methods

		/// <summary>
		/// Get all the documents (GED + external sources)
		/// </summary>
		/// <returns>The document informations.</returns>
		public abstract IEnumerable<GedUploadInput> GetDocuments();
		#endregion

		#region Properties

		/// <summary>
		/// The saving mode.
		/// </summary>
		/// <remarks>See <see cref="ePrescriptionSavingMode"/>.</remarks>
		public ePrescriptionSavingMode SavingMode { get; set; }

		/// <summary>
		/// The prescription to save.
		/// </summary>
		public Prescription PrescriptionToSave { get; set; }

		/// <summary>
		/// The original id of the prescription to save (if applicable).
		/// </summary>
		/// <remarks>The <see cref="StructuredEntityCore{TEntity}.Id" /> may be altered by a prescription renewal.</remarks>
		public Guid? OriginalPrescriptionId { get; set; }

		/// <summary>
		/// Indicate if the rdv are included in the given prescription.
		/// </summary>
		public bool RdvsIncludedInPrescriptionToSave { get; set; }

		/// <summary>
		/// The datetime to start transferring rdvs in agenda.
		/// </summary>
		/// <remarks>Forced from silent mode.</remarks>
		public DateTime? RdvsTransferStartDateTime { get; set; }

		/// <summary>
		/// Indicate if at least one document exists within <see cref="GedUploadInput" />.
		/// </summary>
		public bool DocumentsToUse { get; set; }

		/// <summary>
		/// Indicate if at least one media exists within <see cref="GedUploadInput" />.
		/// </summary>
		public bool MediasToUse { get; set; }

		/// <summary>
		/// Get or set the medias to save.
		/// </summary>
		public IEnumerable<MediaInput> Medias { get; set; }

		#endregion
	}

	/// <summary>
	/// Mobile variant of the saving info, where the documents arrive as mobile inputs and the
	/// cabinet is set separately.
	/// </summary>
	public class PrescriptionSavingInfoMobile : PrescriptionSavingInfoBase
	{
		#region Overridden functions

		/// <summary>
		/// <see cref="PrescriptionSavingInfoBase.GetDocuments" />.
		/// </summary>
		public override IEnumerable<GedUploadInput> GetDocuments()
		{
			// The mobile document inputs are returned as the base upload inputs, so the sequence
			// is the same one that was assigned, null included.
			return Documents;
		}
		#endregion

		#region Properties

		/// <summary>
		/// Documents as sent from mobile; each element must also be a GedUploadInput for
		/// GetDocuments to expose it.
		/// </summary>
		public IEnumerable<GedMobileInput> Documents { get; set; }

		/// <summary>
		/// Indicate the cabinet.
		/// </summary>
		/// <remarks>On mobile, we have not gotten one to send all documents informations (list of). That's why we need to set it separatly.</remarks>
		public Guid CabinetId { get; set; }
		#endregion
	}
}
