/*
 * Replaces a null Action with a no-op so callers can invoke it without checking.
 */
using System;

namespace Selvolia.Mobile.Common.Core {
	public class ActionHelper {
		public static Action GetEmptyActionIfNull(Action _action) {
			if (_action == null) {
				return () => { };
			}
			return _action;
		}
	}
}
