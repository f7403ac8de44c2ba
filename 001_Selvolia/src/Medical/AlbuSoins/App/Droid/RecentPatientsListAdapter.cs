/*
 * Shows recently seen patients grouped under section headers. Each patient row shows the name, the
 * time of the latest event and an avatar, plus edit and delete buttons revealed by swiping.
 * GetItemViewType maps section items to type 0 and content items to type 1, OnCreateViewHolder
 * builds the matching holder and wires its buttons once, and OnBindViewHolder fills it in.
 * IsSticky reuses the same type test so section rows stick at the top.
 */
using Android.Content.PM;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Com.Nostra13.Universalimageloader.Core;
using Java.Util;
using Selvolia.Mobile.Common.Core;
using Selvolia.Mobile.Common.Core.Droid;
using Selvolia.Mobile.Common.Droid;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    public class RecentPatientsListAdapter : BaseRecyclerViewAdapter<PatientListItem, RecentPatientsViewModel>, IStickyHeaderHandler
    {
        /// <summary>
        /// Image-loader options with disk caching and the small avatar size are built once in the
        /// constructor and shared by every bind.
        /// </summary>
        private DisplayImageOptions _options;
        private UILSize _size;

        public RecentPatientsListAdapter(LayoutInflater _inflater, System.Collections.IList _items, RecentPatientsViewModel _vm) : base(_inflater, _items, _vm)
        {
            _options = DisplayImageOptionsHelper.GetDefaultConfig(builder =>
            {
                builder.CacheOnDisk(true);
            });

            _size = UILSize.PatientAvatarSmall();
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            base.OnBindViewHolder(holder, position);

            var item = this.GetItem(position);
            if (item != null)
            {
                // Section holders only need the section text; every other holder is assumed to be
                // RecentPatientsListVH.
                if (holder is TimelineSectionVH)
                {
                    var viewHolder = ((holder as TimelineSectionVH))!;
                    viewHolder.TvSection.Text = item.SectionText;
                }
                else
                {
                    var vh = ((RecentPatientsListVH)holder)!;
                    vh.TvName.TextFormatted = DroidPatientHelper.GetFormattedFullName(item.Patient);
                    // Formats the time as hours, a literal h, then minutes, so 14:07 becomes
                    // "14h07"; the date part is dropped.
                    vh.TvDate.Text = item.LatestEventDate.ToString("HH") + "h" + item.LatestEventDate.ToString("mm");

                    // Paths for which RequiresUIL is true load asynchronously through ImageLoader
                    // with the small size appended; the rest resolve to a drawable resource.
                    if (DroidPathHelper.RequiresUIL(item.AvatarImgPath))
                    {
                        // Clearing the bitmap first stops a recycled row from showing the previous
                        // patient's avatar until the load finishes.
                        vh.IvAvatar.SetImageBitmap(null);
                        ImageLoader.Instance.DisplayImage(DroidPathHelper.GetImageUri(item.AvatarImgPath.AppendSizeParameters(_size)), vh.IvAvatar, _options);
                    }
                    else
                    {
                        vh.IvAvatar.SetImageResourceSafe(Resource.Drawable.Resolve(item.AvatarImgPath));
                    }
                }
            }
        }

        public override int GetItemViewType(int position)
        {
            var item = this.GetItem(position);
            if (item != null)
            {
                // A missing item defaults to 1, the content type.
                return item.IsContent ? 1 : 0;
            }

            return 1;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            if (viewType == 0)
            {
                var view1 = Inflater.Inflate(Resource.Layout.i_timeline_section, parent, false);
                return new TimelineSectionVH(view1);
            }
            else
            {
                if (viewType == 1)
                {
                    var view = Inflater.Inflate(Resource.Layout.i_patient_recent, parent, false);
                    var vh = new RecentPatientsListVH(view);

                    vh.VClickable.Click += (sender, e) =>
                    {
                        (this.Items as IAppReactiveList)!.OnItemClicked(vh.AdapterPosition);
                    };

                    vh.VClickable.LongClick += (sender, e) =>
                    {
                        // Long press only toggles the swipe when the cell has a visible button to
                        // reveal.
                        if(vh.VCell.SwipeEnabled)
                            (vh.ItemView as SwipeLayout)!.Toggle();
                    };

                    // ShowBtEdit is read once per holder here, so its edit button's visibility and
                    // handler stay fixed even if the flag later changes.
                    if (ViewModel.ShowBtEdit)
                    {
                        vh.VEdit.Visibility = ViewStates.Visible;
                        vh.VEdit.Click += (sender, e) => {
                            var item = this.GetItem(vh.AdapterPosition);
                            if (item != null)
                            {
                                ViewModel.OnEditItem(item);
                            }
                        };
                    }
                    else 
                    {
                        vh.VEdit.Visibility = ViewStates.Gone;
                    }

                    // When RestrictForAAAndDate is set, the delete button is hidden and no delete
                    // handler is attached.
                    if (GlobalConsts.RestrictForAAAndDate)
                        vh.VDelete.Visibility = ViewStates.Gone;
                    else
                    {
                        vh.VDelete.Visibility = ViewStates.Visible;
                        vh.VDelete.Click += (sender, e) =>
                        {
                            var item = this.GetItem(vh.AdapterPosition);
                            if (item != null)
                            {
                                ViewModel.OnDeleteItem(item);
                            }
                        };
                    }

                    // Swiping is enabled only if the edit or delete button is visible; with edit
                    // hidden and deletion restricted, the row cannot swipe.
                    vh.VCell.SwipeEnabled = (vh.VEdit.Visibility == ViewStates.Visible || vh.VDelete.Visibility == ViewStates.Visible);
                    return vh;
                }
                // Any view type other than 0 or 1 returns null; GetItemViewType only produces
                // these two.
                return null;
            }
        }

        public bool IsSticky(int pos)
        {
            return GetItemViewType(pos) == 0;
        }
    }

    public class RecentPatientsListVH : RecyclerView.ViewHolder
    {
        public TextView TvName { get; set; }
        public TextView TvDate { get; set; }

        public ImageView IvAvatar { get; set; }

        public View VClickable { get; set; }

        public View VEdit { get; set; }
        public View VDelete { get; set; }

        public SwipeLayout VCell { get; set; }

        public RecentPatientsListVH(View itemView) : base(itemView)
        {
            TvName = itemView.FindViewById<TextView>(Resource.Id.fullName)!;
            TvDate = itemView.FindViewById<TextView>(Resource.Id.latestEvent)!;
            IvAvatar = itemView.FindViewById<ImageView>(Resource.Id.ivwAvatar)!;
            VClickable = itemView.FindViewById(Resource.Id.flPatient)!;
            VEdit = ItemView.FindViewById(Resource.Id.patientEditButton)!;
            VDelete = ItemView.FindViewById(Resource.Id.patientDeleteButton)!;
            VCell = itemView.FindViewById<SwipeLayout>(Resource.Id.flCell)!;
        }
    }
}
