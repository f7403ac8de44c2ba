/*
 * Holds the outcome of a pull, where cancellation masks any error message and subclasses build
 * typed Success and Error results through the self-referencing type parameter.
 */
using System;

namespace Selvolia.Mobile.Common.Core
{
    public abstract class PullCallbackResult<TPullCallbackResult>
        where TPullCallbackResult : PullCallbackResult<TPullCallbackResult>
    {
        public bool IsCanceled { get; set; }
        public string ErrorMessage { get; set; }
        /// <summary>
        /// An empty but non-null ErrorMessage makes both IsSuccess and IsError false.
        /// </summary>
        public bool IsSuccess { get { return this.ErrorMessage == null && !this.IsCanceled; } }
        public bool IsError { get { return !string.IsNullOrEmpty(ErrorMessage) && !this.IsCanceled; } }

        public abstract TPullCallbackResult Success();
        public abstract TPullCallbackResult Error(Exception ex);

        public abstract bool HasUpdate { get; }
    }
}
