// Stand-in for MaterialSearchView (Com.Miguelcatalan.Materialsearchview), which no registry
// serves. The view holds a search field (id searchTextView): picking the menu item given to
// SetMenuItem opens the search, typing in the field calls OnQueryTextChange, SubmitQuery calls
// OnQueryTextSubmit, CloseSearch clears and hides it.
using System;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Com.Miguelcatalan.Materialsearchview
{
    public class MaterialSearchView : FrameLayout
    {
        IOnQueryTextListener listener;
        bool closing;

        public MaterialSearchView(Context context) : this(context, null) { }
        public MaterialSearchView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            SearchField = new AndroidX.AppCompat.Widget.AppCompatEditText(context) { Id = Android.App.AndroidHost.IdOf("searchTextView") };
            AddView(SearchField);
            SearchField.TextChanged += (s, e) => { if (!closing) listener?.OnQueryTextChange(SearchField.Text); };
            Visibility = ViewStates.Gone;
        }

        public interface IOnQueryTextListener : Android.Runtime.IJavaObject
        {
            bool OnQueryTextChange(string newText);
            bool OnQueryTextSubmit(string query);
        }

        /// <summary>The search text field.</summary>
        public EditText SearchField { get; }
        public bool IsSearchOpen => Visibility == ViewStates.Visible;

        public void SetOnQueryTextListener(IOnQueryTextListener l) => listener = l;

        public void SetMenuItem(IMenuItem menuItem)
        {
            if (menuItem is MenuItem item) item.MenuItemClick += (s, e) => ShowSearch();
        }

        public void ShowSearch() { Visibility = ViewStates.Visible; SearchField.RequestFocus(); }

        public void CloseSearch()
        {
            if (!IsSearchOpen) return;
            closing = true;
            SearchField.Text = "";
            closing = false;
            Visibility = ViewStates.Gone;
        }

        public void SetQuery(string query, bool submit)
        {
            SearchField.Text = query ?? "";
            if (submit) SubmitQuery();
        }

        /// <summary>The keyboard's search key.</summary>
        public bool SubmitQuery() => listener?.OnQueryTextSubmit(SearchField.Text) ?? false;
    }
}
