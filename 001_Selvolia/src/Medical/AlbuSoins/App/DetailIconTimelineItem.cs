/*
 * Abstract layer between TimelineItem and the rows that show a right-hand detail icon; it only
 * forwards constructors, and subclasses set DetailIconPath themselves.
 */
namespace Selvolia.Medical.AlbuSoins.App
{
    public abstract class DetailIconTimelineItem : TimelineItem
    {
        /// <summary>
        /// Used by subclass preview constructors that build a row without an Evenement.
        /// </summary>
        public DetailIconTimelineItem() { }

        public DetailIconTimelineItem(Selvolia.Medical.AlbuSoinsV2.Objects.Evenement _event,
            string _text,
            string _eventTimeAuthor,
            string _sectionTitle,
            bool _disableSwipe = false,
            bool _highlightBackground = false)
            : base(_event, _text, _eventTimeAuthor, _sectionTitle, _disableSwipe, _highlightBackground)
        {
        }

        public DetailIconTimelineItem(Selvolia.Medical.AlbuSoinsV2.Objects.Evenement _event,
            string _eventTimeAuthor,
            string _sectionTitle,
            bool _disableSwipe = false,
            bool _highlightBackground = false)
            : base(_event, _eventTimeAuthor, _sectionTitle, _disableSwipe, _highlightBackground)
        {
        }
    }
}
