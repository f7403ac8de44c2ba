/*
 * Holds a Min and a Max date together as one result value.
 */
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Selvolia.Data.Entity;
using System;

namespace Selvolia.Medical.AlbuSoins.App
{
    public class MinMaxResult
    {
        public DateTime Min { get; set; }
        public DateTime Max { get; set; }
    }
}
