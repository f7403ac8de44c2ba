namespace Selvolia.Medical.AlbuSoins.App
{
    /// <summary>
    /// The predefined care acts (GlobalConsts ids); Custom for the user's own.
    /// </summary>
    public enum eSoinType
    {
        Custom,
        Toilette,
        BainPied,
        Shampoing,
        Change,
        PreventionEscarre,
        SuiviPlaies
    }

    /// <summary>
    /// The rows of the wound follow-up screen, each opening its own screen.
    /// </summary>
    public enum eSuiviPlaiesRowTarget
    {
        Location,
        State,
        Stage,
        Cleaning,
        Bandage,
        Detail
    }

    public enum eSuiviPlaiesStateRowType
    {
        Section,
        Checkbox,
        Switch
    }

    /// <summary>
    /// How long a remembered password stays valid.
    /// </summary>
    public enum eRememberPeriod
    {
        Never,
        OneHour,
        FourHours,
        TwelveHours,
        Always
    }

    /// <summary>
    /// The kinds of elements the user can define.
    /// </summary>
    public enum eCustomElement
    {
        Constante,
        Soin
    }

    /// <summary>
    /// Whether a patient list shares patients or receives them.
    /// </summary>
    public enum eDataSource
    {
        SharePatient,
        ReceivePatient
    }

    /// <summary>
    /// Where imported patients come from.
    /// </summary>
    public enum ePatientSource
    {
        Import,
        Share
    }

    /// <summary>
    /// The server's answer to an account registration.
    /// </summary>
    public enum eRegistrationResult
    {
        Success,
        InvalidInput,
        LoginAllreadyUsed,
        AccountCreationError
    }

    /// <summary>
    /// The server's answer to a forgotten password.
    /// </summary>
    public enum ePasswordLostResult
    {
        PasswordSent,
        EmailNotFound,
        Error,
        InvalidFormat,
        MicrosoftAccount,
        NoAccount
    }

    /// <summary>
    /// What a pull did to a local row.
    /// </summary>
    public enum eSyncAction
    {
        Added,
        Created,
        Updated,
        Deleted
    }

    /// <summary>
    /// State of a patient's link to a practice; None while it is not confirmed.
    /// </summary>
    public enum CabinetState
    {
        None
    }
}
