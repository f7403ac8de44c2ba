using System.ComponentModel;

namespace Selvolia.Medical.Objects
{
	/// <summary>
	/// eFseDreStatefse : l'état Appsante de la fse
	/// </summary>
	public enum eFseDreState : short
	{
		/// <summary>
		/// rien 
		/// </summary>
		None = 0,

		/// <summary>
		/// créée, à charger dans le TLA
		/// </summary>
		[Description("créée, à charger dans le TLA")]
		ToLoadTla = 1,

		/// <summary>
		/// Généré à partir d'une autre facted mais pas elle meme
		/// </summary>
		[Description("à re-charger dans le tla")]
		ToReloadTla = 2,

		/// <summary>
		/// chargée dans le tla, en attente de sécurisation
		/// </summary>
		[Description("chargée dans le tla, en attente de sécurisation")]
		Loaded = 10,

		/// <summary>
		/// en attente à corriger (déchargée du tla non sécurisée ou sécurisée partiellement
		/// </summary>
		[Description("en attente à corriger (déchargée du tla non sécurisée ou sécurisée partiellement")]
		UnloadedToCorrect = 11,
		
		/// <summary>
		/// en erreur qui ne correspond pas à une FSE du Pdt)
		/// </summary>
		[Description("en erreur qui ne correspond pas à une FSE du Pdt")]
		UnloadedInError = 20,

		/// <summary>
		/// Fse ou Dre Tla dont le numéro est en double avec une FSE Pdt
		/// </summary>
		[Description("Fse ou Dre Tla dont le numéro est en double")]
		UnloadedDuplicated = 21,

		/// <summary>
		/// Fse ou Dre Tla qui n'a pas pu être traduite
		/// </summary>
		[Description("Fse ou Dre Tla qui n'a pas pu être traduite")]
		UnloadedNotTranslated = 22,

		/// <summary>
		/// créée, pré-sécurisée sur le PdT, à sécuriser dans le TLA (TLA non disponible au moment de la création, pour la pré-sécurisation)
		/// </summary>
		[Description("créée, pré-sécurisée sur le PdT")]
		ToFinalizeSecurisation = 24,

		/// <summary>
		/// pré-sécurisée sur le TLA (désynchronisée)
		/// </summary>
		[Description("pré-sécurisée sur le TLA (désynchronisée)")]
		ToFinalizeSecurisationTla = 25,

		/// <summary>
		/// dégradée à sécuriser
		/// </summary>
		[Description("dégradée à sécuriser")]
		ToFinalizeDegraded = 26,

		/// <summary>
		/// à mettre en lot
		/// </summary>
		[Description("à mettre en lot")]
		ToBatch = 30,

		/// <summary>
		/// préparé
		/// </summary>
		[Description("préparé")]
		BatchAssigned = 31,

		/// <summary>
		/// appartenant à un lot qui a été reconstitué et doit être sécurisé
		/// </summary>
		[Description("appartenant à un lot qui a été reconstitué et doit être sécurisé")]
		BatchedToSecurise = 32,

		/// <summary>
		/// suspendu par l'utilisateur pour suspendre son envoi
		/// </summary>
		[Description("suspendu par l'utilisateur pour suspendre son envoi")]
		SuspendedByUser = 40,

		/// <summary>
		/// mise en lot à télétransmettre
		/// </summary>
		[Description("mise en lot à télétransmettre")]
		BatchedToTransmit = 50,

		/// <summary>
		/// à ré-emettre dans le même lot ou un nouveau lot
		/// </summary>
		[Description("à ré-emettre dans le même lot ou un nouveau lot")]
		BatchedToReTransmit = 56,

		/// <summary>
		/// télétransmise
		/// </summary>
		[Description("télétransmise")]
		BatchedTransmited = 60,

		/// <summary>
		/// dans un lot télétransmis ayant reçu un AR_P
		/// </summary>
		[Description("dans un lot télétransmis ayant reçu un AR_P")]
		BatchedWaiting = 61,

		/// <summary>
		/// dans un lot à reconstituer
		/// </summary>
		[Description("dans un lot à reconstituer")]
		BatchedNegativeArl = 63,

		/// <summary>
		/// ré-émise
		/// </summary>
		[Description("ré-émise")]
		NewBatchedTransmitted = 65,

		/// <summary>
		/// ré-émise dans un lot ayant reçu un AR_P
		/// </summary>
		[Description("ré-émise dans un lot ayant reçu un AR_P")]
		NewBatchedWaiting = 66,

		/// <summary>
		/// télétransmise et acquitté
		/// </summary>
		[Description("télétransmise et acquitté")]
		Acquitted = 69,

		/// <summary>
		/// à traiter manuellement car son lot n'a pas « été traité correctement » (ARL négatif, absence d'arl)
		/// </summary>
		[Description("à traiter manuellement car son lot n'a pas « été traité correctement » (ARL négatif, absence d'arl)")]
		ToManuallyProcess = 71,

		/// <summary>
		/// traitée manuellement
		/// </summary>
		[Description("traitée manuellement")]
		ManuallyProcessed = 72,

		/// <summary>
		/// marqué comme payée
		/// </summary>
		[Description("marqué comme payée")]
		PaidByUser = 80,

		/// <summary>
		/// ayant reçu un RSP de paiement
		/// </summary>
		[Description("ayant reçu un RSP de paiement")]
		Paid = 81,

		/// <summary>
		/// ayant reçu un RSP de rejet
		/// </summary>
		[Description("ayant reçu un RSP de rejet")]
		Rejected = 82,

		/// <summary>
		/// ayant reçu un RSP « Différée »
		/// </summary>
		[Description("ayant reçu un RSP « Différée »")]
		Deferred = 83,

		/// <summary>
		/// rejetée par l'utilisateur
		/// </summary>
		[Description("rejetée par l'utilisateur")]
		RejectedByUser = 84,

		/// <summary>
		/// ayant reçu un paiement puis ayant été annulée par l'utilisateur pour récupérer l'ordonance
		/// </summary>
		[Description("ayant reçu un paiement puis ayant été annulée par l'utilisateur pour récupérer l'ordonance")]
		PaidAndCanceled = 95,

		/// <summary>
		/// ayant reçu un rejet puis ayant été annulé par l'utilisateur pour récupérer l'ordonance
		/// </summary>
		[Description("ayant reçu un rejet puis ayant été annulé par l'utilisateur pour récupérer l'ordonance")]
		RejectedAndCanceled = 96,

		/// <summary>
		/// Fse ayant été annulée avant d'être rejetée"
		/// </summary>
		[Description("ayant été annulée avant d'être rejetée")]
		CanceledAndRejected = 97,

		/// <summary>
		/// Fse ayant été annulée avant d'être payée"
		/// </summary>
		[Description("ayant été annulée avant d'être payée")]
		CanceledAndPaid = 98,

		/// <summary>
		/// annulée pour refacturation
		/// </summary>
		[Description("annulée pour refacturation")]
		Canceled = 99,
	}
}
