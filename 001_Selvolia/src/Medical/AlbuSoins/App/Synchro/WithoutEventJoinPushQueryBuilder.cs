/*
 * Base for push queries that need no Evenement join. BuildQuery never asks for the join here, and
 * GetEventTableJoin throws if called.
 */
using System;
using Selvolia.Medical.AlbuSoinsV2.Objects;

namespace Selvolia.Medical.AlbuSoins.App.Synchro
{
    internal abstract class WithoutEventJoinPushQueryBuilder<TContext, TEntity> : PushQueryBuilder<TContext, TEntity>
        where TContext : WithPatientSyncContext
    {
        protected override bool NeedEventTableJoin => false;
        
        protected sealed override string GetEventTableJoin(TContext _context)
        {
            throw new NotSupportedException();
        }
    }
}
