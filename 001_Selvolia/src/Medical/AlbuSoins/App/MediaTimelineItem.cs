/*
 * Base for rows backed by a media file: it keeps the event's MediaId and resolves the local file
 * path from the event id and media id.
 */
using System;

namespace Selvolia.Medical.AlbuSoins.App
{
    public abstract class MediaTimelineItem : DetailIconTimelineItem
    {
        /// <summary>
        /// Captured once from the event at construction, so a later change to the event's MediaId
        /// does not reach this row.
        /// </summary>
        private Guid? MediaId;

        public MediaTimelineItem(Selvolia.Medical.AlbuSoinsV2.Objects.Evenement _event,
            string _eventName,
            string _eventTimeAuthor,
            string _description,
            string _sectionTitle,
            bool _disableSwipe = false,
            bool _highlightBackground = false)
            : base(_event, _eventName, _eventTimeAuthor, _sectionTitle, _disableSwipe, _highlightBackground)
        {
            Description = _description;
            MediaId = _event.MediaId;
        }

        public string FindFilePath(bool isPhoto)
        {
            // isPhoto lets PathHelper tell a photo path from an audio path for the same event and
            // media pair.
            return PathHelper.GetMediaPath(this.EventId, this.MediaId, isPhoto);
        }
    }
}
