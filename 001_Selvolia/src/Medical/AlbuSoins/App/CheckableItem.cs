/*
 * Base for rows with a checkmark, where setting Selected also picks the matching check icon name.
 * Until Selected is first assigned, CheckIconPath stays null even though Selected reads false.
 */
namespace Selvolia.Medical.AlbuSoins.App
{
	public class CheckableItem
	{
        private bool selected;
        public bool Selected
        {
            get
            {
                return selected;
            }
            set
            {
                if (value)
                    CheckIconPath = "ic_action_done_selected";
                else
                    CheckIconPath = "ic_action_done";

                selected = value;
            }
        }

        public string CheckIconPath { get; set; }
    }
}
