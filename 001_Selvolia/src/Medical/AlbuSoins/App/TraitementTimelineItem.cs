/*
 * Timeline row for a treatment event or a treatment preview in a sequence; it shows the treatment
 * icon, keeps an archived flag and opens the treatment view on click.
 */
namespace Selvolia.Medical.AlbuSoins.App
{
    public class TraitementTimelineItem : TimelineItem
    {
        /// <summary>
        /// Set only by the event constructor; preview rows keep false.
        /// </summary>
        public bool IsArchived { get; private set; }

        //event
        public TraitementTimelineItem(Selvolia.Medical.AlbuSoinsV2.Objects.Evenement _event,
            string _eventTimeAuthor,
            string _sectionTitle,
            string _text,
            bool _disableSwipe = false,
            bool _highlightBackground = false,
            bool _isArchived = false)
            : base(_event, _text, _eventTimeAuthor, _sectionTitle, _disableSwipe, _highlightBackground)
        {
            InitLeftIconPath();
            IsArchived = _isArchived;
        }

        //sequence
        public TraitementTimelineItem(string _description)
        {
            InitLeftIconPath();

            EventName = _description;
            // Preview rows cannot be swiped and are dimmed in sequence mode.
            DisabledForSequence = DisableSwipe = true;
        }

        private void InitLeftIconPath()
        {
            LeftIconPath = "ic_traitement";
        }
        public override void OnClick(TimelineViewModel _vm)
        {
            Factory.Singleton.Navigator.StartView(eViewKind.SeeTreatment);
        }
    }
}
