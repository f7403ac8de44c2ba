/*
 * Shows a patient's sequences as a selectable list, loading them off the UI thread while a spinner
 * is visible and showing a placeholder when the list is empty. The initiator for
 * AddElementViewModel copies the patient id and builds a new bound list. Its tap handler stores
 * the tapped sequence id before running the item's action. Each action opens the sequence recap
 * view, and a result from that view removes the stored item. A confirmed delete flags the database
 * record and drops it from the list.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.Generic;

using Newtonsoft.Json;

using I18NPortable;

using ReactiveUI;
using ReactiveUI.Legacy;

using Selvolia.Medical.AlbuSoinsV2.Objects;

using Selvolia.Mobile.Common.Core;

namespace Selvolia.Medical.AlbuSoins.App
{
	/// <summary>
	/// Opt-in serialization means only PatientId and SelectedSequenceId are written; the list and
	/// the visibility flags are not.
	/// </summary>
	[JsonObject (MemberSerialization.OptIn)]
	public class SelectSequenceViewModel : ViewModel, IDeletableViewModel
	{
		public override string ScreenTitle => "selectRoutine".Translate();

		[JsonProperty]
		public Guid PatientId { get; set; }

		[JsonProperty]
		public Guid? SelectedSequenceId { get;set; }

		public SelectSequenceViewModel ()
		{
			AddInitiator<AddElementViewModel> (vm => 
				{
					PatientId = vm.PatientId;
					Items = Factory.Singleton.Binder.BuildReactiveList (new List<SequenceItem> (), item => 
						{
							// Set before CommandAction because every item shares one action, and
							// OnResult later relies on this id to know which item was chosen.
							SelectedSequenceId = item.Sequence.SequenceId;
							item.CommandAction();
						});
					LoadSequences();
				});
		}

		public override void OnResult (object _vm)
		{
			base.OnResult (_vm);

			if (_vm is SequenceRecapViewModel)
			{
				// Single throws unless exactly one item matches, for example when
				// SelectedSequenceId is still null.
				Items.Remove (Items.Single(i => i.Sequence.SequenceId == SelectedSequenceId));
			}
		}

		[ListBinding (UIComponentName="rvSequences")]
		public ReactiveList<SequenceItem> Items { get; set; }

		bool showEmptyPlaceHolder;
		[OWPropertyBinding (PropertyNameLogic=ePropertyNameLogic.Visible, UIComponentName="vEmptyPlaceHolder")]
		public bool ShowEmptyPlaceHolder {
			get { return showEmptyPlaceHolder; }
			set { this.RaiseAndSetIfChanged (ref showEmptyPlaceHolder, value); }
		}

		bool loading;
		[OWPropertyBinding (PropertyNameLogic=ePropertyNameLogic.Visible, UIComponentName="pbLoading")]
		public bool Loading {
			get { return loading; }
			set{ this.RaiseAndSetIfChanged (ref loading, value); }
		}

		async void LoadSequences ()
		{
			Loading = true;

			// BuildItems reads sequences on a worker thread, and the continuation moves back to
			// the UI thread before touching the bound list.
			await Task.Run (() => BuildItems ())
					  .ContinueWith (t => Factory.Singleton.UIHelper.RunOnUiThread (() => 
						  {
						  	  try
							  	{
									// t.Result rethrows a failure from BuildItems, wrapped in an
									// AggregateException, so the catch below logs it and shows it.
									Items.AddRange(t.Result);
							  	}
							  	catch (Exception e)
							  	{
									Factory.Singleton.LogManager.AddError(e, null);
									ASUiHelper.ShowErrorDialog (e.ToString());
								}
							  	finally
								{
									// Runs on both success and failure, so the spinner is always
									// hidden and the placeholder reflects the final count.
									Loading = false;
									UpdateViewState();
								}
							  }));
		}

		IEnumerable<SequenceItem> BuildItems ()
		{
			return ConvertSequences (SequenceExtensions.GetSequences (PatientId));
		}

		void UpdateViewState ()
		{
			ShowEmptyPlaceHolder = Items.Count == 0;
		}

		IEnumerable<SequenceItem> ConvertSequences (IEnumerable<Sequence> sequences)
		{
			List<SequenceItem> items = new List<SequenceItem>();

			Action action = () => { Factory.Singleton.Navigator.StartView(eViewKind.SequenceRecap); };

			foreach (var sequence in sequences) {
				items.Add (new SequenceItem (sequence.Nom, "ic_sequence_event", action, sequence));
			}

			return items;
		}

		public void OnDeleteItem (object _item)
		{
			var item = (SequenceItem)_item;

			Factory.Singleton.UIHelper.ShowConfirmDeleteDialog ("cette routine", 
															() => 
															{
																var model = Factory.Singleton.DatabaseManager.Find<Sequence> (item.Sequence.SequenceId);
					                                            // The record is kept rather than removed: it is
					                                            // flagged deleted, its sync state is reset and its
					                                            // date is set to the current UTC time.
					                                            model.SyncState = eSyncState.None;
					                                            model.IsDeleted = true;
					                                            model.SequenceDt = DateTime.UtcNow;
					
					                                            try
					                                            {
						                                            Factory.Singleton.DatabaseManager.Update(model);
					                                            }
					                                            catch (Exception e)
					                                            {
						                                            Factory.Singleton.LogManager.AddError (e);
					                                            }
					
					                                            // The item leaves the list even when Update threw,
					                                            // since that error is only logged.
					                                            Items.Remove (item);
					                                            UpdateViewState ();
				                                            }, null, null);   
		}
	}
}
