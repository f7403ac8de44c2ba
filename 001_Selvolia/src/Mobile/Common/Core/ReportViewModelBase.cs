/*
 * Builds the report screen's rows from the app's abstract properties and the device's details. It
 * sorts them by a numeric order, so the app's own rows can sit among the common ones, and turns
 * them into plain text for e-mail. The send and restore actions go through RunDumpAction, which
 * shows the waiting dialog, reports the outcome in a dialog and closes the waiting dialog in every
 * case. Sending encrypts each database file into a temporary folder that is deleted after the
 * send.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using I18NPortable;
using ReactiveUI;

namespace Selvolia.Mobile.Common.Core
{
    /// <summary>
    /// The diagnostic report: who is connected, the app and device, then actions (send the
    /// database to the support, get it back, see the logs). The app adds its own rows.
    /// </summary>
    public abstract class ReportViewModelBase<TFactory, TViewKind, TDatabaseManager, TLogManager, TId>
        : ViewModel<TFactory, TViewKind, TDatabaseManager, TLogManager, TId>
        where TFactory : Factory<TFactory, TViewKind, TDatabaseManager, TLogManager, TId>
        where TViewKind : struct, IConvertible, IComparable, IFormattable
        where TDatabaseManager : IDatabaseManager
        where TLogManager : ILogManager
    {
        /// <summary>
        /// Section orders are a thousand apart. A row inside a section takes the section's order
        /// plus its position × 10, so positions below 100 stay ahead of the next section.
        /// </summary>
        protected const int ORDER_IDENTITY = 1000;
        protected const int ORDER_GENERAL = 2000;
        protected const int ORDER_ACTIONS = 3000;

        /// <summary>
        /// Translated when the view model is built. Each text also serves as the section name given
        /// to that section's rows.
        /// </summary>
        protected string sectionIdentity = "common_report_identity".Translate();
        protected string sectionGeneral = "common_report_general".Translate();
        protected string sectionActions = "common_report_actions".Translate();

        AppReactiveList<ReportItem> items;

        protected ReportViewModelBase(TFactory _factory)
            : base(_factory)
        {
        }

        protected abstract string UserName { get; }
        protected abstract TId UserId { get; }
        protected abstract string UserLogin { get; }
        protected abstract string SoftwareName { get; }
        protected abstract TViewKind LogsView { get; }
        protected abstract string DbDirectory { get; }
        protected abstract Func<Task<string>> GetDumpPassword { get; }
        protected abstract Func<Task<string>> GetRestoreDumpPassword { get; }
        protected abstract Func<Task<ResultBase>> SendDumpFunc(string[] _files);
        protected abstract Func<Task<ResultBase>> RestoreDumpFunc { get; }

        [ListBinding(UIComponentName = "rvReport")]
        public AppReactiveList<ReportItem> Items
        {
            get { return items; }
            private set { this.RaiseAndSetIfChanged(ref items, value); }
        }

        /// <summary>
        /// Place of a row: its section's order plus its position in the section.
        /// </summary>
        protected int GetOrder(int _section, double _position)
        {
            // GetOrder(ORDER_GENERAL, 2) is 2020 and position 2.5 gives 2025, so an app row can
            // slot between fixed rows. A section row carries the bare section order and so sorts
            // ahead of its rows.
            return _section + (int)Math.Round(_position * 10);
        }

        /// <summary>
        /// Builds the rows, the app's ones among the common ones, sorted by order; the action
        /// buttons only when _withActions.
        /// </summary>
        protected void Init(List<ReportItem> _specificItems, bool _withActions)
        {
            // Position 3 of the general section (order 2030) is left free for the app's rows.
            var rows = new List<ReportItem>
            {
                new SectionReportItem(ORDER_IDENTITY, sectionIdentity),
                new TextReportItem(GetOrder(ORDER_IDENTITY, 1), sectionIdentity, "common_report_userName".Translate(), UserName),
                new TextReportItem(GetOrder(ORDER_IDENTITY, 2), sectionIdentity, "common_report_userLogin".Translate(), UserLogin),
                new TextReportItem(GetOrder(ORDER_IDENTITY, 3), sectionIdentity, "common_report_userId".Translate(), UserId?.ToString()),
                new SectionReportItem(ORDER_GENERAL, sectionGeneral),
                new TextReportItem(GetOrder(ORDER_GENERAL, 1), sectionGeneral, "common_report_software".Translate(), SoftwareName),
                new TextReportItem(GetOrder(ORDER_GENERAL, 2), sectionGeneral, "common_report_system".Translate(), Factory.DeviceManager.GetPlatformAndSystemVersion()),
                new TextReportItem(GetOrder(ORDER_GENERAL, 4), sectionGeneral, "common_report_device".Translate(), Factory.DeviceManager.GetDeviceModel()),
                new TextReportItem(GetOrder(ORDER_GENERAL, 5), sectionGeneral, "common_report_connection".Translate(), Factory.DeviceManager.GetConnectionTypeStr()),
            };
            if (_withActions)
            {
                rows.Add(new SectionReportItem(ORDER_ACTIONS, sectionActions));
                rows.Add(new ButtonReportItem(GetOrder(ORDER_ACTIONS, 1), sectionActions, "common_report_sendDump".Translate(), () => SendDump()));
                rows.Add(new ButtonReportItem(GetOrder(ORDER_ACTIONS, 2), sectionActions, "common_report_restoreDump".Translate(), () => RestoreDump()));
                rows.Add(new ButtonReportItem(GetOrder(ORDER_ACTIONS, 3), sectionActions, "common_report_logs".Translate(), () => Factory.Navigator.StartView(LogsView)));
            }
            // A null list of app rows counts as none.
            rows.AddRange(_specificItems ?? new List<ReportItem>());
            // OrderBy is stable, so rows sharing an order keep list order, with common rows ahead
            // of the app's. Clicking a row runs its OnClick, if it has one.
            Items = Factory.Binder.BuildReactiveList(rows.OrderBy(r => r.Order), r => r.OnClick?.Invoke());
        }

        /// <summary>
        /// The report as text: one line a row, sections as titles.
        /// </summary>
        public string BuildReportText()
        {
            var text = new StringBuilder();
            // Button rows are skipped. A section line gets a blank line before its title, and
            // other rows read "title : detail".
            foreach (ReportItem row in Items.Where(r => !r.IsButton))
                text.AppendLine(row.IsSection ? Environment.NewLine + row.SectionTitle : row.CellTitle + " : " + row.DetailText);
            return text.ToString();
        }

        /// <summary>
        /// Opens an e-mail to _address with the report.
        /// </summary>
        public void ShareEmail(string _address)
        {
            // ShareEmail can be called before the screen has built its rows. The rows are then
            // built without the actions, which the text leaves out anyway.
            if (Items == null)
                Init(new List<ReportItem>(), false);
            Factory.DeviceManager.ShareEmail(_address, "common_report_mailSubject".Translate(SoftwareName), BuildReportText());
        }

        /// <summary>
        /// Sends the database files, encrypted with the password the server gives.
        /// </summary>
        void SendDump()
        {
            RunDumpAction("common_report_sendDump".Translate(), async () =>
            {
                // The password is fetched before any file is written, so a failure at this step
                // leaves nothing on disk.
                string password = await GetDumpPassword();
                // A new folder named with a GUID keeps this dump apart from any other.
                string dumpFolder = Path.Combine(Path.GetTempPath(), "dump-" + Guid.NewGuid());
                Directory.CreateDirectory(dumpFolder);
                // Only the top-level files of DbDirectory are taken. Each is read whole,
                // Base64-encoded, then encrypted as text into a file of the same name.
                string[] files = Directory.GetFiles(DbDirectory).Select(f =>
                {
                    string dump = Path.Combine(dumpFolder, Path.GetFileName(f));
                    File.WriteAllText(dump, CryptoHelper.Encrypt(Convert.ToBase64String(File.ReadAllBytes(f)), password));
                    return dump;
                }).ToArray();
                // The finally block removes the folder and its copies whether the send succeeds or
                // throws.
                try
                {
                    return await SendDumpFunc(files)();
                }
                finally
                {
                    Directory.Delete(dumpFolder, true);
                }
            });
        }

        /// <summary>
        /// Asks the server for the dump it keeps for this user and device.
        /// </summary>
        void RestoreDump()
        {
            RunDumpAction("common_report_restoreDump".Translate(), async () =>
            {
                // Waits for the restore-password step to finish before asking the server.
                await GetRestoreDumpPassword();
                return await RestoreDumpFunc();
            });
        }

        /// <summary>
        /// Runs a dump action behind the waiting dialog and tells how it went.
        /// </summary>
        void RunDumpAction(string _title, Func<Task<ResultBase>> _action)
        {
            Factory.UIHelper.WaitingManager.Show(_title, async () =>
            {
                try
                {
                    ResultBase result = await _action();
                    // No result gives the failure text. Otherwise the result's own Message wins,
                    // then the done text on success or the result's Error on failure.
                    string message = result == null ? "common_report_dumpFailed".Translate() : result.Message ?? (result.IsSuccess ? "common_report_dumpDone".Translate() : result.Error);
                    Factory.UIHelper.RunOnUiThread(() => Factory.UIHelper.ShowDialog(_title, message));
                }
                catch (Exception ex)
                {
                    // A thrown exception is logged, and its message is shown in place of the
                    // result dialog.
                    Factory.LogManager.AddError(ex);
                    Factory.UIHelper.RunOnUiThread(() => Factory.UIHelper.ShowError(ex.Message));
                }
                finally
                {
                    // Closing in the finally block hides the waiting dialog on success and on
                    // failure alike.
                    Factory.UIHelper.WaitingManager.Close();
                }
            });
        }
    }
}
