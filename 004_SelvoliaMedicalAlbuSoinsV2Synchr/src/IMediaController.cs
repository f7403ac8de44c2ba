using Selvolia.Medical.Objects;
using System;
using System.Threading.Tasks;
using System.Web.Mvc;

namespace Selvolia.Medical.AlbuSoinsV2.Synchro
{
    /// <summary>
    /// Interface for media management
    /// </summary>
    public interface IMediaController
    {
        /// <summary>
        /// Gère le téléchargement d'un média
        /// </summary>
        /// <returns></returns>
        Task<FileContentResult> Download(Guid id);

        /// <summary>
        /// Gère l'upload d'un média
        /// </summary>
        /// <returns></returns>
        Task<ActionResult> Upload();
    }
}
