using System.ComponentModel;

namespace Selvolia.Medical.Objects
{
	/// <summary>
	/// eLotState
	/// </summary>
	public enum eLotState : short
	{
		/// <summary>
		/// préparé
		/// </summary>
		[Description("préparé")]
		Prepared = 0,

		/// <summary>
		/// mise en fichier à sécuriser
		/// </summary>
		[Description("à sécuriser")]
		CreatedToSecurise = 1,

		/// <summary>
		/// mise en fichier à faire
		/// </summary>
		[Description("à mettre en fichier")]
		ToPutInFile = 2,

		/// <summary>
		/// test irréversible | fichier ok, dans un fichier en attente d'émission
		/// </summary>
		[Description("dans fichier en attente d'émission")]
		InFileToTransmit = 3,

		/// <summary>
		/// émission et irréversible | émis en attente d'ARL
		/// </summary>
		[Description("émis en attente d'ARL")]
		InFileTransmitted = 10,

		/// <summary>
		/// arl individuel négatif | arl individuel ou unitaire négatif, à reconstituer
		/// </summary>
		[Description("à reconstituer")]
		NegativeArl = 11,

		/// <summary>
		/// arl individuel competif | arl individuel ou unitaire négatif, à sécuriser
		/// </summary>
		[Description("reconstitué à sécuriser")]
		ReconstitutedToSecurise = 12,

		/// <summary>
		/// ar provisoire reçu | AR_Provisoire, en attente du virement
		/// </summary>
		[Description("ayant reçu un AR_Provisoire")]
		Waiting = 15,

		/// <summary>
		/// mise à jour fichier à faire
		/// </summary>
		[Description("à remettre en fichier")]
		ToReputInFile = 20,

		/// <summary>
		/// re-transmis | re-test irréversible| fichier ok, à re-émettre dans  un fichier en attente d'émission
		/// </summary>
		[Description("à re-émettre dans fichier en attente d'émission")]
		ReputInFileToTransmit = 21,

		/// <summary>
		/// re-émis en attente d'ARL
		/// </summary>
		[Description("ré-émis en attente d'ARL")]
		Retransmitted = 30,

		/// <summary>
		/// re-émis ayant eu un ARL négatif
		/// </summary>
		[Description("ré-émis ayant eu un ARL Négatif")]
		ReNegativeArl = 31,

		/// <summary>
		/// ar provisoire reçu | AR_Provisoire, en attente du virement
		/// </summary>
		[Description("ré-émis ayant reçu un AR_Provisoire")]
		ReWaiting = 35,

		/// <summary>
		/// arl unitaire négatif,  traitement manuel à reprendre
		/// </summary>
		[Description("à traiter manuellement")]
		ToManuallyProcess = 40,

		/// <summary>
		/// traitement manuel arl unitaire négatif terminé
		/// </summary>
		[Description("traité manuellement")]
		ManuallyProcessed = 41,

		/// <summary>
		/// traitement manuel arl négatif non reconstitué terminé
		/// </summary>
		[Description("traité manuellement suite à un arl négatif sans reconstituer le lot")]
		NegativeArlTraitedManually = 42,

		/// <summary>
		/// traitement manuel arl négatif avec reconstitution terminé terminé
		/// </summary>
		[Description("lot reconstitué suite à un arl négatif")]
		NegativeArlTraitedReconstituted = 43,

		/// <summary>
		/// arl positif arrivé | arl positif reçu, virement fait, terminé
		/// </summary>
		[Description("acquitté")]
		Acquitted = 50,
	}
}
