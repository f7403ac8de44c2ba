/*
 * Opens the application's SQLite database file and creates or migrates its schema. It also serves
 * as the data-access layer for patients, events, care items, sequences and sync state. The
 * constructor opens the connection and builds tables on a new install or at the current version;
 * CreateTablesAndUpdates must then run to step older files up one version at a time through caller
 * callbacks. Every read and write goes through one SQLiteConnection property, and most members
 * lock on it so concurrent callers take turns. Rows are usually soft-deleted through sync status
 * or IsDeleted flags, and most queries filter those rows out.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using Selvolia.Data.Entity;
using I18NPortable;
using SQLite;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Selvolia.Mobile.Common.Core;
using System.IO;
using Version = Selvolia.Medical.AlbuSoinsV2.Objects.Version;
using SQLiteConnection = Selvolia.Mobile.Common.Core.SQLiteConnection;

namespace Selvolia.Medical.AlbuSoins.App
{
    public partial class DatabaseManager : Selvolia.Mobile.Common.Core.DatabaseManager<Factory, eViewKind, DatabaseManager, LogManager, Guid>, IDisposable, IDatabaseManager
    {
        /// <summary>
        /// Schema version that a new install records and that the migration chain stops at; the
        /// constructor and HandleDatabaseUpdates both compare against it.
        /// </summary>
        private const int CurrentDbVersion = 2;
        /// <summary>
        /// Set once in the constructor and later read by HandleDatabaseUpdates to choose between
        /// seeding the Version table and migrating.
        /// </summary>
        private readonly bool IsFirstInstall;
        public string DbFileName = "AlbuSoins.db";
        public string DbBackupFileName = "AlbuSoins.backup.db";
        public override string DbPath {
            get {
                // Combines the user documents folder with DbFileName, so changing DbFileName
                // before construction moves every database operation to another file.
                return System.IO.Path.Combine(PathHelper.GetUserDocumentsPath(), DbFileName);
            }
        }

        /// <summary>
        /// Overridable hook run right after the connection is opened; the base version only raises
        /// the DatabaseUpdated setting.
        /// </summary>
        public virtual void UpdateDatabase()
        {
            SettingsHelper.DatabaseUpdated = true;
        }

        /// <summary>
        /// Overridable hook run before the database file is looked up; the base returns true and
        /// the constructor does not read the result.
        /// </summary>
        public virtual bool CheckFolderCase()
        {
            return true;
        }

        public DatabaseManager(Factory _factory) : base(_factory)
        {
            try {
                CheckFolderCase();
                // Read before the connection is created on the next line, so the check reflects
                // the disk before any file the connection might create.
                IsFirstInstall = !File.Exists(DbPath);
                SqLiteConnection = new SQLiteConnection(DbPath);
                UpdateDatabase();
                // Null when the Version table or its row is missing or cannot be read, which is
                // the state of a fresh or version-0 file.
                Version version = GetVersionOrNull();
                // A new file gets the full schema here, and so does a file already at
                // CurrentDbVersion. An existing file at version 0 or 1 is left alone here and is
                // migrated by CreateTablesAndUpdates.
                if (IsFirstInstall) {
                    CreateDatabase(version);
                } else if(version?.VersionNumber == CurrentDbVersion) {
                    CreateDatabase(version);
                }
            } catch (Exception e) {
                // Any failure while opening or creating tables is reported to the user and the
                // waiting indicator is closed instead of letting the exception escape
                // construction.
                Factory.Singleton.UIHelper.ShowError("La base de données n'a pas pu être ouverte.\n\n" + "Exception : " + e);
                Factory.Singleton.UIHelper.WaitingManager.Close();
            }
        }

        /// <summary>
        /// Cette fonction est appelée juste après l'initialisation du DatabaseManager.
        /// On en profite pour mettre à jour la base de données si nécessaire.
        /// </summary>
        public void CreateTablesAndUpdates(Action<int, Action<bool>> onVersionUpdate, Action onCompleted)
        {
            // Re-reads the version instead of reusing the constructor's value, so it sees the row
            // as it stands when the caller starts the update chain.
            var dbVersion = GetVersionOrNull();
            // Completion is reported through onCompleted, which may run later from an
            // onVersionUpdate callback instead of before this method returns.
            HandleDatabaseUpdates(dbVersion, onVersionUpdate, onCompleted);
        }

        /// <summary>
        /// Returns the single Version row, or null. Any exception is swallowed, so a missing table
        /// and a table holding more than one row, which makes SingleOrDefault throw, both give
        /// null.
        /// </summary>
        private Version GetVersionOrNull()
        {
            Version version = null;
            try {
                lock (SqLiteConnection) {
                    version = SqLiteConnection.Table<Version>().SingleOrDefault();
                }
            } catch (Exception) { }

            return version;
        }

        #region Backup de la base de données
        /// <summary>
        /// Cette fonction restaure le backup de base de données
        /// </summary>
        public void RestoreBackupFile(string backupFileName = null)
        {
            // A null name falls back to DbBackupFileName; the file is looked for in the same
            // documents folder as the live database.
            string backupFilePath = System.IO.Path.Combine(PathHelper.GetUserDocumentsPath(), (backupFileName ?? DbBackupFileName));
            // With no backup present nothing happens, so the live database is only deleted when
            // there is a file to replace it.
            if(File.Exists(backupFilePath)) {
                File.Delete(DbPath);
                // The backup is moved rather than copied, so a restore consumes the backup file.
                FileHelper.MoveSafe(backupFilePath, DbPath, false);
            }
        }

        /// <summary>
        /// Cette fonction backup dans le répertoire racine
        /// </summary>
        public bool BackupDb(string _backupFileName = null)
        {
            try {
                // Copies the live file over any earlier backup of the same name, because the
                // overwrite flag is true.
                FileHelper.CopySafe(DbPath, System.IO.Path.Combine(PathHelper.GetUserDocumentsPath(), (_backupFileName ?? DbBackupFileName)), true);
                return true;
            } catch (Exception ex) {
                // Failure is shown to the user and reported as false instead of being thrown.
                Factory.Singleton.UIHelper.ShowError("Le backup de la base de données a échoué.\n\n" + "Exception : " + ex);
                return false;
            }
        }

        #endregion

        #region Infos table

        public string GetPrimaryKey<T>() where T : Entity<T>
        {
            // Looks for public read-write instance properties marked PrimaryKey. Single throws
            // when the type has none or more than one, so T must declare exactly one key property.
            return typeof(T).GetProperties(BindingFlags.Instance | BindingFlags.Public).Where(p => p.CanRead && p.CanWrite && p.IsDefined(typeof(PrimaryKeyAttribute))).Single().Name;
        }

        public IEnumerable<string> GetColumns<T>() where T : Entity<T>
        {
            // Lists public read-write instance properties not marked Ignore, in reflection order,
            // which are taken as the mapped column names.
            return typeof(T).GetProperties(BindingFlags.Instance | BindingFlags.Public).Where(p => p.CanRead && p.CanWrite && !p.IsDefined(typeof(IgnoreAttribute))).Select(c => c.Name);
        }

        public bool TableExists(string _tableName, bool _lowercase = false)
        {
            if (_lowercase)
            {
                // SQLite compares names in sqlite_master case-sensitively by default, so tables
                // created under a lowercase name are only found once the name is lowercased.
                _tableName = _tableName.ToLower();
            }
            string sql = "SELECT count(name) FROM sqlite_master WHERE type='table' AND name=?;";
            lock (SqLiteConnection)
            {
                // The table name is passed as a bound parameter; a count above zero means a table
                // of that exact name exists.
                return SqLiteConnection.ExecuteScalar<int>(sql, _tableName) > 0;
            }
        }

        /// <summary>
        /// Vérifie si une table de la base de données existe.
        /// </summary>
        /// <param name="_lowercase">Est-il nécessaire de mettre le nom de la table en minuscule (dans le cas de certaines tables créées directement en SQL par exemple)</param>
        public bool TableExists<T>(bool _lowercase = false) where T : Entity<T>
        {
            // Uses the CLR type name as the table name, for example Patient checks for a table
            // named Patient.
            return TableExists(typeof(T).Name, _lowercase);
        }
        #endregion

        #region IDisposable

        public override void Dispose()
        {
            if (SqLiteConnection != null)
            {
                try
                {
                    // The connection is disposed and cleared under its own lock, so a caller
                    // already inside a lock block finishes before the connection goes away.
                    lock (SqLiteConnection)
                    {
                        SqLiteConnection.Dispose();
                        SqLiteConnection = null;
                    }
                }
                catch { }
            }
        }

        #endregion

        #region Création base de données

        /// <summary>
        /// Création des tables nécessaires au démarrage de l'application.
        /// </summary>
        protected void CreateDatabase(Version _version)
        {
            //Création des tables dont la base :
            SqLiteConnection.CreateTable<Auteur>();
            // These tables are created in the order shown, so every entity table exists before the
            // default care items and constants are written into it.
            SqLiteConnection.CreateTable<Patient>();
            SqLiteConnection.CreateTable<Media>();
            SqLiteConnection.CreateTable<Evenement>();
            SqLiteConnection.CreateTable<Wound>();
            SqLiteConnection.CreateTable<Constante>();
            SqLiteConnection.CreateTable<Soin>();
            SqLiteConnection.CreateTable<Traitement>();
            SqLiteConnection.CreateTable<Error>();
            // Sequence, SequenceAssociation, Cabinet, CabinetPatient and UpdateDate are created
            // here as well as in CreateTablesV1ToV2, so a new install already has the version-2
            // tables.
            SqLiteConnection.CreateTable<Sequence>();
            SqLiteConnection.CreateTable<SequenceAssociation>();
            SqLiteConnection.CreateTable<Cabinet>();
            SqLiteConnection.CreateTable<CabinetPatient>();
            SqLiteConnection.CreateTable<UpdateDate>();

            // Both seeding calls use insert-or-replace with fixed ids, so running CreateDatabase
            // again on an existing file rewrites the defaults instead of duplicating them.
            InsertDefaultConstantes();
            InsertDefaultSoins();

            // Fin création tables classiques

            if (_version == null || _version.VersionNumber >= 1)
                CreateTablesV0ToV1();
        }

        /// <summary>
        /// Asks the caller to run its own step for the stored version number, then waits for its
        /// callback. On success the new number is saved if it changed, and the chain moves on. On
        /// failure the chain stops and onCompleted is never called.
        /// </summary>
        private void UpdateDbVersionNumber(Version _version, int _number, Action<int, Action<bool>> _onVersionUpdate, Action _onCompleted)
        {
            // The caller receives the version as it was before this step, for example 1 when
            // moving from 1 to 2, because the row is only bumped after success.
            _onVersionUpdate(_version.VersionNumber, (bool updateSuccess) => {
                if (updateSuccess) {
                    // When the target equals the stored number, as on the step that has just
                    // created version 1, nothing is written and the recursion simply re-examines
                    // the same version.
                    if (_number != _version.VersionNumber) {
                        _version.VersionNumber = _number;
                        lock (SqLiteConnection) {
                            SqLiteConnection.Update(_version);
                        }
                    }

                    // The recursive call picks up the next pending step; for a file with no
                    // version this runs V0 to V1, then V1 to V2, then onCompleted.
                    HandleDatabaseUpdates(_version, _onVersionUpdate, _onCompleted);
                }
            });
        }

        /// <summary>
        /// Leaves the Version table with exactly one row, because all earlier rows are deleted
        /// before the new one is inserted. A null argument records CurrentDbVersion.
        /// </summary>
        private Version FillTableVersion(int? _version = null)
        {
            // On enregistre le numéro de version actuel dans la table version
            // attention : ne doit être appelée qu'un en dehors du méthode de création de la base de données pour éviter un deadlock (Delete + Insert)
            lock (SqLiteConnection) {
                SqLiteConnection.DeleteAll<Version>();
                Version version = new Version {
                    Id = Guid.NewGuid(),
                    VersionNumber = _version ?? CurrentDbVersion,
                };
                SqLiteConnection.Insert(version);
                return version;
            }
        }

        /// <summary>
        /// Version steps in order: a first install records version 2 and completes. A missing or
        /// zero version creates the Version table and records 1. Version 1 adds the version-2
        /// tables and moves to 2. Any other number completes immediately.
        /// </summary>
        protected void HandleDatabaseUpdates(Version _version, Action<int, Action<bool>> _onVersionUpdate, Action _onCompleted)
        {
            // A new file already got the full schema from the constructor, so only the version row
            // is written and no onVersionUpdate step runs.
            if (IsFirstInstall) {
                FillTableVersion();
                _onCompleted();
            } else if (_version == null || _version.VersionNumber == 0) {
                // On passe à la V1 -> on crée la table Version
                CreateTablesV0ToV1();
                // The freshly stored row replaces the null or zero version so that the following
                // steps update a row that actually exists.
                _version = FillTableVersion(1);
                UpdateDbVersionNumber(_version, _version.VersionNumber, _onVersionUpdate, _onCompleted);
            } else if(_version.VersionNumber == 1) {
                CreateTablesV1ToV2();
                // Trace for a file at version 1: the tables are created, onVersionUpdate(1, cb)
                // runs, and on success the row becomes 2. The next pass then reaches the final
                // branch and calls onCompleted.
                UpdateDbVersionNumber(_version, _version.VersionNumber + 1, _onVersionUpdate, _onCompleted);
            } else {
                _onCompleted();
            }
        }

        private void CreateTablesV0ToV1()
        {
            SqLiteConnection.CreateTable<Version>();
        }

        /// <summary>
        /// Version 2 brought the routines, the practices and the V2 sync timestamp.
        /// </summary>
        private void CreateTablesV1ToV2()
        {
            // Creating these tables again on a version-2 schema is expected, since CreateDatabase
            // also runs this set on every open at the current version.
            SqLiteConnection.CreateTable<Sequence>();
            SqLiteConnection.CreateTable<SequenceAssociation>();
            SqLiteConnection.CreateTable<Cabinet>();
            SqLiteConnection.CreateTable<CabinetPatient>();
            SqLiteConnection.CreateTable<UpdateDate>();
        }
        #endregion

        #region Database à jour

        /// <summary>
        /// (Ré)insère les constantes par défaut
        /// </summary>
        public void InsertDefaultConstantes()
        {
            lock (SqLiteConnection) {
                // Replaces rows by their fixed ids, so existing default constants get the current
                // translated names and the status UpToDate again. The true flag asks for a single
                // transaction.
                SqLiteConnection.InsertOrReplaceAll(GetDefaultConstantes(), true);
            }
        }

        /// <summary>
        /// Each default constant has a fixed id from GlobalConsts and a name translated through
        /// I18NPortable at call time, so the names follow the active language.
        /// </summary>
        public List<Constante> GetDefaultConstantes()
        {
            return new List<Constante>
            {
                BuildDefaultConstante(GlobalConsts.AvkId, "avk".Translate()),
                BuildDefaultConstante(GlobalConsts.FrequenceRespiratoireId, "frequenceRespiratoire".Translate()),
                BuildDefaultConstante(GlobalConsts.TensionArterielleId, "tensionArterielle".Translate()),
                BuildDefaultConstante(GlobalConsts.GlycemieId, "glycemie".Translate()),
                BuildDefaultConstante(GlobalConsts.Saturation02Id, "saturation02".Translate()),
                BuildDefaultConstante(GlobalConsts.DouleursId, "douleurs".Translate()),
                BuildDefaultConstante(GlobalConsts.TemperatureId, "temperature".Translate()),
                BuildDefaultConstante(GlobalConsts.DiureseId, "diurese".Translate()),
                BuildDefaultConstante(GlobalConsts.PoulsId, "pouls".Translate())
            };
        }

        private Constante BuildDefaultConstante(Guid _id, string _nom)
        {
            var constante = new Constante()
            {
                ConstanteId = _id,
                Nom = _nom,
            };
            // Defaults are stamped UpToDate and owned by the current user id, so they are not
            // picked up as local changes waiting to be sent.
            constante.SyncStatus = eSyncStatus.UpToDate;
            constante.AuteurId = SettingsHelper.UserId;
            return constante;
        }

        /// <summary>
        /// (Ré)insère les soins par défaut
        /// </summary>
        private void InsertDefaultSoins()
        {
            // Same scheme as the constants: fixed GlobalConsts ids with translated names, written
            // with insert-or-replace so reseeding overwrites instead of duplicating.
            List<Soin> soins = new List<Soin>
            {
                BuildDefaultSoin(GlobalConsts.BainPiedId, "bainPied".Translate()),
                BuildDefaultSoin(GlobalConsts.ChangeId, "change".Translate()),
                BuildDefaultSoin(GlobalConsts.PreventionEscarreId, "preventionEscarre".Translate()),
                BuildDefaultSoin(GlobalConsts.ShampoingId, "shampoing".Translate()),
                BuildDefaultSoin(GlobalConsts.SuiviPlaiesId, "suiviPlaies".Translate()),
                BuildDefaultSoin(GlobalConsts.ToiletteId, "toilette".Translate())
            };
            lock (SqLiteConnection)
            {
                SqLiteConnection.InsertOrReplaceAll(soins, true);
            }
        }

        private Soin BuildDefaultSoin(Guid _id, String _nom)
        {
            Soin soin = new Soin
            {
                SoinId = _id,
                Nom = _nom
            };
            soin.SyncStatus = eSyncStatus.UpToDate;
            soin.AuteurId = SettingsHelper.UserId;
            return soin;
        }

        public void BackupDbInDownloadFolder()
        {
            try {
                string downloadFolder = "/sdcard/Download";
                string newDbPath = System.IO.Path.Combine(downloadFolder, DbFileName);
                // An existing copy is removed first because the copy below is made without
                // overwrite; File.Delete does not throw when the file is absent.
                File.Delete(newDbPath);
                FileHelper.CopySafe(DbPath, newDbPath, false);

            } catch (Exception ex) {
                // The error is logged and then rethrown, so callers still see the failure.
                Factory.LogManager.AddError(ex);
                throw;
            }
        }
        #endregion

        #region Gestion de l'objet principal de type SQLiteConnection

        /// <summary>
        /// Single connection shared by every member and used as the lock object throughout; Dispose
        /// sets it to null.
        /// </summary>
        private SQLiteConnection SqLiteConnection { get; set; }

        #endregion

        #region Fonctions SELECT

        public List<Evenement> GetEvenements(Guid? _patientId = null, Expression<Func<Evenement, bool>> _whereClause = null, bool _withDeletedEvents = false)
        {
            // Concat of one optional clause gives the starting predicate, and the next steps
            // narrow it with AndAlso; the combined filter runs in one Table query.
            var problemWhere = ExpressionExtension.Concat(_whereClause);
            if (!_withDeletedEvents) {
                // Both deleted statuses are excluded by default, so events marked for deletion or
                // already deleted stay hidden unless the caller asks for them.
                problemWhere = problemWhere.AndAlso(e => e.SyncStatus != eSyncStatus.DeletedToUpdate && e.SyncStatus != eSyncStatus.DeletedUpdated);
            }
            if(_patientId != null) {
                problemWhere = problemWhere.AndAlso(e => e.PatientId == _patientId.Value);
            }

            // The query is translated and run through Table, which takes the connection lock.
            return Table(problemWhere);
        }

        public List<Soin> GetSoins()
        {
            // Returns every care item not in either deleted status, defaults included.
            return Table<Soin>(e => e.SyncStatus != eSyncStatus.DeletedToUpdate && e.SyncStatus != eSyncStatus.DeletedUpdated);
        }

        public List<Sequence> GetSequences(Guid? _patientId = null, Expression<Func<Sequence, bool>> _whereClause = null)
        {
            // Sequences use the IsDeleted flag rather than sync status for soft deletion.
            var problemWhere = ExpressionExtension.Concat(_whereClause, e => !e.IsDeleted);
            if (_patientId != null)
            {
                problemWhere = problemWhere.AndAlso(e => e.PatientId == _patientId.Value);
            }
            return Table(problemWhere);
        }

        public List<CabinetPatient> GetCabinetPatients(Guid _patientId, Expression<Func<CabinetPatient, bool>> _whereClause = null)
        {
            // Keeps only links in state None for the given patient, combined with any extra clause
            // from the caller.
            return Table(ExpressionExtension.Concat(
                _whereClause,
                cp => (int)cp.State == (int)CabinetState.None & cp.PatientId == _patientId));
        }

        public List<Cabinet> GetCabinets(Expression<Func<Cabinet, bool>> _whereClause = null)
        {
            // Only cabinets flagged as associated to the author are ever returned, whatever extra
            // clause is supplied.
            return Table(ExpressionExtension.Concat(_whereClause, c => c.IsAssociatedToAuthor));
        }

        public List<SequenceAssociation> GetSequenceAssociations(Guid? _sequenceId = null, Expression<Func<SequenceAssociation, bool>> _whereClause = null, bool _lock = true)
        {
            // The query is wrapped in a local function so the same code can run with or without
            // taking the connection lock.
            var GetSequenceAssociations_ = new Func<List<SequenceAssociation>>(() =>
            {
                var problemWhere = ExpressionExtension.Concat(_whereClause, sa => !sa.IsDeleted);
                if (_sequenceId != null)
                {
                    problemWhere = problemWhere.AndAlso(sa => sa.SequenceId == _sequenceId);
                }
                return Table(problemWhere);
            });

            // Callers that already hold the connection lock, like GetSequenceMatches, pass false
            // to skip taking it again here.
            if (_lock)
            {
                lock (SqLiteConnection)
                {
                    return GetSequenceAssociations_();
                }
            }
            else
            {
                return GetSequenceAssociations_();
            }
        }

        public IWithNom[] GetSequenceMatches(Guid _sequenceId)
        {
            // Holds the lock for the whole build, because the joined tables are read directly from
            // the connection inside this block.
            lock (SqLiteConnection)
            {
                // On récupère les éléments associés à la séquence (note, soin, constante, traitement, blessure)
                // triés par type : événements, constantes, blessures, soins, traitements, puis par nom
                return GetSequenceAssociations(_sequenceId, _lock: false)
                    .GroupJoin(SqLiteConnection.Table<Constante>(), sa => sa.ConstanteId, c => c.ConstanteId, (sa, constantes) => new { sa, constantes = constantes.DefaultIfEmpty() })
                    .SelectMany(a => a.constantes, (a, c) => new { a.sa, c })
                    .GroupJoin(SqLiteConnection.Table<Soin>(), a => a.sa.SoinId, s => s.SoinId, (a, soins) => new { a.sa, a.c, soins = soins.DefaultIfEmpty() })
                    .SelectMany(a => a.soins, (a, s) => new { a.sa, a.c, s })
                    .GroupJoin(SqLiteConnection.Table<Traitement>(), a => a.sa.TraitementId, t => t.TraitementId, (a, treatments) => new { a.sa, a.c, a.s, treatments = treatments.DefaultIfEmpty() })
                    .SelectMany(a => a.treatments, (a, t) => new { a.sa, a.c, a.s, t })
                    .GroupJoin(SqLiteConnection.Table<Wound>(), a => a.sa.WoundId, w => w.WoundId, (a, wounds) => new { a.sa, a.c, a.s, a.t, wounds = wounds.DefaultIfEmpty() })
                    .SelectMany(a => a.wounds, (a, w) => new { sa = a.sa.NoteText, c = new { a.c?.ConstanteId, a.c?.Nom }, s = new { a.s?.SoinId, a.s?.Nom }, t = new { a.t?.TraitementId, nom = a.t?.Nom, a.t?.Quantite, a.t?.Dose, a.t?.Forme }, w = new { w?.WoundId, w?.Location, w?.LocationFront } })
                    .ToArray()
                    .SelectMany(sa =>
                    {
                        // Each association becomes five fixed slots: note, care item, constant,
                        // treatment and wound. Unmatched slots stay null and are removed just
                        // below. For example, an association with a note text and a SoinId yields
                        // an Evenement named after the note plus a Soin.
                        IWithNom[] iwn = new IWithNom[5];
                        iwn[0] = sa.sa != null ? new Evenement() { Nom = sa.sa } : null;
                        iwn[1] = sa.s.SoinId.HasValue ? new Soin() { Id = sa.s.SoinId.Value, Nom = sa.s.Nom } : null;
                        iwn[2] = sa.c.ConstanteId.HasValue ? new Constante() { Id = sa.c.ConstanteId.Value, Nom = sa.c.Nom } : null;
                        iwn[3] = sa.t.TraitementId.HasValue ? new Traitement() { Id = sa.t.TraitementId.Value, Nom = sa.t.nom.GetEventTitleCore() } : null;
                        // A matched wound must have both Location and LocationFront set, since
                        // their Value is read to build the display name.
                        iwn[4] = sa.w.WoundId.HasValue ? new Wound() { Id = sa.w.WoundId.Value, Nom = sa.w.Location.Value.ToEventText(sa.w.LocationFront.Value) } : null;
                        return iwn;
                    })
                    .Where(si => si != null)
                    .OrderByDescending(o => ((IWithEventType)o).EventType == eEvenementType.Normal)
                        .ThenByDescending(o => ((IWithEventType)o).EventType == eEvenementType.Constante)
                        .ThenByDescending(o => o.GetType() == typeof(Wound))
                        .ThenByDescending(o => ((IWithEventType)o).EventType == eEvenementType.Soin)
                        .ThenByDescending(o => ((IWithEventType)o).EventType == eEvenementType.Traitement)
                        .ThenBy(o => o.Nom)
                    .ToArray();
            }
        }

        public List<Constante> GetConstantes(bool includeDeleted = false, Expression<Func<Constante, bool>> _whereClause = null)
        {
            // Unlike GetEvenements, the flag here is inverted: deleted constants are excluded
            // unless includeDeleted is true.
            var problemWhere = ExpressionExtension.Concat(_whereClause);

            if (!includeDeleted) {
                problemWhere = problemWhere.AndAlso(e => e.SyncStatus != eSyncStatus.DeletedToUpdate && e.SyncStatus != eSyncStatus.DeletedUpdated);
            }
            return Table(problemWhere);
        }

        public List<Traitement> GetTraitements(Expression<Func<Traitement, bool>> _whereClause = null)
        {
            // Treatments are hidden when in either deleted status or when archived.
            return Table(ExpressionExtension.Concat(_whereClause, e => e.SyncStatus != eSyncStatus.DeletedToUpdate && e.SyncStatus != eSyncStatus.DeletedUpdated && e.IsArchived == false));
        }

        public List<Patient> GetPatients(bool _includeSamplePatient = false, Expression<Func<Patient, bool>> _whereClause = null)
        {
            var problemWhere = ExpressionExtension.Concat(_whereClause, e => e.SyncStatus != eSyncStatus.DeletedToUpdate && e.SyncStatus != eSyncStatus.DeletedUpdated);

            if (_includeSamplePatient == false) {
                // The sample patient is excluded unless _includeSamplePatient is true.
                problemWhere = problemWhere.AndAlso(p => p.PatientId != GlobalConsts.PatientSampleId);
            }

            return Table(problemWhere);
        }

        public Auteur GetConnectedAuthor()
        {
            lock (SqLiteConnection)
            {
                // Looks up the author row by the user id stored in settings; the result is null
                // when that author has not been stored locally.
                return SqLiteConnection.Find<Auteur>(SettingsHelper.UserId);
            }
        }

        public Evenement GetCurrentPinnedEvent(Guid _patientId)
        {
            // SingleOrDefault throws if the patient has more than one pinned, non-deleted event,
            // so the code relies on at most one pin per patient; UpdateEvenement moves the pin
            // instead of copying it.
            return GetEvenements(_patientId, e => e.IsPinned).SingleOrDefault();
        }

        #endregion

        #region Fonctions DELETE

        /// <summary>
        /// A null id does nothing. Otherwise the media row is looked up, and its file is deleted
        /// from disk whether the row is removed or only marked.
        /// </summary>
        public void DeleteMedia(Guid? mediaId, bool _patientPhoto)
        {
            if(mediaId != null) {
                lock (SqLiteConnection) {
                    Media media = SqLiteConnection.Find<Media>(m => m.MediaId == mediaId);
                    if (media != null) {
                        // Patient photos are removed outright; other media are marked
                        // DeletedToUpdate and kept as rows, and a failed update is only logged.
                        if (_patientPhoto) {
                            SqLiteConnection.Delete(media);
                        } else {
                            media.SyncStatus = eSyncStatus.DeletedToUpdate;
                            try {
                                SqLiteConnection.Update(media);
                            } catch (Exception e) {
                                Factory.LogManager.AddError(e);
                            }
                        }
                        // The file is deleted even when the status update above failed.
                        File.Delete(media.Path);
                    }
                }
            }
        }

        /// <summary>
        /// Mettre un événement en supprimé
        /// </summary>
        public Evenement DeleteEvenement(Guid _eventId)
        {
            lock (SqLiteConnection)
            {
                // The event must exist: Find gives null for an unknown id, and setting its status
                // would then throw.
                Evenement evt = SqLiteConnection.Find<Evenement>(e => e.EvenementId == _eventId);
                // update status
                evt.SyncStatus = eSyncStatus.DeletedToUpdate;

                // then update event status locally 
                SqLiteConnection.Update(evt);

                return evt;
            }
        }

        public Evenement DeleteEvenement(Evenement _event)
        {
            return DeleteEvenement(_event.EvenementId);
        }
        #endregion

        #region Fonctions UPDATE

        public Guid? UpdateEvenement(Evenement _oldEvenement, DateTime _dt)
        {
            // A date equal to the current one changes nothing and returns null, so callers can
            // tell that nothing was written.
            if(_oldEvenement.DateCreation == _dt) {
                return null;
            }

            // An event still marked NeedInsert is edited in place, since its row is kept locally
            // with that status, and the same id is returned.
            if(_oldEvenement.SyncStatus == eSyncStatus.NeedInsert) {
                _oldEvenement.DateCreation = _dt;
                _oldEvenement.IsEdited = true;
                try {
                    lock (SqLiteConnection) {
                        SqLiteConnection.Update(_oldEvenement);
                    }
                } catch (Exception e) {
                    Factory.LogManager.AddError(e);
                }
                return _oldEvenement.EvenementId;
            }

            // Events with any other status are replaced rather than edited. The old row is marked
            // DeletedToUpdate and unpinned, and a copy gets a new id, NeedInsert status, a link to
            // the old id and the new date. For example, editing event A yields a new B with
            // EvenementPreviousId = A, and B keeps A's pin.
            Evenement newEvenement = new Evenement(_oldEvenement);
            bool isPinned = _oldEvenement.IsPinned;
            _oldEvenement.IsPinned = false;
            _oldEvenement.SyncStatus = eSyncStatus.DeletedToUpdate;
            newEvenement.EvenementId = Guid.NewGuid();
            newEvenement.SyncStatus = eSyncStatus.NeedInsert;
            newEvenement.EvenementPreviousId = _oldEvenement.EvenementId;
            newEvenement.IsEdited = true;
            newEvenement.IsPinned = isPinned;
            newEvenement.DateCreation = _dt;

            try {
                lock (SqLiteConnection) {
                    // Insert and update run under one lock; a failure is logged, and the new id is
                    // still returned even if nothing was saved.
                    SqLiteConnection.Insert(newEvenement);
                    SqLiteConnection.Update(_oldEvenement);
                }
            } catch (Exception e) {
                Factory.LogManager.AddError(e);
            }
            return newEvenement.EvenementId;
        }

        public Guid? UpdateEvenement(Guid _oldEvenementId, DateTime _dt)
        {
            lock (SqLiteConnection)
            {
                // The lock is taken here and again inside UpdateEvenement; .NET monitors are
                // reentrant, so the nested lock is acquired by the same thread.
                Evenement oldEvenement = SqLiteConnection.Find<Evenement>(e => e.EvenementId == _oldEvenementId);
                return UpdateEvenement(oldEvenement, _dt);
            }
        }

        #endregion

        #region Fonctions liées à la synchro

        public byte[] GetLastSyncDate(byte[] _default = null)
        {
            UpdateDate updateDate;
            lock (SqLiteConnection) {
                // The UpdateDate table holds at most one row, and SingleOrDefault throws if there
                // are more; with no row the caller's default is returned.
                updateDate = SqLiteConnection.Table<UpdateDate>().SingleOrDefault();
            }

            return updateDate != null ? updateDate.Value : _default;
        }

        public void SetLastSyncDate(byte[] _timestamp, List<Guid> _patientIds = null)
        {
            // A null timestamp is ignored entirely, so neither the global date nor any patient is
            // changed.
            if (_timestamp == null) {
                return;
            }

            lock (SqLiteConnection) {
                // Updates the single row in place, or creates it with a new id on the first sync,
                // and writes it with insert-or-replace.
                var updateDate = SqLiteConnection.Table<UpdateDate>().SingleOrDefault();
                if (updateDate == null) {
                    updateDate = new UpdateDate(Guid.NewGuid(), _timestamp);
                } else {
                    updateDate.Value = _timestamp;
                }
                SqLiteConnection.InsertOrReplace(updateDate);
            }

            
            // Patient timestamps are only rewritten when they differ, compared byte by byte;
            // deleted patients and the sample patient are skipped because GetPatients excludes
            // them.
            if (_patientIds != null && _patientIds.Count() > 0) {
                var patientsWithUpdateNeeded = new List<Patient>();
                var patients = GetPatients(false, p => _patientIds.Contains(p.PatientId));
                patients.ForEach((Patient p) => {
                    if (p.LastSyncDateData == null || !p.LastSyncDateData.SequenceEqual(_timestamp)) {
                        p.LastSyncDateData = _timestamp;
                        patientsWithUpdateNeeded.Add(p);
                    }
                });
                if (patientsWithUpdateNeeded.Count > 0) {
                    lock (SqLiteConnection) {
                        SqLiteConnection.UpdateAll(patientsWithUpdateNeeded, true);
                    }
                }
            }

        }

        public List<PatientParameters> GetPatientParameters(List<Guid> _patientIds)
        {
            // Null or empty input returns null rather than an empty list.
            if(_patientIds == null || _patientIds.Count() == 0) {
                return null;
            }
            // Pairs each matching patient id with its stored per-patient sync timestamp, which is
            // null for a patient never synced.
            return GetPatients(false, p => _patientIds.Contains(p.PatientId)).Select(p => new PatientParameters() {
                PatientId = p.PatientId,
                LastPull = p.LastSyncDateData
            }).ToList();
        }

        /// <summary>
        /// Checks the ids chunk by chunk, with at most ParamsLimit ids per query, and returns false
        /// on the first chunk where any id is already stored. An empty list returns true.
        /// </summary>
        public bool AssertNotExisting<T>(List<Guid> _ids) where T : IEntitySyncV2, new()
        {
            foreach (var idsPack in _ids.Split(SQLiteConst.ParamsLimit)) {
                var idsStrings = idsPack.Select(i => $"'{i.ToString()}'");

                // Table and key column names come from the type name, for example Patient gives
                // "SELECT COUNT(*) FROM Patient WHERE PatientId in ('…','…')", so T must follow
                // that naming.
                string sql = string.Format("SELECT COUNT(*) FROM {0} WHERE {0}Id in ({1})", typeof(T).Name, string.Join(",", idsStrings));
                lock (SqLiteConnection) {
                    int localCount = SqLiteConnection.ExecuteScalar<int>(sql);
                    if (localCount != 0)
                        return false;
                }
            }

            return true;
        }

        public bool AssertUpdatedExisting<T>(List<T> entities) where T : IEntitySyncV2, new()
        {
            var allEntitiesIds = entities.Select(e => e.Id);
            int count;
            bool result;
            lock (SqLiteConnection) {
                // The whole table is loaded and matched in memory, and every given id must be
                // found for a true result. Duplicate ids in the input make the counts differ: two
                // entities both with id A against one stored A give 1 versus 2, so the result is
                // false.
                count = SqLiteConnection.Table<T>().ToList().Count(e => allEntitiesIds.Contains(e.Id));
                result = allEntitiesIds.Count() == count;
            }

            return result;
        }

        public IEnumerable<T> LoadObjectsToPush<T>() where T : IEntitySyncV2, new()
        {
            lock (SqLiteConnection) {
                // The table is read into a list under the lock, and the SyncState filter then runs
                // lazily over that list; rows whose SyncState is not None are returned.
                return SqLiteConnection.Table<T>().ToList().Where(e => e.SyncState != eSyncState.None);
            }
        }

        /// <summary>
        /// Supprimer un liste d'élements en masse
        /// </summary>
        public void DeleteAllObjects<T>(List<Guid> _ids, bool _runInTransaction = true) where T : IEntitySyncV2, new()
        {
            // incase the iteration is too long we split it into multiple query
            var splitIds = _ids.Split(SQLiteConst.ParamsLimit);
            // Ids are split into chunks so each DELETE stays within ParamsLimit, with the same
            // type-name convention as AssertNotExisting for table and key column.
            lock (SqLiteConnection) {
                if (_runInTransaction) {
                    // In transaction mode every chunk is deleted together or not at all; without
                    // it, the chunks already deleted stay deleted if a later one fails.
                    SqLiteConnection.RunInTransaction(() => {
                        foreach (var idsPack in splitIds) {
                            var idsStrings = idsPack.Select(i => $"'{i.ToString()}'");

                            string sql = string.Format("DELETE FROM {0} WHERE {0}Id in ({1})", typeof(T).Name, string.Join(",", idsStrings));
                            SqLiteConnection.Query<T>(sql);
                        }
                    });
                    return;
                }
                foreach (var idsPack in splitIds) {
                    var idsStrings = idsPack.Select(i => $"'{i.ToString()}'");

                    string sql = string.Format("DELETE FROM {0} WHERE {0}Id in ({1})", typeof(T).Name, string.Join(",", idsStrings));
                    SqLiteConnection.Query<T>(sql);
                }
            }
        }

        public List<Patient> GetPatientsWithEventInTimeline(Guid _evenementDetailId)
        {
            const string _SQLGetPatientsWithEventInTimeline = @"SELECT p.Nom, p.Prenom
                FROM Patient p INNER JOIN Evenement evt ON p.PatientId = evt.PatientId
                WHERE p.SyncStatus != ? AND p.SyncStatus != ? AND evt.SyncStatus != ? AND evt.SyncStatus != ?
                AND evt.EvenementDetailId = ?
                GROUP BY p.PatientId";

            // Only Nom and Prenom are selected, so the returned Patient objects carry just those
            // fields; GROUP BY gives one row per patient even when several events share the detail
            // id.
            return Query<Patient>(_SQLGetPatientsWithEventInTimeline, eSyncStatus.DeletedToUpdate, eSyncStatus.DeletedUpdated, eSyncStatus.DeletedToUpdate, eSyncStatus.DeletedUpdated, _evenementDetailId);
        }

        public List<Auteur> FindSharedAuthor(Guid? _patientId)
        {
            const string _SQLFindSharedAuthor =
                @"SELECT aut.*
                    FROM Auteur aut
                    WHERE AuteurId IN (
                    SELECT DISTINCT evt.AuteurId
                    FROM Evenement evt
                    WHERE evt.AuteurId != ? AND evt.SyncStatus != ? AND evt.SyncStatus != ? AND evt.PatientId = ?
                    );";
            // Returns other authors, not the current user, who have non-deleted events on the
            // given patient.
            return Query<Auteur>(_SQLFindSharedAuthor, SettingsHelper.UserId, eSyncStatus.DeletedToUpdate, eSyncStatus.DeletedUpdated, _patientId);
        }

        public List<PatientQueryResult> GetPatientsLatestEvents(int _patientsNb)
        {
            const string _SQLGetPatientsWithLastEventDate = @"SELECT p.PatientId, max(evt.DateCreation) as 'Max'
                FROM Patient p INNER JOIN Evenement evt ON p.PatientId = evt.PatientId
                WHERE p.SyncStatus != ? AND p.SyncStatus != ? AND evt.SyncStatus != ? AND evt.SyncStatus != ?
                GROUP BY p.PatientId
                ORDER BY max(evt.DateCreation) DESC
                LIMIT ?";

            // Gives the N patients with the most recent non-deleted event, newest first, with that
            // latest date mapped to Max.
            return Query<PatientQueryResult>(_SQLGetPatientsWithLastEventDate, eSyncStatus.DeletedToUpdate, eSyncStatus.DeletedUpdated, eSyncStatus.DeletedToUpdate, eSyncStatus.DeletedUpdated, _patientsNb);
        }

        public List<MinMaxResult> GetMinEventDate(Guid _patientId)
        {
            // No sync-status filter is applied here, so deleted events also count toward the
            // earliest date; a patient with no events yields one row with a null Min.
            const string _SQLGetMinDateTime = @"SELECT min(DateCreation) as 'Min'
                FROM Evenement
                WHERE PatientId = ?";

            return Query<MinMaxResult>(_SQLGetMinDateTime, _patientId);
        }

        public List<MinMaxResult> GetMinMaxEventDate(Guid _patientId)
        {
            const string _SQLGetMinDateTime = @"SELECT min(DateCreation) as 'Min', max(DateCreation) as 'Max'
                FROM Evenement
                WHERE PatientId = ?";

            // Same unfiltered scope as GetMinEventDate, returning both the earliest and the latest
            // event date in one row.
            return Query<MinMaxResult>(_SQLGetMinDateTime, _patientId);
        }

        public List<Media> GetMediaPaths(Guid _eventId)
        {
            // Implicit join returning the media row linked to the event, or an empty list when the
            // event has no media.
            const string _SQLGet = "SELECT media.* FROM Evenement evt, Media media WHERE evt.MediaId = media.MediaId AND evt.EvenementId = ?";

            return Query<Media>(_SQLGet, _eventId);
        }

        #endregion  

        #region  Insert Update Delete SQlite Facade

        /// <summary>
        /// Motide facade pour la classe SQLiteConnection
        /// </summary>

        public void RunInTransaction(Action _action)
        {
            // Runs the action inside a transaction without taking the connection lock, unlike the
            // other facade members.
            SqLiteConnection.RunInTransaction(_action);
        }

        public int Update(IItem _obj){
            lock (SqLiteConnection)
            {
                // Each facade member below forwards one call to the connection under its lock, so
                // individual calls never overlap with other locked work.
                return SqLiteConnection.Update(_obj);
            }
        }

        public void UpdateAll(IEnumerable _elements, bool _runInTransaction = true){

            lock (SqLiteConnection)
            {
                SqLiteConnection.UpdateAll(_elements, _runInTransaction);
            }
        }

        public int Delete<T>(Guid _pk) where T : IItem, new()
        {
            lock (SqLiteConnection)
            {
                return SqLiteConnection.Delete<T>(_pk);
            }
        }

        public int Delete(IItem _obj)
        {
            lock (SqLiteConnection)
            {
                return SqLiteConnection.Delete(_obj);
            }
        }

        public void Delete<T>(List<Guid> _guidsToDelete) where T : IItem, new()
        {
            lock (SqLiteConnection)
            {
                SqLiteConnection.Delete<T>(_guidsToDelete);
            }
        }

        public void DeleteAll(IEnumerable _elements, bool _runInTransaction = true)
        {
            lock (SqLiteConnection)
            {
                SqLiteConnection.DeleteAll(_elements, _runInTransaction);
            }
        }

        public void Insert(IItem _obj)
        {
            lock (SqLiteConnection)
            {
                SqLiteConnection.Insert(_obj);
            }
        }

        public int InsertAll(IEnumerable<IItem> _objects, bool _runInTransaction = true)
        {
            lock (SqLiteConnection)
            {
                return SqLiteConnection.InsertAll(_objects, _runInTransaction);
            }
        }

        public int InsertOrReplace(IItem _obj)
        {
            lock (SqLiteConnection)
            {
                return SqLiteConnection.InsertOrReplace(_obj);
            }
        }

        public void InsertOrReplaceAll(IEnumerable _elements, bool _runInTransaction = true)
        {
            lock (SqLiteConnection)
            {
                SqLiteConnection.InsertOrReplaceAll(_elements, _runInTransaction);
            }
        }

        public T Find<T>(Guid _pk) where T : IItem, new()
        {
            lock (SqLiteConnection)
            {
                return SqLiteConnection.Find<T>(_pk);
            }
        }

        public T Find<T>(Expression<Func<T, bool>> _predicate) where T : IItem, new()
        {
            lock (SqLiteConnection)
            {
                return SqLiteConnection.Find<T>(_predicate);
            }
        }

        public List<T> Table<T>() where T : IItem, new()
        {
            // Passing null resolves to the filtered overload below, which returns every row.
            return Table<T>(null);
        }

        public List<T> Table<T>(Expression<Func<T, bool>> _whereClause = null) where T : IItem, new()
        {
            // int is only a placeholder ordering type, because no order clause is passed.
            return Table<T, int>(_whereClause, null, false);
        }

        public List<T> Table<T, U>(Expression<Func<T, bool>> _whereClause = null, Expression<Func<T, U>> _orderClause = null, bool _descending = false) where T : IItem, new()
        {
            lock (SqLiteConnection) {
                var query = SqLiteConnection.Table<T>();
                // The filter is applied before the ordering, and the query only runs at ToList,
                // while the lock is still held.
                if (_whereClause != null) query = query.Where(_whereClause);
                if (_orderClause != null) query = _descending ? query.OrderByDescending(_orderClause) : query.OrderBy(_orderClause);
                return query.ToList();
            }
        }

        public List<T> Query<T>(string _query, params object[] _args) where T : new()
        {
            lock (SqLiteConnection)
            {
                // Arguments bind to the ? placeholders in order, and result columns map to
                // properties of T by name.
                return SqLiteConnection.Query<T>(_query, _args);
            }
        }

        public int DropTable<T>()
        {
            lock (SqLiteConnection)
            {
                return SqLiteConnection.DropTable<T>();
            }
        }

        public void DropTable(string _tableName)
        {
            lock (SqLiteConnection)
            {
                SqLiteConnection.DropTable(_tableName);
            }
        }

        public void DropTable(IEnumerable<string> _tableNames)
        {
            lock (SqLiteConnection)
            {
                SqLiteConnection.DropTable(_tableNames);
            }
        }

        public int Execute(string _query, params object[] _args)
        {
            lock (SqLiteConnection)
            {
                return SqLiteConnection.Execute(_query, _args);
            }
        }

        public int CreateTable<T>(CreateFlags createFlags = CreateFlags.None) where T : Entity<T>
        {
            lock (SqLiteConnection)
            {
                // The flags are passed through to the connection's table creation, defaulting to
                // none.
                return SqLiteConnection.CreateTable<T>(createFlags);
            }
        }
        #endregion
    }
}
