/*
 * Specializes the person synchronizer for Auteur entities: after the base handling of each
 * database add or update, the entity is recorded in the context's Auteurs collection with the
 * matching action, and pushes use an AuteurPushQueryBuilder.
 */
using Selvolia.Medical.AlbuSoinsV2.Synchro;
using Selvolia.Medical.AlbuSoinsV2.Objects;

using Auteur = Selvolia.Medical.AlbuSoinsV2.Synchro.Auteur;

namespace Selvolia.Medical.AlbuSoins.App.Synchro
{
    class AuteurSynchronizer : PersonSynchronizer<Auteur>
    {
        protected override void OnDbAdded(PatientsSyncContext _context, Auteur _entity)
        {
            base.OnDbAdded(_context, _entity);

            _context.Auteurs.Add(_entity, eSyncAction.Added);
        }

        protected override void OnDbUpdated(PatientsSyncContext _context, Auteur _entity)
        {
            base.OnDbUpdated(_context, _entity);

            _context.Auteurs.Add(_entity, eSyncAction.Updated);
        }

        /// <summary>
        /// A new builder instance is created on every read of this property.
        /// </summary>
        protected override PushQueryBuilder<PatientsSyncContext, Auteur> PushQueryBuilder => new AuteurPushQueryBuilder();
    }
}
