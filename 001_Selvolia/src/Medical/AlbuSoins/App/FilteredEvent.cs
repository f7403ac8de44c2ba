/*
 * Plain holder that pairs an Evenement with its type and its optional detail and complement ids.
 */
using System;
using Selvolia.Medical.AlbuSoinsV2.Objects;

namespace Selvolia.Medical.AlbuSoins.App
{
    public class FilteredEvent
    {
        public eEvenementType Type { get; set; }
        public Guid? EvenementDetailId { get; set; }
        public Guid? EvenementComplementId { get; set; }
        public Evenement Event { get; set; }
    }
}
