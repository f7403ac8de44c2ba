namespace Selvolia.Web.Services
{
    /// <summary>
    /// Context of a MultipleDescription label: the one shown where the user picks a value.
    /// </summary>
    public enum eDescriptionType
    {
        Selection
    }
}
