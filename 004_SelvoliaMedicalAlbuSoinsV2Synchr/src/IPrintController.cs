using Selvolia.Medical.AlbuSoinsV2.Objects;
using System;
using System.Collections.Generic;
using System.Web.Mvc;
using System.Threading.Tasks;

namespace Selvolia.Medical.AlbuSoinsV2.Synchro
{
    /// <summary>
    /// Interface for exports
    /// </summary>
    public interface IPrintController
    {
        // Export AS

        /// <summary>
        /// Demande de traitement pour l'export d'une timeline.
        /// </summary>
        /// <param name="_patient">identifiant du patient</param>
        /// <param name="_auteur">identifiant de l'utilisateur demandeur</param>
        /// <param name="_events">liste des actes médicaux à exporter</param>
        /// <param name="_isAlbus">boolean - défini si l'export vient d'ALBUS (true) ou ADUS ()</param>
        /// <returns></returns>
        Task<ActionResult> ExportTimeline(Guid _patient, Guid _auteur, List<Guid> _events, bool _isAlbus = true);


        // Export Free

        /// <summary>
        /// Demande de traitement pour l'export d'une timeline
        /// </summary>
        /// <returns></returns>
        /// <param name="_patient">patient</param>
        /// <param name="_auteur">auteur</param>
        /// <param name="_events">évènements</param>
        /// <param name="_traitements">traitements</param>
        /// <param name="_constantes">constantes</param>
        /// <param name="_auteurs">auteurs</param>
        /// <param name="_photos">photos</param>
        /// <param name="firstEventDate">date de création de la première constante</param>
        /// <param name="_isAlbus">boolean - défini si l'export vient d'ALBUS (true) ou ADUS ()</param>
        /// <returns></returns>
        Task<ActionResult> ExportTimelineFree(Patient _patient, Auteur _auteur, List<Evenement> _events,
            List<Traitement> _traitements, List<Constante> _constantes, List<Auteur> _auteurs, List<BinaryData> _photos,
            DateTime firstEventDate, bool _isAlbus = true);

        /// <summary>
        /// Demande de traitement pour l'export d'une timeline avec signature.
        /// </summary>
        /// <param name="_patient">identifiant du patient</param>
        /// <param name="_auteur">identifiant de l'utilisateur demandeur</param>
        /// <param name="_events">liste des actes médicaux à exporter</param>
        /// <param name="_mark">Logiciel utilisé pour l'export</param>
        /// <returns></returns>
        Task<ActionResult> ExportTimelineMark(Guid _patient, Guid _auteur, List<Guid> _events, eSoftwareMark _mark);

        /// <summary>
        /// Demande de traitement pour l'export d'une timeline Free
        /// </summary>
        /// <returns></returns>
        /// <param name="_patient">patient</param>
        /// <param name="_auteur">auteur</param>
        /// <param name="_events">évènements</param>
        /// <param name="_traitements">traitements</param>
        /// <param name="_constantes">constantes</param>
        /// <param name="_auteurs">auteurs</param>
        /// <param name="_photos">photos</param>
        /// <param name="firstEventDate">date de création de la première constante</param>
        /// <param name="_mark">Logiciel utilisé pour l'export</param>
        /// <returns></returns>
        Task<ActionResult> ExportTimelineFreeMark(Patient _patient, Auteur _auteur, List<Evenement> _events,
            List<Traitement> _traitements, List<Constante> _constantes, List<Auteur> _auteurs, List<BinaryData> _photos,
            DateTime firstEventDate, eSoftwareMark _mark);

        /// <summary>
        /// Demande de téléchargement d'un pdf exporté au prélable
        /// </summary>
        /// <param name="pdfId"></param>
        /// <returns></returns>
        Task<ActionResult> DownloadExport(Guid pdfId);
    }
}
