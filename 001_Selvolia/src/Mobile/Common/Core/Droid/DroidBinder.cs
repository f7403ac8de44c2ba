/*
 * Connects view-model properties to Android views. It resolves component names to resource ids and
 * finds the matching views in an Activity, a FragmentBase's view or a wrapped View. It builds
 * RecyclerView list bindings, Spinner drop-down bindings, image bindings, background-color
 * bindings, and the property names, event names and converters the base Binder asks for. List and
 * drop-down bindings create their adapters by reflection. They then subscribe to the
 * IAppReactiveList Changed stream and notify the adapter on the UI thread. Subclasses supply the
 * id and drawable lookups, the image-loader options and the adapter types.
 */
using System;
using System.Collections;
using System.Linq.Expressions;
using System.Reactive.Linq;
using System.Reflection;
using ReactiveUI;
using System.Collections.Specialized;
using Android.Graphics;
using System.Collections.Generic;
using Com.Nostra13.Universalimageloader.Core;
using AndroidX.RecyclerView.Widget;
using System.Reactive;
using AndroidX.Fragment.App;
using Android.App;
using Android.Content;
using Android.Widget;
using Android.Views;
using System.Linq;
using AndroidX.AppCompat.Widget;
using Selvolia.Mobile.Common.Droid;

namespace Selvolia.Mobile.Common.Core.Droid
{
	/// <summary>
	/// Abstract platform binder: a concrete subclass must supply name-to-id resolution, the
	/// scroll-hider, sticky-index and fast-scroller ids, and the recycler adapter type for each
	/// bound item type.
	/// </summary>
	public abstract class DroidBinder<TFactory, TViewKind, TDatabaseManager, TLogManager, TId> : Binder<TFactory, TViewKind, TDatabaseManager, TLogManager, TId>
		where TFactory : Factory<TFactory, TViewKind, TDatabaseManager, TLogManager, TId>
		where TViewKind : struct, IConvertible, IComparable, IFormattable
		where TDatabaseManager : IDatabaseManager
		where TLogManager : ILogManager
		
	{
		// Methodes abstraites
		protected abstract int ResolveId(string _uiComponentName);
		/// <summary>
		/// Maps a resource name to the drawable id handed to SetImageResourceSafe, just as
		/// ResolveId maps a component name to the view id used with FindViewById.
		/// </summary>
		protected abstract int ResolveDrawable(string _uiComponentName);
		/// <summary>
		/// These ids are looked up in the Activity or fragment view; when no view carries them, the
		/// scroll hider or sticky index is simply not used.
		/// </summary>
		protected abstract int ScrollHiderId { get; }
		protected abstract int StickyIndexContainerId { get; }
		protected abstract int FastScrollerId { get; }
		
		/// <summary>
		/// The resource is passed by ref so an override can rewrite the path before it is turned
		/// into a URI; returning null makes DisplayImage fall back to its built-in options.
		/// </summary>
		protected abstract DisplayImageOptions GetDisplayImageOptions(ref string resource, string target);
		/// <summary>
		/// The returned type must derive from BaseSpinnerAdapter and have a constructor taking
		/// (LayoutInflater, items), because it is built through Activator.CreateInstance.
		/// </summary>
		protected abstract Type GetDropDownListAdapterType(Type itemType, Type vmType);
		
		public DroidBinder(TFactory _factory) : base(_factory)
		{
		}
		
		// Permet de retrouver un nom de propriété (exemple : Visible) à partir d'un enum ePropertyNameLogic
		protected override string DetermineUIComponentNamePropertyName(ePropertyNameLogic _logic)
		{
			// Maps each logic to the Android view property bound by name; TextFormatted binds to
			// "Value". Color is not listed here because HandlePlatformSpecificBinding handles it,
			// and any unlisted value throws.
			switch (_logic)
			{
				case ePropertyNameLogic.Refreshing:
					return "Refreshing";
				case ePropertyNameLogic.Visible:
					return "Visibility";
				case ePropertyNameLogic.Hint:
					return "Hint";
				case ePropertyNameLogic.TextFormatted:
					return "Value";
				case ePropertyNameLogic.ReadOnly:
					return "ReadOnly";
				default:
					throw new InvalidEnumException<ePropertyNameLogic>(_logic);
			}
		}

		// Permet de retrouver un nom de propriété d'un composant d'interface (exemple : Enabled) à partir d'un type (exemple : bool)
		protected override string DetermineUIComponentNamePropertyName(Type _type)
		{
			// Only bool has a default widget property (Checked); for any other type null is
			// returned.
			if (_type == typeof(bool))
			{
				return "Checked";
			}

			return null;
		}

		// Permet de récupérer un convertisseur pour faire passer le binding du type _from au type _to, dans le binding _logic
		protected override IBindingTypeConverter BuildConverter(Type _from, Type _to, ePropertyNameLogic _logic)
		{
			// Any binding with ViewStates on either side goes through VisibilityConverter,
			// whatever the logic value; for every other type pair, null is returned.
			if (_from == typeof(ViewStates) || _to == typeof(ViewStates))
			{
				return new VisibilityConverter();
			}

			return null;
		}

		protected override IObservable<EventPattern<EventArgs>> BuildSignalViewUpdateObserver(object _uiComponent)
		{
			// The type comparison is exact, so only SpacedEditText itself is observed through
			// OnValueChanged; subclasses fall through to the base observer.
			if (_uiComponent.GetType() == typeof(SpacedEditText))
			{
				var spacedEditText = _uiComponent as SpacedEditText;

				return Observable.FromEventPattern<EventArgs>(
					h => spacedEditText.OnValueChanged += h,
					h => spacedEditText.OnValueChanged -= h);
			}

			return base.BuildSignalViewUpdateObserver(_uiComponent);
		}
		
		// Permet de récupérer un composant d'UI à partir d'un nom de composant
		private object FindUIComponentFromName(object _view, string _uiComponentName)
		{
			// Activity is tested before View, and a fragment is searched through its root View,
			// which has to exist by the time this runs.
			if(_view is Android.App.Activity)
			{
				var resource = ResolveId(_uiComponentName);
				return (_view as Android.App.Activity).FindViewById(resource);
			}
			else if (_view is View)
			{
				var resource = ResolveId(_uiComponentName);
				return (_view as View).FindViewById(resource);
			}
			else if (_view is AndroidX.Fragment.App.Fragment)
			{
				var resource = ResolveId(_uiComponentName);
				var view = (_view as AndroidX.Fragment.App.Fragment).View;
				return view.FindViewById(resource);
			}

			throw new BindingException();
		}

        protected override Expression BuildView2ModelAffectingExpression<TView>(TView _view, BindingCoreAttribute _binding, ParameterExpression _param)
        {
            // The view passed here has to be a ViewAdapter, or this cast throws.
            var adapter = (ViewAdapter)(object)_view;

            var resource = ResolveId(_binding.UIComponentName);
            // The widget is looked up once only to learn its runtime type; the built expression
            // calls FindViewByIdG with that type, so each evaluation finds the widget again with a
            // typed result. If no view has the id, target is null and GetType throws.
            var target = adapter.FindViewById(resource);

            var mi = adapter.GetType().GetMethod(nameof(ViewAdapter.FindViewByIdG)).MakeGenericMethod(target.GetType());
            return Expression.Call(_param, mi, Expression.Constant(resource, typeof(int)));
		}

		// Permet d'aller chercher le view dans une activité ou un fragment, à partir du type du view, et l'id de l'interface qu'on cherche
		private TWidget ExtractView<TView, TViewModel, TWidget>(TView _view, TViewModel _viewModel, PropertyInfo _pi, BindingCoreAttribute _binding)
			where TView : class, IViewFor<TViewModel>
			where TViewModel : class
			where TWidget : View
		{
			var _v = _view;
			// Returns null when the view is neither an Activity nor a FragmentBase, or when no
			// widget of that id exists.
			TWidget res = null;
			if (_v is Android.App.Activity)
				res = (_v as Android.App.Activity).FindViewById<TWidget>(ResolveId(_binding.UIComponentName));
			else if (_v is FragmentBase<TFactory, TViewKind, TDatabaseManager, TLogManager, TId>)
				res = (_v as FragmentBase<TFactory, TViewKind, TDatabaseManager, TLogManager, TId>).View.FindViewById<TWidget>(ResolveId(_binding.UIComponentName));
			return res;
		}

		// Permet d'aller chercher le masque de défilement dans une activité ou un fragment
		private View ExtractScrollHider<TView>(TView _view)
		{
			var _v = _view;
			// Same lookup as ExtractView, but with the fixed ScrollHiderId; null means the layout
			// has no scroll hider.
			View res = null;
			if (_v is Android.App.Activity)
				res = (_v as Android.App.Activity).FindViewById(ScrollHiderId);
			else if (_v is FragmentBase<TFactory, TViewKind, TDatabaseManager, TLogManager, TId>)
				res = (_v as FragmentBase<TFactory, TViewKind, TDatabaseManager, TLogManager, TId>).View.FindViewById(ScrollHiderId);
			return res;
		}

		// Permet de récupérer l'activité à partir d'une activité ou d'un fragment
		private Android.App.Activity GetActivity<TView>(TView _view)
		{
			var _v = _view;
			// Only Activity and FragmentBase views are supported; the list and drop-down bindings
			// both depend on this to get a LayoutInflater.
			if (_v is Android.App.Activity)
				return _v as Android.App.Activity;
			else if (_v is FragmentBase<TFactory, TViewKind, TDatabaseManager, TLogManager, TId>)
				return (_v as FragmentBase<TFactory, TViewKind, TDatabaseManager, TLogManager, TId>).Activity;
			throw new NotSupportedException($"Type {_v.GetType().FullName} non supporté");
		}

		/// <summary>
		/// Override hook: returning true hides the scroll hider even when the list has items.
		/// </summary>
		protected virtual bool HideScrollHider(IList _items, int _itemsCount, Type _itemType)
		{
			return false;
		}
		
		private void SetScrollHider<TView>(TView _view, IList _items, int _itemsCount, Type _itemType)
		{
			var view = ExtractScrollHider(_view);
			if (view != null)
			{
				// The hider is hidden by the hook or by an empty list: with 0 items it becomes
				// Gone, and with 5 items and the hook returning false it becomes Visible.
				if (HideScrollHider(_items, _itemsCount, _itemType) || _itemsCount == 0)
				{
					view.Visibility = ViewStates.Gone;
				}
				else
				{
					view.Visibility = ViewStates.Visible;
				}
			}
		}

		// Crée une ReactiveListBindingAttribute, en connectant le RecyclerView au ViewModel, en utilisant la liste et
		// l'interface spécifiée
		public override void CreateListBinding<TView, TViewModel> (TView _view, TViewModel _viewModel, PropertyInfo _pi, ListBindingAttribute _binding)
		{
			var activity = GetActivity (_view);
			var items = ExtractItems (_viewModel, _view, _pi, _binding);
			// The item type is the first generic argument of the list's runtime type, so the list
			// must be a closed generic type; a list of ReportItem gives ReportItem.
			var itemType = items.GetType ().GenericTypeArguments [0];
			var vmType = _viewModel.GetType ();

			var recyclerView = ExtractView<TView, TViewModel, RecyclerView> (_view, _viewModel, _pi, _binding);
			recyclerView.HasFixedSize = GetHasFixedSize(itemType);
			recyclerView.SetItemAnimator (new DefaultItemAnimator ());
			var classAdapter = GetRecyclerAdapter(itemType, _viewModel.GetType());
			// The adapter class returned by GetRecyclerAdapter must have a constructor taking
			// (LayoutInflater, items, view model).
			var adapter = (RecyclerView.Adapter)Activator.CreateInstance(classAdapter, LayoutInflater.From(activity), items, _viewModel);

			recyclerView.SetAdapter(adapter);
			// Runs after the adapter is created because the StickyLayoutManager receives that
			// adapter as its IStickyHeaderHandler.
			SetLayoutManager(itemType, _viewModel.GetType(), recyclerView, activity, adapter);
			StickyIndex stickyIndex = null;
			// The sticky index is searched in the Activity or in the fragment's root view; for any
			// other view type it stays null and the change handler skips it.
			if (_view is Android.App.Activity)
			{
				stickyIndex = InitStickyIndex(itemType, vmType, activity, recyclerView, adapter);
			}
			else if (_view is FragmentBase<TFactory, TViewKind, TDatabaseManager, TLogManager, TId>)
			{
				stickyIndex = InitStickyIndex(itemType, vmType, ((_view as FragmentBase<TFactory, TViewKind, TDatabaseManager, TLogManager, TId>).View), recyclerView, adapter);
			}

			// Sets the initial hider state from the list count; the change handler below
			// recomputes it only for sticky-header adapters.
			SetScrollHider(_view, items, items.Count, itemType);
			
			((AndroidX.RecyclerView.Widget.SimpleItemAnimator)recyclerView.GetItemAnimator()).SupportsChangeAnimations = false;

			// The bound list must implement IAppReactiveList, or this cast throws.
			var appList = (IAppReactiveList) items;

			// Lets the list ask for every item to be redrawn without a structural change, covering
			// positions 0 to Count-1.
			appList.UpdateAllItemsDataAction = delegate
			{
				adapter.NotifyItemRangeChanged(0, appList.Count);
			};
			appList.Changed.Subscribe(e =>
			{
				Factory.UIHelper.RunOnUiThread(() =>
				{
					// Only an in-range Replace is sent as a single-item change: replacing index 3
					// in a 10-item list calls NotifyItemChanged(3). Every other action, or an
					// index at or past Count, reloads the whole data set.
					if (e.Action == NotifyCollectionChangedAction.Replace && e.NewStartingIndex < items.Count)
					{
						adapter.NotifyItemChanged(e.NewStartingIndex);
					}
					else
					{
						adapter.NotifyDataSetChanged();
					}
					if (stickyIndex != null)
					{
						// The index data is rebuilt from the adapter after each change, so this
						// cast requires an IStickyIndexAdapter.
						stickyIndex.setDataSet(StickyIndex.GenerateData((IStickyIndexAdapter) adapter));
						stickyIndex.getStickyIndex().Update(recyclerView, 0, 1);
					}
					if (adapter is IStickyHeaderHandler)
					{
						// This cast holds only when SetLayoutManager picked StickyLayoutManager;
						// the hider is then recomputed from adapter.ItemCount rather than
						// items.Count.
						var layoutManage = (StickyLayoutManager) recyclerView.GetLayoutManager();
						layoutManage.Reset();
						// Hide force
						SetScrollHider(_view, items, adapter.ItemCount, itemType);

					}
				});
			});
		}

		protected virtual bool GetHasFixedSize(Type itemType)
		{
			// Default hook value; override it for item types whose rows can change the
			// RecyclerView's size.
			return true;
		}
		
		
		protected virtual bool SmoothFastScrollEnabled(Type itemType, Type vmType)
		{
			// Passed to FastScroller.SetRecyclerView to choose smooth or direct scrolling.
			return false;
		}
		
		protected virtual void SetLayoutManager(Type itemType, Type vmType, RecyclerView recyclerView, Activity activity, RecyclerView.Adapter adapter)
		{
			// ReportItem lists get sticky headers; every other type gets a vertical, non-reversed
			// linear layout.
			if (itemType == typeof(ReportItem))
			{
				recyclerView.SetLayoutManager(new StickyLayoutManager(activity, adapter as IStickyHeaderHandler));
			}
			else
			{
				recyclerView.SetLayoutManager(new LinearLayoutManager(activity, LinearLayoutManager.Vertical, false));
			}
		}
		
		protected virtual Type GetRecyclerAdapter(Type itemType, Type vmType)
		{
			// No default adapter exists, so each bound item type needs an override, or
			// CreateListBinding throws here.
			throw new ArgumentException("Aucun adapter disponible pour ce type de données (" + itemType + ")");
		}
		
		private StickyIndex InitStickyIndex(Type itemType, Type vmType, View view, RecyclerView recyclerView, RecyclerView.Adapter adapter)
		{
			// Fragment variant: both widgets are searched under the fragment's root view.
			var indexContainer = view.FindViewById<StickyIndex>(StickyIndexContainerId);
			var fastScroller = view.FindViewById<FastScroller>(FastScrollerId);

			return InitStickyIndex(itemType, vmType, indexContainer, fastScroller, recyclerView, adapter);
		}
		
		private StickyIndex InitStickyIndex(Type itemType, Type vmType, Activity activity, RecyclerView recyclerView, RecyclerView.Adapter adapter)
		{
			// Activity variant: both widgets are searched in the whole activity layout.
			var indexContainer = activity.FindViewById<StickyIndex>(StickyIndexContainerId);
			var fastScroller = activity.FindViewById<FastScroller>(FastScrollerId);

			return InitStickyIndex(itemType, vmType, indexContainer, fastScroller, recyclerView, adapter);
		}
		
		private StickyIndex InitStickyIndex(Type itemType, Type vmType, StickyIndex indexContainer, FastScroller fastScroller, RecyclerView recyclerView, RecyclerView.Adapter adapter)
		{
			// If either widget is missing, nothing is configured and the container found (possibly
			// null) is returned as is.
			if (indexContainer != null && fastScroller != null)
			{
				var stickyIndexAdapter = adapter as IStickyIndexAdapter;
				if (stickyIndexAdapter != null)
				{
					indexContainer.setDataSet(StickyIndex.GenerateData(stickyIndexAdapter));
					indexContainer.setOnScrollListener(recyclerView);
					indexContainer.subscribeForScrollListener(fastScroller);
					indexContainer.setPaddingBottom(recyclerView.PaddingBottom);
					// The fast scroller uses the index row height to map scroll positions to index
					// rows.
					fastScroller.SetRecyclerView(recyclerView, indexContainer.RowHeight, SmoothFastScrollEnabled(itemType, vmType));
					fastScroller.SetStickyIndex(indexContainer.getStickyIndex());
				}
				else
				{
					// The adapter cannot feed an index, so both widgets are hidden and null is
					// returned, which turns off index updates on list changes.
					fastScroller.Visibility = ViewStates.Gone;
					indexContainer.Visibility = ViewStates.Gone;
					indexContainer = null;
				}
			}

			return indexContainer;
		}

		// Crée une ReactiveImageBindingAttribute, en connectant le Android.Widget.ImageView ou le TextView au ViewModel, en utilisant la propriété source et
		// l'interface spécifiée
		public override void CreateImageBinding<TView, TViewModel>(TView _view, TViewModel _viewModel, PropertyInfo _pi, ImageBindingAttribute _binding)
		{
			// OneWay refreshes the image on every change of the property; OneTime sets it once.
			// Any other binding way throws.
			switch (_binding.Way)
			{
				case eBindingWay.OneWay:
					var attrToModelPath = BuildModel2ViewBindingExpression<TViewModel, string>(_viewModel, _pi, _binding);
					// WhenAnyValue also emits the current value when subscribed, so the image is
					// set right away.
					_viewModel.WhenAnyValue(attrToModelPath).Subscribe(_ => this.UpdateImage(_view, _viewModel, _pi, _binding));
					break;
				case eBindingWay.OneTime:
					this.UpdateImage(_view, _viewModel, _pi, _binding);
					break;
				default:
					throw new InvalidEnumException<eBindingWay>(_binding.Way);
			}
		}
		
		private void UpdateImage<TView, TViewModel>(TView _view, TViewModel _viewModel, PropertyInfo _pi, ImageBindingAttribute _binding)
		{
			// Reads the public field named by UIComponentName on the view class; if there is no
			// such field, GetField returns null and this line throws.
			var iv = _view.GetType().GetField(_binding.UIComponentName).GetValue(_view);
			if (iv is ImageView imageView)
			{
				UpdateImageCore(imageView, _viewModel, _pi, _binding);
			}

			if (iv is TextView textView)
			{
				UpdateImageCore(textView, _viewModel, _pi, _binding);
			}
		}

		private void UpdateImageCore<TViewModel>(ImageView _iv, TViewModel _viewModel, PropertyInfo _pi, ImageBindingAttribute _binding)
		{
			// A null or non-string value leaves the current image unchanged.
			var value = _pi.GetValue(_viewModel) as string;

			if (value != null)
			{
				switch (_binding.Type)
				{
					case eImageSourceType.Path:
						DisplayImage(_iv, value, _binding.Target);
						break;
					case eImageSourceType.Resource:
						SetImageResource(_iv, value);
						break;
					case eImageSourceType.QRCode :
						// The string value itself is encoded into the QR bitmap.
						Bitmap bitmap = ImageHelper.GenerateQRCode(value);
						_iv.SetImageBitmap(bitmap);
						break;
					case eImageSourceType.ValueDetermined:
						SetImageValueDetermined(value, _iv, _binding.Target);
						break;
					default:
						throw new NotSupportedException();
				}
			}
		}
		
		private void UpdateImageCore<TViewModel>(TextView _tv, TViewModel _viewModel, PropertyInfo _pi, ImageBindingAttribute _binding)
		{
			var value = _pi.GetValue(_viewModel) as string;

			if (value != null)
			{
				switch (_binding.Type)
				{
					case eImageSourceType.Resource:
						SetImageResource(_tv, value);
						break;
					default:
						// TextView targets only accept drawable resources; any other source type
						// throws.
						throw new NotSupportedException($"On ne supporte pas (encore) le binding d'image pour les TextView avec le type {_binding.Type}");
				}
			}
		}

		public void SetImageValueDetermined (string value, ImageView iv, string target) {
			// Null clears the image. Strings needing the image loader are loaded asynchronously,
			// and any other string is treated as a drawable name.
			if (value == null) {
				iv.SetImageBitmap (null);
			} else if (DroidPathHelper.RequiresUIL (value)) {
				DisplayImage (iv, value, target);
			} else {
				SetImageResource (iv, value);
			}
		}

		private void SetImageResource(ImageView iv, string resource)
		{
			iv.SetImageResourceSafe(ResolveDrawable(resource));
		}

		private void SetImageResource(TextView tv, string resource)
		{
			tv.SetImageResourceSafe(ResolveDrawable(resource));
		}

		private void DisplayImage(ImageView iv, string resource, string target)
		{
			// Called first because it may rewrite the resource path used below.
			DisplayImageOptions options = GetDisplayImageOptions(ref resource, target);

			if (options == null)
			{
				// Fallback options: a 100 ms fade-in, with EXIF orientation taken into account.
				options = new DisplayImageOptions.Builder()
					.BitmapConfig(Bitmap.Config.Rgb565) // downgrading image to ratio 2
					.Displayer(new Com.Nostra13.Universalimageloader.Core.Display.FadeInBitmapDisplayer(100))
					.ConsiderExifParams(true).Build();
			}

			// Cleared first so a reused view does not show its previous bitmap while the new one
			// loads.
			iv.SetImageBitmap(null);
			ImageLoader.Instance.DisplayImage(DroidPathHelper.GetImageUri(resource), iv, options);
		}
		
		// Crée une binding de liste déroulante
		public override void CreateDropDownListBinding<TView, TViewModel>(TView _view, TViewModel _viewModel, PropertyInfo _pi, DropDownListBindingAttribute _binding){
			// The drop-down binds to the Spinner held inside the SpinnerEditText.
			var ddl = ExtractView<TView, TViewModel, SpinnerEditText> (_view, _viewModel, _pi, _binding).Spinner;
			var items = ExtractItems (_viewModel, _view, _pi, _binding);
			var appList = (IAppReactiveList)items;

			var activity = GetActivity(_view);

			// The first ItemSelected event, raised for the spinner's initial selection, is
			// dropped; only later selections reach OnItemClicked with the chosen position.
			bool firstEventIngored = false;
			ddl.ItemSelected += (sender, e) => {
				if (firstEventIngored) appList.OnItemClicked(e.Position);
				firstEventIngored = true;
			};

			Type itemType = items.GetType ().GenericTypeArguments [0];
			Type vmType = _viewModel.GetType ();

			Type adapterType = GetDropDownListAdapterType(itemType, vmType);
			// The adapter type must have a constructor taking (LayoutInflater, items).
			var adapter = (BaseSpinnerAdapter) Activator.CreateInstance(adapterType, LayoutInflater.From(activity), items);

			ddl.Adapter = adapter;

			appList.Changed.Subscribe (e => {
				// Any list change reloads the whole spinner data set on the UI thread.
				Factory.UIHelper.RunOnUiThread (() => adapter.NotifyDataSetChanged ());
			});


		}
		
		protected override string DetermineEventName(eEventType _type)
		{
			switch (_type)
			{
				// Default events bind to Click and Refreshed events bind to Refresh; any other
				// value throws.
				case eEventType.Default:
					return "Click";
				case eEventType.Refreshed :
					return "Refresh";
				default:
					throw new InvalidEnumException<eEventType>(_type);
			}
		}
		
		protected override object FindComponent<TView>(Type _viewType, string _componentName, TView _view)
		{
			// Only public instance fields are found; a missing field makes field null and the next
			// line throws.
			var field = _viewType.GetField(_componentName);
			return field.GetValue(_view);
		}

        internal override bool HandlePlatformSpecificBinding<TView, TViewModel>(BindingCoreAttribute _attr, PropertyInfo _pi, TView _view, TViewModel _viewModel)
        {
			// A Color binding is handled entirely here and returns true. Any other logic goes to
			// the base implementation.
			if (_attr.PropertyNameLogic == ePropertyNameLogic.Color)
			{
				var attrToModelPath = BuildModel2ViewBindingExpression<TViewModel, string>(_viewModel, _pi, _attr);
				var component = (View)FindComponent(_view.GetType(), _attr.UIComponentName, _view);

				_viewModel.WhenAnyValue(attrToModelPath).Subscribe(color =>
					{
						if (!string.IsNullOrEmpty(color))
						{
							// Android parses strings such as "#FF0000" (opaque red) or "#80FF0000"
							// (half-transparent red); a malformed string throws.
							component.SetBackgroundColor(Android.Graphics.Color.ParseColor(color));
						}
						else
						{
							// A null or empty color clears the background to transparent.
							component.SetBackgroundColor(Android.Graphics.Color.Transparent);
						}
					});

				return true;
			}

			return base.HandlePlatformSpecificBinding(_attr, _pi, _view, _viewModel);
        }

    }

    /// <summary>
    /// Wraps a plain View with a view model so the base binder can treat it as an
    /// IViewFor&lt;object&gt;; every lookup goes through the wrapped view.
    /// </summary>
    internal class ViewAdapter : IViewFor<object>
    {
        private View view;

        public ViewAdapter(View _view, object _viewModel)
        {
            this.view = _view;
            this.ViewModel = _viewModel;
        }

        /// <summary>
        /// Typed lookup that the expression built in BuildView2ModelAffectingExpression calls with
        /// the widget's runtime type.
        /// </summary>
        public T FindViewByIdG<T>(int _resource) where T : View
        {
            return view.FindViewById<T>(_resource);
        }

        public View FindViewById(int _resource)
        {
            return view.FindViewById(_resource);
        }

        public object ViewModel { get; set; }
    }

	/// <summary>
	/// Sets the hint from StringHelper only when a placeholder is given; with a null or empty
	/// placeholder the existing hint is kept.
	/// </summary>
	public static class TextViewExtension
	{
		public static void SetExamplePlaceholder(this TextView _textview, string _placeholder)
		{
			if (!string.IsNullOrEmpty(_placeholder))
			{
				_textview.Hint = StringHelper.GetExamplePlaceholder(_placeholder);
			}
		}
	}
}
