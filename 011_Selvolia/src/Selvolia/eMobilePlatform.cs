namespace Selvolia {
    /// <summary>
    /// No member has value 0, so a default instance is neither platform.
    /// </summary>
    public enum eMobilePlatform {
        iOS = 1,
        Android = 2,

        // Spelling used by the app (001).
        Ios = iOS,
    }
}
