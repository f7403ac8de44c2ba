namespace Selvolia.Medical.AlbuSoins.App
{
    using Selvolia.Medical.AlbuSoinsV2.Objects;
    using Selvolia.Mobile.Common.Core;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>Represents the ViewModel class for the 'AllPatients Fragment'.</summary>
    [Newtonsoft.Json.JsonObject(MemberSerialization = Newtonsoft.Json.MemberSerialization.OptIn)]
    public class AllPatientsViewModel : PatientsFragmentViewModel
    {
        /// <summary>Gets the screen title.</summary>
        public override string ScreenTitle => string.Empty;

        /// <summary>
        /// Initializes a new instance of the <see cref="AllPatientsViewModel"/> class.
        /// </summary>
        public AllPatientsViewModel() : base() { }

        /// <summary>
        /// Initializes a new instance of the AllPatientsViewModel class and sets its action fields.
        /// </summary>
        /// <param name="_openTimeline">Will be set as OpenTimeLine.</param>
        /// <param name="_editPatient">Will be set as EditPatient.</param>
        /// <param name="_removePatient">Will be set as RemovePatient.</param>
        /// <param name="_loadFinished">Will be set as LoadFinished.</param>
        /// <param name="_onRefreshCommand">Will be set as OnRefreshCommand.</param>
        /// <param name="_showBtEdit">indicates if the button edit must be shown.</param>
        public AllPatientsViewModel(
            Action<Guid> _openTimeline,
            Action<Guid> _editPatient,
            Action<Guid> _removePatient,
            Action _loadFinished,
            Action _onRefreshCommand,
            bool _showBtEdit) :
            base(
                _openTimeline,
                _editPatient,
                _removePatient,
                _loadFinished,
                _onRefreshCommand,
                _showBtEdit) =>
            /* Initializers */
            AddInitiator<PatientsListViewModel>(null);

        /// <summary>
        /// Loads the items of the list.
        /// </summary>
        /// <returns>The list loaded.</returns>
        protected override IEnumerable<PatientListItem> LoadItems()
        {
            // Rebuilt from the local database on every load; no server call is made here.
            var _list = new List<PatientListItem>();

            #region Local

            // The list holds the sample patient too.
            foreach (var _patient in Factory.DatabaseManager.GetPatients(_includeSamplePatient: true))
            {
                _list.Add(new PatientListItem(_patient));
            }
            #endregion

            // Sorted by full name with the default string comparer, so patients with the same full
            // name keep no set order; an empty database gives an empty list.
            return _list.OrderBy(p => p.Patient.GetFullName()).ToList();
        }
    }
}
