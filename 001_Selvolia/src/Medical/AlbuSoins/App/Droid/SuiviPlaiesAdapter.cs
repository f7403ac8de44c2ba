using System;
using System.Collections;

using Android.Graphics;
using Android.Views;

using AndroidX.Core.Content;

using Selvolia.Mobile.Common.Core.Droid;
using Android.Widget;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    /// <summary>
    /// Adapter pour la liste du suivi des plaies.
    /// </summary>
    public class SuiviPlaiesAdapter : BaseRecyclerViewAdapter<SuiviPlaiesItem, AddSuiviPlaiesViewModel>
    {
        /// <summary>
        /// The colours are resolved once from resources in the constructor, not on every bind.
        /// </summary>
        Color Green;
        Color Gray;
        Color Black;

        /// <summary>
        /// Constructeur.
        /// </summary>
        /// <param name="_inflater">Inflater.</param>
        /// <param name="_items">Liste des éléments (de <see cref="SuiviPlaiesItem"/>) affichés par l'adapter.</param>
        /// <param name="_vm">Reference du ViewModel.</param>
        public SuiviPlaiesAdapter(LayoutInflater _inflater, IList _items, AddSuiviPlaiesViewModel _vm) : base(_inflater, _items, _vm)
        {
            Green = new Color(ContextCompat.GetColor(Inflater.Context, Resource.Color.green));
            Gray = new Color(ContextCompat.GetColor(Inflater.Context, Resource.Color.gray));
            Black = new Color(ContextCompat.GetColor(Inflater.Context, Resource.Color.black));
        }
        /// <inheritdoc />
        public override void OnBindViewHolder(AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder holder, int position)
        {
            base.OnBindViewHolder(holder, position);

            SuiviPlaiesVH vh = (SuiviPlaiesVH)holder;
            SuiviPlaiesItem item = GetItem(position);

            if (item != null)
            {
                // Content rows fill tvRow and sections fill tvSection. Each layout is expected to
                // provide only its own text view, which matches the type chosen in
                // GetItemViewType.
                if (item.IsContent)
                {
                    vh.tvRow.Text = item.Text;
                    vh.tvRow.SetTextColor(item.IsFilled ? Black : Gray);
                }
                else
                {
                    vh.tvSection.Text = item.Text;
                    if (item.IsFilled)
                    {
                        // The typeface is reset on both branches so a recycled section does not
                        // keep bold text from a filled section.
                        vh.tvSection.SetTypeface(null, TypefaceStyle.Bold);
                        vh.tvSection.SetTextColor(Green);
                    }
                    else
                    {
                        vh.tvSection.SetTypeface(null, TypefaceStyle.Normal);
                        vh.tvSection.SetTextColor(Gray);
                    }
                }
            }
        }

        /// <inheritdoc />
        public override int GetItemViewType(int position)
        {
            // A missing item (null) and a content item both map to Row. Only an item whose
            // IsContent is false becomes a section. A null item then does nothing in
            // OnBindViewHolder.
            return GetItem(position)?.IsContent != false ? RowType.Row : RowType.Section;
        }

        /// <summary>
        /// Valeurs possibles d'un type de ligne de la liste.
        /// </summary>
        private static class RowType
        {
            /// <summary>Section de la liste</summary>
            public const int Section = 0;
            /// <summary>Ligne de la liste</summary>
            public const int Row = 1;
        }

        /// <summary>
        /// Méthode appelé à la création d'une cellule.
        /// </summary>
        /// <param name="parent">Parent de la cellule.</param>
        /// <param name="viewType">Type de cellule (entête ou non).</param>
        /// <returns></returns>
        public override AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            if (viewType == RowType.Row)
            {
                return new SuiviPlaiesVH(Inflater.Inflate(Resource.Layout.i_suivi_plaies_row, parent, false), OnItemClicked);
            }
            else if (viewType == RowType.Section)
            {
                return new SuiviPlaiesVH(Inflater.Inflate(Resource.Layout.i_suivi_plaies_section, parent, false), OnItemClicked);
            }

            // Any view type other than Row or Section is rejected.
            throw new ArgumentException(string.Format("Aucun correspondance pour le viewType ({0}).", viewType));
        }
    }

    /// <summary>
    /// Classe du type de cellule (ViewHolder).
    /// </summary>
    public class SuiviPlaiesVH : ClickableViewHolder
    {
        /// <summary>
        /// Titre de la section.
        /// </summary>
        public TextView tvSection { get; set; }

        /// <summary>
        /// Titre de la ligne.
        /// </summary>
        public TextView tvRow { get; set; }

        /// <summary>
        /// Constructeur.
        /// </summary>
        /// <param name="itemView">View de la cellule.</param>
        /// <param name="onItemClick">Méthode lancée au clique sur l'item.</param>
        public SuiviPlaiesVH(View itemView, System.Action<int> onItemClick) : base(itemView, onItemClick)
        {
            tvSection = itemView.FindViewById<TextView>(Resource.Id.tvSection);
            tvRow = itemView.FindViewById<TextView>(Resource.Id.tvRow);
        }
    }
}
