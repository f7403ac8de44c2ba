/*
 * Abstract row model shared by every timeline entry. Event-based constructors copy the id, author,
 * dates, pinned and edited flags from an Evenement; the text-based one builds section headers; the
 * parameterless one serves sequence previews. Optional content is kept as strings, and each Has*
 * flag is derived from whether its string is non-empty, so setting a path to null hides that
 * element. Sequence dimming is computed from IsInSequenceMode and DisabledForSequence.
 */
using System;
using System.Collections.Generic;
using Selvolia.Medical.AlbuSoinsV2.Objects;

namespace Selvolia.Medical.AlbuSoins.App
{
    public abstract class TimelineItem
    {
        /// <summary>
        /// Backing store; the property getter can override it through a global switch.
        /// </summary>
        private bool disabledForSequence = false;

        public TimelineItem() { }

        public TimelineItem(string _description, string _sectionTitle, DateTime _dateCreation, bool _disableSwipe = false)
        {
            this.EventName = _description;
            this.SectionTitle = _sectionTitle;
            this.DateCreation = _dateCreation;
            this.DisableSwipe = _disableSwipe;
        }

        /// <summary>
        /// Chains to the five-argument constructor first and only then sets EventName, so the
        /// explicit name always wins.
        /// </summary>
        public TimelineItem(Evenement _event, string _eventName, string _eventTimeAuthor, string _sectionTitle, bool _disableSwipe = false, bool _highlightBackground = false)
            : this(_event, _eventTimeAuthor, _sectionTitle, _disableSwipe, _highlightBackground)
        {
            this.EventName = _eventName;
        }

        public TimelineItem(Evenement _event, string _eventTimeAuthor, string _sectionTitle, bool _disableSwipe = false, bool _highlightBackground = false)
        {
            this.EventId = _event.EvenementId;
            this.EventTimeAuthor = _eventTimeAuthor;
            this.SectionTitle = _sectionTitle;
            this.IsEdited = _event.IsEdited;
            this.DateCreation = _event.DateCreation;
            this.AuteurId = _event.AuteurId;
            this.DisableSwipe = _disableSwipe;
            this.HighlightBackground = _highlightBackground;
            this.IsPinned = _event.IsPinned;
        }

        public Guid EventId { get; private set; }
        public Guid AuteurId { get; private set; }
        public DateTime DateCreation { get; set; }
        public bool IsEdited { get; set; }
        public bool IsSection { get; protected set; }
        public bool IsPinSection { get; protected set; }
        public string SectionTitle { get; protected set; }
        public string LeftIconPath { get; protected set; }
        public string EventName { get; protected set; }
        public string EventTimeAuthor { get; private set; }
        public bool Selected { get; set; }
        public bool LeftIconNeedsAnimation { get; set; }

        public bool DisableSwipe { get; set; }
        public bool HighlightBackground { get; set; }

        public bool IsPinned { get; set; }

        public bool IsInSequenceMode { get; set; }

        public bool DisabledForSequence
        {
            get
            {
                // With the global switch on, no row counts as disabled for sequences, whatever was
                // stored.
                if (GlobalConsts.DisableSequence)
                {
                    return false;
                }
                return disabledForSequence;
            }
            set { disabledForSequence = value; }
        }

        public float DisabledCellAlpha
        {
            // Example: in sequence mode with DisabledForSequence true the alpha is 0.4; if either
            // is false it is 1.
            get { return !IsInSequenceMode || !DisabledForSequence ? 1f : 0.4f; }
        }

        #region Contenu additionnel
        public string Note { get; protected set; }
        public bool HasDetailText { get { return !string.IsNullOrEmpty(Note); } }
        public string Description { get; protected set; }
        public bool HasDescription { get { return !string.IsNullOrEmpty(Description); } }
        public string PhotoPath { get; protected set; }
        public bool HasPhoto { get { return !string.IsNullOrEmpty(PhotoPath); } }
        /// <summary>
        /// The only content setter left public, because MemoTimelineItem switches it between play,
        /// stop and null while playing.
        /// </summary>
        public string DetailIconPath { get; set; }
        public bool HasDetailIcon { get { return !string.IsNullOrEmpty(DetailIconPath); } }
        #endregion

        /// <summary>
        /// Set by rows that load content in the background; MemoTimelineItem reads it to block a
        /// second download.
        /// </summary>
        public bool Loading { get; set; }

        public abstract void OnClick(TimelineViewModel _vm);
    }

    /// <summary>
    /// Sorts rows newest first: DateTime.Compare(y, x) is negative when x is later, so x comes
    /// before y.
    /// </summary>
    public class TimelineItemComparer : IComparer<TimelineItem>
    {
        public int Compare(TimelineItem x, TimelineItem y)
        {
            if (x.DateCreation == y.DateCreation) { return 0; }
            return DateTime.Compare(y.DateCreation, x.DateCreation);
        }
    }
}
