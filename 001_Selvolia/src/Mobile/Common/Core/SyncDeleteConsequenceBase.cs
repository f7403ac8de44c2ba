/*
 * Applies one follow-up action to a list of ids after a sync deletion: the action and property
 * name are fixed at construction, and Run sends the ids to the subclass's delete or set-to-null
 * implementation.
 */
using System;
using System.Collections.Generic;

namespace Selvolia.Mobile.Common.Core
{
    public abstract class SyncDeleteConsequenceBase<T>
    {
        public SyncDeleteConsequenceBase(eSyncDeleteConsequenceAction _action, string _property)
        {
            this.Action = _action;
            this.Property = _property;
        }
        protected abstract void RunDeleteObject(List<T> _ids);
        protected abstract void RunSetAsNull(List<T> _ids);

        protected eSyncDeleteConsequenceAction Action { get; set; }
        protected string Property { get; set; }

        /// <summary>
        /// Any Action value other than DeleteObject or SetAsNull throws InvalidEnumException
        /// instead of doing nothing.
        /// </summary>
        public void Run(List<T> _ids)
        {
            switch (Action)
            {
                case eSyncDeleteConsequenceAction.DeleteObject:
                    RunDeleteObject(_ids);
                    break;
                case eSyncDeleteConsequenceAction.SetAsNull:
                    RunSetAsNull(_ids);
                    break;
                default:
                    throw new InvalidEnumException<eSyncDeleteConsequenceAction>(Action);
            }
        }
    }
}
