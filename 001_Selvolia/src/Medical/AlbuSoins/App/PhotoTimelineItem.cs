/*
 * Timeline row for a photo event. One constructor resolves the image path from the event's media,
 * the other takes the path it is given for sequence previews. Both then go through Init, which
 * sets the icon, the photo path, the event tag and sequence dimming.
 */
using I18NPortable;

namespace Selvolia.Medical.AlbuSoins.App
{
    public class PhotoTimelineItem : MediaTimelineItem
    {
        public string Tag { get; protected set; }

        //event
        public PhotoTimelineItem(Selvolia.Medical.AlbuSoinsV2.Objects.Evenement _event,
            string _eventTimeAuthor,
            string _sectionTitle,
            bool _disableSwipe = false,
            bool _highlightBackground = false)
            : base(_event, "photo".Translate(), _eventTimeAuthor, _event.Description, _sectionTitle, _disableSwipe, _highlightBackground)
        {
            // The path is worked out from EventId and the MediaId stored by the base constructor,
            // so this call must follow base construction.
            Init(FindFilePath(isPhoto: true), _event);
        }

        //sequence
        public PhotoTimelineItem(Selvolia.Medical.AlbuSoinsV2.Objects.Evenement _event,
            string _eventTimeAuthor,
            string _photoPath,            
            string _sectionTitle)
            : base(_event, "photo".Translate(), _eventTimeAuthor, _event.Description, _sectionTitle)
        {
            Init(_photoPath, _event);
        }

        private void Init(string _photoPath, Selvolia.Medical.AlbuSoinsV2.Objects.Evenement _event)
        {
            LeftIconPath = "ic_photo_event";
            // A non-empty path makes HasPhoto true.
            PhotoPath = _photoPath;
            Tag = _event.Tag;
            DisabledForSequence = true;
        }

        public override void OnClick(TimelineViewModel _vm)
        {
            Factory.Singleton.Navigator.StartView(eViewKind.DisplayPicture);
        }        
    }
}
