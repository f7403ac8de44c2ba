using I18NPortable;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Selvolia.Mobile.Common.Core
{
    /// <summary>
    /// Factory of the app
    /// </summary>
    /// <typeparam name="TFactory">Type of app factory</typeparam>
    /// <typeparam name="TViewKind">Type of enum containing all views of the app</typeparam>
    /// <typeparam name="TDatabaseManager">Type of database</typeparam>
    /// <typeparam name="TLogManager">Type of log manager</typeparam>
    /// <typeparam name="TId">Type of the id of the factory</typeparam>
    public abstract class Factory<TFactory, TViewKind, TDatabaseManager, TLogManager, TId>
        where TFactory : Factory<TFactory, TViewKind, TDatabaseManager, TLogManager, TId>
        where TViewKind : struct, IConvertible, IComparable, IFormattable
        where TDatabaseManager : IDatabaseManager
        where TLogManager : ILogManager
    {
        /// <summary>
        /// Get the NavigationProvider provider
        /// </summary>
        public abstract NavigationProvider<TFactory, TViewKind, TDatabaseManager, TLogManager, TId> Navigator { get; }

        /// <summary>
        /// Get the UIHelper provider
        /// </summary>
        public abstract UIHelperProvider<TFactory, TViewKind, TDatabaseManager, TLogManager, TId> UIHelper { get; }

        /// <summary>
        /// Get the DeviceManager provider
        /// </summary>
        public abstract DeviceManager<TFactory, TViewKind, TDatabaseManager, TLogManager, TId> DeviceManager { get; }

        /// <summary>
        /// Get the binder provider
        /// </summary>
        public abstract Binder<TFactory, TViewKind, TDatabaseManager, TLogManager, TId> Binder { get; }

        /// <summary>
        /// Get/Set the database manager
        /// </summary>
        public abstract TDatabaseManager DatabaseManager { get; set; }

        /// <summary>
        /// Reset the db manager
        /// </summary>
        public abstract void ResetDatabaseManager();

        /// <summary>
        /// Get the LogManager provider
        /// </summary>
        public abstract TLogManager LogManager { get; }

        /// <summary>
        /// Get Temp folder name
        /// </summary>
        public abstract string TempFolderName { get; }

        /// <summary>
        /// App name
        /// </summary>
        public abstract string AppName { get; }

        /// <summary>
        /// Get or set the singleton instance.
        /// </summary>
        public static TFactory Singleton { get; protected set; }

        /// <summary>
        /// Constructor
        /// </summary>
        public Factory()
        {
        }

        /// <summary>
        /// Initialize I18N (multi language)
        /// </summary>
        public void InitI18N()
        {
            // "fr" is used whenever the requested locale has no file. Locale files are looked up
            // in the "Locales" resource folder.
            I18N.Current.SetFallbackLocale("fr").SetResourcesFolder("Locales");
            // The optional reader must be registered before Init so that it is used when the
            // locale files are loaded.
            var readerAndPrefix = I18NReader();
            if (readerAndPrefix != null)
                I18N.Current.AddLocaleReader(readerAndPrefix.Item1, readerAndPrefix.Item2);
            // Resources are read from the assembly of the concrete derived factory, so the locale
            // files must be embedded there.
            I18N.Current.Init(this.GetType().GetTypeInfo().Assembly);
        }

        /// <summary>
        /// Get an ILocaleReader, from base or plugin
        /// </summary>
        /// <returns>The ILocaleReader</returns>
        public virtual Tuple<ILocaleReader, string> I18NReader()
        {
            // By default no extra reader is registered.
            return null;
        }
    }

    /// <summary>
    /// Extended class of ILocaleReader.
    /// Used to override the Read function so that keys starting with the prefix are also available without it
    /// </summary>
    public class TextReaderI18N : ILocaleReader
    {
        private string Prefix;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="_prefix">Prefix</param>
        public TextReaderI18N(string _prefix)
        {
            Prefix = _prefix;
        }

        /// <summary>
        /// Read a locale file
        /// </summary>
        /// <param name="stream">Locale file</param>
        /// <returns>Readed locale</returns>
        public Dictionary<string, string> Read(Stream stream)
        {
            // Parses the stream as key/value text pairs.
            Dictionary<string, string> dico = new I18NPortable.Readers.TextKvpReader().Read(stream);

            if (Prefix != null)
            {
                // The keys are copied with ToList because the dictionary is modified inside the
                // loop. For example, with Prefix "app.", the key "app.title" is also stored as
                // "title", replacing any existing "title". The prefixed key is kept. An empty
                // prefix only rewrites each key onto itself.
                foreach (string key in dico.Keys.Where(k => k.StartsWith(Prefix)).ToList())
                {
                    string newKey = key.Substring(Prefix.Length);
                    dico[newKey] = dico[key];
                }
            }
            return dico;
        }
    }
}
