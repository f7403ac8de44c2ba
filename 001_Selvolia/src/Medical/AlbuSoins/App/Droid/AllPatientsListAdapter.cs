/*
 * Binds patient list items to rows that show a formatted full name and an avatar, and supplies
 * index text for a sticky section header and a fast-scroll bubble. Avatar paths that need the
 * image loader are fetched with size parameters appended and disk caching on; other paths are
 * resolved as drawable resources. Each created row sends taps to the item list's click handler,
 * toggles its swipe layout on long press, and sends edit or delete to the view model. Button
 * visibility is decided once per holder, and swipe is allowed only when at least one of the two
 * buttons is visible.
 */
using System;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Com.Nostra13.Universalimageloader.Core;
using Selvolia.Mobile.Common.Core;
using Selvolia.Mobile.Common.Core.Droid;
using Selvolia.Mobile.Common.Droid;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    public class AllPatientsListAdapter : BaseRecyclerViewAdapter<PatientListItem, AllPatientsViewModel>, IStickyIndexAdapter
    {
        /// <summary>
        /// Built once in the constructor with disk caching turned on, then reused for every avatar
        /// load.
        /// </summary>
        private DisplayImageOptions _options;
        /// <summary>
        /// Size whose parameters are appended to each avatar path before it is handed to the image
        /// loader.
        /// </summary>
        private UILSize _size;
        public AllPatientsListAdapter(LayoutInflater _inflater, System.Collections.IList _items, AllPatientsViewModel _vm) : base(_inflater, _items, _vm)
        {
            _options = DisplayImageOptionsHelper.GetDefaultConfig(builder =>
            {
                builder.CacheOnDisk(true);
            });
            _size = UILSize.PatientAvatarSmall();
        }

        /// <summary>
        /// Uppercased first character of the patient's full name, e.g. "dupont jean" gives "D";
        /// returns "*" when no item exists at pos.
        /// </summary>
        public string GetSectionText(int pos)
        {
            var item = GetItem(pos);
            if (item != null)
                return (char.ToUpper(item.Patient.GetFullName()[0])).ToString();
            return "*";
        }
        /// <summary>
        /// With more than 300 items and a name longer than one character, returns two characters,
        /// e.g. 500 items and "Martin" give "Ma"; otherwise one character, e.g. "M". Returns an
        /// empty string when no item exists at pos.
        /// </summary>
        public string GetFastScrollBubleText(int pos)
        {
            PatientListItem item = GetItem(pos);
            if (item != null)
            {
                string properFullName = item.Patient.GetFullName().Proper();
                if (ItemCount > 300 && properFullName.Length > 1) // Pour les gros meseeurs lettres
                {
                    return properFullName.Substring(0, 2);
                }
                else
                {
                    return properFullName[0].ToString();
                }
            }
            return "";
        }
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            base.OnBindViewHolder(holder, position);
            PatientListItem item = GetItem(position);
            if (item != null)
            {
                AllPatientsListVH vh = (AllPatientsListVH)holder;
                vh.TvName.TextFormatted = DroidPatientHelper.GetFormattedFullName(item.Patient);
                if (DroidPathHelper.RequiresUIL(item.AvatarImgPath))
                {
                    // Clearing the bitmap before the asynchronous load keeps a recycled row from
                    // showing the previous patient's avatar until the new one arrives.
                    vh.IvAvatar.SetImageBitmap(null);
                    ImageLoader.Instance.DisplayImage(DroidPathHelper.GetImageUri(DisplayImageOptionsHelper.AppendSizeParameters(item.AvatarImgPath, _size)), vh.IvAvatar, _options);
                }
                else
                {
                    // Paths that do not need the loader are resolved to a drawable resource and
                    // set directly.
                    vh.IvAvatar.SetImageResourceSafe(Resource.Drawable.Resolve(item.AvatarImgPath));
                }
            }
        }
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // Handlers are attached once per holder and read holder.AdapterPosition at click time,
            // so they follow whatever item the row is later rebound to.
            AllPatientsListVH holder = new AllPatientsListVH(Inflater.Inflate(Resource.Layout.i_patient_all, parent, false));
            holder.VClickable.Click += (sender, e) =>
            {
                (Items as IAppReactiveList).OnItemClicked(holder.AdapterPosition);
            };
            holder.VClickable.LongClick += (sender, e) =>
            {
                // The long press opens or closes the swipe only when swipe was enabled below; this
                // cast requires the row's root view to be a SwipeLayout.
                if (holder.VCell.SwipeEnabled)
                    (holder.ItemView as SwipeLayout).Toggle(true);
            };
            // Read only here, so a later change of ShowBtEdit affects only holders created
            // afterwards; binding never touches button visibility.
            if (ViewModel.ShowBtEdit)
            {
                holder.VEdit.Visibility = ViewStates.Visible;
                holder.VEdit.Click += (sender, e) =>
                {
                    PatientListItem item = GetItem(holder.AdapterPosition);
                    if (item != null)
                        ViewModel.OnEditItem(item);
                };
            }
            else
            {
                holder.VEdit.Visibility = ViewStates.Gone;
            }
            // When RestrictForAAAndDate is set, the delete button is hidden and no delete handler
            // is attached.
            if (GlobalConsts.RestrictForAAAndDate)
            {
                holder.VDelete.Visibility = ViewStates.Gone;
            }
            else
            {
                holder.VDelete.Visibility = ViewStates.Visible;
                holder.VDelete.Click += (sender, e) =>
                {
                    PatientListItem item = GetItem(holder.AdapterPosition);
                    if (item != null)
                        ViewModel.OnDeleteItem(item);
                };
            }
            // Si on a ni edit(SwipeRight) ni delete (SwipeLeft) => On bloque le swipe
            holder.VCell.SwipeEnabled = (holder.VDelete.Visibility== ViewStates.Visible || holder.VEdit.Visibility == ViewStates.Visible);
            return holder;
        }
    }
    /// <summary>
    /// Caches the views of one i_patient_all row so binding does not look them up again.
    /// </summary>
    public class AllPatientsListVH : RecyclerView.ViewHolder
    {
        public TextView TvName { get; set; }
        public ImageView IvAvatar { get; set; }
        public View VClickable { get; set; }
        public View VEdit { get; set; }
        public View VDelete { get; set; }
        public SwipeLayout VCell { get; set; }

        public AllPatientsListVH(View itemView) : base(itemView)
        {
            TvName = itemView.FindViewById<TextView>(Resource.Id.fullName);
            IvAvatar = itemView.FindViewById<ImageView>(Resource.Id.ivwAvatar);
            VClickable = itemView.FindViewById(Resource.Id.flPatient);
            // ItemView is the view passed to the base constructor, so these lookups search the
            // same row as itemView.
            VEdit = ItemView.FindViewById(Resource.Id.patientEditButton);
            VDelete = ItemView.FindViewById(Resource.Id.patientDeleteButton);
            VCell = itemView.FindViewById<SwipeLayout>(Resource.Id.flCell);
        }
    }
}
