/*
 * Carries a cabinet Guid and an item Guid naming one deletion target.
 */
using System;

namespace Selvolia.Medical.Server
{
    public class DeleteParameter
    {
        public Guid CabinetId { get; set; }
        public Guid ItemId { get; set; }
    }
}
