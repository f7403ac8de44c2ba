/*
 * Extends the shared treatment object with a timestamp byte array that SQLite does not map, read
 * and written through the discharge interface's TS.
 */
using SQLite;
using Selvolia.Data.Entity;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Traitement = Selvolia.Medical.AlbuSoinsV2.Objects.Traitement;

namespace Selvolia.Medical.AlbuSoinsV2.Synchro
{
    public class Traitement : Objects.Traitement, ITSDischarge
    {
        [Ignore]
        public byte[] TraitementTs {get; set; }

        /// <summary>
        /// This is an explicit implementation, so TS is only visible through an ITSDischarge
        /// reference and maps onto TraitementTs.
        /// </summary>
        byte[] ITSDischarge.TS
        {

            get { return TraitementTs; }
            set { TraitementTs = value; }
        }
    }
}
