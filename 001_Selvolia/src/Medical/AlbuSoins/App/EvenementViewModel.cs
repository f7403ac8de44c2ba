/*
 * Base for screens that create a timeline event. CreateEvenement builds an Evenement stamped with
 * a new EventId and EventTime and, by default, inserts it. ModeSequence decides where the user
 * goes afterwards. Opening the screen from the sequence recap turns sequence mode on. In that
 * mode, ShowNextView and the right-button text go through the factory's SequenceManager, which is
 * torn down when the screen is destroyed. Otherwise ShowNextView pops back to the timeline.
 */
using System;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Selvolia.Mobile.Common.Core;
using System.Collections.Generic;
using I18NPortable;

namespace Selvolia.Medical.AlbuSoins.App
{
    public abstract class EvenementViewModel : ViewModel
    {
        public Guid EventId { get; protected set; }

        public DateTime EventTime { get; protected set; }

        public bool ModeSequence { get; protected set; }

        public EvenementViewModel()
        {
            AddInitiator<SequenceRecapViewModel>(vm =>
            {
                InitForSequence();
            });
        }
        /// <summary>
        /// Overrides that skip the base call leave ModeSequence false, so ShowNextView would return
        /// to the timeline instead of advancing the sequence.
        /// </summary>
        protected virtual void InitForSequence()
        {
            ModeSequence = true;
        }
        public override void OnDestroyed()
        {
            // Base teardown always runs; sequence teardown runs only in sequence mode.
            base.OnDestroyed();
            if (ModeSequence)
            {
                SequenceManager.OnDestroyed();
            }
        }

        /// <summary>
        /// Fetched from the factory on every access rather than cached.
        /// </summary>
        protected SequenceManager SequenceManager { get { return CurrentFactory.GetSequenceManager(); } }

        public virtual string GetRightBarButtonText() { return GetRightBarButtonText(null); }

        /// <summary>
        /// In sequence mode, _defaultText is ignored. The label is the translated "dispense" on the
        /// sequence's last element and "next" before it. Outside sequence mode, a null default
        /// throws.
        /// </summary>
        protected string GetRightBarButtonText(string _defaultText)
        {
            if (ModeSequence)
                return SequenceManager.CurrentIsLastElement() ? "dispense".Translate() : "next".Translate();
            else
            {
                if (_defaultText == null)
                    throw new ArgumentNullException("_defaultText doit être valorisé si on n'est pas en mode routine.");
                return _defaultText;
            }
        }

        /// <summary>
        /// Wraps even a null event in a one-element array, so the sequence manager receives a list
        /// holding null rather than a null list.
        /// </summary>
        protected void ShowNextView(Evenement _e = null)
        {
            ShowNextView(new[] { _e });
        }

        protected void ShowNextView(IEnumerable<Evenement> _events = null)
        {
            if (ModeSequence)
                CurrentFactory.GetSequenceManager().ShowNextView(_events);
            else
                CurrentFactory.Navigator.PopToView(eViewKind.Timeline);
        }

        /// <summary>
        /// Builds a new event with a fresh id and timestamp (now unless given), authored by the
        /// current user unless an author is passed. Returns null, with the error shown, when it
        /// cannot be saved.
        /// </summary>
        public Evenement CreateEvenement(string _description, string _tag, eEvenementType _type, Guid _patId,
            Guid? _medId = null, Guid? _detail = null, Guid? _complId = null, DateTime? _dt = null, eSyncStatus _syncStatus = eSyncStatus.LocalOnly,
            Guid? auteurId = null, bool _saveInDb = true)
        {
            // EventId and EventTime are overwritten on each call. After several calls they
            // describe the last event built, even if its insert failed.
            EventId = Guid.NewGuid();
            // With no _dt given, the event is stamped with the current local time.
            EventTime = _dt ?? DateTime.Now;

            // A blank or whitespace-only description is stored as null. With no auteurId, the
            // author is the signed-in user from SettingsHelper.
            var newEvent = new Evenement
            {
                EvenementId = EventId,
                Description = _description.IsNullOrWhiteSpace() ? null : _description,
                DateCreation = EventTime,
                Tag = _tag,
                Type = _type,
                EvenementDetailId = _detail,
                SyncStatus = _syncStatus,
                IsEdited = false,
                AuteurId = auteurId.HasValue ? auteurId.Value : SettingsHelper.UserId,
                PatientId = _patId,
                MediaId = _medId,
                EvenementComplementId = _complId
            };

            // A failed insert is logged and reported, and no event is returned, so the caller's
            // screen stays open.
            if (_saveInDb)
            {
                try
                {
                    CurrentFactory.DatabaseManager.Insert(newEvent);
                }
                catch (Exception ex)
                {
                    CurrentFactory.LogManager.AddError(ex);
                    ASUiHelper.ShowErrorDialog("L'événement n'a pas pu être enregistré.");
                    return null;
                }
            }

            return newEvent;
        }
    }
}
