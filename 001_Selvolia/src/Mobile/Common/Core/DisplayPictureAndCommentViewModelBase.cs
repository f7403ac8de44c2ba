/*
 * Extends the picture view model with a comment text and a flag for showing it. Both raise change
 * notifications through ReactiveUI and carry the same UI component name in their binding
 * attributes, the flag with Visible property logic. The picture path and the factory wiring come
 * from the base class.
 */
using I18NPortable;
using ReactiveUI;
using System;

namespace Selvolia.Mobile.Common.Core
{
    public abstract class DisplayPictureAndCommentViewModelBase<TFactory, TViewKind, TDatabaseManager, TLogManager, TId> : DisplayPictureViewModelBase<TFactory, TViewKind, TDatabaseManager, TLogManager, TId>
        where TFactory : Factory<TFactory, TViewKind, TDatabaseManager, TLogManager, TId>
        where TViewKind : struct, IConvertible, IComparable, IFormattable
        where TDatabaseManager : IDatabaseManager
        where TLogManager : ILogManager
    {
        /// <summary>
        /// A single constant keeps the text binding and the visibility binding pointing at the same
        /// component name.
        /// </summary>
        private const string TvPictureComments = "tvPictureComments";

        private string pictureComments;
        private bool showComments;

        public DisplayPictureAndCommentViewModelBase()
        {

        }

        [OWPropertyBinding(UIComponentName = TvPictureComments)]
        public string PictureComments
        {
            get
            {
                return pictureComments;
            }
            set
            {
                this.RaiseAndSetIfChanged(ref pictureComments, value);
            }
        }

        [OWPropertyBinding(UIComponentName = TvPictureComments, PropertyNameLogic = ePropertyNameLogic.Visible)]
        public bool ShowComments
        {
            get
            {
                return showComments;
            }
            set
            {
                this.RaiseAndSetIfChanged(ref showComments, value);
            }
        }

    }
}
