/*
 * Base fragment for the patient list screens, plus two variants that differ only in layout and
 * view-model type. The refresh indicator is bound to the view model from both RegisterBinding and
 * OnViewCreated, because either the view model or the inflated SwipeRefreshLayout may be ready
 * last. BindVM does nothing until both exist. Without a network version the indicator is simply
 * switched off.
 */
using System;
using System.Linq.Expressions;
using Android.OS;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using AndroidX.SwipeRefreshLayout.Widget;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Selvolia.Mobile.Common.Core;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    /// <summary>
    /// TView is the concrete fragment itself. TViewModel must derive from PatientsFragmentViewModel
    /// and have a parameterless constructor.
    /// </summary>
    public abstract class PatientListFragment<TView, TViewModel> : FragmentBase<TView, TViewModel> where TView : FragmentBase<TView, TViewModel>where TViewModel : PatientsFragmentViewModel, new()	
    {
        /// <summary>
        /// Set in OnCreateView and read by BindVM. swipeContainer below is looked up by the same
        /// id, so both fields point at the same view.
        /// </summary>
        public SwipeRefreshLayout refreshLayout;
		public RecyclerView rvPatients;
		public View pbLoading;
		public View vEmptyPlaceHolder;
		public View vEmptySearchPlaceHolder;
		public SwipeRefreshLayout swipeContainer;

        public override void OnCreate(Android.OS.Bundle savedInstanceState) {
			base.OnCreate(savedInstanceState);
        }

        public override void RegisterBinding(ViewModel<Factory, eViewKind, DatabaseManager, LogManager, Guid> _vm) {
			base.RegisterBinding(_vm);

                BindVM();
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
			// Each subclass layout must contain a view with id swipeContainer. If FindViewById
			// returns null, the colour-scheme call that follows throws.
			var view = inflater.Inflate(LayoutRessourceId, container, false);

            refreshLayout = (SwipeRefreshLayout)view.FindViewById(Resource.Id.swipeContainer);

			refreshLayout.SetColorSchemeResources(new[]{Resource.Color.as_blue});

            return view;
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
			base.OnViewCreated(view, savedInstanceState);

            BindVM();
        }

        /// <summary>
        /// Binds the VM.
        /// </summary>
        private void BindVM() {
            if (this.ViewModel == null || refreshLayout == null) {
                return;
            }

			if (SettingsHelper.HasNetworkVersion)
#pragma warning disable
            this.BuildBinding<bool>((vm) => vm.ContainerRefreshing, () =>
            {
                if (refreshLayout != null)
                {
					refreshLayout.Refreshing = this.ViewModel.ContainerRefreshing;
                }
            });
#pragma warning restore
			else refreshLayout.Refreshing = false;
        }

		/// <summary>
		/// Reads from the fragment's root View, so it can only work after OnCreateView has returned
		/// that view.
		/// </summary>
		protected override void FindFragmentViews()
        {
			rvPatients = View.FindViewById<RecyclerView>(Resource.Id.rvPatients);
			pbLoading = View.FindViewById<View>(Resource.Id.pbLoading);
			vEmptyPlaceHolder = View.FindViewById<View>(Resource.Id.vEmptyPlaceHolder);
			vEmptySearchPlaceHolder = View.FindViewById<View>(Resource.Id.vEmptySearchPlaceHolder);
			swipeContainer = View.FindViewById<SwipeRefreshLayout>(Resource.Id.swipeContainer);
        }
    }

	public class AllPatientsFragment : PatientListFragment<AllPatientsFragment, AllPatientsViewModel>
	{
		protected override int LayoutRessourceId {
			get {
				return Resource.Layout.f_all_patients;
			}
		}

		/// <summary>
		/// Parameterless factory that sets no arguments bundle.
		/// </summary>
		public static AllPatientsFragment NewInstance() {
			return new AllPatientsFragment();
		}
	}

	public class RecentPatientsFragment : PatientListFragment<RecentPatientsFragment, RecentPatientsViewModel>
	{
		protected override int LayoutRessourceId {
			get {
				return Resource.Layout.f_recent_patients;
			}
		}

		public static RecentPatientsFragment NewInstance() {
			return new RecentPatientsFragment();
		}
	}
}
