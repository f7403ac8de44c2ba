using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reactive.Linq;
using ReactiveUI;


namespace Selvolia.Mobile.Common.Core {
	public class BindingHelper {

		/// <param name="_expr">La première chose à faire est de controler que la propriété existe bel et bien, si <br/>
		/// cette dernière n'existe pas l'application va crasher. Assurez-vous donc au préalable que la proriété existe.<br/>
		/// Seuls les propriétés et les champs d'un ViewModel sont bindables</param>
		[SuppressMessage("ReSharper", "RedundantTypeArgumentsOfMethod")]
		public static IDisposable BuildBinding<TFactory, TViewKind, TDatabaseManager, TLogManager, TId, TViewModel, TRet>
		(
			Factory<TFactory, TViewKind, TDatabaseManager, TLogManager, TId> _factory,
			TViewModel _vm,
			System.Linq.Expressions.Expression<Func<TViewModel, TRet>> _expr,
			Action<TRet> _action,
			Func<TRet, bool> _whereExpr = null
		)
		where TFactory              : Factory<TFactory, TViewKind, TDatabaseManager, TLogManager, TId>
		where TViewKind             : struct, IComparable, IFormattable, IConvertible
		where TDatabaseManager          : IDatabaseManager
		where TLogManager           : ILogManager
		where TViewModel : ViewModel<TFactory, TViewKind, TDatabaseManager, TLogManager, TId> {

			// A null view model yields null instead of a subscription, so callers that dispose the
			// result must allow for null.
			if (_vm != null) {
				var binding = _vm.WhenAnyValue(_expr);

				if (_whereExpr != null) {
					// The filter runs before the action, so values it rejects never reach the
					// action.
					binding = binding.Where(_whereExpr);
				}

				return binding.Subscribe((a) => {
					// Exceptions from the action are logged and shown here instead of propagating
					// into the observable, so one failing value does not end the subscription.
					try {
						if (_vm != null) {
							_action(a);
						}
					}
					catch (Exception ex) {
						_factory.LogManager.AddError(ex);
						_factory.UIHelper.ShowError(ex.ToString());
					}
				});
			}

			return null;
		}

		public static void Dispose(IEnumerable<IDisposable> _bindings) {
			if (_bindings != null) {
				// Each element is disposed in order; a null entry throws.
				_bindings.ForEach(b => b.Dispose());
			}
		}
	}
}
