/*
 * Timeline row for a care act. Its label is the translated care word followed by the description,
 * and its icon comes from the detail id's care type. Clicking opens wound follow-up only for
 * wound-care events that have a non-empty wound record.
 */
using System;
using I18NPortable;

namespace Selvolia.Medical.AlbuSoins.App
{
    public class SoinTimelineItem : DetailIconTimelineItem
    {
        /// <summary>
        /// Both ids stay null on preview rows, so OnClick does nothing for them.
        /// </summary>
        public Guid? DetailId { get; set; }
        public Guid? ComplementId { get; set; }

        //event
        public SoinTimelineItem(Selvolia.Medical.AlbuSoinsV2.Objects.Evenement _event,
            string _eventTimeAuthor,
            string _sectionTitle,
            bool _disableSwipe = false,
            bool _highlightBackground = false)
            : base(_event, GetText(_event.Description), _eventTimeAuthor, _sectionTitle, _disableSwipe, _highlightBackground)
        {
            InitLeftIconPath(_event.EvenementDetailId.Value);
            DetailId = _event.EvenementDetailId;
            ComplementId = _event.EvenementComplementId;
        }

        //sequence
        public SoinTimelineItem(string _description, Guid _evenementDetailId)
        {
            InitLeftIconPath(_evenementDetailId);

            EventName = GetText(_description);
            DisabledForSequence = DisableSwipe = true;
        }

        private void InitLeftIconPath(Guid _path)
        {
            LeftIconPath = eSoinTypeHelper.GetIconPath(eSoinTypeHelper.GetEnumValue(_path));
        }

        /// <summary>
        /// Static so it can run in the base constructor call. Example: with description "X" it
        /// gives the translated "soin" text, then " : X".
        /// </summary>
        private static string GetText(string _description)
        {
            return String.Format("{0} : {1}", "soin".Translate(), _description);
        }

        public override void OnClick(TimelineViewModel _vm)
        {
            if (DetailId.HasValue)
            {
                if (eSoinTypeHelper.GetEnumValue(DetailId.Value) == eSoinType.SuiviPlaies)
                {
                    // The wound is looked up by the event's complement id; a missing or empty
                    // wound blocks navigation without any message.
                    var wound = Factory.Singleton.DatabaseManager.Find<Selvolia.Medical.AlbuSoinsV2.Objects.Wound>(w => w.WoundId == ComplementId);
                    if (wound != null && !wound.IsEmpty())
                    {
                        Factory.Singleton.Navigator.StartView(eViewKind.AddSuiviPlaies);
                    }
                }
            }
        }
    }
}
