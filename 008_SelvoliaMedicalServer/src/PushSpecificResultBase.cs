using System;
using System.Collections.Generic;
using SQLite;

namespace Selvolia.Medical.Server
{
	/// <summary>
	/// Per-kind push outcome: an error list and an abstract saved-Guid list, both created empty
	/// here. The SavedIds assignment runs through the subclass's override.
	/// </summary>
	public abstract class PushSpecificResultBase<TPushError, TPushErrorType> : ISaveable where TPushError : PushErrorBase<TPushErrorType>
																                          where TPushErrorType : struct, System.IComparable, System.IFormattable
	{
		public PushSpecificResultBase()
		{
			Errors = new List<TPushError>();
			SavedIds = new List<Guid>();
		}
		
		public List<TPushError> Errors { get; set; }
		public abstract List<Guid> SavedIds { get; set; }
	}
}
