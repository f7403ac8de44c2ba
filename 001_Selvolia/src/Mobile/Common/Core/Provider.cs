using System;

namespace Selvolia.Mobile.Common.Core
{
    /// <summary>
    /// Classe mère des providers
    /// </summary>
    /// <typeparam name="TFactory">Type of app factory</typeparam>
    /// <typeparam name="TViewKind">Type of enum containing all views of the app</typeparam>
    /// <typeparam name="TDatabaseManager">Type of database</typeparam>
    /// <typeparam name="TLogManager">Type of log manager</typeparam>
    /// <typeparam name="TId">Type of the id of the factory</typeparam>
    public abstract class Provider<TFactory, TViewKind, TDatabaseManager, TLogManager, TId>
        where TFactory : Factory<TFactory, TViewKind, TDatabaseManager, TLogManager, TId>
        where TViewKind : struct, IConvertible, IComparable, IFormattable
        where TDatabaseManager : IDatabaseManager
        where TLogManager : ILogManager
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="_factory">Factory provider</param>
        public Provider(TFactory _factory)
        {
            // The factory is fixed at construction; the private setter prevents changing it from
            // derived providers.
            Factory = _factory;
        }

        /// <summary>
        /// Instance factory
        /// </summary>
        protected TFactory Factory { get; private set; }
    }
}
