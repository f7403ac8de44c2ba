/*
 * Android factory that supplies the platform services the shared core reads through one static
 * instance. CreateSingleton installs a DroidFactory in the generic Factory singleton slot, and the
 * private constructor leaves that as the way to get one. Each service property builds its Android
 * implementation on first read, passing the factory itself, and keeps it in a field for later
 * reads. DatabaseManager is the only service that can also be replaced from outside, and
 * DatabaseManagerOrNull reads it without building one.
 */
using ReactiveUI;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Selvolia.Mobile.Common.Core;
using System;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    public class DroidFactory : Factory
    {
        private DroidNavigationProvider navigator;

        /// <summary>
        /// Only the first call creates the factory; later calls find the slot filled and leave it,
        /// along with the marks it was given, unchanged.
        /// </summary>
        public static void CreateSingleton(eSoftwareMark _softwareMark, eSubSoftwareMark _subSoftwareMark)
        {
            if (Selvolia.Mobile.Common.Core.Factory<Factory, eViewKind, DatabaseManager, LogManager, Guid>.Singleton == null)
            {
                Selvolia.Mobile.Common.Core.Factory<Factory, eViewKind, DatabaseManager, LogManager, Guid>.Singleton = new DroidFactory(_softwareMark, _subSoftwareMark);
            }
        }

        private DroidFactory(eSoftwareMark _softwareMark, eSubSoftwareMark _subSoftwareMark) : base(_softwareMark, _subSoftwareMark)
        {
        }

        public override NavigationProvider<Factory, eViewKind, DatabaseManager, LogManager, Guid> Navigator
        {
            get
            {
                // On first read the field is null, so the right side of ?? creates the provider,
                // stores it and returns it; every later read returns that same object.
                return navigator ?? (navigator = new DroidNavigationProvider(this));
            }
        }

        private DroidBinder binder;
        public override Binder<Factory, eViewKind, DatabaseManager, LogManager, Guid> Binder
        {
            get
            {
                return binder ?? (binder = new DroidBinder(this));
            }
        }

        private DroidUIHelperProvider uiHelper;
        public override UIHelperProvider<Factory, eViewKind, DatabaseManager, LogManager, Guid> UIHelper
        {
            get
            {
                return uiHelper ?? (uiHelper = new DroidUIHelperProvider(this));
            }
        }

        private DroidDeviceManager deviceManager;
        public override DeviceManager<Factory, eViewKind, DatabaseManager, LogManager, Guid> DeviceManager
        {
            get
            {
                return deviceManager ?? (deviceManager = new DroidDeviceManager(this));
            }
        }

        private InAppPurchaseManager inAppManager;
        public override InAppPurchaseManager InAppManager
        {
            get
            {
                return inAppManager ?? (inAppManager = new DroidInAppPurchaseManager(this));
            }
        }

        private SignatureManager signatureManager;
        public override SignatureManager SignatureManager
        {
            get
            {
                return signatureManager ?? (signatureManager = new DroidSignatureManager(this));
            }
        }

        private DatabaseManager databaseManager;
        public override DatabaseManager DatabaseManager
        {
            get
            {
                return databaseManager ?? (databaseManager = new DroidDatabaseManager(this));
            }

            // Assigning null here means the next getter read builds a fresh DroidDatabaseManager.
            set
            {
                databaseManager = value;
            }
        }

        /// <summary>
        /// Returns the current database manager, or null if none has been built or set yet, without
        /// creating one as the DatabaseManager getter would.
        /// </summary>
        public override DatabaseManager DatabaseManagerOrNull
        {
            get
            {
                var db = databaseManager;
                return db != null ? db : null;
            }
        }

        private LogManager logManager;
        public override LogManager LogManager
        {
            get
            {
                return logManager ?? (logManager = new DroidLogManager(this));
            }
        }
    }
}
