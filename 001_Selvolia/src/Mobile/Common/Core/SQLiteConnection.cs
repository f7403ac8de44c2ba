using System;
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using System.Linq.Expressions;
using SQLite;
using Selvolia.Data.Entity;

namespace Selvolia.Mobile.Common.Core
{
    /// <summary>
    /// Sqlite connection 
    /// </summary>
    public class SQLiteConnection : IDisposable
    {
        /// <summary>
        /// The wrapped connection. Dispose sets it to null, so any member called after Dispose
        /// fails on the null reference.
        /// </summary>
        private SQLite.SQLiteConnection cnx;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="_dbFullPath">Database file</param>
        public SQLiteConnection(string _dbFullPath)
        {
            // ReadWrite | Create opens the file and creates it if it is missing. FullMutex makes
            // SQLite serialize calls on this one connection across threads. storeDateTimeAsTicks
            // writes DateTime values as integer ticks, so an existing file must have been written
            // with the same setting for dates to read back correctly.
            cnx = new SQLite.SQLiteConnection(
                _dbFullPath,
                SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create | SQLiteOpenFlags.FullMutex,
                storeDateTimeAsTicks: true);
        }

        /// <summary>
        /// Execute an action securely
        /// </summary>
        /// <typeparam name="TReturn">Type return in action</typeparam>
        /// <param name="_action">Action made</param>
        /// <param name="_exceptionMessage">Exception message</param>
        /// <returns>Action result</returns>
        private TReturn ExecuteSecured<TReturn>(Func<TReturn> _action, Func<string> _exceptionMessage)
        {
            // Every failure of the action comes back as a SqlException, with the original
            // exception as the inner exception.
            try
            {
                return _action();
            }
            catch (Exception ex)
            {
                // The message is built only on failure. If building it throws (for example on a
                // null entity or null args), the outer catch uses that exception's message
                // instead. The caller still gets a SqlException with the original database error
                // as inner.
                try
                {
                    throw new SqlException(_exceptionMessage(), ex);
                }
                catch (Exception exToFormat)
                {
                    throw new SqlException(exToFormat.Message, ex);
                }
            }
        }

        /// <summary>
        /// Execute an action securely
        /// </summary>
        /// <typeparam name="TReturn">Type return in action</typeparam>
        /// <param name="_action">Action made</param>
        /// <param name="_entity">Entity</param>
        /// <returns>Action result</returns>
        private TReturn ExecuteSecured<TReturn>(Func<TReturn> _action, IItem _entity)
        {
            // _entity is read only when the action has failed, so a null entity costs nothing on
            // the success path.
            return ExecuteSecured(_action, () => $"Erreur lors de l'opération pour l'entité de type {_entity.GetType()} et d'id {_entity.Id}");
        }

        /// <summary>
        /// Execute an action securely
        /// </summary>
        /// <param name="_action">Action made</param>
        private void ExecuteSecured(Action _action)
        {
            // Unlike the generic overloads, this one does not wrap failures in SqlException.
            // Callers of UpdateAll, DropTable(string), RunInTransaction, InsertOrReplaceAll and
            // DeleteAll(IEnumerable) therefore see the exception type that sqlite-net raised.
            try
            {
                _action();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Dispose sqlite connexion
        /// </summary>
        public void Dispose()
        {
            // Dispose can be called more than once; the second call does nothing.
            if (cnx != null)
            {
                cnx.Dispose();
                cnx = null;
            }
        }

        /// <summary>
        /// Execute a query
        /// </summary>
        /// <typeparam name="T">Type object return</typeparam>
        /// <param name="query">Query to execute</param>
        /// <param name="args">Query args</param>
        /// <returns>An enumerable of the return type</returns>
        public List<T> Query<T>(string query, params object[] args) where T : new()
        {
            return ExecuteSecured(
                    () =>
                    {
                        return cnx.Query<T>(query, args);
                    },
                    () => $"Erreur lors de l'exécution de la requête {query} avec les arguments {args.ToString(", ")}"
                );
        }

        /// <summary>
        /// Execute a query with no results
        /// </summary>
        /// <param name="query">Query to execute</param>
        /// <param name="args">Query arguments</param>
        /// <returns>The number of row affected</returns>
        public int Execute(string query, params object[] args)
        {
            return ExecuteSecured(
                    () =>
                    {
                        return cnx.Execute(query, args);
                    },
                    () => $"Erreur lors de l'exécution de la requête {query} avec les arguments {args.ToString(", ")}"
                );
        }

        /// <summary>
        /// Execute a query returning a single value
        /// </summary>
        /// <param name="query">Query to execute</param>
        /// <param name="args">Query arguments</param>
        /// <returns>The value of the first column of the first row</returns>
        public T ExecuteScalar<T>(string query, params object[] args)
        {
            return ExecuteSecured(
                    () =>
                    {
                        return cnx.ExecuteScalar<T>(query, args);
                    },
                    () => $"Erreur lors de l'exécution de la requête {query} avec les arguments {args.ToString(", ")}"
                );
        }

        /// <summary>
        /// Create a new table
        /// </summary>
        /// <typeparam name="T">Type object mapped to the table</typeparam>
        /// <param name="createFlags">Create flags</param>
        /// <returns>Result code</returns>
        public int CreateTable<T>(CreateFlags createFlags = CreateFlags.None)
        {
            return ExecuteSecured(
                    () =>
                    {
                        return (int)cnx.CreateTable<T>(createFlags);
                    },
                    () => $"Erreur lors de la création ou mise à jour de la table {typeof(T).Name}"
                );
        }

        /// <summary>
        /// Update an object
        /// </summary>
        /// <param name="obj">The object to update</param>
        public int Update(IItem obj)
        {
            return ExecuteSecured(
                    () =>
                    {
                        return cnx.Update(obj);
                    },
                    obj
                );
        }

        /// <summary>
        /// Update a collection of objects
        /// </summary>
        /// <param name="elements">Objects to update</param>
        /// <param name="runInTransaction">If the process has to run in a transaction (very recommended)</param>
        public void UpdateAll(IEnumerable elements, bool runInTransaction = true)
        {
            ExecuteSecured(() =>
            {
                cnx.UpdateAll(elements, runInTransaction);
            });
        }

        /// <summary>
        /// Drop a table
        /// </summary>
        /// <typeparam name="T">Type object mapped to the table</typeparam>
        /// <returns>Result code</returns>
        public int DropTable<T>()
        {
            return ExecuteSecured(
                () =>
                {
                    return cnx.DropTable<T>();
                },
                () => $"Erreur lors de la suppression de la table {typeof(T).Name}"
            );
        }

        /// <summary>
        /// Drop a table
        /// </summary>
        /// <param name="_tableName">Name of the table that has to be deleted</param>
        public void DropTable(string _tableName)
        {
            ExecuteSecured(() =>
            {
                // Double quotes inside the name are doubled, so the whole name stays one quoted
                // identifier. IF EXISTS makes a missing table a no-op. A null name becomes an
                // empty quoted identifier.
                cnx.Execute($"DROP TABLE IF EXISTS \"{_tableName?.Replace("\"", "\"\"")}\";");
            });
        }

        /// <summary>
        /// Drop tables
        /// </summary>
        /// <param name="_tableNames">Names of the tables that have to be deleted</param>
        public void DropTable(IEnumerable<string> _tableNames)
        {
            // Each drop runs on its own, outside any transaction. A failure stops the loop, and
            // tables dropped before it stay dropped.
            foreach (var tableName in _tableNames)
            {
                DropTable(tableName);
            }
        }

        /// <summary>
        /// Update a collection of objects
        /// </summary>
        /// <param name="objs">Objects to update</param>
        /// <returns>Result code</returns>
        public int Update(IEnumerable<IItem> objs)
        {
            // Sums the rows affected, for example 3 objects each matching one row gives 3. Each
            // update is a separate statement with no transaction, so an exception stops the loop
            // and earlier updates stay applied.
            int result = 0;
            foreach (IItem obj in objs)
            {
                result += ExecuteSecured(
                        () =>
                        {
                            return cnx.Update(obj);
                        },
                        obj
                    );
            }

            return result;
        }

        /// <summary>
        /// Get a table manager
        /// </summary>
        /// <typeparam name="T">Type object mapped to the table</typeparam>
        /// <returns>Mapped table</returns>
        public TableQuery<T> Table<T>() where T : new()
        {
            // sqlite-net table queries run only when enumerated, so errors from the actual query
            // surface later, outside this wrapper.
            return ExecuteSecured(
                    () =>
                    {
                        return cnx.Table<T>();
                    },
                    () => string.Empty
                );
        }

        /// <summary>
        /// Does a table exists in database ?
        /// </summary>
        /// <param name="_tableName">Name of the table that has to be tested</param>
        /// <returns>True if the table exists, false if it does not.</returns>
        public bool TableExists(string _tableName)
        {
            string queryExistsTable = "SELECT count(*) FROM sqlite_master WHERE type='table' AND name=?";
            // Table names are unique in sqlite_master, so the count is either 0 or 1.
            return ExecuteScalar<int>(queryExistsTable, _tableName) == 1;
        }

        /// <summary>
        /// Execute a query in a transaction
        /// </summary>
        /// <param name="action">Action to execute in a transaction</param>
        public void RunInTransaction(Action action)
        {
            ExecuteSecured(() =>
            {
                cnx.RunInTransaction(action);
            });
        }

        /// <summary>
        /// Insert an object
        /// </summary>
        /// <param name="obj">An object to insert</param>
        /// <returns>Result code</returns>
        public int Insert(IItem obj)
        {
            return ExecuteSecured(
                    () =>
                    {
                        return cnx.Insert(obj);
                    },
                    obj
                );
        }

        /// <summary>
        /// Delete an object
        /// </summary>
        /// <param name="objectToDelete">Object to delete</param>
        /// <returns>Number of rows deleted</returns>
        public int Delete(IItem objectToDelete)
        {
            return ExecuteSecured(
                    () =>
                    {
                        return cnx.Delete(objectToDelete);
                    },
                    objectToDelete
                );
        }

        /// <summary>
        /// Delete many objects
        /// </summary>
        /// <typeparam name="T">Type of the objects</typeparam>
        /// <param name="guidsToDelete">List of the object guids to delete</param>
        public void Delete<T>(List<Guid> guidsToDelete)
        {
            // Deletes run one by one, outside any transaction. The first failure stops the loop,
            // and earlier deletions stay applied.
            foreach (Guid guid in guidsToDelete)
            {
                Delete<T>(guid);
            }
        }

        /// <summary>
        /// Delete an object
        /// </summary>
        /// <typeparam name="T">Type of object to delete</typeparam>
        /// <param name="primaryKey">Primary key of the object</param>
        /// <returns>Number of rows deleted</returns>
        public int Delete<T>(Guid primaryKey)
        {
            return ExecuteSecured(
                () =>
                {
                    return cnx.Delete<T>(primaryKey);
                },
                () => $"Erreur lors de la suppression de l'élément avec la clé primaire {primaryKey.ToString()}"
            );
        }

        /// <summary>
        /// Find an object using his primary key
        /// </summary>
        /// <typeparam name="T">Type of object to find</typeparam>
        /// <param name="pk">Primary key of the object to find</param>
        /// <returns>An object or null if he isn't found</returns>
        public T Find<T>(Guid pk) where T : new()
        {
            // Returns default(T), which is null for classes, when no row has this key. That is not
            // an error.
            return ExecuteSecured(() => cnx.Find<T>(pk), () => $"Erreur lors de la recherche de l'élément avec la clé primaire {pk.ToString()}");
        }

        /// <summary>
        /// Find an object using a predicate
        /// </summary>
        /// <typeparam name="T">Type of object to find</typeparam>
        /// <param name="predicate">Predicate used to find the object</param>
        /// <returns>An object or null if he isn't found</returns>
        public T Find<T>(Expression<Func<T, bool>> predicate) where T : new()
        {
            return ExecuteSecured(() => cnx.Find(predicate), () => predicate.ToString());
        }

        /// <summary>
        /// Insert a collection of objects
        /// </summary>
        /// <param name="objects">Collection of objects</param>
        /// <param name="runInTransaction">If the process has to run in a transaction (very recommended)</param>
        /// <returns>Result code</returns>
        public int InsertAll(IEnumerable<IItem> objects, bool runInTransaction = true)
        {
            // The error message enumerates objects a second time to list their ids.
            return ExecuteSecured(() => cnx.InsertAll(objects, runInTransaction), () => $"Erreur lors de l'insert de plusieurs éléments avec les ids suivants : {objects.Select(o => o.Id).ToString(", ")}");
        }

        /// <summary>
        /// Insert or replace an object
        /// </summary>
        /// <param name="obj"> An object to insert or replace </param>
        /// <returns> Result code </returns>
        public int InsertOrReplace(IItem obj)
        {
            return ExecuteSecured(() => cnx.InsertOrReplace(obj), obj);
        }

        /// <summary>
        /// Insert or replace a collection of objects
        /// </summary>
        /// <param name="elements"> Collection of objects </param>
        /// <param name="runInTransaction"> If the process has to run in a transaction(very recommended) </param>
        public void InsertOrReplaceAll(IEnumerable elements, bool runInTransaction = true)
        {
            ExecuteSecured(() =>
            {
                // With a transaction, either every element is written or none is. Without one, a
                // failure leaves the elements before it written.
                if (runInTransaction)
                {
                    RunInTransaction(() =>
                    {
                        foreach (var element in elements)
                        {
                            cnx.InsertOrReplace(element);
                        }
                    });
                }
                else
                {
                    foreach (var element in elements)
                    {
                        cnx.InsertOrReplace(element);
                    }
                }
            });
        }

        /// <summary>
        /// Delete a collection of entities
        /// </summary>
        /// <param name="elements">Elements to delete</param>
        /// <param name="runInTransaction"> If the process has to run in a transaction(very recommended) </param>
        public void DeleteAll(IEnumerable elements, bool runInTransaction = true)
        {
            ExecuteSecured(() =>
            {
                // Same rule as InsertOrReplaceAll: all elements or none inside the transaction,
                // and partial deletion without it.
                if (runInTransaction)
                {
                    RunInTransaction(() =>
                    {
                        foreach (var element in elements)
                        {
                            cnx.Delete(element);
                        }
                    });
                }
                else
                {
                    foreach (var element in elements)
                    {
                        cnx.Delete(element);
                    }
                }
            });
        }

        /// <summary>
        /// Delete all rows in a table
        /// </summary>
        /// <typeparam name="T">Type of objects to delete</typeparam>
        public void DeleteAll<T>()
        {
            cnx.DeleteAll<T>();
        }

        /// <summary>
        /// Close the connexion
        /// </summary>
        public void Close()
        {
            cnx.Close();
        }
    }
}
