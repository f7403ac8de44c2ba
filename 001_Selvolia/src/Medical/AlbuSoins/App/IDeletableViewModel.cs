namespace Selvolia.Medical.AlbuSoins.App
{
    /// <summary>
    /// A screen whose list rows the user can delete.
    /// </summary>
    public interface IDeletableViewModel
    {
        void OnDeleteItem(object _item);
    }
}
