/*
 * The view model behind a patient's care-file screen, built wholly from the local database. Init
 * runs through the initiator of the screen that opened it, loads the patient, builds the rows with
 * BuildItems and derives the visible flags in UpdateViewState. Every change (pin, delete, re-date,
 * pull, mode switch, coming back to the screen) ends in Reload, which rebuilds the rows from the
 * database into the same Items list. Sequence mode shares ModeSequence, SelectedSequenceItemIds
 * and sequenceModeDt between the taps, the row building and OnReload. With Newtonsoft's opt-in
 * mode only the three JsonProperty members are serialized; all other state is rebuilt.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Input;
using I18NPortable;
using Newtonsoft.Json;
using ReactiveUI;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Selvolia.Mobile.Common.Core;

namespace Selvolia.Medical.AlbuSoins.App
{
    /// <summary>
    /// A patient's timeline: every event of the care file, newest first under one section a day,
    /// the pinned one on top. From here the user adds, pins, re-dates and deletes events, opens
    /// them, charts the vital signs, exports, shares, and picks events to make a routine.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class TimelineViewModel : ShareablePatientViewModel
    {
        Patient patient;
        TimelineBinding timeline;
        AppReactiveList<TimelineItem> items;
        string patientImgPath, patientName, patientAge, patientCity;
        bool showEmptyPlaceHolder, loading, containerRefreshing, containerEnabled, graphEnabled, modeSequence;
        bool? showSaveSequenceButton;
        /// <summary>
        /// The UTC moment sequence mode was last switched; OnReload compares saved routines'
        /// SequenceDt with it.
        /// </summary>
        DateTime sequenceModeDt;
        ICommand addElementCommand, seePatientCommand, refreshCommand;
        /// <summary>
        /// The running pull, kept so OnDestroyed can cancel it; the pull's callback sets it back to
        /// null.
        /// </summary>
        CancellationTokenSource pullToken;

        public TimelineViewModel()
        {
            // Each opening screen supplies the patient id its own way: the list screen requires a
            // selected patient, and the home screen falls back to the deep-link id when no nearby
            // patient is set.
            AddInitiator<PatientsListViewModel>(vm => Init(vm.SelectedPatientId.Value));
            AddInitiator<HomeViewModel>(vm => Init(vm.NearPatientId ?? SettingsHelper.DeepLinkPatientId));
            AddInitiator<PatientFormViewModel>(vm => Init(vm.SavedPatientId));
        }

        [JsonProperty]
        public Guid PatientId { get; set; }

        /// <summary>
        /// The event the user opened, re-dates or charts.
        /// </summary>
        [JsonProperty]
        public Guid? SelectedEventId { get; set; }

        /// <summary>
        /// The events picked for a routine, in sequence mode.
        /// </summary>
        [JsonProperty]
        public List<Guid> SelectedSequenceItemIds { get; set; } = new List<Guid>();

        public override string ScreenTitle => "careFile".Translate();

        [SubObjectBinding]
        public TimelineBinding Timeline => timeline ?? (timeline = CurrentFactory.Bindings.Timeline);

        [ListBinding(UIComponentName = "rvTimeline")]
        public AppReactiveList<TimelineItem> Items
        {
            get => items;
            // Set once in Init; Reload then clears and refills this same list rather than
            // assigning a new one.
            private set => this.RaiseAndSetIfChanged(ref items, value);
        }

        [ImageBinding(UIComponentName = "ivwAvatar", Type = eImageSourceType.ValueDetermined, Way = eBindingWay.OneWay, Target = "PatientAvatarMedium")]
        public string PatientImgPath
        {
            get => patientImgPath;
            set => this.RaiseAndSetIfChanged(ref patientImgPath, value);
        }

        [OWPropertyBinding(UIComponentName = "tvwName")]
        public string PatientName
        {
            get => patientName;
            set => this.RaiseAndSetIfChanged(ref patientName, value);
        }

        [OWPropertyBinding(UIComponentName = "tvwAge")]
        public string PatientAge
        {
            get => patientAge;
            set => this.RaiseAndSetIfChanged(ref patientAge, value);
        }

        [OWPropertyBinding(UIComponentName = "tvwCity")]
        public string PatientCity
        {
            get => patientCity;
            set => this.RaiseAndSetIfChanged(ref patientCity, value);
        }

        [OWPropertyBinding(PropertyNameLogic = ePropertyNameLogic.Visible, UIComponentName = "vEmptyPlaceHolder")]
        public bool ShowEmptyPlaceHolder
        {
            get => showEmptyPlaceHolder;
            set => this.RaiseAndSetIfChanged(ref showEmptyPlaceHolder, value);
        }

        [OWPropertyBinding(PropertyNameLogic = ePropertyNameLogic.Visible, UIComponentName = "pbLoading")]
        public bool Loading
        {
            get => loading;
            set => this.RaiseAndSetIfChanged(ref loading, value);
        }

        [CommandBinding(UIComponentName = "btAddElement")]
        public ICommand AddElementCommand => addElementCommand ?? (addElementCommand = BuildCommand(() => CurrentFactory.Navigator.StartView(eViewKind.AddElement)));

        [CommandBinding(UIComponentName = "btSeePatient")]
        public ICommand SeePatientCommand => seePatientCommand ?? (seePatientCommand = BuildCommand(() =>
        {
            // In sequence mode a tap on the avatar does nothing, so picking is not left for the
            // patient card.
            if (!ModeSequence)
                CurrentFactory.Navigator.StartView(eViewKind.SeePatient);
        }));

        [CommandBinding(UIComponentName = "swipeContainer", Type = eEventType.Refreshed)]
        public ICommand RefreshCommand => refreshCommand ?? (refreshCommand = BuildCommand(() => Pull()));

        [SpecificBinding(Platform = eBindingPlatform.Ios, SpecificBinding = eSpecificBinding.SwipeContainerRefreshing, UIComponentName = "swipeContainer")]
        public bool ContainerRefreshing
        {
            get => containerRefreshing;
            set => this.RaiseAndSetIfChanged(ref containerRefreshing, value);
        }

        /// <summary>
        /// Pull-to-refresh reaches the server, so it is there only with the network version.
        /// </summary>
        [TWPropertyBinding(PropertyNameLogic = ePropertyNameLogic.Enabled, UIComponentName = "swipeContainer", Platform = eBindingPlatform.Android)]
        public bool ContainerEnabled
        {
            get => containerEnabled;
            set => this.RaiseAndSetIfChanged(ref containerEnabled, value);
        }

        /// <summary>
        /// The chart is offered once the patient has a vital sign.
        /// </summary>
        public bool GraphEnabled
        {
            get => graphEnabled;
            set => this.RaiseAndSetIfChanged(ref graphEnabled, value);
        }

        /// <summary>
        /// In sequence mode a tap picks or unpicks an event for a new routine.
        /// </summary>
        public bool ModeSequence
        {
            get => modeSequence;
            set => this.RaiseAndSetIfChanged(ref modeSequence, value);
        }

        public bool? ShowSaveSequenceButton
        {
            get => showSaveSequenceButton;
            set => this.RaiseAndSetIfChanged(ref showSaveSequenceButton, value);
        }

        public string GetSequenceNextButtonText => "next".Translate();

        void Init(Guid _patientId)
        {
            PatientId = _patientId;
            ContainerEnabled = SettingsHelper.HasNetworkVersion;
            LoadPatient();
            // Items must exist before UpdateViewState, which reads it.
            Items = CurrentFactory.Binder.BuildReactiveList(BuildItems(), OnItemClicked);
            UpdateViewState();
        }

        void LoadPatient()
        {
            // PatientId must name a stored patient: the result is dereferenced at once.
            patient = CurrentFactory.DatabaseManager.Find<Patient>(PatientId);
            PatientImgPath = patient.GetAvatar();
            PatientName = patient.GetFullName();
            PatientAge = patient.GetAge();
            PatientCity = patient.Ville;
        }

        /// <summary>
        /// The pinned event under its own section, then every event by day.
        /// </summary>
        List<TimelineItem> BuildItems()
        {
            DatabaseManager db = CurrentFactory.DatabaseManager;
            // Lookups built once per rebuild for the row converters. ToDictionary throws on a
            // duplicate id.
            Dictionary<Guid, Constante> constantes = db.GetConstantes(true).ToDictionary(c => c.ConstanteId);
            Dictionary<Guid, Auteur> auteurs = db.Table<Auteur>().ToDictionary(a => a.AuteurId);
            Dictionary<Guid, Traitement> traitements = db.Table<Traitement>().ToDictionary(t => t.TraitementId);

            var list = new List<TimelineItem>();
            Evenement pinned = db.GetCurrentPinnedEvent(PatientId);
            // In sequence mode the pinned section is left out.
            if (pinned != null && !ModeSequence)
            {
                list.Add(new PinSectionTimelineItem("pinnedEvent".Translate(), null));
                list.Add(TimelineHelper.ConvertEventInternal(pinned, constantes, auteurs, traitements, RefreshItem, null));
            }
            list.AddRange(TimelineHelper.BuildItems(PatientId, constantes, auteurs, traitements, RefreshItem, true, _modeSequence: ModeSequence));
            // Row objects are rebuilt on every Reload, so picks are stored as event ids and put
            // back on the new rows here.
            foreach (TimelineItem item in list.Where(i => SelectedSequenceItemIds.Contains(i.EventId)))
                item.Selected = true;
            return list;
        }

        void RefreshItem(MemoTimelineItem _item)
        {
            // The row refresh is sent to the UI thread whatever thread the row calls back on.
            CurrentFactory.UIHelper.RunOnUiThread(() => Items.Refresh(_item));
        }

        void UpdateViewState()
        {
            // The placeholder shows when no row is an event: an empty list, or one of section
            // headers only.
            ShowEmptyPlaceHolder = !Items.Any(i => !i.IsSection);
            GraphEnabled = Items.Any(i => i is ConstanteTimelineItem);
            // Three states: null outside sequence mode; inside it true once one event is picked
            // (two picks give true) and false with none.
            ShowSaveSequenceButton = ModeSequence ? SelectedSequenceItemIds.Count > 0 : (bool?)null;
        }

        /// <summary>
        /// Rebuilds the rows from the database.
        /// </summary>
        void Reload()
        {
            Items.Clear();
            Items.AddRange(BuildItems());
            UpdateViewState();
        }

        /// <summary>
        /// A routine saved since the picking began ends it, whether it was saved alone or saved and run.
        /// </summary>
        internal override void OnReload()
        {
            base.OnReload();
            LoadPatient();
            // A routine of this patient dated at or after the mode switch ends picking;
            // SwitchSequenceMode reloads by itself, so Reload is not called again. SequenceDt must
            // be in UTC for the comparison with sequenceModeDt to hold.
            if (ModeSequence && CurrentFactory.DatabaseManager.Table<Sequence>(s => s.PatientId == PatientId && s.SequenceDt >= sequenceModeDt).Any())
                SwitchSequenceMode();
            else
                Reload();
        }

        void OnItemClicked(TimelineItem _item)
        {
            // Section headers ignore taps.
            if (_item.IsSection)
                return;
            if (ModeSequence)
            {
                // The flag and the id list change together, and BuildItems restores the flag from
                // the list, so an id is added only when its row was unpicked and no duplicate
                // builds up.
                _item.Selected = !_item.Selected;
                if (_item.Selected)
                    SelectedSequenceItemIds.Add(_item.EventId);
                else
                    SelectedSequenceItemIds.Remove(_item.EventId);
                Items.Refresh(_item);
                UpdateViewState();
                return;
            }
            // Recorded before the row's own click handler runs, which receives this view model.
            SelectedEventId = _item.EventId;
            _item.OnClick(this);
        }

        /// <summary>
        /// Pins the event on top of the timeline, in place of the one pinned before; pinning the
        /// pinned event unpins it.
        /// </summary>
        public void OnPinClicked(TimelineItem _item)
        {
            DatabaseManager db = CurrentFactory.DatabaseManager;
            Evenement evenement = db.Find<Evenement>(_item.EventId);
            Evenement current = db.GetCurrentPinnedEvent(PatientId);
            // Example: with A pinned, tapping A unpins it and pins nothing; tapping B unpins A and
            // pins B; with nothing pinned, the tapped event is pinned.
            if (current != null)
                current.PinInDb(false);
            if (current == null || current.EvenementId != evenement.EvenementId)
                evenement.PinInDb(true);
            Reload();
        }

        /// <summary>
        /// Asks for the event's new date.
        /// </summary>
        public void OnEditItem(TimelineItem _item)
        {
            SelectedEventId = _item.EventId;
            CurrentFactory.Navigator.StartView(eViewKind.DateTimePicker);
        }

        public void OnDeleteItem(TimelineItem _item)
        {
            // The event is deleted and the rows rebuilt only once the user confirms.
            CurrentFactory.UIHelper.ShowConfirmDeleteDialog("cet élément", () =>
            {
                CurrentFactory.DatabaseManager.DeleteEvenement(_item.EventId);
                Reload();
            });
        }

        /// <summary>
        /// The date picker gives the selected event its new date.
        /// </summary>
        public override void OnResult(object _result)
        {
            base.OnResult(_result);
            if (_result is DateTimePickerViewModel picker && SelectedEventId != null)
            {
                // The update may hand back another id for the re-dated event; a null answer keeps
                // the current one.
                SelectedEventId = CurrentFactory.DatabaseManager.UpdateEvenement(SelectedEventId.Value, picker.CurrentDateTime) ?? SelectedEventId;
                Reload();
            }
        }

        /// <summary>
        /// Fetches the patient's events from the server, then shows them.
        /// </summary>
        void Pull()
        {
            // Without the network version, or for the sample patient, the refresh indicator is
            // simply stopped and the server is not called.
            if (!SettingsHelper.HasNetworkVersion || PatientId == GlobalConsts.PatientSampleId)
            {
                ContainerRefreshing = false;
                return;
            }
            ContainerRefreshing = true;
            // Only changes since the last sync date are asked for.
            pullToken = SynchronizerManager.New().TimelinePull(PatientId, pullResult =>
            {
                pullToken = null;
                if (!string.IsNullOrEmpty(pullResult.Message))
                    CurrentFactory.LogManager.AddError(pullResult.Message, patientId: PatientId);
                // Rows are rebuilt even after a failure, so whatever was stored is shown. The
                // snack bar offers a retry only while a connection is available, and nothing shows
                // for a canceled pull.
                CurrentFactory.UIHelper.RunOnUiThread(() =>
                {
                    ContainerRefreshing = false;
                    Reload();
                    if (!pullResult.IsSuccess && !pullResult.IsCanceled)
                        ASUiHelper.ShowRefreshSnackBar(CurrentFactory.DeviceManager.CheckConnectionAvailable() ? () => Pull() : (Action)null);
                });
            }, CurrentFactory.DatabaseManager.GetLastSyncDate());
        }

        public override void OnDestroyed()
        {
            base.OnDestroyed();
            // Null when no pull is running.
            pullToken?.Cancel();
        }

        public void ShowGraph()
        {
            SelectedEventId = null;
            CurrentFactory.Navigator.StartView(eViewKind.ConstanteChart);
        }

        /// <summary>
        /// The PDF export goes through the server: it needs the network version.
        /// </summary>
        public void ExportPatient()
        {
            if (SettingsHelper.HasNetworkVersion)
                CurrentFactory.Navigator.StartView(eViewKind.ExportTimelineInfo);
            else
                CurrentFactory.Navigator.StartView(eViewKind.NetworkVersion);
        }

        public void SharePatient()
        {
            // Nothing happens while the timeline binding hides the share button.
            if (!Timeline.ShowBtShare)
                return;
            if (SettingsHelper.HasNetworkVersion)
                SharePatients(new[] { PatientId }, true);
            else
                CurrentFactory.Navigator.StartView(eViewKind.NetworkVersion);
        }

        /// <summary>
        /// Enters or leaves the picking of events for a routine; leaving forgets the picks.
        /// </summary>
        public void SwitchSequenceMode()
        {
            // Both entering and leaving reset the start time and clear the picks, so a new picking
            // always starts empty.
            ModeSequence = !ModeSequence;
            sequenceModeDt = DateTime.UtcNow;
            SelectedSequenceItemIds.Clear();
            Reload();
        }

        /// <summary>
        /// Goes on to name the routine made of the picked events.
        /// </summary>
        public void SaveSequence()
        {
            if (SelectedSequenceItemIds.Count == 0)
                ASUiHelper.ShowErrorDialog("selectAtLeastOneElement".Translate());
            else
                CurrentFactory.Navigator.StartView(eViewKind.AddNewSequence);
        }

        /// <summary>
        /// The first visits show where to add an event and where to open the patient's card.
        /// </summary>
        public void ShowTutos(Func<object> _addButtonGetter, Func<object> _avatarGetter)
        {
            // The tutorials chain: closing the first marks it seen and calls this method again,
            // which then shows the second. Each getter is called only when its tutorial is shown.
            if (!SettingsHelper.TutoTimelineAdd)
            {
                CurrentFactory.UIHelper.ShowTuto(_addButtonGetter(), "tutoTimelineAddTitle".Translate(), "tutoTimelineAddText".Translate(), () =>
                {
                    SettingsHelper.TutoTimelineAdd = true;
                    ShowTutos(_addButtonGetter, _avatarGetter);
                });
            }
            else if (!SettingsHelper.TutoTimelinePatient)
            {
                CurrentFactory.UIHelper.ShowTuto(_avatarGetter(), "tutoTimelinePatientTitle".Translate(), "tutoTimelinePatientText".Translate(), () =>
                    SettingsHelper.TutoTimelinePatient = true);
            }
        }
    }
}
