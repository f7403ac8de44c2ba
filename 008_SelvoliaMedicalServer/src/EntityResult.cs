/*
 * Result of mobile objects; ApplyCabinetId writes the given cabinet Guid onto every item in Items.
 */
using Selvolia.Medical.Objects;
using System;

namespace Selvolia.Medical.Server
{
    public class EntityResult<T> : Result<T> where T : IEvbeTecMobileObject
    {
        #region implement de IBaseResult

        public override void ApplyCabinetId(Guid _cabinetId)
        {
            Items.ForEach(i => i.CabinetId = _cabinetId);
        }
        #endregion
    }
}
