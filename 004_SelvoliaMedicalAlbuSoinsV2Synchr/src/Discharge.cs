/*
 * Declares a discharge carrying only a Guid id, and a subclass that adds a timestamp byte array.
 */
using System;
using Selvolia.Data.Entity;

namespace Selvolia.Medical.AlbuSoinsV2.Synchro
{
    public class Discharge : IDischarge
    {
        public Guid Id { get; set; }
    }

    public class TSDischarge : Discharge, ITSDischarge
    {
        public byte[] TS { get; set; }
    }
}
