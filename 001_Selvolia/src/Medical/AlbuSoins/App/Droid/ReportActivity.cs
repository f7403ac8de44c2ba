/*
 * ReportBaseActivity tied to this app's Factory singleton, eViewKind, DatabaseManager, LogManager
 * and Guid keys. It supplies the layout, toolbar and sync progress-bar ids, and looks up the
 * single report list.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using Selvolia.Mobile.Common.Core.Droid;
using Selvolia.Mobile.Common.Droid;
using System;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    [Activity(ConfigurationChanges = AndroidHelper.ConfigurationChanges)]
    public class ReportActivity : ReportBaseActivity<ReportActivity, ReportViewModel, Factory, eViewKind, DatabaseManager, LogManager, Guid>
    {
        /// <summary>
        /// Explicitly null until FindActivityViews assigns it from the a_report layout.
        /// </summary>
        public RecyclerView rvReport = null;
        protected override int LayoutRessourceId => Resource.Layout.a_report;
        protected override int ToolbarId => Resource.Id.toolbar;
        protected override int SyncProgressBarId => Resource.Id.pbSyncLoader;
        protected override Factory Factory => Factory.Singleton;

        protected override void FindActivityViews()
        {
            rvReport = FindViewById<RecyclerView>(Resource.Id.rvReport);
        }
    }
}
