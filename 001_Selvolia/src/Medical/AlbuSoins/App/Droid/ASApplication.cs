/*
 * Startup base class for the Android application. OnCreate builds the factory singleton from the
 * static SoftwareMark and SubSoftwareMark fields. It then sets up the shared image loader with a
 * downloader bound to that factory's remote manager. Last, it makes sure a device id exists and
 * tags Crashlytics reports with it.
 */
using System;

using Android.App;
using Android.Runtime;
using Android.OS;
using Com.Crashlytics.Android;
using Com.Nostra13.Universalimageloader.Core;
using IO.Fabric.Sdk.Android;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Selvolia.Mobile.Common.Core.Droid;
using Android.Content.PM;
using Android.Content;
using Android.Util;
using Selvolia.Mobile.Common.Droid;
using Selvolia.Mobile.Common.Core;
using Newtonsoft.Json;
using Android.Net;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    public abstract class ASApplication : AppApplicationCore
    {
        public static eSoftwareMark SoftwareMark;

        public static eSubSoftwareMark SubSoftwareMark;

        public ASApplication(IntPtr javaReference, JniHandleOwnership transfer) :
            base(javaReference, transfer)
        {

        }

        public override void OnCreate()
        {
            base.OnCreate();

            // This must run before the image loader setup below, which reads
            // Factory.Singleton.RemoteManager.
            DroidFactory.CreateSingleton(SoftwareMark, SubSoftwareMark);

            // Uses five download threads, a weak memory cache and an authenticated downloader tied
            // to the remote manager.
            ImageLoaderConfiguration doConfg = new ImageLoaderConfiguration.Builder(this)
                .ThreadPoolSize(5)
                .ThreadPriority(3)
                .MemoryCache(new Com.Nostra13.Universalimageloader.Cache.Memory.Impl.WeakMemoryCache())
                .ImageDownloader(new UILAuthDownloader<Factory, eViewKind, DatabaseManager, LogManager, Guid>(this, Factory.Singleton.RemoteManager.AlbuSoins))
                .Build();

            ImageLoader.Instance.Init(doConfg);



            #region SELVOLIA + Album Soins

            // The id is generated only once and kept in settings, so later starts reuse it.
            if (SettingsHelper.DeviceId == Guid.Empty)
            {
                SettingsHelper.DeviceId = Guid.NewGuid();
            }

            // A debug id, when set, replaces the stored one, including an id generated just above.
            if (DebugConfig.DeviceId != null)
            {
                SettingsHelper.DeviceId = (Guid)DebugConfig.DeviceId;
            }



            // Crashlytics is started before the id is set, so reports carry the device id.
            Fabric.With(this, new Com.Crashlytics.Android.Crashlytics());

            Com.Crashlytics.Android.Crashlytics.SetString("deviceID", SettingsHelper.DeviceId.ToString());

            #endregion
        }


    }
}
