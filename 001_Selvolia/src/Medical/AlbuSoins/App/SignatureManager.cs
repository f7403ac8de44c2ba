using System;
using Selvolia.Mobile.Common.Core;
using Xamarin.Controls;

namespace Selvolia.Medical.AlbuSoins.App
{
    /// <summary>
    /// Saves what was drawn on a signature pad as a picture of the user's documents.
    /// </summary>
    public abstract class SignatureManager : Provider<Factory, eViewKind, DatabaseManager, LogManager, Guid>
    {
        protected SignatureManager(Factory _factory)
            : base(_factory)
        {
        }

        /// <summary>
        /// The id of the saved picture, or null when nothing was drawn.
        /// </summary>
        public abstract Guid? SaveSignature(SignaturePadView _signature);
    }
}
