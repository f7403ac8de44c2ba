/*
 * Section header row: it holds only a title and a date, cannot be swiped, and ignores clicks.
 */
using System;

namespace Selvolia.Medical.AlbuSoins.App
{
    class SectionTimelineItem : TimelineItem
    {
        public SectionTimelineItem(string _text,
            string _sectionTitle,
            DateTime _dateCreation)
            : base(_text, _sectionTitle, _dateCreation, true)
        {
            IsSection = true;
        }

        public override void OnClick(TimelineViewModel _vm) { }
    }
}
