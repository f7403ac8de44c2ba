using System;

namespace Selvolia.Mobile.Common.Core
{
    /// <summary>
    /// Marks the app's database manager.
    /// </summary>
    public interface IDatabaseManager
    {
    }

    /// <summary>
    /// Where the framework reports errors.
    /// </summary>
    public interface ILogManager
    {
        void AddError(Exception _exception);

        /// <summary>An error known by its message and stack trace (the Android layer's back-result failures).</summary>
        void AddError(string _message, string _stackTrace);
    }

    /// <summary>
    /// A view model that saves its state as a string when the screen may be destroyed (Android's
    /// instance state) and takes it back when the screen is recreated.
    /// </summary>
    public interface IRestorable
    {
        string SaveForRestoration();

        void Restore(string _data);
    }

    /// <summary>
    /// A bound list told which row the user picked.
    /// </summary>
    public interface IAppReactiveList
    {
        void OnItemClicked(int position);

        int Count { get; }

        /// <summary>Set by the list's view: redraws every row without a structural change.</summary>
        Action UpdateAllItemsDataAction { get; set; }

        /// <summary>Every change of the list, for the view that shows it.</summary>
        IObservable<System.Collections.Specialized.NotifyCollectionChangedEventArgs> Changed { get; }
    }

    /// <summary>
    /// Told when a pull ends.
    /// </summary>
    public interface ISyncListener<TPullCallbackResult>
    {
        void OnPullFinished(TPullCallbackResult _result);
    }

    /// <summary>
    /// Raised when the local database refuses an operation.
    /// </summary>
    public class SqlException : Exception
    {
        public SqlException(string _message, Exception _inner)
            : base(_message, _inner)
        {
        }
    }

    /// <summary>
    /// Which property of a control a binding sets. PropertyType, the default, takes it from the
    /// bound property's type (Text for a string, Checked for a bool); None binds the control
    /// itself.
    /// </summary>
    public enum ePropertyNameLogic
    {
        PropertyType,
        None,
        Visible,
        Enabled,
        Error,
        Hint,
        Alpha,
        Selected,
        TextFormatted,
        Color,
        ReadOnly,
        Refreshing
    }

    public enum eBindingPlatform
    {
        Both,
        Android,
        IOS,
        Ios = IOS
    }

    public enum eBindingWay
    {
        OneTime,
        OneWay,
        TwoWay
    }

    /// <summary>
    /// Which event of a control runs a bound command.
    /// </summary>
    public enum eEventType
    {
        Default,
        Refreshed
    }

    public enum eSpecificBinding
    {
        NetworkActivityIndicator,
        SwipeContainerEnabled,
        SwipeContainerRefreshing
    }

    /// <summary>
    /// Where a bound image comes from.
    /// </summary>
    public enum eImageSourceType
    {
        Path,
        QRCode,
        Resource,
        ValueDetermined
    }

    public enum eDatePickerMode
    {
        Date
    }

    public enum eKeyboardType
    {
        Default,
        EmailAddress,
        Url,
        Decimal
    }

    public enum eConnectionType
    {
        ConnectionTypeOff,
        ConnectionType2G,
        ConnectionType3G,
        ConnectionType4G,
        ConnectionTypeWifi
    }

    /// <summary>
    /// A photo picker row: the camera tile or a picture.
    /// </summary>
    public enum eAddPhotoRowtype
    {
        Camera,
        Photo
    }

    /// <summary>
    /// What happens to the rows that point to a row deleted by a sync.
    /// </summary>
    public enum eSyncDeleteConsequenceAction
    {
        DeleteObject,
        SetAsNull
    }

    public enum eServerRequestingMethod
    {
        Get,
        Post
    }

    /// <summary>
    /// Status of a server answer.
    /// </summary>
    public enum eResultStatus
    {
        Success,
        Warning,
        Error,
        Disconnected,
        BadLogin,
        LoginError,
        PasswordError,
        ConnectionError
    }

    /// <summary>
    /// The envelope of every server answer.
    /// </summary>
    public class ResultBase
    {
        public eResultStatus Status { get; set; }

        public string Error { get; set; }

        public string Message { get; set; }

        public bool IsSuccess { get; set; }
    }

    public class ItemResult<T> : ResultBase
    {
        public T Data { get; set; }
    }
}
