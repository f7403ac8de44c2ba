using System;
using System.Collections;

using Android.Animation;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Com.Nostra13.Universalimageloader.Core;

using I18NPortable;

using Selvolia.Mobile.Common.Core;
using Selvolia.Mobile.Common.Core.Droid;
using Selvolia.Mobile.Common.Droid;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    /// <summary>
    /// Adapter personnalisé pour les timilines.
    /// </summary>
    /// <typeparam name="TVm">Type du viewModel à utiliser</typeparam>
    public abstract class TimelineAdapter<TVm> : BaseRecyclerViewAdapter<TimelineItem, TVm>, IStickyIndexAdapter, IStickyHeaderHandler
    {
        /// <summary>
        /// Built once in the constructor and shared by every row bind, so each photo load uses the
        /// same disk-cached options.
        /// </summary>
        private DisplayImageOptions _options;
        private UILSize _size;

        /// <summary>
        /// Constructeur.
        /// </summary>
        /// <param name="_inflater">Inflater.</param>
        /// <param name="_items">Liste des éléments (de <see cref="TimelineItem"/>) affichés par l'adapter.</param>
        /// <param name="_vm">Reference du ViewModel.</param>
        public TimelineAdapter(LayoutInflater _inflater, IList _items, TVm _vm) : base(_inflater, _items, _vm)
        {
            // Disk caching is turned on here on top of the default config, so a timeline photo
            // scrolled back into view can be reloaded without fetching it again.
            _options = DisplayImageOptionsHelper.GetDefaultConfig(builder => builder.CacheOnDisk(true));
            _size = UILSize.TimelinePhotoSize();
        }

        /// <inheritdoc />
        public string GetSectionText(int _pos)
        {
            // The section index text is always empty here; the fast-scroll bubble comes from
            // GetFastScrollBubleText instead.
            return "";
        }

        /// <inheritdoc />
        public string GetFastScrollBubleText(int _pos)
        {
            // The section title is padded with one space on each side, so "Matin" becomes " Matin
            // ". Positions with no item give an empty bubble.
            if (GetItem(_pos) is TimelineItem item)
                return " " + item.SectionTitle + " ";
            else
                return "";
        }

        /// <inheritdoc />
        public bool IsSticky(int pos)
        {
            // Only section items stay sticky. A position with no item is never sticky, so a header
            // is never pinned for a missing row.
            if (GetItem(pos) is TimelineItem item)
                return item is SectionTimelineItem;
            else
                return false;
        }

        /// <inheritdoc />
        public override void OnBindViewHolder(AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder _holder, int _position)
        {
            base.OnBindViewHolder(_holder, _position);

            var item = GetItem(_position);

            // A missing item leaves the holder as it is, with whatever content it last showed.
            if (item is null)
                return;

            // The holder type decides the branch here. GetItemViewType and OnCreateViewHolder must
            // keep sections on TimelineSectionVH and every other row on TimelineRowVH, or the cast
            // below returns null.
            if (_holder is TimelineSectionVH)
            {
                var holder = _holder as TimelineSectionVH;
                holder.TvSection.Text = item.EventName;
                SetSectionStarIcon(item, holder);
            }
            else
            {
                var vh = _holder as TimelineRowVH;
                vh.TvTitle.Text = item.EventName;
                // Visibility is set on both branches because holders are recycled. A row without
                // author text must hide a subtitle left over from a previous row.
                if (String.IsNullOrEmpty(item.EventTimeAuthor))
                {
                    vh.TvSubtitle.Visibility = ViewStates.Gone;
                }
                else
                {
                    vh.TvSubtitle.Visibility = ViewStates.Visible;
                    vh.TvSubtitle.Text = item.EventTimeAuthor;
                }

                SetEventStarIcon(item, vh);
                SetEventEditedIcon(item, vh);
                SetLeftIcon(_position, item, vh);
                SetRightIcon(_position, item, vh);

                // Rows in sequence mode always lose their swipe actions, even when the item itself
                // allows swiping.
                if (item.DisableSwipe || item.IsInSequenceMode)
                    DisableSwipe(item, vh);
                else
                    SetSwipeIcons(item, vh);

                vh.PbLoading.Visibility = (item.Loading ? ViewStates.Visible : ViewStates.Gone);

                // photo
                vh.IvPhoto.Visibility = (item.HasPhoto ? ViewStates.Visible : ViewStates.Gone);
                if (item.HasPhoto)
                {
                    // The Tag holds the last path requested for this ImageView. A recycled holder
                    // only clears and reloads the image when the path changes, so rebinding the
                    // same row does not flicker.
                    if (DroidPathHelper.RequiresUIL(item.PhotoPath))
                    {
                        if ((string) vh.IvPhoto.Tag != item.PhotoPath)
                        {
                            // The old bitmap is cleared first so a recycled view never shows
                            // another patient's photo while the new one loads.
                            vh.IvPhoto.SetImageBitmap(null);
                            string path = DisplayImageOptionsHelper.AppendSizeParameters(item.PhotoPath, _size);
                            ImageLoader.Instance.DisplayImage(DroidPathHelper.GetImageUri(path), vh.IvPhoto, _options);
                        }
                        // The Tag is stored without size parameters, so it compares directly with
                        // item.PhotoPath on the next bind.
                        vh.IvPhoto.Tag = item.PhotoPath;
                    }
                    else
                    {
                        // Paths that don't need the image loader are resolved as drawable resource
                        // names. The Tag is cleared on this branch so a later loader path reloads.
                        vh.IvPhoto.SetImageResourceSafe(Resource.Drawable.Resolve(item.PhotoPath));
                        vh.IvPhoto.Tag = null;
                    }
                }

                // note
                vh.TvNote.Visibility = (item.HasDetailText ? ViewStates.Visible : ViewStates.Gone);
                if (item.HasDetailText)
                {
                    vh.TvNote.Text = item.Note;
                }

                // description
                vh.TvDescription.Visibility = (item.HasDescription ? ViewStates.Visible : ViewStates.Gone);
                if (item.HasDescription)
                {
                    vh.TvDescription.Text = item.Description;
                }

                // The highlight runs once. The flag is cleared inside the delayed callback, so
                // binds that happen within the 500 ms delay can queue the animation again.
                if (item.HighlightBackground)
                {
                    Factory.Singleton.UIHelper.RunOnUiThread(() =>
                    {
                        // This animates from the cell's current background, or white, to the
                        // highlight colour over 800 ms.
                        ObjectAnimator anim = ObjectAnimator.OfObject(
                                vh.VCell, "backgroundColor", new ArgbEvaluator(),
                                vh.VCell.GetBackgroundColorOrWhite().ToArgb(), Color.ParseColor("#F2F6FF").ToArgb());
                        anim.SetDuration(800);
                        anim.Start();
                        item.HighlightBackground = false;

                    }, 500);
                }

                // This must run on every bind, because the else branch is what removes a border
                // left by a recycled pinned row.
                SetBorderOnPinCell(item, vh, _position);

                if (vh.VCell != null)
                {
                    vh.VCell.Alpha = item.DisabledCellAlpha;
                }

                if (vh.VClickable != null)
                {
                    // This is equivalent to !IsInSequenceMode || !DisabledForSequence: outside
                    // sequence mode the cell is always clickable, and inside it only rows not
                    // disabled for the sequence can be clicked.
                    vh.VClickable.Enabled = !item.IsInSequenceMode || (item.IsInSequenceMode && !item.DisabledForSequence);
                }
            }
        }

        /// <summary>
        /// Affiche l'icône de gauche d'une ligne de la timeline.
        /// </summary>
        /// <param name="_position">Position de la ligne</param>
        /// <param name="_item">Objet contenant les informations d'une ligne de la timeline</param>
        /// <param name="_vh">Holder contenant l'icône</param>
        protected virtual void SetLeftIcon(int _position, TimelineItem _item, TimelineRowVH _vh)
        {
            // In sequence mode the icon reflects the selection state and may flip with an
            // animation. Otherwise it shows the item's own icon.
            if (_item.IsInSequenceMode)
                AnimateLeftIcon(_position, _item, _vh);
            else
                _vh.IvIcon.SetImageResourceSafe(GetLeftIconResource(_item));
        }

        /// <summary>
        /// Retourne l'icône de gauche d'une ligne de la timeline.
        /// </summary>
        /// <param name="_item">Objet contenant les informations d'une ligne de la timeline</param>
        /// <returns>L'icône de gauche d'une ligne de la timeline</returns>
        private int GetLeftIconResource(TimelineItem _item)
        {
            // In sequence mode a selectable row shows an empty checkbox in place of its own icon.
            // A row disabled for the sequence keeps its LeftIconPath.
            return Resource.Drawable.Resolve((_item.IsInSequenceMode && !_item.DisabledForSequence) ? "ic_timeline_empty_check" : _item.LeftIconPath);
        }

        /// <summary>
        /// Anime l'icône de gauche d'une colonne de timeline (si en mode séquence).
        /// </summary>
        /// <param name="_position">Position de la ligne</param>
        /// <param name="_item">Objet contenant les informations d'une ligne de la timeline</param>
        /// <param name="_vh">Holder contenant l'icône</param>
        protected void AnimateLeftIcon(int _position, TimelineItem _item, TimelineRowVH _vh)
        {
            // The stable id tells whether this holder still shows the same item. The flip only
            // animates when the same item's Selected state changed since the last bind, and never
            // when a recycled view is reused for another item.
            long currentId = GetItemId(_position);
            if ((_vh.IvIcon.Tag != null) && (((ImageTag)_vh.IvIcon.Tag).StableId == currentId) && (((ImageTag)_vh.IvIcon.Tag).Selected != _item.Selected))
            {
                // First the icon shrinks to width 0 over 100 ms. The image is then swapped and the
                // icon grows back to ScaleX -1 when selected (mirrored) or 1 when not, so the
                // change looks like a card flip.
                _vh.IvIcon.Animate().ScaleX(0).SetDuration(100).WithEndAction(new Runnable(() =>
                {
                    _vh.IvIcon.SetImageResourceSafe(_item.Selected ? Resource.Drawable.ic_timeline_selected : GetLeftIconResource(_item));
                    _vh.IvIcon.Animate().ScaleX(_item.Selected ? -1 : 1).SetDuration(100);
                }));
            }
            else
            {
                // With no animation the final image and mirroring are applied directly, matching
                // the end state of the animated path.
                _vh.IvIcon.SetImageResourceSafe(_item.Selected ? Resource.Drawable.ic_timeline_selected : GetLeftIconResource(_item));
                _vh.IvIcon.ScaleX = _item.Selected ? -1 : 1;
            }
            // The tag is written after each bind so the next bind can compare both the item id and
            // the selection.
            _vh.IvIcon.Tag = new ImageTag(_item.Selected, currentId); 
        }

        /// <summary>
        /// Affiche l'icône de droite d'une ligne de la timeline.
        /// </summary>
        /// <param name="_position">Position de la ligne</param>
        /// <param name="_item">Objet contenant les informations d'une ligne de la timeline</param>
        /// <param name="_vh">Holder contenant l'icône</param>
        protected virtual void SetRightIcon(int _position, TimelineItem _item, TimelineRowVH _vh)
        {
            // The detail icon is always hidden in sequence mode, whatever HasDetailIcon says.
            var visible = (!_item.IsInSequenceMode && _item.HasDetailIcon);
            _vh.IvDetail.Visibility = (visible ? ViewStates.Visible : ViewStates.Gone);
            if (visible)
            {
                _vh.IvDetail.SetImageResourceSafe(Resource.Drawable.Resolve(_item.DetailIconPath));
            }
        }

        /// <summary>
        /// Affiche l'icône d'épinglage d'un timeline item.
        /// </summary>
        /// <param name="_item">Objet contenant les informations d'une ligne de la timeline</param>
        /// <param name="_vh">Holder contenant l'icône</param>
        protected virtual void SetEventStarIcon(TimelineItem _item, TimelineRowVH _vh)
        {
            _vh.IvEventStar.Visibility = (_item.IsPinned ? ViewStates.Visible : ViewStates.Gone);
            if (_item.IsPinned)
            {
                _vh.IvEventStar.SetImageResourceSafe(Resource.Drawable.Resolve("ic_event_star"));
            }
        }

        /// <summary>
        /// Affiche l'icône d'édition d'un timeline item.
        /// </summary>
        /// <param name="_item">Objet contenant les informations d'une ligne de la timeline</param>
        /// <param name="_vh">Holder contenant l'icône</param>
        protected virtual void SetEventEditedIcon(TimelineItem _item, TimelineRowVH _vh)
        {
            _vh.IvEventEdited.Visibility = (_item.IsEdited ? ViewStates.Visible : ViewStates.Gone);
            if (_item.IsEdited)
            {
                _vh.IvEventEdited.SetImageResourceSafe(Resource.Drawable.Resolve("ic_event_edited"));
            }
        }

        /// <summary>
        /// Affiche l'icône d'épinglage d'un section de la timeline.
        /// </summary>
        /// <param name="_item">Objet contenant les informations d'une ligne de la timeline</param>
        /// <param name="_vh">Holder contenant l'icône</param>
        protected virtual void SetSectionStarIcon(TimelineItem _item, TimelineSectionVH _vh)
        {
            // Invisible keeps the star's space in the layout, so section titles line up whether or
            // not the section is pinned.
            _vh.IvEventStarWhite.Visibility = (_item.IsPinSection ? ViewStates.Visible : ViewStates.Invisible);
            _vh.LlSection.SetBackgroundColor(_item.IsPinSection ? Color.ParseColor("#5561A0") : Color.ParseColor("#939CCA"));
        }

        /// <summary>
        /// Affiche les boutons d'actions d'une ligne de la timeline.
        /// </summary>
        /// <param name="_item">Objet contenant les informations d'une ligne de la timeline</param>
        /// <param name="_vh">Holder contenant les boutons</param>
        protected virtual void SetSwipeIcons(TimelineItem _item, TimelineRowVH _vh)
        {
            // Rows whose section title equals the translated "starIcon" text can only be pinned,
            // so edit and delete are hidden for them. This depends on the current translation
            // matching the section title exactly.
            bool isStarIcon = (_item.SectionTitle == "starIcon".Translate());
            _vh.VEdit.Visibility = (isStarIcon ? ViewStates.Gone : ViewStates.Visible);
            _vh.VDelete.Visibility = (isStarIcon ? ViewStates.Gone : ViewStates.Visible);
            _vh.IvStar.SetImageResourceSafe(Resource.Drawable.Resolve((_item.IsPinned ? "ic_star_filled" : "ic_star")));
            // Swiping is turned back on here because a recycled holder may have had it disabled by
            // DisableSwipe.
            _vh.VCell.SwipeEnabled = true;
        }

        /// <summary>
        /// Supprime la fonction swipe d'une ligne de la timeline.
        /// </summary>
        /// <param name="_item">Objet contenant les informations d'une ligne de la timeline</param>
        /// <param name="_vh">Holder contenant l'icône</param>
        protected virtual void DisableSwipe(TimelineItem _item, TimelineRowVH _vh)
        {
            _vh.VCell.SwipeEnabled = false;
        }

        /// <summary>
        /// Evènement lancé au clique sur le bouton "pin" d'une ligne de la timeline.
        /// </summary>
        /// <param name="_item">Objet contenant les informations de la ligne de la timeline</param>
        protected virtual void OnPinClicked(TimelineItem _item)
        {

        }

        /// <summary>
        /// Evènement lancé au clique sur le bouton "edit" d'une ligne de la timeline.
        /// </summary>
        /// <param name="_item">Objet contenant les informations de la ligne de la timeline</param>
        protected virtual void OnEditClicked(TimelineItem _item)
        {

        }

        /// <summary>
        /// Evènelement lancé au clique sur le bouton "remove" d'une ligne de la timeline.
        /// </summary>
        /// <param name="_item">Objet contenant les informations de la ligne de la timeline</param>
        protected virtual void OnDeleteClicked(TimelineItem _item)
        {

        }

        /// <summary>
        /// Ajoute une bordure sur les lignes épinglées.
        /// </summary>
        /// <param name="_item">Objet contenant les informations d'une ligne de la timeline</param>
        /// <param name="_vh">Holder contenant les boutons</param>
        /// <param name="_position">Position de l'objet</param>
        protected virtual void SetBorderOnPinCell(TimelineItem _item, TimelineRowVH _vh, int _position)
        {
            // Only a pinned item at adapter position 1 gets the border and a hidden gray line, so
            // this assumes the pinned row sits right after the first section header.
            if (_item.IsPinned && _position == 1)
            {
                _vh.GrayLine.Visibility = ViewStates.Invisible;
                _vh.VCell.AddBorder(Color.ParseColor("#5561A0"));
            }
            else
            {
                _vh.GrayLine.Visibility = ViewStates.Visible;
                _vh.VCell.RemoveBorder();
            }
        }

        /// <summary>
        /// Récupère le type de ligne.
        /// </summary>
        /// <param name="_position">Position de la ligne dans la timeline.</param>
        /// <returns>
        ///     <see cref="TimelineRowType.Row" /> s'il s'agit d'une ligne,
        ///     <see cref="TimelineRowType.Section" /> s'il s'agit d'une section.
        /// </returns>
        public override int GetItemViewType(int _position)
        {
            var item = GetItem(_position);
            // A missing item is reported as a section, so it gets a section holder and
            // OnBindViewHolder returns early for it.
            if (item is null)
                return TimelineRowType.Section;
            if (!item.IsSection)
                return TimelineRowType.Row;
            else
                return TimelineRowType.Section;
        }

        /// <summary>
        /// Méthode appelée à la création d'une cellule.
        /// </summary>
        /// <param name="_parent">Parent de la cellule.</param>
        /// <param name="_viewType">Type de cellule (section ou ligne).</param>
        /// <returns>Le holder de la cellule.</returns>
        public override AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup _parent, int _viewType)
        {
            if (_viewType == TimelineRowType.Section)
            {
                return new TimelineSectionVH(Inflater.Inflate(Resource.Layout.i_timeline_section, _parent, false));
            }

            if (_viewType == TimelineRowType.Row)
            {
                var vh = new TimelineRowVH(Inflater.Inflate(Resource.Layout.i_timeline_row, _parent, false));

                // The position is read when the click happens, not when the holder is created, so
                // a recycled holder reports its current row. AdapterPosition may be NO_POSITION
                // during a layout change.
                vh.VClickable.Click += (sender, e) =>
                {
                    (Items as IAppReactiveList).OnItemClicked(vh.AdapterPosition);
                };

                vh.VClickable.LongClick += (sender, e) =>
                {
                    // The item is not null-checked here, unlike the other handlers, so a long
                    // click while the position is pending can dereference null.
                    var item = GetItem(vh.AdapterPosition);
                    if (!item.DisableSwipe && item.IsInSequenceMode)
                        (vh.ItemView as SwipeLayout).Toggle(true);
                };

                vh.VPin.Click += (sender, e) =>
                {
                    var item = GetItem(vh.AdapterPosition);
                    if (item != null)
                    {
                        OnPinClicked(item);
                        // The swipe icons are refreshed right after the pin handler so the star
                        // reflects the new IsPinned value without a full rebind.
                        SetSwipeIcons(item, vh);
                    }
                };

                vh.VEdit.Click += (sender, e) =>
                {
                    var item = GetItem(vh.AdapterPosition);
                    if (item != null)
                        OnEditClicked(item);
                };

                vh.VDelete.Click += (sender, e) =>
                {
                    var item = GetItem(vh.AdapterPosition);
                    if (item != null)
                        OnDeleteClicked(item);
                };

                return vh;
            }

            // Any view type other than Section or Row is rejected.
            throw new ArgumentException(string.Format("Aucun correspondance pour le viewType ({0}).", _viewType));
        }

        /// <summary>
        /// TimelineRowType. (Valeurs possibles d'un enum d'un type de ligne de la timeline).
        /// </summary>
        public static class TimelineRowType
        {
            /// <summary>Section d'une timeline</summary>
            public const int Section = 0;
            /// <summary>Ligne d'une timeline</summary>
            public const int Row = 1;
        }
    }

    /// <summary>
    /// section d'une timeline
    /// </summary>
    public class TimelineSectionVH : AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder
    {
        /// <summary>
        /// Section d'une colonne
        /// </summary>
        public TextView TvSection { get; set; }
        public LinearLayout LlSection { get; set; }
        public ImageView IvEventStarWhite { get; set; }

        public TimelineSectionVH(View _itemView) : base(_itemView)
        {
            TvSection = _itemView.FindViewById<TextView>(Resource.Id.tvTimelineSection);
            LlSection = _itemView.FindViewById<LinearLayout>(Resource.Id.llSection);
            IvEventStarWhite = _itemView.FindViewById<ImageView>(Resource.Id.ivEventStarWhite);
        }
    }

    /// <summary>
    /// Row d'une timeline
    /// </summary>
    public class TimelineRowVH : AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder
    {
        /// <summary>
        /// Horizontal line
        /// </summary>
        public View GrayLine { get; set; }

        /// <summary>
        /// Title
        /// </summary>
        public TextView TvTitle { get; set; }

        /// <summary>
        /// SubTitle
        /// </summary>
        public TextView TvSubtitle { get; set; }

        /// <summary>
        /// Edited icon
        /// </summary>
        public ImageView IvEventEdited { get; set; }

        /// <summary>
        /// Star icon
        /// </summary>
        public ImageView IvEventStar { get; set; }

        /// <summary>
        /// Bouton star (épingler)
        /// </summary>
        public ImageView IvStar { get; set; }

        /// <summary>
        /// Icône de gauche de la ligne
        /// </summary>
        public ImageView IvIcon { get; set; }

        /// <summary>
        /// Icône de droite de la ligne
        /// </summary>
        public ImageView IvDetail { get; set; }

        public ProgressBar PbLoading { get; set; }

        /// <summary>
        /// Bouton supprimer
        /// </summary>
        public View VDelete { get; set; }

        /// <summary>
        /// Bouton épingler
        /// </summary>
        public View VPin { get; set; }

        /// <summary>
        /// Bouton éditer
        /// </summary>
        public View VEdit { get; set; }

        /// <summary>
        /// Bloc clickable entier (avec icône et titre)
        /// </summary>
        public FrameLayout VClickable { get; set; }

        /// <summary>
        /// Bloc clickable entier (avec boutons d'actions)
        /// </summary>
        public SwipeLayout VCell { get; set; }

        /// <summary>
        /// Photo (optionnelle)
        /// </summary>
        public ImageView IvPhoto { get; set; }

        /// <summary>
        /// Note
        /// </summary>
        public TextView TvNote { get; set; }

        /// <summary>
        /// Description
        /// </summary>
        public TextView TvDescription { get; set; }

        /// <summary>
        /// Constructeur.
        /// </summary>
        /// <param name="itemView"></param>
        public TimelineRowVH(View itemView) : base(itemView)
        {
            GrayLine = itemView.FindViewById(Resource.Id.grayLine);
            TvTitle = itemView.FindViewById<TextView>(Resource.Id.tvTimelineTitle);
            TvSubtitle = itemView.FindViewById<TextView>(Resource.Id.tvTimelineSubtitle);
            IvIcon = itemView.FindViewById<ImageView>(Resource.Id.ivTimelineIcon);
            IvDetail = itemView.FindViewById<ImageView>(Resource.Id.ivTimelineDetail);
            IvStar = itemView.FindViewById<ImageView>(Resource.Id.ivStar);
            IvEventEdited = itemView.FindViewById<ImageView>(Resource.Id.ivEventEdited);
            IvEventStar = itemView.FindViewById<ImageView>(Resource.Id.ivEventStar);
            PbLoading = itemView.FindViewById<ProgressBar>(Resource.Id.pbTimelineLoading);
            VClickable = itemView.FindViewById<FrameLayout>(Resource.Id.flTimeline);
            VCell = itemView.FindViewById<SwipeLayout>(Resource.Id.flCell);
            VPin = itemView.FindViewById(Resource.Id.flTimelinePin);
            VEdit = itemView.FindViewById(Resource.Id.flTimelineEdit);
            VDelete = itemView.FindViewById(Resource.Id.flTimelineDelete);
            IvPhoto = itemView.FindViewById<ImageView>(Resource.Id.ivTimelinePhoto);
            TvNote = itemView.FindViewById<TextView>(Resource.Id.tvTimelineNote);
            TvDescription = itemView.FindViewById<TextView>(Resource.Id.tvTimelineDescription);
        }
    }

}
