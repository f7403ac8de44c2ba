/*
 * Lets the user pick which timeline events of one patient, over a period taken from the preceding
 * date screen, go into a PDF export. The initiator copies the patient and period, builds the bound
 * list and starts a background load that reads the database, builds timeline items (all
 * preselected) and computes per-type totals before the list is filled on the UI thread. Item taps
 * and the check-all actions flip selections and adjust the selected counters in place, so
 * UpdateCheckboxstate derives every enabled and checked flag from counters alone. Export pushes
 * pending sync first, then requests a server-side PDF of the selected event ids and downloads it.
 */
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Selvolia.Mobile.Common.Core;
using I18NPortable;
using ReactiveUI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Selvolia.Medical.AlbuSoins.App
{
    public class ExportTimelineSelectionViewModel : ViewModel
    {
        public override string ScreenTitle => "export".Translate();

        public Guid PatientId { get; set; }
        public Patient Patient { get; set; }
        public DateTime PeriodStart { get; set; }
        public DateTime PeriodEnd { get; set; }

        /// <summary>
        /// Id-keyed lookups filled by LoadAuxiliaryData on the background thread and handed to
        /// TimelineHelper.BuildItems.
        /// </summary>
        private Dictionary<Guid, Constante> Constantes;
        private Dictionary<Guid, Auteur> Auteurs;
        private Dictionary<Guid, Traitement> Traitements;

        /// <summary>
        /// Selected* fields count selected items and the plain fields count all items, per type;
        /// section items are left out of Count and SelectedCount. ComputeCheckCounts sets them from
        /// scratch, while ToggleItem and the ToggleCheckAll* methods only adjust them, so any new
        /// path that changes Selected must update them too or the check-all flags drift.
        /// </summary>
        private int SelectedCount;
        private int SelectedSoinCount;
        private int SelectedConstanteCount;
        private int SelectedNoteCount;
        private int SelectedPhotoCount;
        private int SelectedTraitementCount;
        /// <summary>
        /// Count includes any non-section item, even one matching none of the five types, so
        /// AllChecked can depend on items no per-type toggle reaches.
        /// </summary>
        private int Count;
        private int SoinCount;
        private int ConstanteCount;
        private int NoteCount;
        private int PhotoCount;
        private int TraitementCount;

        [ListBinding(UIComponentName = "rvTimeline")]
        public AppReactiveList<TimelineItem> Items { get; set; }

        private bool loading;
        [OWPropertyBinding(UIComponentName = "pbLoading", PropertyNameLogic = ePropertyNameLogic.Visible)]
        public bool Loading { get => loading; set => this.RaiseAndSetIfChanged(ref loading, value); }

        private bool showEmptyPlaceHolder;
        [OWPropertyBinding(UIComponentName = "vEmptyPlaceHolder", PropertyNameLogic = ePropertyNameLogic.Visible)]
        public bool ShowEmptyPlaceHolder { get => showEmptyPlaceHolder; set => this.RaiseAndSetIfChanged(ref showEmptyPlaceHolder, value); }

        private bool allChecked;
        /// <summary>
        /// Set only by UpdateCheckboxstate: true when the type has at least one item and every one
        /// of them is selected.
        /// </summary>
        public bool AllChecked { get => allChecked; set => this.RaiseAndSetIfChanged(ref allChecked, value); }

        private bool allSoinChecked;
        public bool AllSoinChecked { get => allSoinChecked; set => this.RaiseAndSetIfChanged(ref allSoinChecked, value); }

        private bool allConstanteChecked;
        public bool AllConstanteChecked { get => allConstanteChecked; set => this.RaiseAndSetIfChanged(ref allConstanteChecked, value); }

        private bool allNoteChecked;
        public bool AllNoteChecked { get => allNoteChecked; set => this.RaiseAndSetIfChanged(ref allNoteChecked, value); }

        private bool allPhotoChecked;
        public bool AllPhotoChecked { get => allPhotoChecked; set => this.RaiseAndSetIfChanged(ref allPhotoChecked, value); }

        private bool allTraitementChecked;
        public bool AllTraitementChecked { get => allTraitementChecked; set => this.RaiseAndSetIfChanged(ref allTraitementChecked, value); }

        private bool allCheckEnabled;
        /// <summary>
        /// False when the type has no items, which also forces the matching checked flag to false.
        /// </summary>
        public bool AllCheckEnabled { get => allCheckEnabled; set => this.RaiseAndSetIfChanged(ref allCheckEnabled, value); }

        private bool allSoinCheckEnabled;
        public bool AllSoinCheckEnabled { get => allSoinCheckEnabled; set => this.RaiseAndSetIfChanged(ref allSoinCheckEnabled, value); }

        private bool allConstanteCheckEnabled;
        public bool AllConstanteCheckEnabled { get => allConstanteCheckEnabled; set => this.RaiseAndSetIfChanged(ref allConstanteCheckEnabled, value); }
        private bool allNoteCheckEnabled;

        public bool AllNoteCheckEnabled { get => allNoteCheckEnabled; set => this.RaiseAndSetIfChanged(ref allNoteCheckEnabled, value); }
        private bool allPhotoCheckEnabled;

        public bool AllPhotoCheckEnabled { get => allPhotoCheckEnabled; set => this.RaiseAndSetIfChanged(ref allPhotoCheckEnabled, value); }

        private bool allTraitementCheckEnabled;
        public bool AllTraitementCheckEnabled { get => allTraitementCheckEnabled; set => this.RaiseAndSetIfChanged(ref allTraitementCheckEnabled, value); }

        private ICommand btExportCommand;
        [CommandBinding(Platform = eBindingPlatform.Android, UIComponentName = "btExport")]
        public ICommand BtExportCommand => btExportCommand ?? (btExportCommand = BuildCommand(() => { ExportData(); }));

        public ExportTimelineSelectionViewModel() : base()
        {
            // Runs when arriving from ExportTimelineDateViewModel. On a new instance the counters
            // are still zero here, so UpdateCheckboxstate disables and unchecks every check-all
            // box until loading completes.
            AddInitiator<ExportTimelineDateViewModel>(vm =>
            {
                PatientId = vm.PatientId;
                PeriodStart = vm.PeriodStart;
                PeriodEnd = vm.PeriodEnd;

                UpdateCheckboxstate();

                // Items must exist before LoadTimeline starts, because its continuation calls
                // Items.AddRange.
                Items = Factory.Singleton.Binder.BuildReactiveList<TimelineItem>(new List<TimelineItem>(), OnClickItem);

                LoadTimeline();
            });
        }

        private void OnClickItem(TimelineItem item)
        {
            ToggleItem(item);

            // ToggleItem has already flipped the item and fixed the counters; Refresh redraws only
            // this row.
            Items.Refresh(item);
        }

        private async void LoadTimeline()
        {
            // Shows the progress bar; database work runs on the thread pool and its result is
            // applied on the UI thread.
            Loading = true;

            await Task.Run(() =>
            {
                // Patient is kept for OnExportSuccess, which builds the download file name from
                // it.
                Patient = Factory.Singleton.DatabaseManager.Find<Patient>(PatientId);

                LoadAuxiliaryData();

                var items = TimelineHelper.BuildItems(PatientId, Constantes, Auteurs, Traitements, null, false, PeriodStart, PeriodEnd, true, false, true);
                // Preselecting everything makes the export default to the whole period; since
                // counts are computed afterwards, every Selected* counter starts equal to its
                // total.
                items.ForEach(i => i.Selected = true);

                ComputeCheckCounts(items);

                return items;

            }).ContinueWith(t =>
            {
                // ContinueWith also runs after a failed task; t.Result then throws, the finally
                // still clears Loading and sets the placeholder, and the outer catch logs and
                // shows the error dialog.
                Factory.Singleton.UIHelper.RunOnUiThread(() =>
                {
                    try
                    {
                        try
                        {
                            Items.AddRange(t.Result);
                            UpdateCheckboxstate();
                        }
                        finally
                        {
                            Loading = false;
                            // Items.Count includes section rows, so the placeholder shows only
                            // when nothing at all was built.
                            ShowEmptyPlaceHolder = Items.Count == 0;
                        }
                    }
                    catch (Exception e)
                    {
                        Factory.Singleton.LogManager.AddError(e, PatientId);
                        ASUiHelper.ShowErrorDialog(e.ToString());
                    }
                });
            });
        }

        private void LoadAuxiliaryData()
        {
            // ToDictionary throws on a duplicate id, which would fault the load and end in the
            // error dialog.
            Constantes = Factory.Singleton.DatabaseManager.GetConstantes().ToDictionary(c => c.ConstanteId, c => c);
            Auteurs = Factory.Singleton.DatabaseManager.Table<Auteur>().ToDictionary(c => c.AuteurId, c => c);
            Traitements = Factory.Singleton.DatabaseManager.Table<Traitement>().ToDictionary(c => c.TraitementId, c => c);
        }

        /// <summary>
        /// Resets all twelve counters, then tallies in one pass. Example: [section, soin selected,
        /// note unselected] gives Count 2, SoinCount 1, NoteCount 1, SelectedCount 1,
        /// SelectedSoinCount 1, SelectedNoteCount 0.
        /// </summary>
        private void ComputeCheckCounts(IEnumerable<TimelineItem> items)
        {
            SelectedCount = 0;
            SelectedSoinCount = 0;
            SelectedConstanteCount = 0;
            SelectedNoteCount = 0;
            SelectedPhotoCount = 0;
            SelectedTraitementCount = 0;
            Count = 0;
            SoinCount = 0;
            ConstanteCount = 0;
            NoteCount = 0;
            PhotoCount = 0;
            TraitementCount = 0;

            foreach (var item in items)
            {
                if (!(item is SectionTimelineItem)) Count++;

                // The else-if chain puts each item in at most one type, the first that matches.
                if (item is SoinTimelineItem) SoinCount++;
                else if (item is ConstanteTimelineItem) ConstanteCount++;
                else if (item is NoteTimelineItem) NoteCount++;
                else if (item is PhotoTimelineItem) PhotoCount++;
                else if (item is TraitementTimelineItem) TraitementCount++;

                if (item.Selected)
                {
                    if (!(item is SectionTimelineItem)) SelectedCount++;

                    if (item is SoinTimelineItem) SelectedSoinCount++;
                    else if (item is ConstanteTimelineItem) SelectedConstanteCount++;
                    else if (item is NoteTimelineItem) SelectedNoteCount++;
                    else if (item is PhotoTimelineItem) SelectedPhotoCount++;
                    else if (item is TraitementTimelineItem) SelectedTraitementCount++;
                }
            }
        }

        /// <summary>
        /// Adjusts counters by one instead of recounting, which relies on them matching the list
        /// before the call.
        /// </summary>
        private void ToggleItem(TimelineItem item)
        {
            item.Selected = !item.Selected;

            if (item.Selected)
            {
                SelectedCount++;

                if (item is SoinTimelineItem) SelectedSoinCount++;
                else if (item is ConstanteTimelineItem) SelectedConstanteCount++;
                else if (item is NoteTimelineItem) SelectedNoteCount++;
                else if (item is PhotoTimelineItem) SelectedPhotoCount++;
                else if (item is TraitementTimelineItem) SelectedTraitementCount++;
            }
            else
            {
                SelectedCount--;

                if (item is SoinTimelineItem) SelectedSoinCount--;
                else if (item is ConstanteTimelineItem) SelectedConstanteCount--;
                else if (item is NoteTimelineItem) SelectedNoteCount--;
                else if (item is PhotoTimelineItem) SelectedPhotoCount--;
                else if (item is TraitementTimelineItem) SelectedTraitementCount--;
            }

            UpdateCheckboxstate();
        }

        /// <summary>
        /// Example: SoinCount 3 with SelectedSoinCount 3 gives enabled and checked; deselecting one
        /// leaves it enabled but unchecked; SoinCount 0 gives both false even though 0 equals 0.
        /// </summary>
        private void UpdateCheckboxstate()
        {
            AllCheckEnabled = Count != 0;
            AllSoinCheckEnabled = SoinCount != 0;
            AllConstanteCheckEnabled = ConstanteCount != 0;
            AllNoteCheckEnabled = NoteCount != 0;
            AllPhotoCheckEnabled = PhotoCount != 0;
            AllTraitementCheckEnabled = TraitementCount != 0;

            AllChecked = AllCheckEnabled && Count == SelectedCount;
            AllSoinChecked = AllSoinCheckEnabled && SoinCount == SelectedSoinCount;
            AllConstanteChecked = AllConstanteCheckEnabled && ConstanteCount == SelectedConstanteCount;
            AllNoteChecked = AllNoteCheckEnabled && NoteCount == SelectedNoteCount;
            AllPhotoChecked = AllPhotoCheckEnabled && PhotoCount == SelectedPhotoCount;
            AllTraitementChecked = AllTraitementCheckEnabled && TraitementCount == SelectedTraitementCount;
        }

        public void ToggleCheckAll()
        {
            // A partial selection becomes fully selected; only a full selection is cleared.
            // Example: Count 5, SelectedCount 4 selects the missing one and SelectedCount becomes
            // 5.
            var newValue = SelectedCount != Count;
            ToggleItems(Items, newValue);

            // Every counter is set directly, since after this call each type is either fully
            // selected or fully cleared.
            SelectedCount = newValue ? Count : 0;
            SelectedSoinCount = newValue ? SoinCount : 0;
            SelectedConstanteCount = newValue ? ConstanteCount : 0;
            SelectedNoteCount = newValue ? NoteCount : 0;
            SelectedPhotoCount = newValue ? PhotoCount : 0;
            SelectedTraitementCount = newValue ? TraitementCount : 0;

            UpdateCheckboxstate();
        }

        public void ToggleCheckAllSoin()
        {
            var newValue = SelectedSoinCount != SoinCount;

            // ToggleItems returns how many items actually changed, so only those move
            // SelectedCount. Example: SoinCount 4, SelectedSoinCount 1, SelectedCount 6 gives
            // newValue true, 3 changed, SelectedCount 9 and SelectedSoinCount 4.
            var updatedCount = ToggleItems(Items.Where(i => i is SoinTimelineItem), newValue);

            SelectedCount += newValue ? updatedCount : -updatedCount;
            SelectedSoinCount = newValue ? SoinCount : 0;

            UpdateCheckboxstate();
        }

        public void ToggleCheckAllConstante()
        {
            // Same counting scheme as ToggleCheckAllSoin, applied to constante items.
            var newValue = SelectedConstanteCount != ConstanteCount;

            var updatedCount = ToggleItems(Items.Where(i => i is ConstanteTimelineItem), newValue);

            SelectedCount += newValue ? updatedCount : -updatedCount;
            SelectedConstanteCount = newValue ? ConstanteCount : 0;

            UpdateCheckboxstate();
        }

        public void ToggleCheckAllNote()
        {
            // Same counting scheme, applied to note items.
            var newValue = SelectedNoteCount != NoteCount;

            var updatedCount = ToggleItems(Items.Where(i => i is NoteTimelineItem), newValue);

            SelectedCount += newValue ? updatedCount : -updatedCount;
            SelectedNoteCount = newValue ? NoteCount : 0;

            UpdateCheckboxstate();
        }

        public void ToggleCheckAllPhoto()
        {
            // Same counting scheme, applied to photo items.
            var newValue = SelectedPhotoCount != PhotoCount;

            var updatedCount = ToggleItems(Items.Where(i => i is PhotoTimelineItem), newValue);

            SelectedCount += newValue ? updatedCount : -updatedCount;
            SelectedPhotoCount = newValue ? PhotoCount : 0;

            UpdateCheckboxstate();
        }

        public void ToggleCheckAllTraitement()
        {
            // Same counting scheme, applied to traitement items.
            var newValue = SelectedTraitementCount != TraitementCount;

            var updatedCount = ToggleItems(Items.Where(i => i is TraitementTimelineItem), newValue);

            SelectedCount += newValue ? updatedCount : -updatedCount;
            SelectedTraitementCount = newValue ? TraitementCount : 0;

            UpdateCheckboxstate();
        }

        private int ToggleItems(IEnumerable<TimelineItem> items, bool newValue)
        {
            int updatedCount = 0;

            // Section items never change selection, and already matching items are not counted, so
            // the return value is the exact change in SelectedCount.
            foreach (var item in items.Where(i => !(i is SectionTimelineItem)))
            {
                if (item.Selected != newValue)
                {
                    updatedCount++;
                    item.Selected = newValue;
                }
            }

            // Refreshes the whole bound list once after the loop, whichever subset was passed in.
            Items.UpdateAllItemsData();

            return updatedCount;
        }

        private void ExportData()
        {
            // Every path inside closes the waiting dialog: ShowError on failure, OnExportSuccess
            // on success.
            Factory.Singleton.UIHelper.WaitingManager.Show("Génération du PDF en cours", async () =>
            {
                try
                {
                    // Ids are captured before the first await, so the export uses the selection as
                    // it was when the button was tapped; section rows carry no event.
                    var selectedEventsIds = Items
                        .Where(i => !(i is SectionTimelineItem) && i.Selected)
                        .Select(ti => ti.EventId).ToArray();

                    var pushResult = await SynchroHelper.Push();

                    // A non-empty Message counts as a failed push and stops before any export
                    // request is sent.
                    if (!string.IsNullOrEmpty(pushResult.Message))
                    {
                        Factory.Singleton.LogManager.AddError(pushResult.Message, null, PatientId);
                        ShowError("La synchronisation du patient a échoué.");
                        return;
                    }

                    var pdfId = await Factory.Singleton.RemoteManager.AlbuSoins
                        .ExportTimeline(PatientId, SettingsHelper.UserId, selectedEventsIds, Factory.Singleton.SoftwareMark);

                    OnExportSuccess(pdfId);
                }
                catch (Exception e)
                {
                    Factory.Singleton.LogManager.AddError(e.ToString(), null, PatientId);
                    ShowError("La génération du PDF a échoué.");
                }
            });
        }

        private void ShowError(string message)
        {
            // Called from the async export work, so closing the waiting dialog and showing the
            // error are marshalled to the UI thread.
            Factory.Singleton.UIHelper.RunOnUiThread(() =>
            {
                Factory.Singleton.UIHelper.WaitingManager.Close();

                ASUiHelper.ShowErrorDialog(message);
            });
        }

        private void OnExportSuccess(Guid pdfId)
        {
            // Records the time of the latest export per patient; the updated dictionary is written
            // back through the Exports setter.
            var exports = SettingsHelper.Exports;

            if (exports.ContainsKey(PatientId)) exports[PatientId] = DateTime.Now;
            else exports.Add(PatientId, DateTime.Now);

            SettingsHelper.Exports = exports;

            Factory.Singleton.UIHelper.RunOnUiThread(() =>
            {
                Factory.Singleton.UIHelper.WaitingManager.Close();

                // Returns to the timeline before the download starts; Patient was set during
                // LoadTimeline.
                Factory.Singleton.Navigator.PopToView(eViewKind.Timeline);

                var url = Factory.Singleton.RemoteManager.AlbuSoins.GetExportPdfFullUrl(pdfId);

                var patientName = Patient.GetFullName();

                // The file name and both notification texts include the patient's full name.
                Factory.Singleton.DeviceManager.DownloadFileInBackground(url,
                    $"Dossier de soins {patientName}.pdf",
                    "Dossier de soins : " + patientName,
                    "Téléchargement du dossier de soins terminé.");
            });
        }

        public void NeedShowTutos(Action actionIfYes)
        {
            // Reacts to Loading changes; the callback fires once loading has finished with at
            // least one item and at least one of the two tutorials has not been marked seen.
            this.BuildBinding<ExportTimelineSelectionViewModel, bool>(vm => vm.Loading, loading =>
            {
                if (!loading && Items.Count > 0 && (!SettingsHelper.TutoExportClick || !SettingsHelper.TutoExportMenu))
                {
                    actionIfYes?.Invoke();
                }
            });
        }

        public void ShowTutos(Func<object> timelineIconGetter, Func<object> menuTargetGetter)
        {
            // Chains the click tutorial into the menu tutorial; each flag is set only when its
            // tutorial callback runs, so a seen step is skipped next time.
            if (!SettingsHelper.TutoExportClick)
            {
                // Target getters are called only when a tutorial is actually shown.
                Factory.Singleton.UIHelper.ShowTuto(timelineIconGetter(),
                   "Sélection des éléments",
                   "Touchez un élément pour le retirer de l'export du dossier de soins.", () =>
                {
                    SettingsHelper.TutoExportClick = true;
                    ShowTutoMenu(menuTargetGetter);
                },
                   "ic_timeline_export_tuto");
            }
            else ShowTutoMenu(menuTargetGetter);
        }

        private void ShowTutoMenu(Func<object> menuTargetGetter)
        {
            // Runs after the click tutorial, or directly when that one was already seen.
            if (!SettingsHelper.TutoExportMenu)
            {
                Factory.Singleton.UIHelper.ShowTuto(menuTargetGetter(),
                   "Sélection rapide",
                   "Touchez le menu pour cocher ou décocher rapidement des éléments.", () =>
                {
                    SettingsHelper.TutoExportMenu = true;
                },
                   "ic_menu_blue");
            }
        }
    }
}
