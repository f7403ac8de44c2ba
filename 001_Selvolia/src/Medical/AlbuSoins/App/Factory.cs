using System;
using System.IO;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Selvolia.Mobile.Common.Core;

namespace Selvolia.Medical.AlbuSoins.App
{
    /// <summary>
    /// The app's factory: the platform builds its services, this part holds what is the same on
    /// every platform (the server, the screen bindings of the edition, the running sequence).
    /// </summary>
    public abstract class Factory : Factory<Factory, eViewKind, DatabaseManager, LogManager, Guid>
    {
        RemoteManager remoteManager;
        BindingBuilder bindings;
        SequenceManager sequenceManager;

        protected Factory(eSoftwareMark _softwareMark, eSubSoftwareMark _subSoftwareMark)
        {
            SoftwareMark = _softwareMark;
            SubSoftwareMark = _subSoftwareMark;
        }

        /// <summary>
        /// The edition the app is built for.
        /// </summary>
        public eSoftwareMark SoftwareMark { get; }

        public eSubSoftwareMark SubSoftwareMark { get; }

        public abstract InAppPurchaseManager InAppManager { get; }

        public abstract SignatureManager SignatureManager { get; }

        /// <summary>
        /// The database manager if one is open, without opening one.
        /// </summary>
        public abstract DatabaseManager DatabaseManagerOrNull { get; }

        public RemoteManager RemoteManager => remoteManager ?? (remoteManager = new RemoteManager(this));

        /// <summary>
        /// The screen bindings of the edition and kind of user.
        /// </summary>
        internal BindingBuilder Bindings => bindings ?? (bindings = SoftwareMark == eSoftwareMark.TopSoins
            ? (SubSoftwareMark == eSubSoftwareMark.Prescriber ? (BindingBuilder)new TSPrescriberBindingBuilder() : new TSNurseBindingBuilder())
            : (SubSoftwareMark == eSubSoftwareMark.Prescriber ? (BindingBuilder)new ASPrescriberBindingBuilder() : new ASNurseBindingBuilder()));

        public override string TempFolderName => "Temp";

        public override string AppName => GlobalConsts.SoftwareName;

        /// <summary>
        /// Closes the open database, so the next use opens the connected user's one.
        /// </summary>
        public override void ResetDatabaseManager()
        {
            DatabaseManagerOrNull?.Dispose();
            DatabaseManager = null;
        }

        /// <summary>
        /// The sequence being run, if any.
        /// </summary>
        public SequenceManager GetSequenceManager()
        {
            return sequenceManager;
        }

        /// <summary>
        /// Starts running a sequence of elements for a patient.
        /// </summary>
        public SequenceManager GetSequenceManager(IWithNom[] _matches, Guid _patientId)
        {
            return sequenceManager = new SequenceManager(_matches, _patientId);
        }

        public string GetTempPicturePath()
        {
            return PathHelper.GetTempPicturePath(this);
        }
    }
}
