/*
 * Timeline section flagged as pinned and dated DateTime.MaxValue, so it compares later than any
 * real date.
 */
using System;
namespace Selvolia.Medical.AlbuSoins.App
{
    class PinSectionTimelineItem : SectionTimelineItem
    {
        public PinSectionTimelineItem(string _text, string _sectionTitle) : base(_text, _sectionTitle, DateTime.MaxValue)
        {
            IsPinSection = true;
        }
    }
}
