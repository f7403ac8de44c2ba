/*
 * Abstract base for a sorted, searchable patient list. AllPatients holds every item returned by a
 * subclass's LoadItems, which LoadAsync runs off the UI thread. Patients is the bound list and
 * shows the subset that matches LocalSearch. Changes to the search text go through a throttled
 * reactive pipeline that clears Patients and fills it again. ManagePatientsLists applies adds,
 * updates and deletes to both lists, either by sorting again or by binary insertion. Taps, edits,
 * removals, load completion and pull-to-refresh are passed to callbacks given to the constructor,
 * and UpdateAllSections and UpdateSections are hooks for subclasses.
 */
using System;
using Selvolia.Mobile.Common.Core;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Windows.Input;
using ReactiveUI;
using ReactiveUI.Legacy;
using Newtonsoft.Json;
using System.Threading.Tasks;

namespace Selvolia.Medical.AlbuSoins.App
{
    [JsonObject(MemberSerialization.OptIn)]
    public abstract class PatientsFragmentViewModel : ViewModel
    {
        private Action<Guid> openTimeline;
        private Action<Guid> editPatient;
        private Action<Guid> removePatient;
        private Action loadFinished;
        public Action onRefreshCommand;

        public bool ShowBtEdit;

        /// <summary>
        /// The only member of this class marked for JSON under opt-in serialization.
        /// </summary>
        [JsonProperty]
        public Guid? SelectedPatientId { get; set; }

        [ListBinding(UIComponentName = "rvPatients")]
        public ReactiveList<PatientListItem> Patients
        {
            // Built on first access from AllPatients and cached; a tap on a row passes that
            // patient's id to the openTimeline callback.
            get { return patients ?? (patients = Factory.Singleton.Binder.BuildReactiveList(AllPatients, patient => { openTimeline(patient.Patient.PatientId); })); }
        }

        public void OnEditItem(PatientListItem item)
        {
            editPatient(item.Patient.PatientId);
        }

        public void OnDeleteItem(PatientListItem item)
        {
            // For Jobbeur accounts only the sample patient can be deleted; any other patient gets
            // an explanatory error and no confirmation dialog.
            if (SettingsHelper.LoginType == Mobile.WebApi.eAppCompteType.Jobbeur
                && item.Patient.PatientId != GlobalConsts.PatientSampleId)
            {
                Factory.Singleton.UIHelper.ShowError("Pour supprimer un patient, il suffit maintenant de le passer en inactif ou en décédé dans " + GlobalConsts.LogicielType + ".");
                return;
            }

            Factory.Singleton.UIHelper.ShowConfirmDeleteDialog("ce patient",
                () => {
                    DeletePatient(item);
                }, null, null);
        }

        public void Reload()
        {
            LoadAsync();
        }

        [OWPropertyBinding(PropertyNameLogic = ePropertyNameLogic.Visible, UIComponentName = "pbLoading")]
        public bool Loading
        {
            get { return loading; }
            set { this.RaiseAndSetIfChanged(ref loading, value); }
        }

        [OWPropertyBinding(PropertyNameLogic = ePropertyNameLogic.Visible, UIComponentName = "vEmptyPlaceHolder")]
        public bool ShowEmptyPlaceHolder
        {
            get { return showEmptyPlaceHolder; }
            set { this.RaiseAndSetIfChanged(ref showEmptyPlaceHolder, value); }
        }

        [OWPropertyBinding(PropertyNameLogic = ePropertyNameLogic.Visible, UIComponentName = "vEmptySearchPlaceHolder")]
        public bool ShowEmptySearchPlaceHolder
        {
            get { return showEmptySearchPlaceHolder; }
            set { this.RaiseAndSetIfChanged(ref showEmptySearchPlaceHolder, value); }
        }

        /// <summary>
        /// Starts as null rather than empty, and the LocalSearch setter depends on this to ignore
        /// an initial empty string.
        /// </summary>
        private string localSearch=null;
        public List<PatientListItem> AllPatients;
        private ReactiveUI.Legacy.ReactiveList<PatientListItem> patients;
        private bool loading;
        private bool showEmptyPlaceHolder;
        private bool showEmptySearchPlaceHolder;
        private ICommand refreshTimelineCommand;
        private bool containerRefreshing;
        private string searchText;
        private bool containerEnabled;

        /// <summary>
        /// With hide set, both placeholders are turned off. Otherwise, when nothing is loaded at
        /// all, the search placeholder appears if search text is present and the plain placeholder
        /// if not. When patients exist but none match, for example 5 in AllPatients and 0 in
        /// Patients, only the search placeholder shows.
        /// </summary>
        protected void UpdateEmptyViewsVisibility(bool hide = false)
        {
            if (Patients.Count == 0 && AllPatients.Count == 0)
            {
                ShowEmptySearchPlaceHolder = !hide && !string.IsNullOrEmpty(LocalSearch);
                ShowEmptyPlaceHolder = !hide && !ShowEmptySearchPlaceHolder;
            }
            else
            {
                ShowEmptyPlaceHolder = false;
                ShowEmptySearchPlaceHolder = !hide && Patients.Count == 0;
            }
        }

        /// <summary>
        /// Leaves AllPatients, the callbacks and the search pipeline unset, and never calls
        /// LoadAsync.
        /// </summary>
        public PatientsFragmentViewModel()
        {
        }

        public PatientsFragmentViewModel(Action<Guid> _openTimeline, Action<Guid> _editPatient, Action<Guid> _removePatient, Action _loadFinished, Action _onRefreshCommand, bool _showBtEdit) : base()
        {
            // Runs synchronously up to its await, so AllPatients is already an empty list and
            // Loading is true when the pipeline below is built.
            LoadAsync();
            openTimeline = _openTimeline;
            editPatient = _editPatient;
            removePatient = _removePatient;
            loadFinished = _loadFinished;
            onRefreshCommand = _onRefreshCommand;

            ShowBtEdit = _showBtEdit;

            // Skip(1) drops the value emitted at subscription. Each later change at once clears
            // Patients and hides the placeholders. Throttle then waits for 500 ms without a new
            // change and reads LocalSearch as it stands at that moment.
            IObservable<string> input = this.WhenAnyValue(vm => vm.LocalSearch)
                .Skip(1)
                .ObserveOn(RxApp.MainThreadScheduler)
                .Do(_ => {
                    Loading = true;
                    UpdateEmptyViewsVisibility(true);
                    Patients.Clear();
                })
                .Throttle(TimeSpan.FromMilliseconds(500))
                .Select(args => LocalSearch);

            // ToAsync runs DoSearch on a background scheduler. Because DoSearch returns a deferred
            // Where, the filtering itself happens when AddRange enumerates the result on the main
            // thread.
            Func<IEnumerable<PatientListItem>, string, IObservable<IEnumerable<PatientListItem>>> search = Observable.ToAsync<IEnumerable<PatientListItem>, string, IEnumerable<PatientListItem>>(DoSearch);

            // TakeUntil(input) drops a pending search as soon as LocalSearch changes again, so
            // results for outdated text are not appended.
            input.SelectMany(searchTerm => search(AllPatients, searchTerm).TakeUntil(input), (searchTerm, result) => result)
                .ObserveOn(RxApp.MainThreadScheduler)
                .Subscribe(result =>
                {
                    Patients.AddRange(result);
                    UpdateAllSections();
                    Loading = false;
                    UpdateEmptyViewsVisibility(false);
                });
        }

        /// <summary>
        /// Null or whitespace text returns baseList unfiltered. Otherwise the text is trimmed and
        /// matched case-insensitively anywhere in the full name, so " dur " finds a name containing
        /// "Dur".
        /// </summary>
        public IEnumerable<PatientListItem> DoSearch(IEnumerable<PatientListItem> baseList, string _searchedText)
        {
            if (string.IsNullOrWhiteSpace(_searchedText))
            {
                return baseList;
            }

            var trimmedSearch = _searchedText.Trim();
            return baseList.Where(x => Search(x, trimmedSearch));
        }

        private bool Search(PatientListItem item, string trimmedSearch)
        {
            return item.Patient.GetFullName().Contains(trimmedSearch, StringComparison.OrdinalIgnoreCase);
        }

        [TWPropertyBinding(Platform = eBindingPlatform.Ios, UIComponentName = "searchBar")]
        public string LocalSearch
        {
            get { return localSearch; }
            set
            {
                // Skips only a null-to-empty assignment, so clearing a search that was never set
                // raises no change and does not start the pipeline.
                if (localSearch != null || value != "")
                    this.RaiseAndSetIfChanged(ref localSearch, value);
            }
        }

        public void OnTextChanged(string _searchedText)
        {
            // AllPatients stays null only after the parameterless constructor, which never loads
            // anything.
            if(AllPatients == null)
            {
                throw new ArgumentNullException("allPatients ne peut être null");
            }

            LocalSearch = _searchedText;
        }

        internal void OnPatientSaved(Guid patientId, bool isEditionMode, bool _openTimeline)
        {
            // An id that is not found in the database leaves both lists unchanged.
            var savedPatient = Factory.Singleton.DatabaseManager.Find<Patient>(patientId);

            if (savedPatient != null)
            {
                if (isEditionMode)
                {
                    // Edits take the update path, which removes the old item and inserts it again
                    // at its sorted place; the timeline is opened only for new patients.
                    ManagePatientsLists(null, new Patient[] { savedPatient }, null);
                    return;
                }

                ManagePatientsLists(new Patient[] { savedPatient }, null, null);
                
                if (_openTimeline)
                    openTimeline(patientId);
            }
        }

        public virtual void ManagePatientsLists(IEnumerable<Patient> toAdd, IEnumerable<Patient> toUpdate, IEnumerable<Patient> toDelete)
        {
            try
            {
                // More than 20 additions and updates, or an empty AllPatients, take the bulk path:
                // updated patients are taken out, the items appended and the lists sorted once.
                // Otherwise each item is binary-inserted at its sorted place.
                int nbAddUpdate = (toAdd == null ? 0 : toAdd.Count()) + (toUpdate == null ? 0 : toUpdate.Count());

                if (AllPatients.Count() == 0 || nbAddUpdate > 20 )
                {
                    var toAddUpdate = new List<Patient>();
                    if (toAdd != null) toAddUpdate.AddRange(toAdd);
                    if (toUpdate != null) toAddUpdate.AddRange(toUpdate);

                    var toAddUpdateIds = toAddUpdate.Select(p => p.PatientId).ToList();
                    // Removing these ids first keeps an updated patient from being listed twice,
                    // once with old and once with new data.
                    AllPatients.RemoveAll(p => toAddUpdateIds.Contains(p.Patient.PatientId));
                    AllPatients.AddRange(toAddUpdate.Select(i => new PatientListItem(i)));
                    AllPatients.Sort(new Selvolia.Medical.AlbuSoins.App.PatientListItemComparer());

                    // Patients is filled again from the sorted AllPatients, through the current
                    // search.
                    Patients.Clear();
                    Patients.AddRange(DoSearch(AllPatients, LocalSearch));

                    // Deletions run after the refill, so the removed ids are also taken out of the
                    // newly filtered Patients.
                    if (toDelete != null)
                    {
                        var toDeleteIds = toDelete.Select(p => p.PatientId);
                        AllPatients.RemoveAll(p => toDeleteIds.Contains(p.Patient.PatientId));
                        Patients.RemoveAll(Patients.Where(p => toDeleteIds.Contains(p.Patient.PatientId)).ToList());
                    }
                }
                else
                {
                    var list = new List<Patient>();

                    //Toute la liste est déjà chargée en local, les insertions doivent être ordonnées
                    if (toUpdate != null)
                        list.AddRange(toUpdate);
                    if (toDelete != null)
                        list.AddRange(toDelete);

                    ///On supprime systématiquement dans les 2 listes (AllPatients, Patients) si suppression ou update
                    foreach (var p in list)
                    {
                        // A negative index means the patient was not listed, and nothing is
                        // removed for it.
                        int index = AllPatients.IndexOf(e => e.Patient.PatientId == p.PatientId);

                        if (index >= 0)
                        {
                            // Equal counts are treated as both lists holding the same items in the
                            // same order, so one index serves both. Otherwise the patient is
                            // looked up again in Patients, where the filter may have left it out.
                            if (AllPatients.Count() == Patients.Count())
                            {
                                AllPatients.RemoveAt(index);
                                Patients.RemoveAt(index);
                                UpdateSections(index, true);
                            }
                            else
                            {
                                AllPatients.RemoveAt(index);

                                index = Patients.IndexOf(e => e.Patient != null && e.Patient.PatientId == p.PatientId);
                                if (index >= 0)
                                {
                                    Patients.RemoveAt(index);
                                    UpdateSections(index, true);
                                }
                            }
                        }
                    }

                    var newSource = new List<Patient>();
                    if (toAdd != null) newSource.AddRange(toAdd);
                    if (toUpdate != null) newSource.AddRange(toUpdate);

                    // The search text is trimmed here once, the same way DoSearch trims it.
                    var containsSearchText = !string.IsNullOrEmpty(LocalSearch);
                    string searchText = containsSearchText ? LocalSearch.Trim() : null;

                    foreach (var db in newSource)
                    {
                        var listItem = new PatientListItem(db);

                        // BinarySearch returns the bitwise complement of the insertion point when
                        // no equal item exists; for example, -3 becomes index 2 after ~.
                        // AllPatients must already be sorted with PatientListItemComparer for this
                        // to work.
                        int i = AllPatients.BinarySearch(listItem, new Selvolia.Medical.AlbuSoins.App.PatientListItemComparer());

                        if (i < 0)
                        {
                            i = ~i;
                        }
                        if (AllPatients.Count() == Patients.Count())
                        {
                            AllPatients.Insert(i, listItem);
                            // Reuses the AllPatients index, under the same equal-count assumption
                            // as the removal loop.
                            if (!containsSearchText || Search(listItem, searchText))
                                Patients.Insert(i, listItem);
                        }
                        else
                        {
                            AllPatients.Insert(i, listItem);

                            if (!containsSearchText || Search(listItem, searchText))
                            {
                                // When Patients is filtered, the insertion point is found
                                // separately with a binary search over that shorter list.
                                i = Patients.BinarySearch(listItem, new Selvolia.Medical.AlbuSoins.App.PatientListItemComparer());
                                if (i < 0)
                                {
                                    i = ~i;
                                }
                                Patients.Insert(i, listItem);
                            }
                        }
                    }
                }
            }

            catch (Exception ex)
            {
                // Errors are only logged, and the placeholder update below still runs on the UI
                // thread.
                Factory.Singleton.LogManager.AddError(ex);
            }

            Factory.Singleton.UIHelper.RunOnUiThread(() => UpdateEmptyViewsVisibility(false));
        }

        public void DeletePatient(PatientListItem item)
        {
            // The patient is flagged as deleted and updated rather than removed from the database,
            // and removePatient is called even when that update fails.
            item.Patient.SyncStatus = eSyncStatus.Deleted;

            try
            {
                Factory.Singleton.DatabaseManager.Update(item.Patient);
            }
            catch (Exception ex)
            {
                Factory.Singleton.LogManager.AddError(ex);
            }

            removePatient(item.Patient.PatientId);
        }

        /// <summary>
        /// Empty hooks: UpdateAllSections follows a full refill of Patients, and UpdateSections
        /// follows each single removal at the given index.
        /// </summary>
        protected virtual void UpdateAllSections()
        {
        }

        protected virtual void UpdateSections(int index, bool isDeleted)
        {

        }

        /// <summary>
        /// async void, so callers cannot await it; the loadFinished callback marks completion
        /// instead.
        /// </summary>
        private async void LoadAsync()
        {
            Loading = true;
            AllPatients = new List<PatientListItem>();

            // LoadItems runs on a thread-pool thread, and the continuation goes back to the UI
            // thread before it touches the bound lists.
            await Task.Run<IEnumerable<PatientListItem>>(() =>
            {
                return LoadItems();
            }).ContinueWith(t =>
            {
                Factory.Singleton.UIHelper.RunOnUiThread(() =>
                {
                    try
                    {
                        // t.Result rethrows a failure from LoadItems, which falls into the catch
                        // below and is shown in a dialog and logged.
                        AllPatients = new List<PatientListItem>(t.Result);

                        if (!string.IsNullOrWhiteSpace(LocalSearch))
                        {
                            // Setting null and then the old text again raises two changes, so the
                            // pipeline searches the new data; the throttle merges them and only
                            // the last value is searched.
                            var search = LocalSearch;
                            LocalSearch = null;
                            LocalSearch = search;
                        }
                        else
                        {
                            if(Patients != null)
                            {
                                Patients.Clear();
                                Patients.AddRange(AllPatients);
                                UpdateAllSections();
                            }
                            
                            UpdateEmptyViewsVisibility(false);
                        }

                        Loading = false;

                        loadFinished();
                    }
                    catch (Exception ex)
                    {
                        ASUiHelper.ShowErrorDialog(ex.ToString());
                        Factory.Singleton.LogManager.AddError(ex);
                    }
                });
            });
        }

        abstract protected IEnumerable<PatientListItem> LoadItems();

        [CommandBinding(UIComponentName = "swipeContainer", Type = eEventType.Refreshed)]
        public ICommand RefreshTimelineCommand { get { return (refreshTimelineCommand = refreshTimelineCommand ?? BuildCommand(() => { onRefreshCommand(); })); } }

        [SpecificBinding(Platform = eBindingPlatform.Ios, UIComponentName = "swipeContainer", SpecificBinding = eSpecificBinding.SwipeContainerRefreshing)]
        public bool ContainerRefreshing
        {
            get { return containerRefreshing; }
            set { this.RaiseAndSetIfChanged(ref containerRefreshing, value); }
        }

        [TWPropertyBinding(Platform = eBindingPlatform.Ios, UIComponentName = "searchBar")]
        public string SearchText
        {
            get { return searchText; }
            set { this.RaiseAndSetIfChanged(ref searchText, value); }
        }

        [TWPropertyBinding(Platform = eBindingPlatform.Android, UIComponentName = "swipeContainer", PropertyNameLogic = ePropertyNameLogic.Enabled)]
        [SpecificBinding(Platform = eBindingPlatform.Ios, UIComponentName = "swipeContainer", UIComponentName2 = "rvPatients", SpecificBinding = eSpecificBinding.SwipeContainerEnabled)]
        public bool ContainerEnabled
        {
            get { return containerEnabled; }
            set { this.RaiseAndSetIfChanged(ref containerEnabled, value); }
        }
    }
}
