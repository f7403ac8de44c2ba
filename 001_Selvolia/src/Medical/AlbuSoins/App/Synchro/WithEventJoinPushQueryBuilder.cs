/*
 * Base for push queries that must join Evenement. Each query reaches the event through a
 * foreign-key column chosen by the subclass.
 */
using Selvolia.Medical.AlbuSoinsV2.Objects;

namespace Selvolia.Medical.AlbuSoins.App.Synchro
{
    internal abstract class WithEventJoinPushQueryBuilder<TContext, TEntity> : PushQueryBuilder<TContext, TEntity>
        where TContext : WithPatientSyncContext
    {
        protected sealed override string GetEventTableJoin(TContext _context)
        {
            // For Wound with EvenementComplementId, this gives JOIN Evenement e ON t.WoundId =
            // e.EvenementComplementId.
            return $"JOIN {nameof(Evenement)} e ON t.{typeof(TEntity).Name + "Id"}" +
                   $" = e.{this.EvenementForeignKey}";
        }

        protected abstract string EvenementForeignKey { get; }

        protected override bool NeedEventTableJoin => true;
    }
}
