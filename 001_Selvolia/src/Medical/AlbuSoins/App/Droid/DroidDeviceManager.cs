/*
 * Android device services for this app. It resolves drawable, id and raw resource names, supplies
 * the app context and tab color, records voice memos behind a microphone permission request, and
 * opens the timeline for deep links that carry a patient id. Memo recording goes through
 * DroidPermissionManager with three handlers: one starts recording, one explains the request, and
 * one offers the settings screen.
 */
using System;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Android.Content;
using Xamarin.Essentials;
using I18NPortable;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    using Android;
    using Android.Content;
    using Android.Content.Res;
    using Android.Graphics.Drawables;
    using Java.Lang;

    using Selvolia.Mobile.Common.Core;
    using Selvolia.Mobile.Common.Droid;

    public class DroidDeviceManager : Selvolia.Mobile.Common.Core.Droid.DroidDeviceManager<Factory, eViewKind, DatabaseManager, LogManager, Guid>
    {
        public DroidDeviceManager(Factory _factory) : base(_factory)
        {
        }

        public override int GetDrawableResourceId(string resourceName)
        {
            return Resource.Drawable.Resolve(resourceName);
        }

        public override int GetIdResourceId(string resourceName)
        {
            return Resource.Id.Resolve(resourceName);
        }

        public override int GetRawResourceId(string resourceName)
        {
            return Resource.Raw.Resolve(resourceName);
        }

        /// <summary>
        /// Returns the context held by ASApplication, so this needs the application to have been
        /// created first.
        /// </summary>
        public override Context GetAppContext()
        {
            return ASApplication.AppContext;
        }

        public override int GetTabbedNavigatorColor() => Resource.Color.as_blue;

        protected override void BeforeTakePicture()
        {
            base.BeforeTakePicture();
        }

        public override string GetMemoFilePath(Guid memoId)
        {
            return ASFileHelper.GetMemoFilePath(memoId);
        }

        /// <summary>
        /// On the grant path, onRecordingAllowed gets the key before StartRecordingMemoCore starts
        /// recording. The explaining dialog hands its gotIt button the callback it receives. The
        /// last handler shows a dialog whose settings button opens the app settings.
        /// </summary>
        public override void StartRecordingMemo(Guid _key, Action<Guid> onRecordingAllowed)
        {
            Selvolia.Mobile.Common.Core.Droid.DroidPermissionManager.Instance.RequestPermissions(Factory.Navigator.GetCurrentView<Android.App.Activity>(),
                new string[] { Android.Manifest.Permission.RecordAudio },
                (Action<string[]>)(perms =>
                {
                    onRecordingAllowed(_key);
                    StartRecordingMemoCore(_key);
                }),
                null,
                 (Action<string[], Action>)((perms, callback) =>
                 {
                     Factory.UIHelper.ShowDialog("memo".Translate(),
                     "memoRationale".Translate(),
                     new DialogButton("cancel".Translate(), null),
                     null,
                     new DialogButton("gotIt".Translate(), callback));
                 }),
                (Action<string[]>)(perms =>
                {
                    // The activity is captured when the dialog is built, so the settings button
                    // uses that activity even if the current view changes later.
                    var currentActivity = Factory.Singleton.Navigator.GetCurrentView<Android.App.Activity>();
                    Factory.UIHelper.ShowDialog("memo".Translate(),
                    "memoFallback".Translate(),
                    null,
                    new DialogButton("cancel".Translate(), null),
                    new DialogButton("settings".Translate(), () => { Selvolia.Mobile.Common.Core.Droid.DroidPermissionManager.Instance.ShowSettings(currentActivity); }));
                })
                );
        }

        public override void HandleDeepLinking(string _uri, bool _animate = true)
        {
            // A null id means the URI was not accepted, and the call does nothing.
            Guid? id = ASDeviceHelper.DeepLinking.ValidateDeepLinking(_uri);
            if (id != null)
            {
                // The patient id is stored in settings before the timeline view is started.
                SettingsHelper.DeepLinkPatientId = id.Value;
                Factory.Singleton.Navigator.StartView(eViewKind.Timeline, _animate, false, true, true);
            }
        }
    }
}
