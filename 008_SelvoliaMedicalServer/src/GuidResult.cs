/*
 * Result carrying Guid items; ApplyCabinetId always throws NotSupportedException.
 */
using System;

namespace Selvolia.Medical.Server
{
    public class GuidResult : Result<Guid>
    {
        public override void ApplyCabinetId(Guid _cabinetId)
        {
            throw new NotSupportedException();
        }
    }
}
