	/*
	 * Adds a typed Items list to Result. Merging appends both the deleted ids and the items, and
	 * HasUpdate and the item count include the items.
	 */
	using System.Collections.Generic;
	using Selvolia.Medical.Server;

	namespace Selvolia.Medical.AlbuSoinsV2.Objects
	{
		public abstract class Result<T> : Result
		{
			public Result()
			{
				Items = new List<T>();
			}

			protected override void AddFromCore(Result _from)
			{
				base.AddFromCore(_from);
				// _from must be a Result<T> with the same T; otherwise the as-cast yields null and
				// this line throws.
				Items.AddRange((_from as Result<T>).Items);
			}

			public List<T> Items { get; set; }

			public sealed override bool HasUpdate
			{
				get { return base.HasUpdate || Items.Count > 0; }
			}

			public sealed override int GetItemsCount()
			{
				return Items.Count;
			}

		}
	}
