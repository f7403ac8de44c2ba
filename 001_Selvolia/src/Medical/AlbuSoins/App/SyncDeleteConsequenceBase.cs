using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Selvolia.Data.Entity;
using Selvolia.Mobile.Common.Core;

namespace Selvolia.Medical.AlbuSoins.App
{
    /// <summary>
    /// What a sync does to the stored rows that point, through Property, to rows the server
    /// deleted. The rows are those of the entity type the subclass is made for.
    /// </summary>
    public abstract class SyncDeleteConsequence : SyncDeleteConsequenceBase<Guid>
    {
        protected SyncDeleteConsequence(eSyncDeleteConsequenceAction _action, string _property)
            : base(_action, _property)
        {
        }

        /// <summary>
        /// Deletes the rows whose Property holds one of the deleted ids.
        /// </summary>
        protected override void RunDeleteObject(List<Guid> _ids)
        {
            Type entityType = GetType().GetGenericArguments().Single();
            DatabaseManager db = Factory.Singleton.DatabaseManager;
            var rows = (IEnumerable)typeof(DatabaseManager).GetMethod(nameof(DatabaseManager.Table), Type.EmptyTypes).MakeGenericMethod(entityType).Invoke(db, null);
            PropertyInfo pi = entityType.GetProperty(Property);
            foreach (IItem row in rows.Cast<IItem>().ToList())
            {
                if (pi.GetValue(row) is Guid id && _ids.Contains(id))
                    db.Delete(row);
            }
        }
    }
}
