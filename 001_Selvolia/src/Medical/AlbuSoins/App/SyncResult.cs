namespace Selvolia.Medical.AlbuSoins.App
{
    using System;

    /// <summary>Represents the result of a synchronization.</summary>
    public class SyncResult
    {
        /// <summary>Initializes a new instance of the <see cref="SyncResult"/> class.</summary>
        public SyncResult() { }

        /// <summary>Initializes a new instance of the <see cref="SyncResult"/> class with a given values.</summary>
        /// <param name="_isCanceled">true if the synchronization is cancelled; otherwise, false.</param>
        /// <param name="_message">The message.</param>
        protected SyncResult(bool _isCanceled, string _message)
        {
            // IsCanceled has a private setter, so this protected constructor and Canceled are the
            // only ways to mark a result cancelled; a cancelled result never counts as a success,
            // whatever its message.
            IsCanceled = _isCanceled;
            // Any non-null message, even an empty string, makes IsSuccess false, so callers must
            // leave Message null on success and set it only to report a failure.
            Message = _message;
        }

        /// <summary>Represents the cases in which the synchronization has been cancelled.</summary>
        /// <typeparam name="T">The specific <see cref="SyncResult"/> type.</typeparam>
        /// <returns>An instance.</returns>
        public static T Canceled<T>() where T : SyncResult, new() => new T() { IsCanceled = true };

        /// <summary>Represents the cases of an error.</summary>
        /// <typeparam name="T">The specific <see cref="SyncResult"/> type.</typeparam>
        /// <param name="ex">The <see cref="Exception"/> to deal with.</param>
        /// <returns>An instance.</returns>
        public static T Error<T>(Exception ex) where T : SyncResult, new() => new T() { Message = ex.ToString() };

        /// <summary>Gets the reported messages.</summary>
        public string Message { get; set; }

        /// <summary>Gets a value indicating whether the synchronization got cancelled.</summary>
        public bool IsCanceled { get; private set; }

        /// <summary>Gets a value indicating whether the synchronization is success.</summary>
        public bool IsSuccess => Message == null && !IsCanceled;
    }
}
