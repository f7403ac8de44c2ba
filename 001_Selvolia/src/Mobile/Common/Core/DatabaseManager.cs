using SQLite;
using System;

namespace Selvolia.Mobile.Common.Core
{
    /// <summary>
    /// Database manager
    /// </summary>
    /// <typeparam name="TFactory">Type of app factory</typeparam>
    /// <typeparam name="TViewKind">Type of enum containing all views of the app</typeparam>
    /// <typeparam name="TDatabaseManager">Type of database</typeparam>
    /// <typeparam name="TLogManager">Type of log manager</typeparam>
    /// <typeparam name="TId">Type of the id of the factory</typeparam>
    public abstract class DatabaseManager<TFactory, TViewKind, TDatabaseManager, TLogManager, TId>
        : Provider<TFactory, TViewKind, TDatabaseManager, TLogManager, TId>, IDisposable, IDatabaseManager
        where TFactory : Factory<TFactory, TViewKind, TDatabaseManager, TLogManager, TId>
        where TViewKind : struct, IConvertible, IComparable, IFormattable
        where TDatabaseManager : IDatabaseManager
        where TLogManager : ILogManager
    {
        /// <summary>
        /// The database path
        /// </summary>
        public abstract string DbPath { get; }

        /// <summary>
        /// Dispose the database
        /// </summary>
        public abstract void Dispose();

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="_factory">Factory of the app</param>
        public DatabaseManager(TFactory _factory)
            : base(_factory)
        {

        }

        /// <summary>
        /// Compare the content of two byte arrays.
        /// </summary>
        /// <param name="a1">First array</param>
        /// <param name="a2">Second array</param>
        /// <returns>True if both arrays are non null and have the same content</returns>
        protected unsafe bool CompareByteArray(byte[] a1, byte[] a2)
        {
            // Returns false when either array is null, including when both are, and when the
            // lengths differ.
            if (a1 == null || a2 == null || a1.Length != a2.Length)
                return false;
            // The arrays are pinned so raw pointers stay valid for the whole comparison.
            fixed (byte* p1 = a1, p2 = a2)
            {
                byte* x1 = p1, x2 = p2;
                int l = a1.Length;
                // Compares 8 bytes at a time, then the remaining 4, 2 and 1 bytes picked out by
                // the low bits of the length. For a length of 15 that is one 8-byte block, then 4,
                // 2 and 1 bytes: 8 + 4 + 2 + 1 = 15.
                for (int i = 0; i < l / 8; i++, x1 += 8, x2 += 8)
                    if (*((long*)x1) != *((long*)x2)) return false;
                if ((l & 4) != 0) { if (*((int*)x1) != *((int*)x2)) return false; x1 += 4; x2 += 4; }
                if ((l & 2) != 0) { if (*((short*)x1) != *((short*)x2)) return false; x1 += 2; x2 += 2; }
                if ((l & 1) != 0) if (*((byte*)x1) != *((byte*)x2)) return false;
                return true;
            }
        }
    }
}
