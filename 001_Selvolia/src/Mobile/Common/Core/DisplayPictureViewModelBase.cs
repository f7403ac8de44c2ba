/*
 * Base view model for screens that show a picture: it hands the factory singleton to the generic
 * ViewModel base and exposes one picture path that raises a change notification only when the
 * assigned value differs.
 */
using I18NPortable;
using ReactiveUI;
using System;

namespace Selvolia.Mobile.Common.Core
{
    public abstract class DisplayPictureViewModelBase<TFactory, TViewKind, TDatabaseManager, TLogManager, TId> : ViewModel<TFactory, TViewKind, TDatabaseManager, TLogManager, TId>
        where TFactory : Factory<TFactory, TViewKind, TDatabaseManager, TLogManager, TId>
        where TViewKind : struct, IConvertible, IComparable, IFormattable
        where TDatabaseManager : IDatabaseManager
        where TLogManager : ILogManager

    {
        private string picturePath;
        /// <summary>
        /// Takes no arguments, because the factory is read from the static Singleton at
        /// construction time.
        /// </summary>
        public DisplayPictureViewModelBase()
            :base(Factory<TFactory, TViewKind, TDatabaseManager, TLogManager, TId>.Singleton)
        {
        }
        public string PicturePath
        {
            get
            {
                return picturePath;
            }
            set
            {
                this.RaiseAndSetIfChanged(ref picturePath, value);
            }
        }
    }
}
