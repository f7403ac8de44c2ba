/*
 * Reads binding attributes from a view-model's public instance properties, and from the types
 * named by BindingMetadata attributes on it, then wires each binding to a named UI component on
 * the view through ReactiveUI. Bind gathers the attributes with ExtractBindingAttributes and
 * resolves each component with FindComponent. It works out the property types on both sides by
 * reflection, then calls CreateBinding or SpecialBinding through cached MethodInfo and
 * MakeGenericMethod, because those types are only known at run time. CreateBinding builds a
 * view-model path expression and a view component expression, then makes a command, one-time,
 * one-way or two-way binding. Platform subclasses supply component lookup, converters, event names
 * and the list, image and drop-down bindings, and can take over a binding through the virtual
 * hooks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reactive;
using System.Reflection;
using System.Windows.Input;
using ReactiveUI;
using System.Reactive.Linq;

namespace Selvolia.Mobile.Common.Core
{
  public abstract class Binder<TFactory, TViewKind, TDatabaseManager, TLogManager, TId> : Provider<TFactory, TViewKind, TDatabaseManager, TLogManager, TId>
    where TViewKind : struct, IConvertible, IComparable, IFormattable
    where TFactory : Factory<TFactory, TViewKind, TDatabaseManager, TLogManager, TId>
    where TDatabaseManager : IDatabaseManager
    where TLogManager : ILogManager
  {
    #region private methods
    /// <summary>
    /// The view-side type is the component's own type, or the type of the component member named by
    /// DetermineUIComponentNameCore (for example "Text" for a string view-model property). The
    /// view-model-side type follows SubPath down to its last segment. GetProperty returns null for
    /// an unknown name, so a wrong name fails here.
    /// </summary>
    private void DeterminePropType(object _viewModel, BindingContext<BindingCoreAttribute> _context, out Type _prop, out Type _vmProp)
    {
      try
      {
        object iObject = _context.UIComponent;
        _prop = iObject.GetType();

        string iPropertyName = DetermineUIComponentNameCore(_context.PI, _context.Binding);
        if (iPropertyName != null)
          _prop = _prop.GetProperty(iPropertyName).PropertyType;

        _vmProp = GetDetermineVmPropType(_viewModel, _context.PI, _context.Binding.SubPath);
      }
      catch (Exception)
      {
        throw;
      }
    }

    /// <summary>
    /// Walks SubPath against live values: for property "Address" with sub-path "City.Name", it
    /// reads Address's value, looks up "City" on that value's runtime type, then recurses with
    /// "Name" and returns that property's declared type. A null value partway down the path throws.
    /// </summary>
    private Type GetDetermineVmPropType(object _viewModel, PropertyInfo _pi, string _subPath)
    {
      if (_subPath == null)
        return _pi.PropertyType;

      object iValue = _viewModel.GetType().GetProperty(_pi.Name).GetValue(_viewModel);

      string iPropertyName;
      ExtractPath(_subPath, out iPropertyName, out _subPath);

      PropertyInfo iPI = iValue.GetType().GetProperty(iPropertyName);
      if (_subPath == null)
        return iPI.PropertyType;

      return GetDetermineVmPropType(iValue, iPI, _subPath);
    }

    /// <summary>
    /// Splits at the first dot, so "A.B.C" gives "A" and "B.C". A path without a dot gives the
    /// whole path and a null sub-path, which ends the callers' recursion.
    /// </summary>
    private void ExtractPath(string _path, out string _propertyName, out string _subPath)
    {
      if (_path.Contains("."))
      {
        int iPos = _path.IndexOf(".");
        _propertyName = _path.Substring(0, iPos);
        _subPath = _path.Substring(iPos + 1);
      }
      else
      {
        _propertyName = _path;
        _subPath = null;
      }
    }

    /// <summary>
    /// Fills _propertiesBinding keyed by PropertyInfo. Direct BindingCoreAttribute instances form
    /// one group, and every other BindingCoreBaseAttribute is treated as a
    /// SubObjectBindingAttribute. Dictionary.Add throws if a property is already a key.
    /// </summary>
    private void ExtractBindingAttributes(object _viewModel, Type _type, Dictionary<PropertyInfo, BindingCoreAttribute[]> _propertiesBinding)
    {
      foreach (PropertyInfo iPI in _type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
      {
        // Any platform other than Android is treated as iOS.
        eBindingPlatform iPlatform = Factory.DeviceManager.Platform == eMobilePlatform.Android ? eBindingPlatform.Android : eBindingPlatform.IOS;

        foreach (IGrouping<bool, BindingCoreBaseAttribute> iGroup in iPI
                                            .GetCustomAttributes(true)
                                            .Where(a => a is BindingCoreBaseAttribute)
                                            .Cast<BindingCoreBaseAttribute>()
                                            .ToArray()
                                            .GroupBy(a => a is BindingCoreAttribute)
                                            .ToArray())
        {
          // Attribut direct
          if (iGroup.Key)
          {
            // Only attributes marked Both or the current platform are kept, and a property left
            // with none is not added.
            BindingCoreAttribute[] iAttrs = iGroup
                                            .Cast<BindingCoreAttribute>()
                                            .Where(a => a.Platform == eBindingPlatform.Both || a.Platform == iPlatform)
                                            .ToArray();

            if (iAttrs.Length > 0)
              _propertiesBinding.Add(iPI, iAttrs);
          }
          // Attribut SubOjbect
          else
          {
            // The sub-object's current value is read now, and its runtime type is scanned, so it
            // must be non-null when Bind runs.
            object iVMValue = _viewModel.GetType().GetProperty(iPI.Name).GetValue(_viewModel);
            string iSubPath = iPI.Name;

            foreach (SubObjectBindingAttribute iAttr in iGroup.Cast<SubObjectBindingAttribute>())
            {
              Dictionary<PropertyInfo, BindingCoreAttribute[]> iPropertyBinding = new Dictionary<PropertyInfo, BindingCoreAttribute[]>();
              ExtractBindingAttributes(iVMValue, iVMValue.GetType(), iPropertyBinding);

              var iAttrs = iPropertyBinding
                                    .SelectMany(pair => pair.Value
                                                            .Select(attr =>
                                                            {
                                                              // Prefixes the nested property name onto the
                                                              // attribute's own SubPath by overwriting it on the
                                                              // attribute. A nested property "City" with SubPath
                                                              // "Name" under outer property "Address" later yields
                                                              // the path Address.City.Name.
                                                              if (attr.SubPath != null)
                                                                attr.SubPath = pair.Key.Name + "." + attr.SubPath;
                                                              else
                                                                attr.SubPath = pair.Key.Name;
                                                              return attr;
                                                            }))
                                    .ToArray();
              // Nested bindings are stored under the outer property, so the model path always
              // starts from the view-model itself.
              _propertiesBinding.Add(iPI, iAttrs);
            }
          }
        }
      }
    }
    #endregion 

    #region Contructor
    public Binder(TFactory _factory)
      : base(_factory)
    {
    }
    #endregion

    #region public members
    public void Bind<TView, TViewModel>(TView _view, TViewModel _viewModel)
      where TView : class, IViewForEx<TViewModel>
      where TViewModel : ReactiveObject
    {
      Type iTypeVM = _viewModel.GetType();

      Dictionary<PropertyInfo, BindingCoreAttribute[]> iPropertyBinding = new Dictionary<PropertyInfo, BindingCoreAttribute[]>();
      ExtractBindingAttributes(_viewModel, iTypeVM, iPropertyBinding);

      // Properties of a metadata type are later looked up by name on the view-model, so their
      // names must exist there.
      foreach (BindingMetadata iMetaData
              in iTypeVM.GetCustomAttributes(typeof(BindingMetadata), true).Cast<BindingMetadata>())
      {
        ExtractBindingAttributes(_viewModel, iMetaData.Type, iPropertyBinding);
      }

      if (iPropertyBinding.Count <= 0)
        return;

      TView iView = _view;
      Type iTypeV = iView.GetType();

      foreach (PropertyInfo iPI in iPropertyBinding.Keys)
      {
        foreach (BindingCoreAttribute iBinding in iPropertyBinding[iPI])
        {
          // A hook that returns true consumes the binding, and no generic binding is made for it.
          if (HandlePlatformSpecificBinding(iBinding, iPI, iView, _viewModel))
            continue;

          if (iBinding is SpecialBindingAttribute)
          {
            try
            {
              // Failures in special bindings are logged and shown, and binding goes on with the
              // next attribute. Reflection's Invoke wraps the real error in
              // TargetInvocationException.
              SpecialBindingMI.MakeGenericMethod(_view.GetType(), _viewModel.GetType()).Invoke(this, new object[] { iView, _viewModel, iPI, iBinding });
            }
            catch (Exception ex)
            {
              ILogManager iLog = Factory.LogManager;
              iLog.AddError(ex);

              Factory.UIHelper.ShowError(ex.ToString());
            }
            continue;
          }

          object iUIComponent;

          try
          {
            // Any lookup failure is replaced by a message saying the field must be declared and
            // public, and the original exception is dropped.
            iUIComponent = FindComponent(iTypeV, iBinding.UIComponentName, iView);
          }
          catch (Exception)
          {
            throw new Exception(string.Format("Le champ {0} n'existe pas sur l'instance de {1}. Il doit être déclaré et public", iBinding.UIComponentName, iTypeV.ToString()));
          }

          BindingContext iContext = new BindingContext(iPI, iBinding, iUIComponent);

          Type iProp;
          Type iVMProp;
          DeterminePropType(_viewModel, iContext, out iProp, out iVMProp);

          try
          {
            // The generic argument order (TView, TViewModel, TProp, TVMProp) must match
            // CreateBinding's declaration. Errors are rethrown with the original as the inner
            // exception.
            CreateBindingMI.MakeGenericMethod(iView.GetType(), _viewModel.GetType(), iProp, iVMProp).Invoke(this, new Object[] { iView, _viewModel, iContext });
          }
          catch (Exception ex)
          {
            throw new Exception("Erreur lors de Invoke dans le Binder", ex);
          }
        }
      }
    }

    /// <summary>
    /// Returns false by default, and subclasses return true to claim a binding themselves.
    /// </summary>
    internal virtual bool HandlePlatformSpecificBinding<TView, TViewModel>(BindingCoreAttribute attr, PropertyInfo pi, TView view, TViewModel viewModel)
      where TView : class, IViewForEx<TViewModel>
      where TViewModel : ReactiveObject
    {
      return false;
    }

    /// <summary>
    /// Stays public because CreateBindingMI finds it with GetMethod by name, which only searches
    /// public members.
    /// </summary>
    public void CreateBinding<TView, TViewModel, TProp, TVMProp>(TView _view, TViewModel _viewModel, BindingContext _context)
      where TView : class, IViewFor<TViewModel>
      where TViewModel : class
    {
      Expression<Func<TViewModel, TVMProp>> iM2V;
      Expression<Func<TView, TProp>> iV2M;

      BuildExpressions(_view, _viewModel, _context, out iM2V, out iV2M);

      if (_context.Binding is CommandBindingAttribute)
      {
        if (HandlePlatformSpecificCommandBinding(_view, _viewModel, _context, iM2V, iV2M))
          return;

        CommandBindingAttribute iAttr = _context.Binding as CommandBindingAttribute;
        // The view-model property must be declared exactly as ICommand, since Expression<T> is not
        // variant and the cast otherwise yields null. For ICommand, DetermineUIComponentNameCore
        // returns null, so the view expression targets the component itself.
        _view.BindCommand(_viewModel, iM2V as Expression<Func<TViewModel, ICommand>>, iV2M, DetermineEventNameCore(iAttr.Type));
      }
      else if (_context.Binding is PropertyBindingAttribute)
      {
        PropertyBindingAttribute iAttr = _context.Binding as PropertyBindingAttribute;
        // Converts from the view-model type to the view type, chosen by the subclass, and may be
        // null.
        IBindingTypeConverter iConverter = PBuildConverter(typeof(TVMProp), typeof(TProp), _context.Binding.PropertyNameLogic);

        switch (iAttr.Way)
        {
          case eBindingWay.OneTime:
            {
              // OneTime evaluates the path once and converts it if a converter exists, ignoring
              // TryConvert's result. It then compiles and runs view.Component[.Member] = value.
              // Expression.Constant throws if the value is not assignable to TProp.
              object iValue = iM2V.Compile().Invoke(_viewModel);
              if (iConverter != null)
                iConverter.TryConvert(iValue, typeof(TProp), null, out iValue);

              Expression<Action<TView>> iExpr = Expression.Lambda<Action<TView>>(Expression.Assign(iV2M.Body, Expression.Constant(iValue, typeof(TProp))), iV2M.Parameters);
              iExpr.Compile().Invoke(_view);
            }
            break;
          case eBindingWay.TwoWay:
            // The subclass supplies the signal that the view changed, and the base version returns
            // null. The converter built above is not passed to Bind.
            IObservable<EventPattern<EventArgs>> iSignalViewUpdate = BuildSignalViewUpdateObserver(_context.UIComponent);
            _view.Bind(_viewModel, iM2V, iV2M, iSignalViewUpdate, null, null, null);
            break;
          case eBindingWay.OneWay:
            _view.OneWayBind(_viewModel, iM2V, iV2M, null, iConverter);
            break;
          // Any other Way value throws.
          default: throw new NotImplementedException();
        }
      }
      else
        throw new NotSupportedException(string.Format("Le type {0} n'est pas supporté.", _context.Binding.GetType().FullName));
    }

    /// <summary>
    /// Returning true skips BindCommand for this binding.
    /// </summary>
    protected virtual bool HandlePlatformSpecificCommandBinding<TView, TViewModel, TVMProp, TProp>(TView view, TViewModel viewModel, BindingContext context,
      Expression<Func<TViewModel, TVMProp>> m2v, Expression<Func<TView, TProp>> v2m)
      where TView : class, IViewFor<TViewModel>
      where TViewModel : class
    {
      return false;
    }

    protected virtual IObservable<EventPattern<EventArgs>> BuildSignalViewUpdateObserver(object _uiComponent)
    {
      return null;
    }

    private IBindingTypeConverter PBuildConverter(Type _from, Type _to, ePropertyNameLogic _logic)
    {
      return BuildConverter(_from, _to, _logic);
    }

    /// <summary>
    /// Public because SpecialBindingMI finds it by name. Dispatches on the attribute's subtype, and
    /// any other SpecialBindingAttribute throws NotImplementedException, which Bind logs.
    /// </summary>
    public void SpecialBinding<TView, TViewModel>(TView _view, TViewModel _viewModel, PropertyInfo _pi, SpecialBindingAttribute _binding)
      where TView : class, IViewFor<TViewModel>
      where TViewModel : ReactiveObject
    {
      if (_binding is ListBindingAttribute)
      {
        CreateListBinding(_view, _viewModel, _pi, _binding as ListBindingAttribute);
      }
      else if (_binding is ImageBindingAttribute)
      {
        CreateImageBinding(_view, _viewModel, _pi, _binding as ImageBindingAttribute);
      }
      else if (_binding is DropDownListBindingAttribute)
      {
        CreateDropDownListBinding(_view, _viewModel, _pi, _binding as DropDownListBindingAttribute);
      }
      else throw new NotImplementedException();
    }

    /// <summary>
    /// Uses a no-op selection handler.
    /// </summary>
    public AppReactiveList<TItem> BuildReactiveList<TItem>(IEnumerable<TItem> _items)
    {
      return BuildReactiveList(_items, (TItem i) => { });
    }

    public AppReactiveList<TItem> BuildReactiveList<TItem>(IEnumerable<TItem> _items, Action<TItem> _onSelected)
    {
      return new AppReactiveList<TItem>(_items, _onSelected);
    }
    #endregion

    #region Abstracts methods
    protected abstract IBindingTypeConverter BuildConverter(Type _viewModel, Type _view, ePropertyNameLogic _logic);

    protected abstract object FindComponent<TView>(Type _viewType, string _componentName, TView _view)
      where TView : class, IViewFor;

    public abstract void CreateListBinding<TView, TViewModel>(TView _view, TViewModel _viewModel, PropertyInfo _pi, ListBindingAttribute _binding)
      where TView : class, IViewFor<TViewModel>
      where TViewModel : class;

    public abstract void CreateImageBinding<TView, TViewModel>(TView _view, TViewModel _viewModel, PropertyInfo _pi, ImageBindingAttribute _binding)
      where TView : class, IViewFor<TViewModel>
      where TViewModel : ReactiveObject;

    public abstract void CreateDropDownListBinding<TView, TViewModel>(TView _view, TViewModel _viewModel, PropertyInfo _pi, DropDownListBindingAttribute _binding)
      where TView : class, IViewFor<TViewModel>
      where TViewModel : class;

    protected abstract Expression BuildView2ModelAffectingExpression<TView>(TView _view, BindingCoreAttribute _binding, ParameterExpression _param);
    protected abstract string DetermineUIComponentNamePropertyName(Type _type);
    protected abstract string DetermineUIComponentNamePropertyName(ePropertyNameLogic _logic);
    protected abstract string DetermineEventName(eEventType _type);
    #endregion

    #region protected members
    /// <summary>
    /// Cached on first use from the runtime subclass. GetMethod by name throws
    /// AmbiguousMatchException if the subclass adds a public overload named CreateBinding;
    /// SpecialBindingMI below has the same rule.
    /// </summary>
    private MethodInfo CreateBindingMI
    {
      get { return createBindingMI ?? (createBindingMI = GetType().GetMethod("CreateBinding")); }
    }

    private MethodInfo SpecialBindingMI
    {
      get { return specialBindingMI ?? (specialBindingMI = GetType().GetMethod("SpecialBinding")); }
    }

    /// <summary>
    /// Builds p =&gt; p.Prop.Sub..., for example "Address" with SubPath "City.Name" becomes p =&gt;
    /// p.Address.City.Name. The parameter uses the view-model's runtime type, which matches
    /// TViewModel because Bind passes _viewModel.GetType() as that argument.
    /// </summary>
    protected Expression<Func<TViewModel, TProp>> BuildModel2ViewBindingExpression<TViewModel, TProp>(TViewModel _viewModel, PropertyInfo _pi, BindingCoreAttribute _binding)
      where TViewModel : class
    {
      var iParamVM = Expression.Parameter(_viewModel.GetType(), "p");

      string iExpr = _pi.Name + (_binding.SubPath == null ? "" : "." + _binding.SubPath);
      return Expression.Lambda<Func<TViewModel, TProp>>(BuildModel2ViewBindingExpression(iParamVM, iExpr), iParamVM);
    }

    private Expression BuildModel2ViewBindingExpression(Expression _expr, string _path)
    {
      string iProperty;
      ExtractPath(_path, out iProperty, out _path);

      _expr = Expression.PropertyOrField(_expr, iProperty);

      if (_path == null)
        return _expr;

      return BuildModel2ViewBindingExpression(_expr, _path);
    }

    /// <summary>
    /// Evaluates the property path and returns the list it reaches, throwing NotSupportedException
    /// if that value is null.
    /// </summary>
    protected IList ExtractItems<TViewModel, TView>(TViewModel _viewModel, TView _view, PropertyInfo _pi, BindingCoreAttribute _binding)
      where TViewModel : class
      where TView : class, IViewFor<TViewModel>
    {
      IList iComponent =
              BuildModel2ViewBindingExpression<TViewModel, IList>(_viewModel, _pi, _binding).Compile().Invoke(_viewModel);

      if (iComponent == null)
        throw new NotSupportedException("La propriété " + _pi.Name + " sur le view-model de type " + _viewModel.GetType().FullName + " est null.");

      if (iComponent == null)
        throw new NotSupportedException("La propriété " + _pi.Name + " sur le view-model de type " + _viewModel.GetType().FullName + " n'est pas une instance de AbsListView.");

      return iComponent;
    }

    /// <summary>
    /// Builds p =&gt; p.ComponentName, or p =&gt; p.ComponentName.Member when
    /// DetermineUIComponentNameCore names a member. The component is found as a field or property
    /// on the view's runtime type.
    /// </summary>
    protected Expression<Func<TView, TProp>> BuildView2ModelBindingExpression<TViewModel, TView, TProp>(TView _view, TViewModel _viewModel, PropertyInfo _pi, BindingCoreAttribute _binding)
      where TViewModel : class
      where TView : class, IViewFor<TViewModel>
    {
      ParameterExpression iParamV = Expression.Parameter(_view.GetType(), "p");

      string iUIComponentName = _binding.UIComponentName;

      var iExpr = Expression.PropertyOrField(iParamV, iUIComponentName);
      string iUIComponentPropertyName = DetermineUIComponentNameCore(_pi, _binding);
      if (iUIComponentPropertyName != null)
      {
        iExpr = Expression.PropertyOrField(iExpr, iUIComponentPropertyName);
      }

      return Expression.Lambda<Func<TView, TProp>>(iExpr, iParamV);
    }

    /// <summary>
    /// Null means bind the component itself. PropertyType logic maps string and subclasses of
    /// SpecialBinding to "Text" and ICommand to null, and asks the subclass for other types.
    /// Otherwise None gives null, Enabled, Error and Alpha map to same-named members, and other
    /// values ask the subclass. An empty or blank result throws InvalidOperationException.
    /// </summary>
    protected string DetermineUIComponentNameCore(PropertyInfo _pi, BindingCoreAttribute _binding)
    {
      string iPropertyName = null;
      if (_binding.PropertyNameLogic == ePropertyNameLogic.PropertyType)
      {
        bool iEmptyPropertyName;

        iPropertyName = DetermineCommonUIComponentNamePropertyName(_pi.PropertyType, out iEmptyPropertyName);
        if (iEmptyPropertyName)
          return null;

        if (string.IsNullOrWhiteSpace(iPropertyName))
          iPropertyName = DetermineUIComponentNamePropertyName(_pi.PropertyType);
      }
      else
      {
        if (_binding.PropertyNameLogic == ePropertyNameLogic.None)
          return null;

        iPropertyName = DetermineUIComponentNamePropertyNameCore(_binding.PropertyNameLogic);
        if (string.IsNullOrWhiteSpace(iPropertyName))
          iPropertyName = DetermineUIComponentNamePropertyName(_binding.PropertyNameLogic);
      }
      if (string.IsNullOrWhiteSpace(iPropertyName))
        throw new InvalidOperationException("Impossible de déterminer le nom de la propriété du composant de l'UI.");

      return iPropertyName;
    }

    private string DetermineCommonUIComponentNamePropertyName(Type _type, out bool _emptyPropertyName)
    {
      // IsSubclassOf excludes SpecialBinding itself, so only derived types get "Text".
      if (_type == typeof(string) || _type.IsSubclassOf(typeof(SpecialBinding)))
      {
        _emptyPropertyName = false;
        return "Text";
      }

      if (_type == typeof(ICommand))
      {
        _emptyPropertyName = true;
        return null;
      }

      _emptyPropertyName = false;
      return null;
    }

    private string DetermineUIComponentNamePropertyNameCore(ePropertyNameLogic _logic)
    {
      switch (_logic)
      {
        case ePropertyNameLogic.Enabled:
          return "Enabled";
        case ePropertyNameLogic.Error:
          return "Error";
        case ePropertyNameLogic.Alpha:
          return "Alpha";
      }
      return null;
    }

    private string DetermineEventNameCore(eEventType _type)
    {
      return DetermineEventName(_type);
    }
    #endregion

    #region private members
    /// <summary>
    /// Lazily filled caches behind CreateBindingMI and SpecialBindingMI.
    /// </summary>
    private MethodInfo createBindingMI = null;
    private MethodInfo specialBindingMI = null;
    private void BuildExpressions<TView, TViewModel, TVMProp, TProp>(TView _view, TViewModel _viewModel, BindingContext _context,
          out Expression<Func<TViewModel, TVMProp>> _m2v, out Expression<Func<TView, TProp>> _v2m)
          where TView : class, IViewFor<TViewModel>
          where TViewModel : class
    {
      _m2v = BuildModel2ViewBindingExpression<TViewModel, TVMProp>(_viewModel, _context.PI, _context.Binding);
      _v2m = BuildView2ModelBindingExpression<TViewModel, TView, TProp>(_view, _viewModel, _context.PI, _context.Binding);
    }
    #endregion
  }

  /// <summary>
  /// Carries one binding's view-model property, its attribute and the resolved UI component.
  /// To&lt;T&gt; recasts the attribute and throws InvalidCastException if it is not a T.
  /// </summary>
  public class BindingContext<TBinding> where TBinding : BindingCoreAttribute
  {
    #region Constructor
    public BindingContext(PropertyInfo _pi, TBinding _binding, object _uiComponent)
    {
      PI = _pi;
      Binding = _binding;
      UIComponent = _uiComponent;
    }
    #endregion

    #region public members
    public PropertyInfo PI { get; private set; }
    public TBinding Binding { get; private set; }
    public object UIComponent { get; private set; }

    public BindingContext<T> To<T>() where T : BindingCoreAttribute
    {
      return new BindingContext<T>(PI, (T)(object)Binding, UIComponent);
    }
    #endregion
  }

  public class BindingContext : BindingContext<BindingCoreAttribute>
  {
    public BindingContext(PropertyInfo _pi, BindingCoreAttribute _binding, object _uiComponent)
      : base(_pi, _binding, _uiComponent)
    { }
  }

  /// <summary>
  /// Base type for view-model properties that bind to a component's "Text", as
  /// DetermineCommonUIComponentNamePropertyName checks for subclasses.
  /// </summary>
  public class SpecialBinding
  {
    public SpecialBinding() { }
  }

  public class BindingException : ApplicationException
  {
    public BindingException() { }
    public BindingException(string _message) : base(_message) { }
  }
}
