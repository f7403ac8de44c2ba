/*
 * Shows the stored error log as a list, loading it off the UI thread and letting the user open an
 * entry, delete one or delete all. Both registered initiators call Init, which creates the bound
 * Items list with OnClickItem as its click handler and starts LoadErrorLogs; Items stays null
 * until then. Loading drives the progress indicator and ShowEmptyPlaceHolder the empty view, and
 * each method that changes Items also updates the placeholder. SelectedErrorId is the only
 * serialized state.
 */
using ReactiveUI;
using ReactiveUI.Legacy;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Selvolia.Mobile.Common.Core;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using Newtonsoft.Json;
using I18NPortable;

namespace Selvolia.Medical.AlbuSoins.App
{
    [JsonObject(MemberSerialization.OptIn)]
    public class DisplayLogsViewModel : ViewModel
    {
        [JsonProperty]
        public Guid? SelectedErrorId { get; set; }

        public override string ScreenTitle => "displayLogs".Translate();

        private ICommand deleteAllLogsCommand;
        /// <summary>
        /// Built lazily on first access and cached, so the same command instance is returned
        /// afterwards.
        /// </summary>
        [CommandBinding(Platform = eBindingPlatform.Android, UIComponentName = "btDeleteAll")]
        public ICommand DeleteAllLogsCommand => deleteAllLogsCommand ??
                                                (deleteAllLogsCommand = BuildCommand(() => ShowDeleteAllLogsAlert()));

        public void ShowDeleteAllLogsAlert()
        {
            // The "Non" button has no action; only "Oui" runs DeleteAllLogs.
            DialogButton button1 = new DialogButton("Non", null);
            DialogButton button2 = new DialogButton("Oui", DeleteAllLogs);
            Factory.UIHelper.ShowDialog("beCareful".Translate(),
                                        "Voulez-vous effacer l'ensemble du journal d'erreurs ?",
                                        button1, null, button2, false);
        }

        private void DeleteAllLogs()
        {
            // Stored logs are deleted before the list is cleared, then the placeholder is shown
            // since nothing remains.
            Factory.LogManager.DeleteLogs();
            Items.Clear();
            ShowEmptyPlaceHolder = true;
        }

        private bool loading;
        [OWPropertyBinding(PropertyNameLogic = ePropertyNameLogic.Visible, UIComponentName = "pbLoading")]
        public bool Loading
        {
            get { return loading; }
            set { this.RaiseAndSetIfChanged(ref loading, value); }
        }

        private bool showEmptyPlaceHolder;
        [OWPropertyBinding(PropertyNameLogic = ePropertyNameLogic.Visible, UIComponentName = "vEmptyPlaceHolder")]
        public bool ShowEmptyPlaceHolder
        {
            get { return showEmptyPlaceHolder; }
            set { this.RaiseAndSetIfChanged(ref showEmptyPlaceHolder, value); }
        }

        [ListBinding(UIComponentName = "rvErrorLogs")]
        public ReactiveList<DisplayLogsItem> Items { get; set; }

         
        public DisplayLogsViewModel()
        {
            this.AddInitiator<SettingsViewModel>(vm => Init());
            this.AddInitiator<ReportViewModel>(vm => Init());
        }

        private void Init()
        {
            Items = Factory.Binder.BuildReactiveList(new List<DisplayLogsItem>(), OnClickItem);
            LoadErrorLogs();
        }

        private async void LoadErrorLogs()
        {
            Loading = true;
            // BuildItems reads the logs on a worker thread, and the continuation moves back to the
            // UI thread because Items and the bound flags are UI state. If BuildItems threw,
            // t.Result rethrows the error as an AggregateException inside the inner try.
            await Task.Run(() => BuildItems()).ContinueWith(t => Factory.UIHelper.RunOnUiThread(() =>
            {
                try
                {
                    // The inner finally resets Loading and updates the placeholder before the
                    // outer catch runs, so the spinner stops even when reading the logs failed.
                    try
                    {
                        Items.AddRange(t.Result);
                    }
                    finally
                    {
                        Loading = false;
                        ShowEmptyPlaceHolder = Items.Count == 0;
                    }
                }
                catch (Exception e)
                {
                    Factory.LogManager.AddError(e);
                    ASUiHelper.ShowErrorDialog(e.ToString());
                }
            }));
        }

        private IEnumerable<DisplayLogsItem> BuildItems()
        {
            List<Error> errors = Factory.LogManager.GetLogs();
            return ConvertLogs(errors);
        }

        /// <summary>
        /// BinarySearch returns the match index, or the bitwise complement of the insertion point
        /// when there is no match. A result of -3 becomes ~(-3) = 2, the position that keeps Items
        /// ordered by DisplayLogsItemComparer. While Items is still null the index is 0.
        /// </summary>
        private int FindOrderedListIndex(DisplayLogsItem newItem)
        {
            int index = 0;
            if (Items != null)
            {
                index = Items.BinarySearch(newItem, new DisplayLogsItemComparer());
                if (index < 0)
                {
                    index = ~index;
                }
            }
            return index;
        }

        private List<DisplayLogsItem> ConvertLogs(IEnumerable<Error> errorLogs)
        {
            List<DisplayLogsItem> items = new List<DisplayLogsItem>();
            foreach (Error errorLog in errorLogs)
            {
                items.Add(new DisplayLogsItem(errorLog));
            }
            return items;
        }

        /// <summary>
        /// The id is recorded before the item handles the click, and the row is refreshed
        /// afterwards so any state the item changed is redrawn.
        /// </summary>
        public void OnClickItem(DisplayLogsItem item)
        {
            SelectedErrorId = item.ErrorLog.ErrorId;
            item.OnClick(this);
            Items.Refresh(item);
        }

        public void OnDeleteItem(DisplayLogsItem item)
        {
            // The log is deleted from storage first and then removed from the list, and the
            // placeholder appears once the last item is gone.
            Factory.LogManager.DeleteLog(item.ErrorLog.ErrorId);
            Items.Remove(item);
            ShowEmptyPlaceHolder = Items.Count == 0;
        }
    }
}
