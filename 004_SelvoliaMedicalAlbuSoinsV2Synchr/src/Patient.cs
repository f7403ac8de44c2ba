/*
 * Extends the shared patient object with a timestamp byte array that SQLite does not map, exposed
 * as the discharge interface's TS.
 */
using SQLite;
using Selvolia.Data.Entity;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Patient = Selvolia.Medical.AlbuSoinsV2.Objects.Patient;

namespace Selvolia.Medical.AlbuSoinsV2.Synchro
{
    public class Patient : Objects.Patient, ITSDischarge
    {
        [Ignore]
        public byte[] PatientTs {get; set; }

        /// <summary>
        /// This is an explicit implementation, so TS is only reachable through an ITSDischarge
        /// reference and reads or writes PatientTs.
        /// </summary>
        byte[] ITSDischarge.TS
        {
            get { return PatientTs; }
            set { PatientTs = value; }
        }
    }
}
