/*
 * Records a wound follow-up entry, or shows a saved one, as a list of sections built from a single
 * Wound object. Initiators registered in the constructor each pick an init path by the previous
 * screen's view model type: a blank wound for a new entry, a stored wound read-only from the
 * timeline, or the sequence's current element in sequence mode. Clicking a row opens an editor
 * view. OnResult then sends that editor's values to an Update method, which writes the Wound
 * fields and updates the matching items in Items without rebuilding the whole list. Save stores
 * the wound, through the sequence manager or the database, and then creates the timeline event.
 */
using Selvolia.Data.Entity;
using Selvolia.Medical.AlbuSoins;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Selvolia.Mobile.Common.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using I18NPortable;
using Newtonsoft.Json;
using ReactiveUI.Legacy;

namespace Selvolia.Medical.AlbuSoins.App
{
	/// <summary>
	/// With opt-in serialization, only the members marked JsonProperty (Wound, DetailTitle,
	/// DetailText) are serialized; ReadMode, PatientId and Items are not.
	/// </summary>
	[JsonObject(MemberSerialization = MemberSerialization.OptIn)]
	public class AddSuiviPlaiesViewModel : EvenementViewModel
	{
		#region Properties
		public override string ScreenTitle => "addWound".Translate();
		/// <summary>
		/// Set to true only by InitForWoundDetail. It hides empty sections, adds detail items and
		/// makes OnItemClicked ignore editor rows.
		/// </summary>
		public bool ReadMode { get; set; }
		/// <summary>
		/// Set by InitForNew and InitForSequence; Save reads it with .Value.
		/// </summary>
		private Guid? PatientId { get; set; }

		[JsonProperty]
		public Wound Wound { get; set; }

		[JsonProperty]
		public string DetailTitle { get; set; }

		[JsonProperty]
		public string DetailText { get; set; }

		/// <summary>
		/// Each target's items are one section item (IsContent false) followed by its content rows;
		/// the Update methods look up items by Target and IsContent and depend on that layout.
		/// </summary>
		[ListBinding(UIComponentName = "rvSuiviPlaies")]
		public ReactiveList<SuiviPlaiesItem> Items { get; set; }
		#endregion

		public AddSuiviPlaiesViewModel() : base()
		{
			AddInitiator<SelectSoinTypeViewModel>(vm =>
			{
				InitForNew(vm.PatientId);
			});

			AddInitiator<TimelineViewModel>(vm =>
			{
				// The timeline event's EvenementComplementId is taken as the wound id to load.
				var woundId = Factory.Singleton.DatabaseManager.Find<Evenement>(vm.SelectedEventId.Value).EvenementComplementId.Value;
				InitForWoundDetail(woundId);
			});

			AddInitiator<AddNoteViewModel>(vm =>
			{
				InitForSequence();
			});

			AddInitiator<AddConstanteViewModel>(vm =>
			{
				InitForSequence();
			});

			AddInitiator<AddSuiviPlaiesViewModel>(vm =>
			{
				InitForSequence();
			});
		}

		private void InitForNew(Guid _patientId)
		{
			Wound = new Wound();
			// A new wound starts with LocationFront set to true, which feeds ToText for the
			// location row.
			Wound.LocationFront = true;

			PatientId = _patientId;
			Init();
		}

		private void InitForWoundDetail(Guid _woundId)
		{
			ReadMode = true;

			InitWithWound(_woundId);
		}

		protected override void InitForSequence()
		{
			// The base runs first; the patient, the mode flag and the wound id then come from
			// SequenceManager, and the current element's Id is treated as a WoundId.
			base.InitForSequence();
			PatientId = SequenceManager.PatientId;
			ModeSequence = true;
			InitWithWound(SequenceManager.GetCurrentElement().Id);
		}

		private void InitWithWound(Guid _woundId)
		{
			Wound = Factory.Singleton.DatabaseManager.Find<Wound>(w => w.WoundId == _woundId);
			Init();
		}

		private void Init()
		{
			// Items is built once per init; later edits change it in place through the Update
			// methods.
			Items = Factory.Singleton.Binder.BuildReactiveList(BuildItemsFromWound(), OnItemClicked);
		}

		private IEnumerable<SuiviPlaiesItem> BuildItemsFromWound()
		{
			var result = new List<SuiviPlaiesItem>();

			// A location counts as filled if either the enum or the details text is set. Example:
			// Location None with details "ankle" gives true; in read mode the section and a detail
			// item show, but no row.
			var filledLocation = !(Wound.Location == eWoundLocation.None && string.IsNullOrEmpty(Wound.LocationDetails));
			// Edit mode always adds the section and its row, so the Update methods can rely on
			// finding both; read mode shows only filled parts.
			if (!ReadMode || filledLocation)
			{
				result.Add(new SuiviPlaiesItemSection("location".Translate(), eSuiviPlaiesRowTarget.Location, filledLocation));
			}
			if (!ReadMode || Wound.Location != eWoundLocation.None)
			{
				result.Add(new SuiviPlaiesItemRow(Wound.Location == eWoundLocation.None ? "emptyText".Translate() : Wound.Location.ToText(Wound.LocationFront), eSuiviPlaiesRowTarget.Location, filledLocation));
			}
			if (ReadMode && !string.IsNullOrEmpty(Wound.LocationDetails))
			{
				result.Add(new SuiviPlaiesItemDetail(Wound.LocationDetails, "location".Translate()));
			}

			// Stage and state rows come from the same helpers that UpdateStage and UpdateState use
			// to rebuild their rows.
			result.AddRange(GetStageRows(true));

			result.AddRange(GetStateRows(true));

			var filledCleaning = !(Wound.Cleaning == eWoundCleaning.None && string.IsNullOrEmpty(Wound.CleaningDetails));
			if (!ReadMode || filledCleaning)
			{
				result.Add(new SuiviPlaiesItemSection("cleaning".Translate(), eSuiviPlaiesRowTarget.Cleaning, filledCleaning));
			}
			if (!ReadMode || Wound.Cleaning != eWoundCleaning.None)
			{
				result.Add(new SuiviPlaiesItemRow(Wound.Cleaning == eWoundCleaning.None ? "emptyText".Translate() : Wound.Cleaning.ToText(), eSuiviPlaiesRowTarget.Cleaning, filledCleaning));
			}
			if (ReadMode && !string.IsNullOrEmpty(Wound.CleaningDetails))
			{
				result.Add(new SuiviPlaiesItemDetail(Wound.CleaningDetails, "cleaning".Translate()));
			}

			var filledBandage = !(Wound.Bandage == eWoundBandage.None && string.IsNullOrEmpty(Wound.BandageDetails));
			if (!ReadMode || filledBandage)
			{
				result.Add(new SuiviPlaiesItemSection("bandage".Translate(), eSuiviPlaiesRowTarget.Bandage, filledBandage));
			}
			if (!ReadMode || Wound.Bandage != eWoundBandage.None)
			{
				result.Add(new SuiviPlaiesItemRow(Wound.Bandage == eWoundBandage.None ? "emptyText".Translate() : Wound.Bandage.ToText(), eSuiviPlaiesRowTarget.Bandage, filledBandage));
			}
			if (ReadMode && !string.IsNullOrEmpty(Wound.BandageDetails))
			{
				result.Add(new SuiviPlaiesItemDetail(Wound.BandageDetails, "bandage".Translate()));
			}

			return result;
		}

		private void OnItemClicked(SuiviPlaiesItem item)
		{
			// Detail items open the text display in any mode, after their text and title are
			// copied into the serialized DetailText and DetailTitle.
			if (item.Target == eSuiviPlaiesRowTarget.Detail)
			{
				DetailText = item.Text;
				DetailTitle = (item as SuiviPlaiesItemDetail).Title;
				Factory.Singleton.Navigator.StartView(eViewKind.TextDisplay);
				return;
			}

			// In read mode a click on a section or row does nothing.
			if (!ReadMode)
			{
				eViewKind vk = eViewKind.None;
				switch (item.Target)
				{
					case eSuiviPlaiesRowTarget.Location:
						vk = eViewKind.SuiviPlaiesLocation;
						break;
					case eSuiviPlaiesRowTarget.Stage:
						vk = eViewKind.SuiviPlaiesStage;
						break;
					case eSuiviPlaiesRowTarget.State:
						vk = eViewKind.SuiviPlaiesState;
						break;
					case eSuiviPlaiesRowTarget.Cleaning:
						vk = eViewKind.SuiviPlaiesCleaning;
						break;
					case eSuiviPlaiesRowTarget.Bandage:
						vk = eViewKind.SuiviPlaiesBandage;
						break;
				}
				// A target with no matching case leaves vk at None, and no view opens.
				if (vk != eViewKind.None)
					Factory.Singleton.Navigator.StartView(vk);
			}
		}

		public void UpdateBandage(eWoundBandage bandage, string details)
		{
			Wound.Bandage = bandage;
			Wound.BandageDetails = details;

			// The section and its row are patched in place, and this needs both items to exist, as
			// they do in edit mode. Here IsFilled depends only on the enum value, while
			// BuildItemsFromWound also counts the details.
			var itemsSection = Items.Where(r => r.Target == eSuiviPlaiesRowTarget.Bandage);
			var itemRow = itemsSection.First(r => r.IsContent);
			if (bandage == eWoundBandage.None)
				itemRow.Text = "emptyText".Translate();
			else
				itemRow.Text = bandage.ToText();

			var itemTitle = itemsSection.First(r => !r.IsContent);
			itemTitle.IsFilled = itemRow.IsFilled = bandage != eWoundBandage.None;
			// Refresh is called after the in-place changes so that the list shows the new text and
			// flags.
			Items.Refresh(itemTitle);
			Items.Refresh(itemRow);
		}

		public void UpdateCleaning(eWoundCleaning cleaning, string details)
		{
			Wound.Cleaning = cleaning;
			Wound.CleaningDetails = details;

			var itemsSection = Items.Where(r => r.Target == eSuiviPlaiesRowTarget.Cleaning);
			var itemRow = itemsSection.First(r => r.IsContent);
			if (cleaning == eWoundCleaning.None)
				itemRow.Text = "emptyText".Translate();
			else
				itemRow.Text = cleaning.ToText();

			var itemTitle = itemsSection.First(r => !r.IsContent);
			itemTitle.IsFilled = itemRow.IsFilled = cleaning != eWoundCleaning.None;
			Items.Refresh(itemTitle);
			Items.Refresh(itemRow);
		}

		public void UpdateStage(eWoundStage stage)
		{
			Wound.Stage = stage;

			// Stage rows are replaced, not patched, because a stage with several flags set gives
			// one row per flag.
			int itemIndexTitle = Items.IndexOf(r => r.Target == eSuiviPlaiesRowTarget.Stage && !r.IsContent);

			int numberOfRowsToRemove = Items.Count(r => r.Target == eSuiviPlaiesRowTarget.Stage && r.IsContent);
			// Example: two old content rows after the title at index 4 are removed from indexes 5
			// and 6, and then the new rows are inserted at 5.
			Items.RemoveRange(itemIndexTitle + 1, numberOfRowsToRemove);

			var rows = GetStageRows(false);
			Items.InsertRange(itemIndexTitle + 1, rows);

			var itemSectionTitle = Items[itemIndexTitle];
			itemSectionTitle.IsFilled = stage != eWoundStage.None;
			// The section item is written back through the indexer after IsFilled changes, the
			// same role Refresh plays in UpdateBandage.
			Items[itemIndexTitle] = itemSectionTitle;
		}

		public void UpdateState(eWoundExudate exudate, string details, bool bleeding, bool smelling)
		{
			Wound.Exudate = exudate;
			Wound.StateDetails = details;
			Wound.Bleeding = bleeding;
			Wound.Smell = smelling;

			int itemIndexTitle = Items.IndexOf(r => r.Target == eSuiviPlaiesRowTarget.State && !r.IsContent);

			var itemsToRemove = Items.Where(r => r.Target == eSuiviPlaiesRowTarget.State && r.IsContent).ToList();
			// Removal starts at the first State content row, so at least one such row must exist
			// (edit mode always adds one) and the rows must be contiguous.
			Items.RemoveRange(Items.IndexOf(itemsToRemove.First()), itemsToRemove.Count);

			var rows = GetStateRows(false);
			Items.InsertRange(itemIndexTitle + 1, rows);

			var itemTitle = Items[itemIndexTitle];
			// The title's filled flag ignores StateDetails, though StateDetails does count in
			// GetStateRows.
			itemTitle.IsFilled = Wound.Bleeding || Wound.Smell  || Wound.Exudate != eWoundExudate.None;
			Items[itemIndexTitle] = itemTitle;
		}

		public void UpdateLocation(eWoundLocation location, bool front, string details)
		{
			Wound.Location = location;
			Wound.LocationFront = front;
			Wound.LocationDetails = details;

			var itemsSection = Items.Where(r => r.Target == eSuiviPlaiesRowTarget.Location);
			var itemRow = itemsSection.First(r => r.IsContent);
			if (location == eWoundLocation.None)
				itemRow.Text = "emptyText".Translate();
			else
				itemRow.Text = location.ToText(front);

			var itemTitle = itemsSection.First(r => !r.IsContent);
			itemTitle.IsFilled = itemRow.IsFilled = location != eWoundLocation.None;
			Items.Refresh(itemTitle);
			Items.Refresh(itemRow);
		}

		/// <summary>
		/// With addSection false, only content rows are returned; UpdateStage uses this to replace
		/// rows under an existing title.
		/// </summary>
		private List<SuiviPlaiesItem> GetStageRows(bool addSection)
		{
			List<SuiviPlaiesItem> result = new List<SuiviPlaiesItem>();
			var stageNull = Wound.Stage == eWoundStage.None;
			if (addSection)
			{
				if (!ReadMode || !stageNull)
				{
					result.Add(new SuiviPlaiesItemSection("stage".Translate(), eSuiviPlaiesRowTarget.Stage, !stageNull));
				}
			}
			if (stageNull)
			{
				if (!ReadMode)
					result.Add(new SuiviPlaiesItemRow("emptyText".Translate(), eSuiviPlaiesRowTarget.Stage, false));
			}
			else
			{
				// Each non-None flag set in Stage adds one row, in ascending value order as
				// Enum.GetValues returns them.
				foreach (eWoundStage item in Enum.GetValues(typeof(eWoundStage)))
				{
					if (item == eWoundStage.None)
						continue;

					if (Wound.Stage.HasFlag(item))
					{
						result.Add(new SuiviPlaiesItemRow(item.ToText(), eSuiviPlaiesRowTarget.Stage, true));
					}
				}
			}
			return result;
		}

		private List<SuiviPlaiesItem> GetStateRows(bool addSection)
		{
			List<SuiviPlaiesItem> result = new List<SuiviPlaiesItem>();
			// stateNull counts StateDetails, but the row check below does not. So in read mode,
			// details alone show the section and a detail item with no content rows.
			bool stateNull = Wound.Bleeding == false && Wound.Smell == false && Wound.Exudate == eWoundExudate.None && string.IsNullOrEmpty(Wound.StateDetails);
			if (addSection)
			{
				if (!ReadMode || !stateNull)
				{
					result.Add(new SuiviPlaiesItemSection("state".Translate(), eSuiviPlaiesRowTarget.State, !stateNull));
				}
			}
			if (Wound.Bleeding == false && Wound.Smell == false && Wound.Exudate == eWoundExudate.None)
			{
				if (!ReadMode)
					result.Add(new SuiviPlaiesItemRow("emptyText".Translate(), eSuiviPlaiesRowTarget.State, false));
			}
			else
			{
				if (Wound.Exudate != eWoundExudate.None)
				{
					result.Add(new SuiviPlaiesItemRow("exudat".Translate() + " : " + Wound.Exudate.ToText(), eSuiviPlaiesRowTarget.State, true));
				}
				if (Wound.Smell)
				{
					result.Add(new SuiviPlaiesItemRow("smelling".Translate(), eSuiviPlaiesRowTarget.State, true));
				}
				if (Wound.Bleeding)
				{
					result.Add(new SuiviPlaiesItemRow("bleeding".Translate(), eSuiviPlaiesRowTarget.State, true));
				}
			}
			if (ReadMode && !string.IsNullOrEmpty(Wound.StateDetails))
			{
				result.Add(new SuiviPlaiesItemDetail(Wound.StateDetails, "state".Translate()));
			}
			return result;
		}

		public void Save()
		{
			// Every save gives the wound a fresh WoundId and marks it NotSynced before storing it.
			Wound.WoundId = Guid.NewGuid();
			Wound.SyncStatus = eSyncStatus.NotSynced;
			Wound.AuteurId = SettingsHelper.UserId;

			try
			{
				// In sequence mode the wound goes to SequenceManager; otherwise it is inserted
				// into the database directly.
				if (ModeSequence)
				{
					SequenceManager.AddWound(Wound);
				}
				else
				{
					Factory.Singleton.DatabaseManager.Insert(Wound);
				}
			}
			catch (Exception ex)
			{
				// A storage failure is logged, and no timeline event is created.
				Factory.Singleton.LogManager.AddError(ex);
				return;
			}

			var description = WoundHelper.ToEventText(Wound.Location, Wound.LocationFront);
			// The event text is built from the location and the front flag, and the event links to
			// the wound through Wound.WoundId; the last argument is true only outside sequence
			// mode.
			Evenement evenement = CreateEvenement(description, null, eEvenementType.Wound, PatientId.Value, null, GlobalConsts.SuiviPlaiesId, Wound.WoundId, null, eSyncStatus.NotSynced, null, ModeSequence == false);
			// A null event ends Save without moving to the next view.
			if (evenement == null)
				return;

			ShowNextView(evenement);
		}

		public override void OnResult(object _vm)
		{
			// The base handles the result first; the editor's type then picks which Update method
			// receives its values.
			base.OnResult(_vm);

			if (_vm is SuiviPlaiesBandageViewModel)
			{
				var bandageVM = (SuiviPlaiesBandageViewModel)_vm;
				UpdateBandage(bandageVM.CurrentValue, bandageVM.CurrentDetailText);
			}
			else if(_vm is SuiviPlaiesCleaningViewModel)
			{
				var cleaningVM = (SuiviPlaiesCleaningViewModel)_vm;
				UpdateCleaning(cleaningVM.CurrentValue, cleaningVM.CurrentDetailText);
			}
			else if (_vm is SuiviPlaiesStageViewModel)
			{
				var stageVM = (SuiviPlaiesStageViewModel)_vm;
				UpdateStage(stageVM.CurrentValue);
			}
			else if (_vm is SuiviPlaiesStateViewModel)
			{
				var stateVM = (SuiviPlaiesStateViewModel)_vm;
				UpdateState(stateVM.Exudate, stateVM.Details, stateVM.Bleeding, stateVM.Smelling);
			}
			else if (_vm is SuiviPlaiesLocationViewModel)
			{
				var locationVM = (SuiviPlaiesLocationViewModel)_vm;
				UpdateLocation(locationVM.Location, locationVM.Front, locationVM.Details);
			}
		}
	}
}
