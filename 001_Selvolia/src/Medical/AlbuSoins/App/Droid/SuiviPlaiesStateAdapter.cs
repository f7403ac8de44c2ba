using System.Collections;

using Android.Views;
using Android.Widget;

using AndroidX.AppCompat.Widget;

using Selvolia.Mobile.Common.Core.Droid;
using Selvolia.Mobile.Common.Droid;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    /// <summary>
    /// Adapter pour les items du clareran des SIP.
    /// </summary>
    public class SuiviPlaiesStateAdapter : BaseRecyclerViewAdapter<SuiviPlaiesStateItem, SuiviPlaiesStateViewModel>
    {
        /// <summary>
        /// Types de sections du clareran des SIP.
        /// </summary>
        private static class RowType
        {
            /// <summary>
            /// Titre de la section.
            /// </summary>
            public const int Section = 0;
            /// <summary>
            /// Switch (choix Oui/Non).
            /// </summary>
            public const int Switch = 1;
            /// <summary>
            /// Checkbox (choix multiples).
            /// </summary>
            public const int Checkbox = 2;
        }

        /// <summary>
        /// Constructeur.
        /// </summary>
        /// <param name="_inflater">Inflater.</param>
        /// <param name="_items">Liste des éléments (de <see cref="SuiviPlaiesStateItem"/>) affichés par l'adapter.</param>
        /// <param name="_vm">Reference du ViewModel.</param>
        public SuiviPlaiesStateAdapter(LayoutInflater _inflater, IList _items, SuiviPlaiesStateViewModel _vm) : base(_inflater, _items, _vm)
        {
        }

        /// <inheritdoc />
        public override void OnBindViewHolder(AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder holder, int position)
        {
            // There is one holder class for every row type. The layouts are expected to lack the
            // views they don't use, so IvCheck or SwSwitch can be null and are only touched for
            // their own row type.
            base.OnBindViewHolder(holder, position);

            SuiviPlaiesStateVH vh = (SuiviPlaiesStateVH)holder;
            SuiviPlaiesStateItem item = GetItem(position);

            if (item != null)
            {
                vh.TvTitle.Text = item.Text;

                // Section rows only set their text. A switch only shows Selected, and toggling it
                // does not write back here.
                if (item.RowType == eSuiviPlaiesStateRowType.Checkbox)
                {
                    vh.IvCheck.SetImageResourceSafe(item.Selected ? Resource.Drawable.ic_action_done_selected : Resource.Drawable.ic_action_done);
                }
                else if (item.RowType == eSuiviPlaiesStateRowType.Switch)
                {
                    vh.SwSwitch.Checked = item.Selected;
                }
            }
        }

        /// <inheritdoc />
        public override int GetItemViewType(int position)
        {
            // GetItemViewType must map the row types the same way OnCreateViewHolder inflates
            // them. Any row type other than Section or Checkbox falls back to a switch, and a
            // missing item becomes a section.
            SuiviPlaiesStateItem item = GetItem(position);
            if (item != null)
            {
                if(item.RowType == eSuiviPlaiesStateRowType.Section)
                {
                    return RowType.Section;
                }
                else if(item.RowType == eSuiviPlaiesStateRowType.Checkbox)
                {
                    return RowType.Checkbox;
                }
                return RowType.Switch;
            }
            return RowType.Section;
        }

        /// <summary>
        /// Méthode appelé à la création d'une cellule.
        /// </summary>
        /// <param name="parent">Parent de la cellule.</param>
        /// <param name="viewType">Type de cellule (entête ou non).</param>
        /// <returns></returns>
        public override AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            if (viewType == RowType.Section)
            {
                return new SuiviPlaiesStateVH(Inflater.Inflate(Resource.Layout.i_suivi_plaies_state_section, parent, false), OnItemClicked);
            }
            else if(viewType == RowType.Checkbox)
            {
                return new SuiviPlaiesStateVH(Inflater.Inflate(Resource.Layout.i_suivi_plaies_state_check, parent, false), OnItemClicked);
            }
            // Every unmatched view type inflates the switch layout, so unknown values never throw
            // here, unlike in SuiviPlaiesAdapter.
            return new SuiviPlaiesStateVH(Inflater.Inflate(Resource.Layout.i_suivi_plaies_state_switch, parent, false), OnItemClicked);
        }
    }

    /// <summary>
    /// Classe du type de cellule (ViewHolder) du clareran des SIP.
    /// </summary>
    public class SuiviPlaiesStateVH : ClickableViewHolder
    {
        /// <summary>
        /// Titre.
        /// </summary>
        public TextView TvTitle { get; set; }

        /// <summary>
        /// Checkbox.
        /// </summary>
        public ImageView IvCheck { get; set; }

        /// <summary>
        /// Switch.
        /// </summary>
        public AndroidX.AppCompat.Widget.SwitchCompat SwSwitch { get; set; }

        /// <summary>
        /// Constructeur.
        /// </summary>
        /// <param name="itemView">View de la cellule.</param>
        /// <param name="onItemClick">Méthode lancée au clique sur l'item.</param>
        public SuiviPlaiesStateVH(View itemView, System.Action<int> onItemClick) : base(itemView, onItemClick)
        {
            TvTitle = itemView.FindViewById<TextView>(Resource.Id.tvStateText);
            IvCheck = itemView.FindViewById<ImageView>(Resource.Id.ivwCheck);
            SwSwitch = itemView.FindViewById<SwitchCompat>(Resource.Id.swState);
        }
    }
}
