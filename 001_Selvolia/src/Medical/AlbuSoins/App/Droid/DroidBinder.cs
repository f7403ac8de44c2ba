/*
 * Tells the shared binder how this app's lists are drawn. It resolves resource names to Android
 * ids and picks a RecyclerView adapter and layout manager from the item type, and sometimes from
 * the view-model type. It also builds image options for patient avatars. Each override handles its
 * own special cases first and passes every other case to the base class. Adapter and layout
 * choices must agree: a list that gets the sticky layout manager needs an adapter implementing
 * IStickyHeaderHandler.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.Fragment.App;
using Selvolia.Mobile.Common.Core.Droid;
using AndroidX.RecyclerView.Widget;
using Com.Nostra13.Universalimageloader.Core;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Selvolia.Mobile.Common.Droid;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    public class DroidBinder : Selvolia.Mobile.Common.Core.Droid.DroidBinder<Factory, eViewKind, DatabaseManager, LogManager, Guid>
    {
        public DroidBinder(Factory _factory) :
            base(_factory)
        {
        }

        /// <summary>
        /// Maps a component name to its generated view id through Resource.Id.Resolve; the drawable
        /// variant below does the same for images.
        /// </summary>
        protected override int ResolveId(string _uiComponentName) => Resource.Id.Resolve(_uiComponentName);

        protected override int ResolveDrawable(string _uiComponentName) => Resource.Drawable.Resolve(_uiComponentName);

        /// <summary>
        /// These ids point at views in this app's layouts that the base binder needs for fast
        /// scrolling, the sticky index and the scroll hider.
        /// </summary>
        protected override int FastScrollerId => Resource.Id.fast_scroller;

        protected override int StickyIndexContainerId => Resource.Id.sticky_index_container;

        protected override int ScrollHiderId => Resource.Id.vScrollHider;

        /// <summary>
        /// Drop-down lists show their items with the plain spinner adapter.
        /// </summary>
        protected override Type GetDropDownListAdapterType(Type itemType, Type vmType) => typeof(BaseSpinnerAdapter);

        /// <summary>
        /// Treatment lists report that their size can change; every other item type keeps the base
        /// default.
        /// </summary>
        protected override bool GetHasFixedSize(Type itemType)
        {
            if (itemType == typeof(TreatmentItem))
                return false;
            return base.GetHasFixedSize(itemType);
        }

        /// <summary>
        /// Smooth fast scroll is on for checkable patient lists and for SeePatientItem lists in any
        /// view model except RecentPatientsViewModel. For example, SeePatientItem shown by
        /// RecentPatientsViewModel falls through to the base.
        /// </summary>
        protected override bool SmoothFastScrollEnabled(Type itemType, Type vmType)
        {
            if ((itemType == typeof(SeePatientItem) && vmType != typeof(RecentPatientsViewModel)) ||
                (itemType == typeof(CheckablePatientListItem)))
                return true;
            return base.SmoothFastScrollEnabled(itemType, vmType);
        }

        /// <summary>
        /// Checks run in order and the first match wins. PatientListItem only gets an adapter here
        /// for the all-patients and recent-patients view models; other view models go to the base.
        /// AddElementSoinItem, AddElementConstanteItem and SequenceItem all share
        /// AddElementDeletableAdapter.
        /// </summary>
        protected override Type GetRecyclerAdapter(Type itemType, Type vmType)
        {
            if (itemType == typeof(SuiviPlaiesItem))
                return typeof(SuiviPlaiesAdapter);

            if (itemType == typeof(SuiviPlaiesStateItem))
                return typeof(SuiviPlaiesStateAdapter);

            if (itemType == typeof(Selvolia.Mobile.Common.Core.PhotoItem))
                return typeof(PhotoPickerAdapter);

            if (itemType == typeof(PatientListItem) && vmType == typeof(AllPatientsViewModel))
                return typeof(AllPatientsListAdapter);

            if (itemType == typeof(PatientListItem) && vmType == typeof(RecentPatientsViewModel))
                return typeof(RecentPatientsListAdapter);

            // Export selection and sequence recap get their own adapters; any other view model
            // showing timeline items gets the plain TimelineAdapter.
            if (itemType == typeof(TimelineItem))
            {
                if (vmType == typeof(ExportTimelineSelectionViewModel))
                    return typeof(ExportTimelineSelectionAdapter);
                if (vmType == typeof(SequenceRecapViewModel))
                    return typeof(SequenceRecapAdapter);
                return typeof(TimelineAdapter);
            }

            if (itemType == typeof(SelectChartItem))
                return typeof(SelectChartAdapter);

            if (itemType == typeof(CheckablePatientListItem))
                return typeof(SharePatientsListAdapter);

            if (itemType == typeof(TreatmentItem))
                return typeof(TreatmentsAdapter);

            if (itemType == typeof(AddElementSoinItem))
                return typeof(AddElementDeletableAdapter);

            if (itemType == typeof(AddElementConstanteItem))
                return typeof(AddElementDeletableAdapter);

            if (itemType == typeof(DisplayLogsItem))
                return typeof(DisplayLogsAdapter);

            if (itemType == typeof(SeePatientItem))
                return typeof(SeePatientAdapter);

            if (itemType == typeof(AddElementItem))
                return typeof(AddElementAdapter);

            if (itemType == typeof(SuiviPlaiesEnumItem))
                return typeof(SuiviPlaiesEnumAdapter);

            if (itemType == typeof(Selvolia.Mobile.Common.Core.ReportItem))
                return typeof(ReportAdapter);

            if (itemType == typeof(SequenceItem))
                return typeof(AddElementDeletableAdapter);

            if (itemType == typeof(CabinetListItem))
                return typeof(CabinetsAdapter);

            return base.GetRecyclerAdapter(itemType, vmType);
        }

        protected override void SetLayoutManager(Type itemType, Type vmType, RecyclerView recyclerView, Activity activity, RecyclerView.Adapter adapter)
        {
            // Timeline lists and recent patient lists use sticky section headers. If the adapter
            // chosen for them does not implement IStickyHeaderHandler, this throws
            // ArgumentException.
            if (itemType == typeof(TimelineItem) || (itemType == typeof(PatientListItem) && vmType == typeof(RecentPatientsViewModel)))
            {
                if (!(adapter is Selvolia.Mobile.Common.Droid.IStickyHeaderHandler))
                    throw new ArgumentException("Pour avoir des sections, l'adapteur doit implémenter IStickyHeaderHandler");
                recyclerView.SetLayoutManager(new Selvolia.Mobile.Common.Droid.StickyLayoutManager(activity, adapter as Selvolia.Mobile.Common.Droid.IStickyHeaderHandler));
            }
            else if (itemType == typeof(Selvolia.Mobile.Common.Core.PhotoItem))
            {
                // Shows photos in a staggered grid of three spans; 1 is the vertical orientation.
                recyclerView.SetLayoutManager(new AndroidX.RecyclerView.Widget.StaggeredGridLayoutManager(3, 1));
            }
            else
                base.SetLayoutManager(itemType, vmType, recyclerView, activity, adapter);
        }

        /// <summary>
        /// Returns options only for a URL shown in one of the three patient avatar targets; every
        /// other case returns null. resource is passed by ref because size parameters are added to
        /// it, and the caller gets the changed URL back.
        /// </summary>
        protected override DisplayImageOptions GetDisplayImageOptions(ref string resource, string target)
        {
            if (Selvolia.Mobile.Common.Core.StringHelper.IsUrl(resource))
            {
                if (target == "PatientAvatarBig" || target == "PatientAvatarMedium" || target == "PatientAvatarSmall")
                {
                    // Small and medium match by name; any other avatar target, which can only be
                    // PatientAvatarBig here, gets the big size.
                    Selvolia.Mobile.Common.Core.Droid.UILSize uilSize = null;
                    if (target == "PatientAvatarSmall")
                    {
                        uilSize = Selvolia.Mobile.Common.Core.Droid.UILSize.PatientAvatarSmall();
                    }
                    else if (target == "PatientAvatarMedium")
                    {
                        uilSize = Selvolia.Mobile.Common.Core.Droid.UILSize.PatientAvatarMedium();
                    }
                    else
                    {
                        uilSize = Selvolia.Mobile.Common.Core.Droid.UILSize.PatientAvatarBig();
                    }
                    // The size must be added before the cache lookup below, because cache keys are
                    // built from the final URL.
                    resource = DisplayImageOptionsHelper.AppendSizeParameters(resource, uilSize);

                    // fadeInDisplayer is true only when the lookup returns null. Otherwise a
                    // SimpleBitmapDisplayer replaces the displayer from the default config.
                    bool fadeInDisplayer = Com.Nostra13.Universalimageloader.Utils.MemoryCacheUtils.FindCacheKeysForImageUri(resource, ImageLoader.Instance.MemoryCache) == null;
                    return DisplayImageOptionsHelper.GetDefaultConfig((builder) =>
                    {
                        builder.CacheOnDisk(true);
                        builder.DelayBeforeLoading(0);
                        if (!fadeInDisplayer)
                            builder.Displayer(new Com.Nostra13.Universalimageloader.Core.Display.SimpleBitmapDisplayer());
                    });
                }
            }
            return null;
        }

        protected override bool HideScrollHider(System.Collections.IList _items, int _itemsCount, Type _itemType)
        {
            // The scroll hider is hidden only for a timeline whose first item is a pinned section.
            // The count check keeps _items[0] from being read on an empty list.
            return _itemType == typeof(TimelineItem) && _itemsCount > 0 && ((TimelineItem)_items[0]).IsPinSection;
        }
       
    }
}
