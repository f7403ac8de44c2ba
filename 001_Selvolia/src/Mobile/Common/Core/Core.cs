/*
 * Provides reactive view-model bases, a list that passes clicked items to a callback, and
 * attribute types that describe how properties bind to UI components. View models get the factory
 * through their constructor and use it in BuildCommand to log and display errors. AppReactiveList
 * turns a click position into a typed item for its callback, and the Refresh extension swaps in an
 * item again at its index.
 */
using ReactiveUI;
using System;
using System.Collections.Generic;
using System.Windows.Input;

namespace Selvolia.Mobile.Common.Core
{
	public abstract class BaseRactiveObject : ReactiveObject
	{
		#region Constructors
		protected BaseRactiveObject()
		{
			
		}
		#endregion Constructors
	}

	/// <summary>
	/// Generic base that keeps the factory supplied at construction; BuildCommand depends on that
	/// factory's LogManager and UIHelper.
	/// </summary>
	public abstract class BaseReactiveObject<TFactory, TViewKind, TDatabaseManager, TLogManager, TId> : BaseRactiveObject
		where TFactory : Factory<TFactory, TViewKind, TDatabaseManager, TLogManager, TId>
		where TViewKind : struct, IConvertible, IComparable, IFormattable
		where TDatabaseManager : IDatabaseManager
		where TLogManager : ILogManager
	{

		#region Constructors
		public BaseReactiveObject(TFactory _factory)
		{
			this.Factory = _factory;
		}
		#endregion Constructors

		#region Properties

		public TFactory Factory;

		public string ClickableView { get; set; }

		#endregion Properties

		#region Actions

		/// <summary>
		/// Wraps the action in a ReactiveCommand so that exceptions stop here: each one is logged
		/// and then shown as an error through UIHelper. Factory must be non-null when the command
		/// runs, otherwise the catch block itself throws.
		/// </summary>
		internal ICommand BuildCommand(Action _action)
		{
			return ReactiveCommand.Create(new Action(delegate
			{
				try
				{
					_action.Invoke();
				}
				catch (Exception ex)
				{
					// Add Error.
					this.Factory.LogManager.AddError(ex);
					// and show it into an alert component.
					this.Factory.UIHelper.ShowError(ex.ToString());
				}
			}));
		}

		#endregion Actions
	}

	/// <summary>
	/// Sends clicks from the interface to the typed callback; the callback must be supplied at
	/// construction.
	/// </summary>
	public class AppReactiveList<TItem> : ReactiveUI.Legacy.ReactiveList<TItem>, IAppReactiveList
	{
		/// <summary>
		/// The items go to the base list; a null callback throws at once, so OnItemClicked never
		/// needs a null check.
		/// </summary>
		public AppReactiveList(IEnumerable<TItem> _items, Action<TItem> _onSelected) : base(_items)
		{
			if (null == _onSelected)
			{
				throw new ArgumentNullException(nameof(_onSelected));
			}

			this.onSelected = _onSelected;
		}

		void IAppReactiveList.OnItemClicked(int position)
		{
			// Positions outside the list do nothing; with Count 3, positions -1 and 3 are both
			// ignored.
			if (position >= 0 && position < this.Count)
			{
				object o = null;
				try
				{
					o = this[position];
				}
				catch (Exception)
				{
				}

				// A null item, or one whose read failed, never reaches the callback.
				if (null != o)
				{
					this.onSelected((TItem)o);
				}
			}
		}

		Action<TItem> onSelected;

		/// <summary>
		/// Does nothing until UpdateAllItemsDataAction is set.
		/// </summary>
		public void UpdateAllItemsData()
		{
			this.UpdateAllItemsDataAction?.Invoke();
		}

		public Action UpdateAllItemsDataAction { get; set; }
	}
	public static class ReactiveList_Extension
	{
		/// <summary>
		/// Refresh an item on the ReactiveList.
		/// </summary>
		public static void Refresh<TItem>(this ReactiveUI.Legacy.ReactiveList<TItem> _list, TItem _item, int? _index = null)
		{
			// If no index is passed, IndexOf finds the item; an item not in the list gives -1 and
			// leaves the list unchanged.
			var index = _index.HasValue ? _index.GetValueOrDefault() : _list.IndexOf(_item);
			if (-1 < index)
			{
				// Writing the item back into its slot replaces it in place; nothing is inserted or
				// removed.
				_list[index] = _item;
			}
		}
	}
}

namespace Selvolia.Mobile.Common.Core
{
	using ReactiveUI;
	using System;

	/// <summary>
	/// Property-level binding attributes can be applied more than once and are inherited by
	/// overriding properties.
	/// </summary>
	[System.AttributeUsage(System.AttributeTargets.Property,
		AllowMultiple = true,  // multiuse attribute
		Inherited = true)
	]
	public abstract class BindingCoreBaseAttribute : System.Attribute
	{
	} // class BindingCoreBaseAttribute

	public abstract class BindingCoreAttribute : BindingCoreBaseAttribute
	{
		#region Properties

		public string SubPath { get; set; }
		public ePropertyNameLogic PropertyNameLogic { get; set; }
		public string UIComponentName { get; set; }
		public eBindingPlatform Platform { get; set; }

		#endregion Properties
	} // class BindingCoreAttribute

	/// <summary>
	/// Class-level attribute that can appear several times, each naming one Type.
	/// </summary>
	[System.AttributeUsage(System.AttributeTargets.Class,
					 AllowMultiple = true)  // multiuse attribute
	]
	public class BindingMetadata : System.Attribute
	{
		#region Properties

		public Type Type { get; set; }

		#endregion Properties

		#region Constructors

		public BindingMetadata(Type _type)
		{
			this.Type = _type;
		}

		#endregion Constructors
	} // class BindingMetadata

	public abstract class PropertyBindingAttribute : BindingCoreAttribute
	{
		#region Properties
		/// <summary>
		/// Each subclass fixes the direction: OW gives OneWay, OT gives OneTime, TW gives TwoWay.
		/// </summary>
		public abstract eBindingWay Way { get; }
		#endregion Properties
	} // class PropertyBindingAttribute

	public class SpecialBindingAttribute : BindingCoreAttribute
	{
	} // class SpecialBindingAttribute

	public class SubObjectBindingAttribute : BindingCoreBaseAttribute
	{
	} // class SubObjectBindingAttribute

	public class OWPropertyBindingAttribute : PropertyBindingAttribute
	{
		#region Properties
		public override eBindingWay Way { get { return eBindingWay.OneWay; } }
		#endregion Properties
	} // class OWPropertyBindingAttribute

	public class OTPropertyBindingAttribute : PropertyBindingAttribute
	{
		#region Properties
		public override eBindingWay Way { get { return eBindingWay.OneTime; } }
		#endregion Properties
	} // class OTPropertyBindingAttribute

	public class TWPropertyBindingAttribute : PropertyBindingAttribute
	{
		#region Properties
		public override eBindingWay Way { get { return eBindingWay.TwoWay; } }
		#endregion Properties
	} // class TWPropertyBindingAttribute

	public class ListBindingAttribute : SpecialBindingAttribute
	{
	}

	public class DropDownListBindingAttribute : SpecialBindingAttribute
	{

	}

	public class SpecificBindingAttribute : BindingCoreAttribute
	{
		#region Properties

		public eSpecificBinding SpecificBinding { get; set; }
		/// <summary>
		/// A second UI component name, separate from the inherited UIComponentName.
		/// </summary>
		public string UIComponentName2 { get; set; }

		#endregion Properties
	}

	public class ImageBindingAttribute : SpecialBindingAttribute
	{
		#region Constructors

		public ImageBindingAttribute()
		{
			// Images bind OneTime unless a different Way is set; unlike the property bindings,
			// this Way can be changed.
			Way = eBindingWay.OneTime;
		}

		#endregion Constructors

		#region Properties

		public eImageSourceType Type { get; set; }

		public string Target { get; set; }

		public eBindingWay Way { get; set; }

		#endregion Properties
	}

	public class CommandBindingAttribute : BindingCoreAttribute
	{
		#region Properties

		/// <summary>
		/// The event kind this command binding responds to.
		/// </summary>
		public eEventType Type { get; set; }

		#endregion Properties
	}
}
