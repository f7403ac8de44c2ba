/*
 * Error fields shared by push results: failing entity Guid, message and a type. The constraint
 * allows enum types.
 */
using System;

namespace Selvolia.Medical.Server
{
	public class PushErrorBase<TPushErrorType> where TPushErrorType : struct, IComparable, IFormattable
	{
        public Guid EntityId { get; set; }
        public string Message { get; set; }
		public TPushErrorType Type { get; set; }
	}
}
