using Selvolia.Medical.AlbuSoinsV2.Objects;
using Selvolia.Medical.AlbuSoinsV2.Synchro;
using System;
using System.Collections.Generic;
using System.Web.Mvc;
using System.Threading.Tasks;

namespace Selvolia.Medical.AlbuSoinsV2.Synchro
{
    /// <summary>
    /// Interface for patient features like imports, fusions, etc...
    /// </summary>
    public interface IPatientController
    {
        /// <summary>
        /// Récupération de la liste des patients à importer (paramétrage coté infirmière)
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        Task<ActionResult> GetPatientsToImport(LoginViewModel model);

        /// <summary>
        /// Confirmation de l'importation d'une liste de patients
        /// </summary>
        /// <param name="_authorId"></param>
        /// <param name="_patientIds"></param>
        /// <returns></returns>
        Task<ActionResult> ConfirmImport(Guid _authorId, IEnumerable<Guid> _patientIds);

        /// <summary>
        /// Partage d'une liste de patients vers le ard
        /// </summary>
        /// <param name="_authorId"></param>
        /// <param name="_patientIds"></param>
        /// <returns></returns>
        Task<ActionResult> SharePatients(Guid _authorId, IEnumerable<Guid> _patientIds);

        /// <summary>
        /// Récupération d'une liste de patients partagés par le ard
        /// </summary>
        /// <param name="_authorId"></param>
        /// <param name="_partageId"></param>
        /// <returns></returns>
        Task<ActionResult> GetSharedPatients(Guid _authorId, Guid _partageId);

        /// <summary>
        /// Confirmation d'un partage d'une liste de patients vers le ard
        /// </summary>
        /// <param name="_authorId"></param>
        /// <param name="_patientIds"></param>
        /// <returns></returns>
        Task<ActionResult> ConfirmSharing(Guid _authorId, IEnumerable<Guid> _patientIds);

        /// <summary>
        /// Fusion de deux patients
        /// </summary>
        /// <param name="_authorId"></param>
        /// <param name="_fusions"></param>
        /// <returns></returns>
        Task<ActionResult> MergePatients(Guid _authorId, IEnumerable<MergePatientParameters> _fusions);

        /// <summary>
        /// Envoi d'un mail contenant un qr code
        /// </summary>
        /// <param name="_qrCodeId">Id du QrCode</param>
        /// <param name="_auteurId">Id du partageur</param>
        /// <param name="_emailDest">Email de réception du mail</param>
        /// <param name="_toNurse">Boolean </param>
        /// <returns></returns>
        Task<ActionResult> ShareQrCode(Guid _qrCodeId, Guid _auteurId, string _emailDest, bool _toNurse);

        /// <summary>
        /// Envoi d'un mail contenant un qr code avec signature
        /// </summary>
        /// <param name="_qrCodeId">Id du QrCode</param>
        /// <param name="_auteurId">Id du partageur</param>
        /// <param name="_emailDest">Email de réception du mail</param>
        /// <param name="_mark">Logiciel utilisé pour signer le mail</param>
        /// <param name="_toNurse">Boolean </param>
        /// <returns></returns>
        Task<ActionResult> ShareQrCodeMark(Guid _qrCodeId, Guid _auteurId, string _emailDest, eSoftwareMark _mark, bool _toNurse);
    }
}
