/*
 * Records, replays and saves an audio memo for a patient. One button acts as a small state
 * machine: with no recorded file path it starts or stops recording, and once StopRecord has stored
 * a path it plays or stops playback. The button image and the overwrite button's enabled state and
 * alpha follow each state. StartRecord deletes any earlier file first. OnDestroyed stops any
 * activity and deletes the file, unless SaveMemo has cleared the path after creating the media and
 * memo event.
 */
using System;
using System.Windows.Input;
using I18NPortable;
using ReactiveUI;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Selvolia.Mobile.Common.Core;
using System.IO;

namespace Selvolia.Medical.AlbuSoins.App
{
    public class MemoViewModel : AddMediaViewModel
    {
        Guid patientId;
        bool isRecording;
        bool isPlaying;
        /// <summary>
        /// Null or empty means nothing has been recorded yet. StopRecord sets it,
        /// DeleteExistingRecord resets it to empty, and a successful save sets it to null.
        /// </summary>
        string recordFilePath;
        /// <summary>
        /// Holds the id reported back by the recording callback, not the Guid passed to the device.
        /// That reported id is the one used when the media is saved.
        /// </summary>
        Guid medId;

        public override string ScreenTitle
        {
            get { return "recordMemo".Translate(); }
        }

        public MemoViewModel()
        {
            AddInitiator<AddElementViewModel>(vm =>
            {
                patientId = vm.PatientId;
            });

            // Starts in the record state, with the overwrite button disabled and fully
            // transparent.
            RecordButtonImage = "start_record";
            CanOverwriteRecord = false;
            ButtonMemoNewRecordAlpha = 0.0f;
        }

        string recordButtonImage;
        [ImageBinding(UIComponentName = "btRecordMemo", Type = eImageSourceType.Resource, Way = eBindingWay.OneWay)]
        public string RecordButtonImage
        {
            get { return recordButtonImage; }
            set { this.RaiseAndSetIfChanged(ref recordButtonImage, value); }
        }

        ICommand recordMemoCommand;
        [CommandBinding(UIComponentName = "flRecordMemo")]
        public ICommand RecordMemoCommand
        {
            get
            {
                return recordMemoCommand ??
                    (recordMemoCommand = BuildCommand(() =>
                    {
                        // A trace of successive taps: first tap, no path and not recording, starts
                        // recording. Second tap, recording, stops and stores the path. Third tap,
                        // path set and not playing, plays. A tap during playback stops it.
                        if (string.IsNullOrWhiteSpace(recordFilePath))
                        {
                            if (isRecording)
                                StopRecord();
                            else
                                StartRecord();
                        }
                        else
                        {
                            if (isPlaying)
                                StopMemo();
                            else
                                PlayMemo();
                        }
                    }));
            }
        }

        ICommand newRecordCommand;
        [CommandBinding(UIComponentName = "buttonMemoNewRecord")]
        public ICommand NewRecordCommand
        {
            get
            {
                return newRecordCommand ??
                    (newRecordCommand = BuildCommand(() =>
                    {
                        var no = new DialogButton("Non");
                        // Only "Oui" has an action. It calls StartRecord, which deletes the
                        // current file before recording again.
                        var yes = new DialogButton("Oui", StartRecord);

                        CurrentFactory.UIHelper.ShowDialog("beCareful".Translate(), "Voulez-vous écraser l'enregistrement effectué ?",
                            no, null, yes);
                    }));
            }
        }

        bool canOverwriteRecord;
        [OWPropertyBinding(UIComponentName = "buttonMemoNewRecord", PropertyNameLogic = ePropertyNameLogic.Enabled)]
        public bool CanOverwriteRecord
        {
            get { return canOverwriteRecord; }
            set
            {
                // Alpha follows the enabled value: true gives 1.0, false gives 0.0, so the button
                // is visible exactly when it can be pressed.
                ButtonMemoNewRecordAlpha = value ? 1.0f : 0.0f;

                this.RaiseAndSetIfChanged(ref canOverwriteRecord, value);
            }
        }

        float buttonMemoNewRecordAlpha;
        [OWPropertyBinding(UIComponentName = "buttonMemoNewRecord", PropertyNameLogic = ePropertyNameLogic.Alpha)]
        public float ButtonMemoNewRecordAlpha
        {
            get { return buttonMemoNewRecordAlpha; }
            private set { this.RaiseAndSetIfChanged(ref buttonMemoNewRecordAlpha, value); }
        }

        string recordDescription;
        [TWPropertyBinding(UIComponentName = "edtMemoDescription")]
        public string RecordDescription
        {
            get { return recordDescription; }
            set { this.RaiseAndSetIfChanged(ref recordDescription, value); }
        }

        public void StartRecord()
        {
            NeedConfirmBeforeReturns = true;

            DeleteExistingRecord();

            // State changes happen only in the device callback. Until the device reports the
            // started memo's id, isRecording stays false and the button still shows the record
            // image.
            CurrentFactory.DeviceManager.StartRecordingMemo(Guid.NewGuid(), id =>
            {
                medId = id;
                isRecording = true;
                RecordButtonImage = "stop_record";
                CanOverwriteRecord = false;
            });
        }

        public void StartRecordCore()
        {
        }

        public void StopRecord()
        {
            isRecording = false;
            RecordButtonImage = "memo_play";
            CanOverwriteRecord = true;

            // The device returns the recorded file's path when it stops. Storing that path
            // switches the main button from recording to playback.
            recordFilePath = CurrentFactory.DeviceManager.StopRecordingMemo();
        }

        public void PlayMemo()
        {
            isPlaying = true;
            RecordButtonImage = "memo_stop";
            CanOverwriteRecord = false;

            // StopMemo is passed as the completion action, so reaching the end of playback resets
            // the flags and images without a tap.
            CurrentFactory.DeviceManager.PlayMemo(recordFilePath, StopMemo);
        }

        public void StopMemo()
        {
            isPlaying = false;
            RecordButtonImage = "memo_play";
            CanOverwriteRecord = true;

            CurrentFactory.DeviceManager.StopMemo();
        }

        public override void OnDestroyed()
        {
            base.OnDestroyed();
            // Stopping the recording first stores its file path, so the DeleteExistingRecord call
            // below also removes a memo that was still being recorded.
            if (isRecording)
                StopRecord();

            if (isPlaying)
                StopMemo();

            DeleteExistingRecord();
        }

        void DeleteExistingRecord()
        {
            // With no path there is nothing to delete. The path goes back to empty, so the main
            // button returns to recording.
            if (!string.IsNullOrEmpty(recordFilePath))
            {
                if (File.Exists(recordFilePath))
                    File.Delete(recordFilePath);
                recordFilePath = "";
            }
        }

        internal void SaveMemo()
        {
            if (recordFilePath == null)
            {
                CurrentFactory.UIHelper.ShowDialog("beCareful".Translate(), "Veuillez enregistrer un mémo avec le bouton rouge avant de valider.");
                return;
            }

            // A running recording is stopped so recordFilePath holds the finished file before the
            // media is created.
            if (isRecording)
                StopRecord();

            CreateMedia(medId, eMediaType.Memo, recordFilePath);
            if (CreateEvenement(RecordDescription, null, eEvenementType.Memo, patientId, medId) == null)
                return;
            // The file now belongs to the saved media: leaving the screen no longer discards it.
            recordFilePath = null;
            CurrentFactory.Navigator.PopToView(eViewKind.Timeline);
        }
    }
}
