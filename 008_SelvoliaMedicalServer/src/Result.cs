/*
 * Base for synchronization results: deleted identifiers in two forms, a cabinet map and an item
 * limit per synchronizer. AddFrom merges another result's deletions and, in Result<T>, its items.
 * HasUpdate reports whether anything was deleted or returned.
 */
using System;
using System.Collections.Generic;
using Selvolia.Medical.Objects;

namespace Selvolia.Medical.Server
{
	public abstract class Result : ResultCommon
	{
		public abstract void ApplyCabinetId(Guid _cabinetId);

		/// <summary>
		/// 2000 for Treatment, 5000 for every other synchronizer type.
		/// </summary>
		public static int ItemsCountLimit(eSynchronizerType _target)
		{
			if (_target == eSynchronizerType.Treatment)
				return 2000;
			else
				return 5000;
		}

		public Result()
		{
			DeletedIds = new List<Guid>();
			DeleteFullIds = new List<AppFullIdentifier>();
		}
		[System.Obsolete]
		public List<Guid> DeletedIds { get; set; }
		public List<AppFullIdentifier> DeleteFullIds { get; set; }
		public KeyValuePair<Guid, Guid[]>[] CabinetIds { get; set; }

		public void AddFrom(Result _from)
		{
			AddFromCore(_from);
		}

		protected virtual void AddFromCore(Result _from)
		{
			DeletedIds.AddRange(_from.DeletedIds);
			DeleteFullIds.AddRange(_from.DeleteFullIds);
		}

		public override bool HasUpdate
		{
			get
			{
				// True when either deletion list is non-empty.
				bool _getResult = (DeleteFullIds.Count > 0);
				if (_getResult is false)
				{
					_getResult = DeletedIds.Count > 0;
				}
				return _getResult;
			}
		}
	}
	
	public abstract class Result<T> : Result
	{
		public Result()
		{
			Items = new List<T>();
		}
		
		public List<T> Items { get; set; }

		protected override void AddFromCore(Result _from)
		{
            base.AddFromCore(_from);
            // Deletions are appended first. If _from is not a Result<T> of the same T, the as cast
            // yields null and Items throws NullReferenceException after those deletions are
            // already added.
            Items.AddRange((_from as Result<T>).Items);
		}

        public sealed override bool HasUpdate => base.HasUpdate || Items.Count > 0;
		
	    public sealed override int GetItemsCount()
	    {
	        return Items.Count;
	    }
	}
}
