/*
 * Drives a patient list with a checkbox per patient, a debounced name search, a check-all toggle
 * and placeholders for an empty list, leaving it to subclasses to supply the patients and the
 * empty-list message. Init builds the bound Items list and the search pipeline, then starts
 * LoadAsync, which loads patients on a background task and fills Items on the UI thread. Selection
 * is kept by patient id in SelectedPatients, apart from the items. BuildCheckableList uses those
 * ids to re-mark items whenever the list is rebuilt by loading or searching. AllPatients holds the
 * full loaded set, and searches filter it in memory.
 */
using System;
using ReactiveUI;
using System.Collections.Generic;
using System.Linq;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using System.Threading.Tasks;
using Selvolia.Mobile.Common.Core;
using System.Reactive.Linq;
using Selvolia.Medical.AlbuSoinsV2;
using I18NPortable;
using System.Reactive;
using Newtonsoft.Json;

namespace Selvolia.Medical.AlbuSoins.App
{
    [JsonObject(MemberSerialization.OptIn)]
    public abstract class CheckPatientListViewModel : ShareablePatientViewModel
    {
        private bool loading;
        /// <summary>
        /// Ids of checked patients; the item click handler, CheckAllClick and BuildCheckableList
        /// all read or change this list, so selection survives searches that rebuild Items.
        /// </summary>
        private List<Guid> selectedPatients;
        private List<Patient> allPatients;
        private bool showEmptyPlaceHolder;
        private bool showEmptySearchPlaceHolder;
        /// <summary>
        /// Its value is compared against the translated "checkAll" text in CheckAllClick to choose
        /// whether to check or uncheck.
        /// </summary>
        private string checkAllText = null;
        private string searchString;

        protected abstract IEnumerable<Patient> LoadPatients();
        protected abstract string EmptyMessage { get; }

        public CheckPatientListViewModel()
        {
            selectedPatients = new List<Guid>();

            // Init is registered as the initiator callback for both ShareReceivePatientViewModel
            // and PatientsListViewModel.
            this.AddInitiator<ShareReceivePatientViewModel>(vm =>
            {
                Init();
            });

            this.AddInitiator<PatientsListViewModel>(vm =>
            {
                Init();
            });
        }

        /// <summary>
        /// Must run before Items, AllPatients or the search are used, since all three are created
        /// here.
        /// </summary>
        protected void Init()
        {
            CheckAllText = "checkAll".Translate();
            // An empty list until BuildItems replaces it, so counts and searches that run before
            // loading ends see zero patients.
            AllPatients = new List<Patient>();

            Items = Factory.Singleton.Binder.BuildReactiveList<CheckablePatientListItem>(new List<CheckablePatientListItem>(), item =>
            {
                // Tapping an item flips its Selected flag, refreshes only that row and keeps
                // SelectedPatients in step by adding or removing its id.
                if (item.Selected)
                {
                    item.Selected = false;
                    Items.Refresh(item);
                    SelectedPatients.Remove(item.Patient.PatientId);
                }
                else
                {
                    item.Selected = true;
                    Items.Refresh(item);
                    SelectedPatients.Add(item.Patient.PatientId);
                }
                // With 3 loaded patients, checking the third brings both counts to 3, so the
                // button turns to "uncheckAll"; unchecking any one turns it back.
                if (AllPatients.Count() == SelectedPatients.Count())
                {
                    CheckAllText = "uncheckAll".Translate();
                }
                else
                {
                    CheckAllText = "checkAll".Translate();
                }
            });

            // WhenAnyValue emits the current value at once, and Skip(1) drops it, so only real
            // edits start a search.
            var input = this
                .WhenAnyValue(vm => vm.SearchString)
                .Skip(1)
                .ObserveOn(RxApp.MainThreadScheduler)
                .Do(_ =>
                {
                    // Each edit shows the spinner, hides both placeholders and empties the list at
                    // once, before the debounce.
                    Loading = true;
                    UpdateEmptyViewsVisibility(true);
                    Items.Clear();
                })
                .Throttle(TimeSpan.FromMilliseconds(500))
                .Select((args) => SearchString);

            // Wraps DoSearch so that each call runs asynchronously and yields one result.
            var search = Observable.ToAsync<string, IEnumerable<CheckablePatientListItem>>(DoSearch);

            input
                .SelectMany(searchTerm => search(searchTerm).TakeUntil(input), (searchTerm, result) => result)
                .ObserveOn(RxApp.MainThreadScheduler)
                .Subscribe(result =>
                {
                    Items.AddRange(result);
                    Loading = false;
                    UpdateEmptyViewsVisibility();
                });

            LoadAsync();
        }

        /// <summary>
        /// The patient load runs on a background task; everything after it is moved to the UI
        /// thread because it changes bound properties.
        /// </summary>
        protected async void LoadAsync()
        {
            Loading = true;

            await Task.Run(() => BuildItems()).ContinueWith(t =>
            {
                Factory.Singleton.UIHelper.RunOnUiThread(() =>
                {
                    try
                    {
                        // RaiseAndSetIfChanged raises only on a real change, so the term is
                        // cleared and then restored to make the search pipeline fire again against
                        // the newly loaded AllPatients.
                        if (!String.IsNullOrWhiteSpace(SearchString))
                        {
                            string searchString = SearchString;
                            SearchString = null;
                            SearchString = searchString;
                        }
                        else
                        {
                            // If BuildItems threw, t.Result rethrows here and the catch logs the
                            // error and shows it in a dialog; LoadFinished is then skipped.
                            Items.AddRange(t.Result);
                            UpdateEmptyViewsVisibility();
                        }

                        Loading = false;

                        LoadFinished();
                    }
                    catch (Exception e)
                    {
                        Factory.Singleton.LogManager.AddError(e);
                        ASUiHelper.ShowErrorDialog(e.ToString());
                    }
                });
            });
        }

        /// <summary>
        /// With hide true, both placeholders are hidden. Otherwise, with no patients at all, the
        /// search placeholder shows if a term is set and the plain one if not. With 10 patients and
        /// a search that matches none, only the search placeholder shows.
        /// </summary>
        private void UpdateEmptyViewsVisibility(bool hide = false)
        {
            if (Items.Count == 0 && AllPatients.Count == 0)
            {
                ShowEmptySearchPlaceHolder = !hide && !string.IsNullOrEmpty(SearchString);
                ShowEmptyPlaceHolder = !hide && !ShowEmptySearchPlaceHolder;
            }
            else
            {
                ShowEmptyPlaceHolder = false;
                ShowEmptySearchPlaceHolder = !hide && Items.Count == 0;
            }
        }

        [OWPropertyBinding(PropertyNameLogic = ePropertyNameLogic.Visible, UIComponentName = "pbLoading")]
        public bool Loading
        {
            get { return loading; }
            set { this.RaiseAndSetIfChanged(ref loading, value); }
        }

        protected List<Guid> SelectedPatients
        {
            get { return selectedPatients; }
        }

        protected List<Patient> AllPatients
        {
            get { return allPatients; }
            set { allPatients = value; }
        }

        /// <summary>
        /// Runs on the background task from LoadAsync; it stores the full set in AllPatients for
        /// later searches and check-all.
        /// </summary>
        private IEnumerable<CheckablePatientListItem> BuildItems()
        {
            AllPatients = LoadPatients().ToList();
            return BuildCheckableList(AllPatients);
        }

        /// <summary>
        /// Each patient becomes an item that is pre-checked if its id is in SelectedPatients; the
        /// result is sorted by full name.
        /// </summary>
        private IEnumerable<CheckablePatientListItem> BuildCheckableList(IEnumerable<Patient> _patientList)
        {
            List<CheckablePatientListItem> itemList = new List<CheckablePatientListItem>();

            foreach (Patient p in _patientList)
            {
                bool isSelected = SelectedPatients.Contains(p.PatientId);
                itemList.Add(new CheckablePatientListItem(p, isSelected));
            }
            itemList = itemList.OrderBy(p => p.Patient.GetFullName()).ToList();

            return itemList;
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
        /// Exposes the subclass's EmptyMessage to the bound placeholder text.
        /// </summary>
        [OTPropertyBinding(Platform = eBindingPlatform.Android, UIComponentName = "vEmptyPlaceHolderMessage")]
        public string EmptyMessageBind
        {
            get { return EmptyMessage; }
        }

        [ListBinding(UIComponentName = "rvPatient")]
        public AppReactiveList<CheckablePatientListItem> Items { get; set; }

        /// <summary>
        /// Hook for subclasses, called on the UI thread once the first load has filled the list.
        /// </summary>
        protected virtual void LoadFinished()
        {
        }

        public string CheckAllText
        {
            get
            {
                return checkAllText;
            }

            set
            {
                this.RaiseAndSetIfChanged(ref checkAllText, value);
            }
        }

        /// <summary>
        /// Does nothing before patients exist; the direction comes from the current button text.
        /// </summary>
        public void CheckAllClick()
        {
            if (allPatients == null)
            {
                return;
            }

            if (CheckAllText.Equals("checkAll".Translate()))
            {
                Items.ForEach(i => i.Selected = true);
                // Selects every loaded patient, including those hidden by the current search,
                // since it reads allPatients and not Items.
                selectedPatients = allPatients.Select(p => p.PatientId).ToList();
            }
            else
            {
                Items.ForEach(i => i.Selected = false);
                selectedPatients.Clear();
            }
            Items.UpdateAllItemsData();

            // The label is worked out from the resulting count, so checking all with zero patients
            // loaded leaves it at "checkAll".
            CheckAllText = selectedPatients.Count == 0 ? "checkAll".Translate() : "uncheckAll".Translate();
        }

        [TWPropertyBinding(Platform = eBindingPlatform.Ios, UIComponentName = "searchBar")]
        public string SearchString
        {
            get { return searchString; }

            set
            {
                // An empty string is ignored while the field is still null, so a search bar that
                // reports "" at start does not fire a search; once any value has been stored, ""
                // is accepted.
                if (searchString != null || value != "" )
                {
                    this.RaiseAndSetIfChanged(ref searchString, value);
                }
            }
        }

        /// <summary>
        /// A blank or whitespace term returns every patient; otherwise the term is trimmed and
        /// matched case-insensitively as a substring of the full name, so "  dup " matches "Dupont
        /// Marie".
        /// </summary>
        private IEnumerable<CheckablePatientListItem> DoSearch(string _searchedText)
        {
            if (string.IsNullOrWhiteSpace(_searchedText))
            {
                return BuildCheckableList(AllPatients);
            }
            else
            {
                var trimmedSearch = _searchedText.Trim();
                return BuildCheckableList(AllPatients.Where(x => x.GetFullName().Contains(trimmedSearch, StringComparison.OrdinalIgnoreCase)));
            }
        }
    }
}
