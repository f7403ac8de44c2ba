/*
 * Aggregates errors across a push's per-kind results. A subclass supplies the Results array, and
 * may cache it in results. HasError checks whether any result has an error, and PushErrors yields
 * all errors in array order.
 */
using System.Linq;
using System.Collections.Generic;

namespace Selvolia.Medical.Server
{
	public abstract class PushResultBase<TPushSpecificResult, TPushError, TPushErrorType> where TPushSpecificResult : PushSpecificResultBase<TPushError, TPushErrorType>
	                                                                                       where TPushError : PushErrorBase<TPushErrorType>
														                                   where TPushErrorType : struct, System.IComparable, System.IFormattable
	{
        protected abstract TPushSpecificResult[] Results { get; }

		protected TPushSpecificResult[] results;

		public bool HasError => Results.Any(r => r.Errors.Any());
		public IEnumerable<TPushError> PushErrors => Results.SelectMany(r => r.Errors);
	}
}
