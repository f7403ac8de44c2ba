/*
 * Builds the timeline row for a vital-sign measurement, either from a stored event or as a
 * sequence preview; clicking it opens the constant chart view.
 */
using System;

namespace Selvolia.Medical.AlbuSoins.App
{
    public class ConstanteTimelineItem : DetailIconTimelineItem
    {
        //event
        public ConstanteTimelineItem(Selvolia.Medical.AlbuSoinsV2.Objects.Evenement _event,
            string _eventTimeAuthor,            
            string _sectionTitle,
            string _text,
            bool _disableSwipe = false,
            bool _highlightBackground = false)
            : base(_event, _eventTimeAuthor, _sectionTitle, _disableSwipe, _highlightBackground)
        {
            // EvenementDetailId must have a value, because .Value throws InvalidOperationException
            // on null; the same id picks the left icon through ConstanteHelper.
            InitLefIconPath(_event.EvenementDetailId.Value);
            DetailIconPath = "courbe";
            // The base call passes no name, so the caller's _text becomes the row label here.
            EventName = _text;
        }

        //sequence
        public ConstanteTimelineItem(string _description, Guid _evenementDetailId)
        {
            // Preview rows use the parameterless base, so EventId, DateCreation and the other
            // event fields stay unset.
            InitLefIconPath(_evenementDetailId);

            EventName = _description;
            // Both flags are set together: the row cannot be swiped and is dimmed in sequence
            // mode.
            DisabledForSequence = DisableSwipe = true;
        }

        private void InitLefIconPath(Guid _path)
        {
            LeftIconPath = ConstanteHelper.GetIconPath(ConstanteHelper.GetEnumValue(_path), false);
        }

        public override void OnClick(TimelineViewModel _vm)
        {
            Factory.Singleton.Navigator.StartView(eViewKind.ConstanteChart);
        }
    }
}
