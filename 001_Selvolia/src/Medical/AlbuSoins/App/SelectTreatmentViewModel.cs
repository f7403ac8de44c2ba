/*
 * Drives the screen where a patient's treatments are listed, selected and dispensed. The list is
 * built from the database treatments for PatientId. It starts empty when opened from
 * AddElementViewModel, or with the ids from SequenceManager preselected when opened from one of
 * the sequence views. Item clicks and check-all change selection, and each change ends in
 * UpdateViewState, which keeps the dispense button, placeholder and check-all label in step.
 * Dispensing turns the selected items into events, deletion archives or deletes a treatment, and
 * pull-to-refresh fetches the patient's timeline from the server and rebuilds the list in place.
 */
using Selvolia.Medical.AlbuSoins.App.Synchro;
using I18NPortable;
using Newtonsoft.Json;
using ReactiveUI;
using Selvolia.Mobile.Common.Core;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using eEventType = Selvolia.Mobile.Common.Core.eEventType;
using eViewKind = Selvolia.Medical.AlbuSoins.App.eViewKind;
using IView = Selvolia.Mobile.Common.Core.IView<Selvolia.Medical.AlbuSoins.App.Factory, Selvolia.Medical.AlbuSoins.App.eViewKind, Selvolia.Medical.AlbuSoins.App.DatabaseManager, Selvolia.Medical.AlbuSoins.App.LogManager, System.Guid>;
using LogManager = Selvolia.Medical.AlbuSoins.App.LogManager;

namespace Selvolia.Medical.AlbuSoins.App
{
    /// <summary>
    /// Opt-in serialization: only the members marked JsonProperty, PatientId and
    /// SelectedTreatmentId, are written out.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class SelectTreatmentViewModel : EvenementViewModel
    {
        /// <summary>
        /// Name of the list component, used by both the Items binding and the iOS swipe-container
        /// binding so that both refer to the same view.
        /// </summary>
        private const string ListTreatments = "rvTreatments";
        public override string ScreenTitle => "selectTreatment".Translate();

        public SelectTreatmentViewModel()
        {
            // Each initiator is chosen by the type of view model this screen was opened from; this
            // one is the normal, non-sequence entry.
            AddInitiator((AddElementViewModel vm) =>
            {
                CheckAllText = "checkAll".Translate();
                PatientId = vm.PatientId;

                BuildList();

                // The setting is only set once the dialog has been shown, so the check runs again
                // on later openings until some treatment is planned for today.
                if (!SettingsHelper.TreatmentTodayWarningShown)
                {
                    if (Items.Any(i => i.PlannedForToday))
                    {
                        ASUiHelper.ShowInfoDialog(@"Les traitements à administrer aujourd'hui apparaissent en gras.");
                        SettingsHelper.TreatmentTodayWarningShown = true;
                    }
                }

                UpdateViewState();
                Factory.Singleton.UIHelper.ShowInfoNotModal(@"Consultez toujours l'ordonnance du médecin avant de dispenser un traitement.");

            });

            // Opened from one of the sequence views: the list is built from the sequence's patient
            // and its preselected treatments instead.
            AddInitiator((AddNoteViewModel vm) =>
            {
                InitForSequence();
            });

            AddInitiator((AddConstanteViewModel vm) =>
            {
                InitForSequence();
            });

            AddInitiator((AddSuiviPlaiesViewModel vm) =>
            {
                InitForSequence();
            });
        }

        protected override void InitForSequence()
        {
            base.InitForSequence();

            // PatientId comes from SequenceManager here rather than from the previous view model,
            // and the sequence's treatment ids become the initial selection.
            PatientId = SequenceManager.PatientId;
            var selectedTreatments = SequenceManager.GetTreatments().ToList();
            BuildList(selectedTreatments);
            UpdateViewState();
        }

        public override string GetRightBarButtonText()
        {
            return GetRightBarButtonText("dispense".Translate());
        }

        private void BuildList(List<Guid> _selectedTreatments = null)
        {
            // Creates a new bound list whose item clicks go to OnItemClicked; OnReload later
            // refills this same instance rather than building a new one.
            Items = Factory.Singleton.Binder.BuildReactiveList(BuildItems(_selectedTreatments), OnItemClicked);

            // Pull-to-refresh is only turned on with the network version; otherwise
            // ContainerEnabled keeps its current value.
            if (SettingsHelper.HasNetworkVersion)
            {
                ContainerEnabled = true;
            }
        }

        [JsonProperty]
        public Guid PatientId { get; set; }
        [JsonProperty]
        public Guid? SelectedTreatmentId { get; set; }

        [ListBinding(UIComponentName = ListTreatments)]
        public AppReactiveList<TreatmentItem> Items { get; set; }

        private bool showEmptyPlaceHolder;
        [OWPropertyBinding(PropertyNameLogic = Selvolia.Mobile.Common.Core.ePropertyNameLogic.Visible, UIComponentName = "vEmptyPlaceHolder")]
        public bool ShowEmptyPlaceHolder
        {
            get => showEmptyPlaceHolder;
            set => this.RaiseAndSetIfChanged(ref showEmptyPlaceHolder, value);
        }

        private ICommand fabCommand;
        [CommandBinding(UIComponentName = "fab", Platform = Selvolia.Mobile.Common.Core.eBindingPlatform.Android)]
        public ICommand FabCommand => fabCommand ?? (fabCommand = BuildCommand(() => OpenNewTreatment()));

        private string checkAllText;

        public string CheckAllText
        {
            get => checkAllText;
            set => this.RaiseAndSetIfChanged(ref checkAllText, value);
        }

        /// <summary>
        /// The current label decides the direction: if it reads the translated check-all text,
        /// every item is selected and the label flips to uncheck-all; otherwise every item is
        /// cleared. UpdateAllItemsData then pushes the changed flags to the list view.
        /// </summary>
        public void CheckAllClick()
        {
            if (CheckAllText.Equals("checkAll".Translate()))
            {
                CheckAllText = "uncheckAll".Translate();
                Items.ForEach(i => i.Selected = true);
            }
            else
            {
                CheckAllText = "checkAll".Translate();
                Items.ForEach(i => i.Selected = false);
            }
            Items.UpdateAllItemsData();
            UpdateViewState();
        }

        internal void OpenNewTreatment()
        {
            // The sample patient cannot get new treatments, so an explanatory dialog is shown and
            // no navigation happens.
            if (PatientId == GlobalConsts.PatientSampleId)
            {
                ASUiHelper.ShowInfoDialog("patientSampleNotAvailable".Translate());
                return;
            }
            Factory.Singleton.Navigator.StartView(eViewKind.NewTreatment);
        }

        private bool showProvideBt;
        public bool ShowProvideBt { get => showProvideBt; set => this.RaiseAndSetIfChanged(ref showProvideBt, value); }

        private IEnumerable<TreatmentItem> BuildItems(List<Guid> selectedTreatments = null)
        {
            // Only the current patient's treatments, sorted by name; preselected ids that match
            // none of them are ignored.
            var all = Factory.Singleton.DatabaseManager.GetTraitements(t => t.PatientId == PatientId).OrderBy(t => t.Nom).ToArray();

            var list = new List<TreatmentItem>();
            foreach (var t in all)
            {
                var periodText = t.DaySlot.ToFullText();
                var daysText = t.WeekDay.ToFullText();
                // The separator is added only when both texts are non-empty, so the subtitle is
                // period and days joined by " - ", one of them alone, or empty.
                var concatText = string.IsNullOrEmpty(periodText) || string.IsNullOrEmpty(daysText) ? "" : " - ";
                var mainText = t.Nom;
                var dosage = t.GetDosageQuantityFormeText();
                mainText += !string.IsNullOrEmpty(dosage) ? " " + dosage : "";

                // Masks WeekDay with the Today flag; these are the items the info dialog describes
                // as shown in bold.
                var plannedForToday = (t.WeekDay & eTreatmentDay.Today).IsSet();
                var selected = selectedTreatments != null && selectedTreatments.Contains(t.TraitementId);
                list.Add(new TreatmentItem(t, mainText, periodText + concatText + daysText, plannedForToday, selected));
            }
            return list;
        }

        public void OnItemClicked(TreatmentItem item)
        {
            // Toggles one item and refreshes only that row before recomputing the button and label
            // state.
            item.Selected = !item.Selected;
            Items.Refresh(item);
            UpdateViewState();
        }

        public void OnSeeItem(TreatmentItem item)
        {
            SelectedTreatmentId = item.TraitementId;
            Factory.Singleton.Navigator.StartView(eViewKind.SeeTreatment);
        }

        /// <summary>
        /// Token of the running timeline pull. The pull callback clears it, and OnDestroyed cancels
        /// it if the screen goes away while a pull is still running.
        /// </summary>
        private CancellationTokenSource PullToken;

        public override void OnDestroyed()
        {
            base.OnDestroyed();
            if (PullToken != null)
            {
                if (PullToken.Token.CanBeCanceled)
                {
                    PullToken.Cancel();
                }
            }
        }

        public void OnDeleteItem(TreatmentItem item)
        {
            // Nothing is deleted until the user confirms. If the treatment appears in sequence
            // associations, a second warning gives their count, and only Continue deletes the
            // treatment and those associations; the Return button carries no action.
            Factory.Singleton.UIHelper.ShowConfirmDeleteDialog("ce traitement", () =>
            {
                var treatment = Factory.Singleton.DatabaseManager.Find<Traitement>(item.TraitementId);

                var sas = Factory.Singleton.DatabaseManager.GetSequenceAssociations(null, x => x.TraitementId == treatment.TraitementId);
                if (sas.Count > 0)
                {
                    string fragmentEnd = "de la routine dans laquelle";
                    // With 3 associations, for example, the plural fragment reads "des 3 routines
                    // dans lesquelles".
                    if (sas.Count > 1)
                    {
                        fragmentEnd = $"des {sas.Count} routines dans lesquelles";
                    }
                    Factory.Singleton.UIHelper.ShowDialog("beCareful".Translate(), $"Ce traitement sera également supprimé {fragmentEnd} il apparait.", new Selvolia.Mobile.Common.Core.DialogButton("return".Translate()), null, new Selvolia.Mobile.Common.Core.DialogButton("continue".Translate(), () =>
                    {
                        // The treatment is handled and removed from the list first, then its
                        // sequence associations are deleted.
                        OnDeleteItemCore(item, treatment);
                        Factory.Singleton.DatabaseManager.DeleteAll(sas);
                    }));
                }
                else
                {
                    OnDeleteItemCore(item, treatment);
                }
            });
        }

        private void OnDeleteItemCore(TreatmentItem item, Traitement treatment)
        {
            // A treatment already referenced by an event is kept as an archived record marked
            // Updated; a treatment no event refers to is marked Deleted.
            if (Factory.Singleton.DatabaseManager.GetEvenements(item.Treatment.PatientId, e => e.EvenementDetailId == (Guid?)item.TraitementId).Any())
            {
                treatment.IsArchived = true;
                treatment.SyncStatus = eSyncStatus.Updated;
            }
            else
            {
                treatment.SyncStatus = eSyncStatus.Deleted;
            }
            // A failed database update is only logged, and the item is still removed from the
            // list.
            try
            {
                Factory.Singleton.DatabaseManager.Update(treatment);
            }
            catch (Exception ex)
            {
                Factory.Singleton.LogManager.AddError(ex);
            }
            Items.Remove(item);
            UpdateViewState();
        }

        private void UpdateViewState()
        {
            // Outside a sequence the dispense button follows the selection; inside one it is
            // always shown, and the placeholder and label are left alone. All() is true on an
            // empty list, so an empty list gets the uncheck-all label. For example, 3 items with 2
            // selected give ShowProvideBt true and the check-all label.
            var selected = Items.Any(i => i.Selected);
            ShowProvideBt = ModeSequence ? true : selected;
            if (!ModeSequence)
            {
                ShowEmptyPlaceHolder = Items.Count == 0;
                if (Items.All(i => i.Selected))
                {
                    CheckAllText = "uncheckAll".Translate();
                }
                else
                {
                    CheckAllText = "checkAll".Translate();
                }
            }
        }

        public void OnProvideBtClicked()
        {
            // The query is deferred, so it reads the selection at the moment CreateEvenements
            // enumerates it.
            var items = Items.Where(i => i.Selected);
            CreateEvenements(items);
        }

        private void CreateEvenements(IEnumerable<TreatmentItem> items)
        {
            var _events = new List<Evenement>();
            foreach (var item in items)
            {
                var title = item.Treatment.GetEventDescription();
                // If CreateEvenement returns null for any item, the method returns at once: the
                // events already built are dropped and ShowNextView is not called.
                var evenement = CreateEvenement(title, null, eEvenementType.Traitement, PatientId, null, item.TraitementId, null, null, eSyncStatus.Updated, null, !ModeSequence);
                if (evenement == null)
                    return;
                _events.Add(evenement);
            }
            ShowNextView(_events);
        }

        internal override void OnReload()
        {
            base.OnReload();

            // Selected ids are taken before clearing so the rebuilt items keep the user's
            // selection; treatments that no longer exist drop out.
            var selectedIds = Items.Where(t => t.Selected).Select(t => t.Treatment.TraitementId).ToList();

            Items.Clear();
            Items.AddRange(BuildItems(selectedIds));

            UpdateViewState();
        }

        private async void PullTreatments()
        {
            // Nothing happens, not even the refresh indicator, without the network version or for
            // the sample patient.
            if (SettingsHelper.HasNetworkVersion && PatientId != GlobalConsts.PatientSampleId) // Offline or PatientExample
            {
                ContainerRefreshing = true;
                // The view that is current when the pull starts is kept, so the failure snackbar
                // appears only if the user is still on that view.
                var currentView = Factory.Singleton.Navigator.GetCurrentView<IView>();
                

                await Task.Run(() =>
                {

                    var manager = SynchronizerManager.New();
                    // The pull is started inside Task.Run. Its callback clears PullToken, logs any
                    // message, then moves to the UI thread to rebuild the list and stop the
                    // refresh indicator.
                    PullToken = manager.TimelinePull(PatientId, pullResult =>
                    {
                        PullToken = null;
                        if (!string.IsNullOrEmpty(pullResult.Message))
                        {
                            Factory.Singleton.LogManager.AddError(pullResult.Message, patientId: PatientId);
                        }
                        Factory.Singleton.UIHelper.RunOnUiThread(() =>
                        {
                            OnReload();
                            ContainerRefreshing = false;
                            // A cancelled pull shows nothing. On failure, a retry action is
                            // offered only when a connection is available; otherwise the snackbar
                            // has no retry.
                            if (!pullResult.IsSuccess && !pullResult.IsCanceled)
                            {
                                var currentView2 = Factory.Singleton.Navigator.GetCurrentView<IView>();
                                if (currentView == currentView2)
                                {
                                    System.Action retryAction = null;
                                    if (Factory.Singleton.DeviceManager.CheckConnectionAvailable())
                                    {
                                        retryAction = () => PullTreatments();
                                    }
                                    ASUiHelper.ShowRefreshSnackBar(retryAction);
                                }
                            }
                        });
                    }, null, true);
                });
            }
        }

        private ICommand refreshTimelineCommand;

        [CommandBinding(UIComponentName = "swipeContainer", Type = eEventType.Refreshed)]
        public ICommand RefreshTimelineCommand => refreshTimelineCommand ?? (refreshTimelineCommand = BuildCommand(() =>
        {
            PullTreatments();
        }));

        private bool containerRefreshing;
        [SpecificBinding(Platform = Selvolia.Mobile.Common.Core.eBindingPlatform.Ios, SpecificBinding = Selvolia.Mobile.Common.Core.eSpecificBinding.SwipeContainerRefreshing, UIComponentName = "swipeContainer")]
        public bool ContainerRefreshing
        {
            get => containerRefreshing;
            set => this.RaiseAndSetIfChanged(ref containerRefreshing, value);
        }

        private bool containerEnabled;

        /// <summary>
        /// A two-way Enabled binding on Android and a specific binding on iOS, which also names the
        /// treatment list.
        /// </summary>
        [TWPropertyBinding(PropertyNameLogic = Selvolia.Mobile.Common.Core.ePropertyNameLogic.Enabled, UIComponentName = "swipeContainer", Platform = Selvolia.Mobile.Common.Core.eBindingPlatform.Android)]
        [SpecificBinding(Platform = Selvolia.Mobile.Common.Core.eBindingPlatform.Ios, SpecificBinding = Selvolia.Mobile.Common.Core.eSpecificBinding.SwipeContainerEnabled, UIComponentName = "swipeContainer", UIComponentName2 = ListTreatments)]
        public bool ContainerEnabled
        {
            get => containerEnabled;
            set => this.RaiseAndSetIfChanged(ref containerEnabled, value);
        }
    }
}
