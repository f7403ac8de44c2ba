namespace Selvolia.Medical.Server
{
    public enum eSynchronizerType
    {
        /// <summary>
        /// None is zero, the default for an unset value; members after it take consecutive values,
        /// so inserting one renumbers everything below.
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
        /// A record is either whole or one of the start, middle or end pieces of a split.
        /// </summary>
        NotSplited,
        SplitStart,
        SplitPart,
        SplitEnd,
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
