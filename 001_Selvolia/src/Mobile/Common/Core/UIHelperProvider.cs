using System;
using System.Threading.Tasks;
using System.Timers;

using I18NPortable;

namespace Selvolia.Mobile.Common.Core {
	/// <summary>
	/// Shared dialog, picker, timer and threading helpers; platform subclasses supply the abstract
	/// members.
	/// </summary>
	public abstract class UIHelperProvider<TFactory, TViewKind, TDatabaseManager, TLogManager, TId> : Provider<TFactory, TViewKind, TDatabaseManager, TLogManager, TId>
		where TFactory       : Factory<TFactory, TViewKind, TDatabaseManager, TLogManager, TId>
		where TViewKind      : struct, IComparable, IFormattable, IConvertible
		where TDatabaseManager   : IDatabaseManager
		where TLogManager    : ILogManager {

		public UIHelperProvider(TFactory _factory) : base(_factory){}

		/// <summary>
		/// Affiche une boite de dialogue.
		/// </summary>
		/// <param name="_title">Titre de la boite de dialogue.</param>
		/// <param name="_text">Texte de la boite de dialogue.</param>
		/// <param name="cancellable">Indique si la boite de dialogue peut-être fermée (en appuyant<br>sur le bouton "Retour" de l’appareil ou hors de la boite de dialogue). Par défaut, la boite de dialogue<br>ne peut pas être fermée.</param>
		/// <remarks>
		/// Par défaut *cette boite de dialogue ne peut pas être fermée* en appuyant sur le bouton "Retour",<br>
		/// ou en cliquant hors de la boîte de dialogue. Affiche uniquement le bouton "OK" qui permet de fermer la boite de dialogue.
		/// </remarks>
		public void ShowDialog(string _title, string _text, bool cancellable = false) {
			// An empty callback satisfies the non-null requirement of the next overload.
			ShowDialog(
				_title, _text,
				() => {},
				cancellable
			);
		}

		/// <summary>
		/// Affiche une boite de dialogue.
		/// </summary>
		/// <param name="_title">Titre de la boite de dialogue.</param>
		/// <param name="_text">Texte de la boite de dialogue.</param>
		/// <param name="_callback">Action executé lors de l'appui du bouton "OK".</param>
		/// <param name="cancellable">Indique si la boite de dialogue peut-être fermée (en appuyant<br>sur le bouton "Retour" de l’appareil ou hors de la boite de dialogue). Par défaut, la boite de dialogue<br>ne peut pas être fermée.</param>
		/// <remarks>
		/// Par défaut *cette boite de dialogue ne peut pas être fermée* en appuyant sur le bouton "Retour",<br>
		/// ou en cliquant hors de la boîte de dialogue. Affiche uniquement le bouton "OK" qui permet de fermer la boite de dialogue.
		/// </remarks>
		public void ShowDialog(string _title, string _text, Action _callback, bool cancellable = false) {

			_callback.ThrowIfNull(nameof(_callback));

			ShowDialog(_title, _text, "OK", _callback, cancellable);
		}

		/// <summary>
		/// Affiche une boite de dialogue.
		/// </summary>
		/// <param name="_title">Titre de la boite de dialogue.</param>
		/// <param name="_text">Texte de la boite de dialogue.</param>
		/// <param name="_btnText">Nom du bouton..</param>
		/// <param name="_callback">Action executé lors de l'appui du bouton "OK".</param>
		/// <param name="cancellable">Indique si la boite de dialogue peut-être fermée (en appuyant<br>sur le bouton "Retour" de l’appareil ou hors de la boite de dialogue). Par défaut, la boite de dialogue<br>ne peut pas être fermée.</param>
		/// <remarks>
		/// Par défaut *cette boite de dialogue ne peut pas être fermée* en appuyant sur le bouton "Retour",<br>
		/// ou en cliquant hors de la boîte de dialogue. Affiche uniquement le bouton "OK" qui permet de fermer la boite de dialogue.
		/// </remarks>
		public void ShowDialog(string _title, string _text,	string _btnText, Action _callback, bool cancellable = false) {

			_callback.ThrowIfNull(nameof(_callback));

			// Passes only a positive button; negative and neutral are null.
			ShowDialog(
				_title, _text,
				null,
				null,
				new DialogButton(_btnText, _callback),
				cancellable
			);
		}

		/// <summary>
		/// Affiche une dialog à l'utilisateur.
		/// </summary>
		public abstract void ShowDialog(string _title, string _text, DialogButton _negativeButton, DialogButton _neutralButton, DialogButton _positiveButton, bool cancellable = false);

		/// <summary>
		/// Affiche un picker de date.
		/// </summary>
		/// <param name="defaultDate">Date affichée par défaut dans le picker.</param>
		/// <param name="onDatePicked">Action à executer lorsque la date du picker à été validé.</param>
		/// <param name="maxDate">Date max sélectionnable dans le picker.</param>
		/// <param name="minDate">Date min sélectionnable dans le picker.</param>
		/// <param name="datePickerMode">Mode d'affichage du picker.</param>
		public abstract void ShowDatePicker(DateTime defaultDate, Action<DateTime> onDatePicked, DateTime? maxDate = null, DateTime? minDate = null, eDatePickerMode datePickerMode = eDatePickerMode.Date);

		public abstract void ShowSelectionDialog(string _title, string[] values, Action<int> onSelected, bool[] _checked = null);

		/// <summary>
		/// Affiche une dialog a l'utilisateur pour que celui-ci puisse rentrer un texte.
		/// </summary>
		public abstract void ShowRequestTextDialog(string _title, string _text, Action<string> _onTextEntered, string _defaultText = null, string _placeholder = null, eKeyboardType _keyboardType = eKeyboardType.Default);

		public void ShowInfoNotModal(string _text, bool _showAsToast = false) {
			ShowInfoNotModal(_text, null, null, _showAsToast);
		}

		public abstract void ShowInfoNotModal(string _text, string btnText, Action onBtnClicked, bool _showAsToast = false);

		public void ShowConfirmDeleteDialog(string _elemDescription, Action _confirmCallback, Action _cancelCallback = null, string _elemExplanation = null) {

			// A null _cancelCallback still produces a "no" button, just with a null action.
			var cancelButton = new DialogButton("no".Translate(), _cancelCallback);
			var deleteButton = new DialogButton("yesDelete".Translate(), _confirmCallback);

			// The explanation gets its own line before the question; when null, the interpolation
			// inserts nothing.
			if (_elemExplanation != null) {
				_elemExplanation += "\n";
			}
			ShowDialog("Confirmation", $"{_elemExplanation}Etes-vous sûr de vouloir supprimer {_elemDescription} ?", cancelButton, null, deleteButton);
		}

		public abstract WaitingManager<TFactory, TViewKind, TDatabaseManager, TLogManager, TId> WaitingManager { get; }

		public abstract void SetScreenTitle(string _title);

		public abstract void ScrollTo(string _viewName);

		public abstract void ScrollTopOfList(string _viewName);

		/// <summary>
		/// The delay runs off the UI thread, then the action is posted back to the UI thread; a
		/// null action schedules nothing.
		/// </summary>
		public void RunOnUiThread(Action _action, int _millisecondsDelay) {
			if (_action != null) {
				Task.Delay(_millisecondsDelay).ContinueWith(t => {
					Factory.UIHelper.RunOnUiThread(() => {
						_action();
					});
				});
			}
		}

		public abstract void RunOnUiThread(Action _action);

		/// <summary>
		/// Affiche à l'utilisateur un message d'erreur (à utiliser uniquement pour des erreurs critiques empêchant la poursuite du fonctionnement de l'application)
		/// </summary>
		public abstract void ShowError(string error);

		public void StartTimer(ref Timer timer, int interval, Action _callback) {
			// Wraps the Action so both overloads share one start path.
			StartTimer(ref timer, interval, (sender, e) => {
				_callback();
			});
		}

		public void StartTimer(ref Timer timer, int interval, ElapsedEventHandler _callback) {

			// Stopping first means a repeated start replaces the timer instead of stacking a
			// second one; ref lets the caller's field be replaced.
			StopTimer(ref timer);

			timer = new Timer();
			// Elapsed fires on a thread-pool thread, so the callback is marshalled to the UI
			// thread; AutoReset defaults to true, so it repeats every interval until StopTimer.
			timer.Elapsed += (sender, e) => {
				Factory.UIHelper.RunOnUiThread(() => {
					_callback(sender, e);
				});
			};
			// Interval is in milliseconds and must be positive; it is set before Enabled so the
			// first tick uses it.
			timer.Interval = interval;
			timer.Enabled = true;
		}

		public void StopTimer(ref Timer timer) {

			if (timer != null) {
				timer.Stop();
				timer.Dispose();
				// Nulling the caller's reference makes repeated calls harmless and lets StartTimer
				// treat null as not running.
				timer = null;
			}

		}

		public abstract void HideKeyboard();

		public abstract void ShowTuto(object _target, string _title, string _message, Action _onPromptHidden, string _iconName = null, int _section = 0, int _row = 0, bool _focalTransparent = false, float? _focalRadius = null);

		internal Task RunInTask(Action _onBackground, bool showErrorPopup = true) {
			// Errors are logged and optionally shown, then rethrown so the returned task faults
			// and awaiting callers still see the exception.
			return Task.Run(() => {
				try {
					_onBackground();
				}
				catch (Exception ex) {
					Factory.LogManager.AddError(ex);
					if(showErrorPopup){
						Factory.UIHelper.ShowError(ex.ToString());
					}					
					throw;
				}
			});
		}
	}

	public class DialogButton {
		/// <summary>
		/// The action is optional and defaults to null.
		/// </summary>
		public DialogButton(string _buttonName, Action _buttonAction = null) {
			ButtonName = _buttonName;
			ButtonAction	 = _buttonAction;
		}

		public string ButtonName { get; set; }
		public Action ButtonAction { get; set; }
	}
}
