/*
 * Generic RecyclerView adapter base that reads rows from an untyped IList and gives each item a
 * stable id. It turns clicks from ClickableViewHolder into OnItemClicked(position) calls on the
 * list.
 */
using System;
using System.Linq.Expressions;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using ReactiveUI;
using System.Collections.Generic;
using System.Collections;
using System.Runtime.CompilerServices;
using Android.Util;
using Selvolia.Mobile.Common.Droid;

namespace Selvolia.Mobile.Common.Core.Droid
{
    public abstract class BaseRecyclerViewAdapter<T, TVm> : RecyclerView.Adapter
    {
        protected Action<int> OnItemClicked;
        
        protected LayoutInflater Inflater { get; set; }
        protected TVm ViewModel { get; set; }
        protected System.Collections.IList Items { get; set; }

        /// <summary>
        /// Item-to-id map filled lazily in GetItemId; ids come from NextStableId in the order items
        /// are first asked for.
        /// </summary>
        Dictionary<Object, long> StableIds = new Dictionary<Object, long>();

        long NextStableId = 0;

        public BaseRecyclerViewAdapter(LayoutInflater _inflater, System.Collections.IList _items, TVm _vm)
        {
            this.Inflater = _inflater;
            this.ViewModel = _vm;
            this.Items = _items;

            // Items must implement IAppReactiveList for clicks to reach it; the as-cast gives null
            // otherwise.
            OnItemClicked = (int position) =>
            {
                (this.Items as IAppReactiveList).OnItemClicked(position);
            };

            // With stable ids, RecyclerView uses GetItemId to match items across data changes.
            this.HasStableIds = true;
            
            this.NotifyDataSetChanged();
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
        }

		/// <summary>
		/// Any failure, such as an index out of range or an item that is not a T, yields default(T)
		/// instead of throwing.
		/// </summary>
		public T GetItem(int position)
		{
			try
			{
				return (T)this.Items[position];
			}
			catch (Exception)
			{
				return default(T);
			}
		}

        /// <summary>
        /// Example: the first item asked for gets 0 and the next new one gets 1. Asking for the
        /// first item again returns 0 from the map. A null item or any exception also returns 0.
        /// </summary>
        public override long GetItemId(int position)
        {
            try
            {
                T item = this.GetItem(position);
                if(item == null)
                {
                    return 0;
                }
                if (!StableIds.ContainsKey(item))
                {
                    StableIds.Add(item, NextStableId);
                    NextStableId++;
                }
                return StableIds[item];
            }
            catch (Exception)
            {
                return 0;
            }
        }

		public override int ItemCount
        {
            get
            {
                if (this.Items != null)
                {
                    return this.Items.Count;
                }
                return 0;
            }
        }

		public override int GetItemViewType(int position)
		{
			return 0;
		}

    }
    public class ClickableViewHolder : RecyclerView.ViewHolder, View.IOnClickListener
    {
        Action<int> OnItemClick { get; set; }

        public ClickableViewHolder(View itemView, Action<int> onItemClick)
            : base(itemView)
        {
            this.OnItemClick = onItemClick;
            itemView.SetOnClickListener(this);
        }

        /// <summary>
        /// AdapterPosition is passed on as is, including RecyclerView's NO_POSITION (-1) when the
        /// holder has no position.
        /// </summary>
        public void OnClick(View v)
        {
            this.OnItemClick(AdapterPosition);
        }
    }
}
