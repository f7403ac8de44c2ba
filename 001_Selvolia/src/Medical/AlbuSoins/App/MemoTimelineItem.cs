/*
 * Timeline row for a voice memo that toggles play and stop on click. A remote memo is first
 * downloaded on a background task, stored as a local file and linked to its event, and then
 * played. IsPlaying records what the user asked for, while Loading marks a download in progress;
 * the download callbacks read IsPlaying to decide whether to play or stop once the file arrives.
 * RefreshItem is the owner's callback that redraws this row after each state change.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using I18NPortable;

namespace Selvolia.Medical.AlbuSoins.App
{
    public class MemoTimelineItem : MediaTimelineItem
    {
        private string memoFilePath;
        /// <summary>
        /// Must be non-null: StopMemo and both download callbacks call it without a check.
        /// </summary>
        private Action<MemoTimelineItem> RefreshItem;
        public bool IsPlaying { get; set; }

        public MemoTimelineItem(Selvolia.Medical.AlbuSoinsV2.Objects.Evenement _event,
            string _eventTimeAuthor,
            string _sectionTitle,
            Action<MemoTimelineItem> _refreshItem,
            bool _disableSwipe = false,
            bool _highlightBackground = false)
            : base(_event, "vocalMemo".Translate(), _eventTimeAuthor, _event.Description, _sectionTitle, _disableSwipe, _highlightBackground)
        {
            this.LeftIconPath = "ic_memo";
            this.DetailIconPath = "play";
            this.RefreshItem = _refreshItem;

            DisabledForSequence = true;
            // Resolved once here; StartMemo replaces it with the local path after a download.
            memoFilePath = FindFilePath(isPhoto: false);
        }

        public override void OnClick(TimelineViewModel _vm)
        {
            if (IsPlaying)
            {
                StopMemo();
            }
            else
            {
                StartMemo();
            }
        }

        public void StopMemo()
        {
            IsPlaying = false;
            Factory.Singleton.DeviceManager.StopMemo();
            // While a download runs, the detail icon stays hidden; otherwise it returns to the
            // play icon.
            if (this.Loading)
            {
                this.DetailIconPath = null;
            }
            else
            {
                this.DetailIconPath = "play";
            }
            RefreshItem(this);
        }

        public void StartMemo()
        {
            IsPlaying = true;
            // A click during a download only records the request: the success callback sees
            // IsPlaying and starts playback, so no second download is started.
            if (this.Loading)
            { return; }

            // A path starting with the server address marks a memo not yet stored locally.
            if (memoFilePath.StartsWith(NetworkHelper.GetServerAddress()))
            {
                // A null DetailIconPath makes HasDetailIcon false, which hides the icon while
                // loading.
                this.DetailIconPath = null;
                this.Loading = true;
                SaveRecordingMemo(memoFilePath, this.EventId,
                    filePath =>
                    {
                        memoFilePath = filePath;
                        this.Loading = false;
                        // Example: the user taps play, then taps stop mid-download, so IsPlaying
                        // is false and StopMemo runs instead of playback. Because memoFilePath is
                        // now local, a later StartMemo takes the play branch.
                        if (this.IsPlaying) { StartMemo(); } else { StopMemo(); }
                        RefreshItem(this);
                    },
                    () =>
                    {
                        // On failure everything returns to the idle play state so the user can try
                        // again.
                        this.Loading = false;
                        this.IsPlaying = false;
                        this.DetailIconPath = "play";
                        RefreshItem(this);
                    });
            }
            else
            {
                // StopMemo is handed to the device manager as the callback, which resets the icon
                // and redraws the row.
                Factory.Singleton.DeviceManager.PlayMemo(memoFilePath, StopMemo);
                this.DetailIconPath = "stop";
            }

        }

        public void SaveRecordingMemo(string url, Guid _eventId, Action<string> onMemoLoaded, Action onError)
        {
            // A fresh id names both the local file and the new media record, which the event is
            // then pointed at.
            var medId = Guid.NewGuid();

            // The task is not awaited, so this method returns at once and results arrive only
            // through the two callbacks.
            Task.Run(async () =>
            {
                try
                {
                    var allbytes = await Factory.Singleton.RemoteManager.AlbuSoins.Download(url);

                    string filePath = Factory.Singleton.DeviceManager.GetMemoFilePath(medId);
                    // FileMode.Create overwrites any existing file at that path.
                    using (FileStream fs = new FileStream(filePath, FileMode.Create, FileAccess.Write))
                    {
                        fs.Write(allbytes, 0, allbytes.Length);
                        fs.Close();
                    }

                    AddMediaViewModel.CreateMedia(medId, Selvolia.Medical.AlbuSoinsV2.Objects.eMediaType.Audio, filePath, newMedia: false);

                    var _event = Factory.Singleton.DatabaseManager.Find<Selvolia.Medical.AlbuSoinsV2.Objects.Evenement>(_eventId);
                    _event.MediaId = medId;
                    // A failed event update is only logged: the file and media record already
                    // exist, so playback still goes ahead.
                    try
                    {
                        Factory.Singleton.DatabaseManager.Update(_event);
                    }
                    catch (Exception ex)
                    {
                        Factory.Singleton.LogManager.AddError(ex);
                    }

                    // Callbacks change row state and UI, so they are marshalled to the UI thread.
                    Factory.Singleton.UIHelper.RunOnUiThread(() => onMemoLoaded(filePath));
                }
                catch (Exception ex)
                {
                    // Any failure in download, file write or media creation lands here, shows an
                    // error message and then runs onError.
                    Factory.Singleton.LogManager.AddError(ex);
                    Factory.Singleton.UIHelper.RunOnUiThread(() =>
                    {
                        Factory.Singleton.UIHelper.ShowError("Impossible de charger l'enregistrement.");
                        onError();
                    });
                }
            });
        }
    }
}
