/*
 * Clears a foreign key on entities of type T when it points at deleted records: it reads the whole
 * table, and for each row whose named property holds one of the given ids it sets that property to
 * null and saves the row back.
 */
using Selvolia.Mobile.Common.Core;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Selvolia.Medical.AlbuSoins.App
{
    public class SyncDeleteConsequence<T> : SyncDeleteConsequence where T : Selvolia.Medical.AlbuSoinsV2.Objects.Entity<T>, new()
    {
        public SyncDeleteConsequence(Selvolia.Mobile.Common.Core.eSyncDeleteConsequenceAction _action, string _property) : base(_action, _property)
        {
        }

        protected override void RunSetAsNull(List<Guid> _ids)
        {
            // The whole table is loaded into memory and scanned. Each matching row is written back
            // separately, not in one batch.
            List<T> res = Factory<Factory, eViewKind, DatabaseManager, LogManager, Guid>.Singleton.DatabaseManager.Table<T>();

            if(res.Count > 0)
            {
                PropertyInfo pi = typeof(T).GetProperty(Property);

                foreach (T item in res)
                {
                    object val = pi.GetValue(item);
                    // Rows whose key is already null are skipped.
                    if (val != null)
                    {
                        if(val is Guid)
                        {
                            Guid test = (Guid)val;

                            if(_ids.Contains(test) == true)
                            {
                                // Assigning null only works when the property is declared as
                                // Guid?. A boxed Guid? that has a value reads back as a plain
                                // Guid, so the check above still matches.
                                pi.SetValue(item, null);

                                Factory<Factory, eViewKind, DatabaseManager, LogManager, Guid>.Singleton.DatabaseManager.InsertOrReplace(item);
                            }
                        }
                        else
                        {
                            // A non-Guid value stops the whole pass. Rows already saved before
                            // this point stay changed.
                            throw new Exception("La clef étrangère doit être de type Guid?.");
                        }
                    }
                }
            }
        }
    }
}
