/*
 * Timeline row for a free-text note, built from an event or as a sequence preview; the note text
 * drives HasDetailText and clicking opens the text display view.
 */
using I18NPortable;

namespace Selvolia.Medical.AlbuSoins.App
{
    public class NoteTimelineItem : TimelineItem
    {
        public NoteTimelineItem(Selvolia.Medical.AlbuSoinsV2.Objects.Evenement _event,
            string _eventTimeAuthor,
            string _sectionTitle,
            bool _disableSwipe = false,
            bool _highlightBackground = false)
            : base(_event, GetEventName(), _eventTimeAuthor, _sectionTitle, _disableSwipe, _highlightBackground)
        {
            InitLeftIconPath();
            // Putting the event description in Note makes HasDetailText true whenever it is
            // non-empty.
            Note = _event.Description;
        }

        //sequence
        public NoteTimelineItem(string _note)
        {
            InitLeftIconPath();

            EventName = GetEventName();
            Note = _note;
            // Preview rows cannot be swiped and are dimmed in sequence mode.
            DisabledForSequence = DisableSwipe = true;
        }

        /// <summary>
        /// Static because it is called in the base constructor argument list, where instance
        /// members cannot be used.
        /// </summary>
        private static string GetEventName()
        {
            return "note".Translate();
        }

        private void InitLeftIconPath()
        {
            LeftIconPath = "ic_note";
        }

        public override void OnClick(TimelineViewModel _vm)
        {
            Factory.Singleton.Navigator.StartView(eViewKind.TextDisplay);
        }
    }
}
