using System;

namespace Selvolia.Mobile.Common.Core
{
    /// <summary>
    /// NavigationProvider gère toutes les naviguations dans l'application.
    /// </summary>
    /// <typeparam name="TFactory">Type of app factory</typeparam>
    /// <typeparam name="TViewKind">Type of enum containing all views of the app</typeparam>
    /// <typeparam name="TDatabaseManager">Type of database</typeparam>
    /// <typeparam name="TLogManager">Type of log manager</typeparam>
    /// <typeparam name="TId">Type of the id of the factory</typeparam>
    public abstract class NavigationProvider<TFactory, TViewKind, TDatabaseManager, TLogManager, TId>
        : Provider<TFactory, TViewKind, TDatabaseManager, TLogManager, TId>
        where TFactory : Factory<TFactory, TViewKind, TDatabaseManager, TLogManager, TId>
        where TViewKind : struct, IConvertible, IComparable, IFormattable
        where TDatabaseManager : IDatabaseManager
        where TLogManager : ILogManager
    {
        /// <summary>
        /// Récupère la page active dans l'application
        /// </summary>
        internal IView<TFactory, TViewKind, TDatabaseManager, TLogManager, TId> CurrentView { get; set; }

        /// <summary>
        /// (Pour les plateformes sans navigation native (desktop, web, etc...)) Remonte l'historique pour ramener
        /// la vue actuelle. Le résultat retourné par la vue actuelle pourra être récupéré par la vue de 
        /// destination avec la méthode de la vue OnViewResult. (Doit être appelé APRÈS la méthode PushView)
        /// </summary>
        public abstract void PopCurrentView(bool _withResult = false);

        /// <summary>
        /// Set result to a view model.
        /// </summary>
        /// <param name="_vm">View model to set result</param>
        public abstract void SetResult(ViewModel<TFactory, TViewKind, TDatabaseManager, TLogManager, TId> _vm);

        /// <summary>
        /// Depile les vues jusqu'à trouver la vue cible (celle qui est dans l'historique).
        /// </summary>
        /// <param name="_targetView">Vue cible à retrouver</param>
        /// <param name="_viewToOpen">Vue à ouvrir si la vue cible n'existe pas dans l'historique</param>
        /// <param name="_animate">Animate ?</param>
        /// <param name="_withPop">Pop current view after ?</param>
        /// <returns>True si la vue cible a été trouvé</returns>
        public abstract bool PopToView(TViewKind _targetView, TViewKind _viewToOpen, bool _animate = true, bool _withPop = false);

        /// <summary>
        /// Démarre une vue (équivalent à un PushView)
        /// </summary>
        /// <param name="_view">Vue à démarrer</param>
        /// <param name="_withPop">True si la vue actuelle doit être dépilée</param>
        /// <param name="_clearStack">True si l'on veut vider la pile de vues précédentes</param>
        /// <param name="_animate">Utiliser les animations de transition ?</param>
        /// <param name="_clearLeftButton">Clear left button when push view</param>
        public abstract void StartView(TViewKind _view, bool _withPop = false, bool _clearStack = false, bool _animate = true, bool _clearLeftButton = true);

        /// <summary>
        /// Disconnect app
        /// </summary>
        public abstract void Disconnect();

        /// <summary>
        /// Constructeur de NavigationProvider
        /// </summary>
        /// <param name="_factory">Factory de l'application</param>
        public NavigationProvider(TFactory _factory)
            : base(_factory)
        {
        }

        /// <summary>
        /// Get the current view
        /// </summary>
        /// <typeparam name="TView">View returned</typeparam>
        /// <returns>The current view cast to the requested type</returns>
        public TView GetCurrentView<TView>()
        {
            // Casting through object throws InvalidCastException when the current view is not a
            // TView. A null CurrentView gives null for reference types.
            return (TView)(object)CurrentView;
        }

        /// <summary>
        /// Define what to do when we press the back button of a view
        /// </summary>
        public void OnBack()
        {
            // Requires CurrentView to be set. This only notifies the view model that it is
            // destroyed; it does not pop the view.
            CurrentView.ViewModel.OnDestroyed();
        }

        /// <summary>
        /// Invoked when a view come back after another one has been closed.
        /// </summary>
        /// <param name="currentView">The view that called this method</param>
        public virtual void OnViewReappear(IView<TFactory, TViewKind, TDatabaseManager, TLogManager, TId> currentView)
        {
            // CurrentView must be updated before ReloadView, because the reload acts on
            // CurrentView.
            CurrentView = currentView;
            ReloadView();
        }

        /// <summary>
        /// Reload the current view
        /// </summary>
        public void ReloadView()
        {
            // Reload errors are logged and shown to the user, not rethrown.
            try
            {
                ReloadViewCore();
            }
            catch (Exception ex)
            {
                Factory.LogManager.AddError(ex);
                Factory.UIHelper.ShowError(ex.ToString());
            }
        }

        /// <summary>
        /// Reload the current view
        /// </summary>
        protected virtual void ReloadViewCore()
        {
            // By default, we just reload the viewmodel.
            CurrentView.ViewModel.OnReload();
        }

        /// <summary>
        /// Depile les vues jusqu'à trouver la vue cible (celle qui est dans l'historique).
        /// </summary>
        /// <param name="_targetView">Vue cible à retrouver</param>
        /// <returns>True si la vue cible a été trouvé</returns>
        public bool PopToView(TViewKind _targetView)
        {
            // default(TViewKind) is the enum's zero value, passed as the view to open when the
            // target is not in the history. It animates and does not pop.
            return PopToView(_targetView, default(TViewKind), true);
        }

        /// <summary>
        /// View as be opened
        /// </summary>
        /// <param name="_view">Current view</param>
        /// <param name="_vm">Viewmodel of the current view</param>
        /// <param name="_previousVm">Previous viewmodel</param>
        public void OnViewStarted(IView<TFactory, TViewKind, TDatabaseManager, TLogManager, TId> _view, ViewModel<TFactory, TViewKind, TDatabaseManager, TLogManager, TId> _vm, ViewModel<TFactory, TViewKind, TDatabaseManager, TLogManager, TId> _previousVm)
        {
            // CurrentView is set before Init, so the view model initializes while already being
            // the current view.
            CurrentView = _view;

            // Root views never receive the previous view model through Init.
            if (!_view.IsRoot)
                _vm.Init(_previousVm);
        }
    }
}
