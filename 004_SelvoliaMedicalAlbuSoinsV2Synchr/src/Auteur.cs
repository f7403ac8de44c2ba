/*
 * Extends the shared author object with a timestamp byte array that SQLite does not map, read and
 * written through the discharge interface's TS.
 */
using SQLite;
using Selvolia.Data.Entity;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Auteur = Selvolia.Medical.AlbuSoinsV2.Objects.Auteur;

namespace Selvolia.Medical.AlbuSoinsV2.Synchro
{
    public class Auteur : Objects.Auteur, ITSDischarge
    {
        /// <summary>
        /// The sqlite-net Ignore attribute keeps this value out of the local table.
        /// </summary>
        [Ignore]
        public byte[] AuteurTs { get; set; }

        byte[] ITSDischarge.TS
        {
            get { return AuteurTs; }
            set { AuteurTs = value; }
        }
    }
}
