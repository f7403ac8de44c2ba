/*
 * Records the outcome of a push: Success builds an empty result and Error stores the exception's
 * full ToString text, with cancellation masking both states.
 */
using System;

namespace Selvolia.Mobile.Common.Core
{
    public class PushCallbackResult
    {
        public bool IsCanceled { get; set; }
        public string ErrorMessage { get; set; }
        /// <summary>
        /// As in the pull result, an empty non-null ErrorMessage leaves both flags false.
        /// </summary>
        public bool IsSuccess { get { return this.ErrorMessage == null && !this.IsCanceled; } }
        public bool IsError { get { return !string.IsNullOrEmpty(ErrorMessage) && !this.IsCanceled; } }

        public static PushCallbackResult Success()
        {
            return new PushCallbackResult();
        }
        public static PushCallbackResult Error(Exception ex)
        {
            return new PushCallbackResult { ErrorMessage = ex.ToString() };
        }
    }
}
