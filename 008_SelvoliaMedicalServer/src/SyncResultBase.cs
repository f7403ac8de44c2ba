using System;

namespace Selvolia.Medical.Server
{
	/// <summary>
	/// Result of service for a synchronization from a pull request.
	/// </summary>
	/// <typeparam name="TSynchronizerType">Enum type for the synchronizer target enumeration.</typeparam>
	/// <typeparam name="TResult">Type of the result object, corresponding to the given synchronizer type enumeration.</typeparam>
	public abstract class SyncResultBase<TSynchronizerType, TResult>
		where TResult : ResultCommon
		where TSynchronizerType : struct, IComparable, IFormattable
	{
		#region Methods

		/// <summary>
		/// Get the result sub object from the targeted synchronizer type.
		/// </summary>
		/// <param name="_target">Targeted synchronizer type.</param>
		/// <returns>The result for the specified <paramref name="_target" /> type.</returns>
		public abstract TResult GetFromTarget(TSynchronizerType _target);
		#endregion
	}
}
