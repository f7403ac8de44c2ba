/*
 * Declares the enums shared by synchronization: item target types, split statuses of a paged
 * result, push error kinds and mobile software marks, plus an extension that maps a split status
 * to a page size.
 */
namespace Selvolia.Medical.Server
{
    public enum eSynchronizerType
    {
        /// <summary>
        /// Only None has an explicit value; inserting or reordering members shifts the numeric
        /// value of every later member.
        /// </summary>
        None = 0,
        Error,
        Ged,
        Locality,
        Patient,
        AmcSupport,
        Amc,
        AmcConvention,
        AmcGrouping,
        AmcCorrespondence,
        Amo,
        AmoSupport,
        Prescriber,
        Prescription,
        Treatment,
        TreatmentCare,
        Ngap,
        Hp,
        HpExecute,
        TreatmentInterval,
        Media,
        Rdv,
        RdvTreatmentCare,
        Planning,
        Parameter,
        Zone,
        Absence,
        TodoPrescription,
        TodoPrescriptionToRenew,
        RdvAssociation,
    }

    public enum eSplitStatus
    {
        /// <summary>
        /// Being the first member, NotSplited is also the default value of an unset eSplitStatus.
        /// </summary>
        NotSplited,
        SplitStart,
        SplitPart,
        SplitEnd,
    }

    public static class eSplitStatusExtensions
    {
        /// <summary>
        /// Items in each page of a split result; a whole result has no page size.
        /// </summary>
        public static int GetPageSize(this eSplitStatus _status)
        {
            // Every split status takes the Patient item limit, whatever type is being
            // synchronized.
            return _status == eSplitStatus.NotSplited ? 0 : Result.ItemsCountLimit(eSynchronizerType.Patient);
        }
    }

    public enum ePushErrorType
    {
        Unknown,
        Concurrency,
        DocumentTooLarge
    }

    public enum eMobileSoftwareMark
    {
        EvbeTec,
        AlbusTempsLibre,
    }
}
