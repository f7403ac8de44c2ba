/*
 * Reference-counts a waiting indicator: nested Show calls share one displayed indicator, and only
 * the Close that matches the last open Show hides it. WaitingContext carries the message and
 * optional progress, and subclasses supply the platform display through ShowCore, UpdateCore and
 * CloseCore.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.Threading.Tasks;

namespace Selvolia.Mobile.Common.Core {
	public class WaitingContext {
		public const string DefaultMessage = "Veuillez patienter…";
		public WaitingContext(string _message = DefaultMessage, WaitingProgress _progress = null) {
			Message = _message;
			Progress = _progress;
		}

		public string Message { get; }

		public bool IsIndeterminate {
			get {
				return Progress == null;
			}
		}

		public WaitingProgress Progress { get; }
	}

	public abstract class WaitingManager<TFactory, TViewKind, TDatabaseManager, TLogManager, TId> : Provider<TFactory, TViewKind, TDatabaseManager, TLogManager, TId>
		where TFactory    : Factory<TFactory, TViewKind, TDatabaseManager, TLogManager, TId>
		where TViewKind   : struct, IComparable, IFormattable, IConvertible
		where TDatabaseManager : IDatabaseManager
		where TLogManager : ILogManager {

		/// <summary>
		/// Number of Show calls not yet matched by Close; the indicator counts as open while this
		/// is positive.
		/// </summary>
		int showTimes;

		public WaitingManager(TFactory _factory) : base(_factory) { }

		public bool IsOpen {
			get {
				return showTimes > 0;
			}
		}

		public void Show(Action _callback) {
			Show(WaitingContext.DefaultMessage, _callback);
		}

		public void Show(string _message, Action _callback) {
			Show(new WaitingContext(_message), _callback);
		}

		public void Show(string _message, WaitingProgress _progress, Action _callback) {
			Show(new WaitingContext(_message, _progress), _callback);
		}

		protected void Show(WaitingContext _context, Action _action) {
			// Read before incrementing so the first call can be told apart from nested ones.
			var alreadyOpened = IsOpen; 
			Interlocked.Increment(ref showTimes);

			if (alreadyOpened) {
				UpdateCore(_context);
				// Nested call: the indicator is already visible, so its text is updated and the
				// action runs at once on the caller's thread.
				_action();
			}
			else {
				// First call: the action is handed to ShowCore and, once invoked, runs on the
				// thread pool through Task.Run.
				ShowCore(_context, () => {
					Task.Run(_action);
				});
			}
		}

		public void Close() {

			// The count never drops below zero. For example, Show, Show, Close leaves 1 and keeps
			// the indicator open, and a second Close reaches 0 and calls CloseCore.
			if (showTimes > 0) {
				Interlocked.Decrement(ref showTimes);
			}

			if(!IsOpen) {
				CloseCore();
			}
		}

		public void Update(string _message) {
			Update(_message, null);
		}

		public void Update(string _message, WaitingProgress _progress) {
			Update(new WaitingContext(_message, _progress));
		}

		public void Update(WaitingContext _context) {

			if (!IsOpen) throw new InvalidOperationException("L'appel a Update n'est autorisé que lorsque la fenêtre est affiché");

			UpdateCore(_context);
		}

		protected abstract void UpdateCore(WaitingContext _context);

		protected abstract void ShowCore(WaitingContext _context, Action _action);

		protected abstract void CloseCore();
	}

	public class WaitingProgress {
		public WaitingProgress(int _value, int _max) {
			Value = _value;
			Max = _max;
		}

		public int Value { get; set; }
		public int Max { get; set; }
	}
}
