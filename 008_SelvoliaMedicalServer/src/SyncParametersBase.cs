using System;

namespace Selvolia.Medical.Server
{
	/// <summary>
	/// Holds the synchronization targets; the type constraints limit the parameter to enum-like
	/// value types.
	/// </summary>
	public class SyncParametersBase<TSynchronizerType>
		where TSynchronizerType : struct, IComparable, IFormattable
	{
		#region Properties

		/// <summary>
		/// The synchronization target types.
		/// </summary>
		public TSynchronizerType[] Targets { get; set; }

		#endregion
	}
}
