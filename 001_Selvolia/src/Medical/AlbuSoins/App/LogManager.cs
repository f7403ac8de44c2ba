using System;
using System.Collections.Generic;
using System.Linq;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Selvolia.Mobile.Common.Core;

namespace Selvolia.Medical.AlbuSoins.App
{
    /// <summary>
    /// Keeps the app's errors as Error rows of the user's database, where the logs screen lists
    /// them and the sync sends them to the server. An error that cannot be stored goes to the
    /// platform's crash log.
    /// </summary>
    public abstract class LogManager : Provider<Factory, eViewKind, DatabaseManager, LogManager, Guid>, ILogManager
    {
        protected LogManager(Factory _factory)
            : base(_factory)
        {
        }

        /// <summary>
        /// Where an error goes when the database cannot take it.
        /// </summary>
        internal abstract void OnInsertErrorFailed(string _message, string _stackTrace);

        public void AddError(Exception _exception)
        {
            AddError(_exception, null);
        }

        public void AddError(Exception _exception, Guid? _patientId)
        {
            AddError(_exception?.ToString(), _exception?.StackTrace, _patientId);
        }

        void ILogManager.AddError(string _message, string _stackTrace) => AddError(_message, _stackTrace, null);

        public void AddError(string _message, string _stackTrace = null, Guid? patientId = null)
        {
            try
            {
                Factory.DatabaseManager.Insert(new Error
                {
                    ErrorId = Guid.NewGuid(),
                    ErrorDt = DateTime.Now,
                    ErrorMsg = _message,
                    StackTrace = _stackTrace,
                    PatientId = patientId,
                    AuteurId = SettingsHelper.UserId,
                    SyncStatus = eSyncStatus.Added
                });
            }
            catch (Exception ex)
            {
                OnInsertErrorFailed(_message, _stackTrace + Environment.NewLine + ex);
            }
        }

        /// <summary>
        /// The stored errors, newest first.
        /// </summary>
        public List<Error> GetLogs()
        {
            return Factory.DatabaseManager.Table<Error>().OrderByDescending(e => e.ErrorDt).ToList();
        }

        public Error GetLog(Guid _errorId)
        {
            return Factory.DatabaseManager.Find<Error>(_errorId);
        }

        public void DeleteLog(Guid _errorId)
        {
            Factory.DatabaseManager.Delete<Error>(_errorId);
        }

        public void DeleteLogs()
        {
            Factory.DatabaseManager.DeleteAll(Factory.DatabaseManager.Table<Error>());
        }
    }
}
