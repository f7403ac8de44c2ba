/*
 * Binds patient rows in a sharing list for a RecyclerView: each row shows the formatted full name,
 * a check icon matching the item's Selected flag, and an avatar that is either fetched with
 * Universal Image Loader or taken from a drawable resource. It also gives sticky-index consumers a
 * section letter and fast-scroll bubble text per position. Row clicks are passed on to the item
 * list through IAppReactiveList; the adapter itself never changes selection.
 */
using System;
using System.Collections;
using Android.Graphics;
using Android.Views;
using Android.Widget;

using Com.Nostra13.Universalimageloader.Core;

using Selvolia.Mobile.Common.Core;
using Selvolia.Mobile.Common.Core.Droid;
using Selvolia.Mobile.Common.Droid;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
	/// <summary>
	/// Adapter pour la liste du partage des patients.
	/// </summary>
	public class SharePatientsListAdapter : BaseRecyclerViewAdapter<CheckablePatientListItem, ViewModel>, IStickyIndexAdapter
	{
        DisplayImageOptions _options;
        UILSize _size;

		/// <summary>
		/// Constructeur.
		/// </summary>
		/// <param name="_inflater">Inflater.</param>
		/// <param name="_items">Liste des éléments (de <see cref="CheckablePatientListItem"/>) affichés par l'adapter.</param>
		/// <param name="_vm">Reference du ViewModel.</param>
        public SharePatientsListAdapter(LayoutInflater _inflater, IList _items, ViewModel _vm) : base(_inflater, _items, _vm)
		{
            // One set of loader options with disk caching, shared by every avatar this adapter
            // loads.
            _options = DisplayImageOptionsHelper.GetDefaultConfig(builder => builder.CacheOnDisk(true));
            // Small patient-avatar size, appended to each loaded path so the requested image
            // matches the row.
            _size = UILSize.PatientAvatarSmall();
        }

		/// <inheritdoc />
		public string GetSectionText(int pos)
		{
			// A null or non-matching item yields "*"; otherwise the first letter of the full name
			// is uppercased, e.g. "dupont" gives "D".
			if (GetItem(pos) is CheckablePatientListItem item)
				return Char.ToUpper(item.Patient.GetFullName()[0]).ToString();
            else
				return "*";
		}

		/// <inheritdoc />
		public string GetFastScrollBubleText(int pos)
		{
			if (GetItem(pos) is CheckablePatientListItem item)
			{
				string name = item.Patient.GetFullName().Proper();
				// Long lists get a two-letter bubble for finer scrolling: with 301 items "Dupont"
				// gives "Du", with 300 or fewer just "D".
				if (ItemCount > 300 && name.Length > 1)
					return name.Substring(0, 2);
				else
					return name[0].ToString();
			}
            else
                return "";
		}

		/// <inheritdoc />
		public override void OnBindViewHolder(AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder holder, int position)
		{
			base.OnBindViewHolder(holder, position);

			CheckablePatientListItem item = GetItem(position);
            if (item != null)
            {
                SharePatientsListVH vh = (SharePatientsListVH) holder;

                vh.TvName.TextFormatted = item.Patient.GetFormattedFullName();

                vh.IvCheck.SetImageResourceSafe(item.Selected ? Resource.Drawable.ic_action_done_selected : Resource.Drawable.ic_action_done);
                if (DroidPathHelper.RequiresUIL(item.AvatarImgPath))
                {
                    // The Tag keeps the last path requested for this view, so rebinding the same
                    // patient does not restart the load.
                    if ((vh.IvAvatar.Tag == null) || ((string)vh.IvAvatar.Tag != item.AvatarImgPath))
                    {
                        // Clearing first keeps a recycled view from showing the previous patient's
                        // avatar while the new one loads.
                        vh.IvAvatar.SetImageBitmap(null);
                        vh.IvAvatar.Tag = item.AvatarImgPath;
                        ImageLoader.Instance.DisplayImage(DroidPathHelper.GetImageUri(DisplayImageOptionsHelper.AppendSizeParameters(item.AvatarImgPath, _size)), vh.IvAvatar, _options);
                    }
                }
                else
                {
                    // Resource avatars clear the Tag, so if this view is later reused for an
                    // image-loader avatar, that avatar is loaded again.
                    vh.IvAvatar.Tag = null;
                    vh.IvAvatar.SetImageResourceSafe(Resource.Drawable.Resolve(item.AvatarImgPath));
                }
            }
		}

		/// <inheritdoc />
		public override AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
		{
			View view = Inflater.Inflate(Resource.Layout.i_share_patient, parent, false);

			SharePatientsListVH vh = new SharePatientsListVH(view);

			// AdapterPosition is read when the click happens, so it reflects the row's current
			// place rather than its place at creation.
			vh.VClickable.Click += (sender, e) =>
			{
				(Items as IAppReactiveList).OnItemClicked(vh.AdapterPosition);
			};

			return vh;
		}
	}

    /// <summary>
    /// Classe du type de cellule (ViewHolder).
    /// </summary>
    public class SharePatientsListVH : AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder
    {
        public TextView TvName { get; set; }

        public View VClickable { get; set; }

        public ImageView IvAvatar { get; set; }

        public ImageView IvCheck { get; set; }

        public SharePatientsListVH(View itemView) : base(itemView)
        {
            TvName = itemView.FindViewById<TextView>(Resource.Id.fullName);
            IvAvatar = itemView.FindViewById<ImageView>(Resource.Id.ivwAvatar);
            VClickable = itemView.FindViewById<View>(Resource.Id.flSharePatient);
            IvCheck = itemView.FindViewById<ImageView>(Resource.Id.ivwCheck);
        }
    }
}
