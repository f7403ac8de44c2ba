/*
 * Registration step where the user picks a count from a fixed list. Choosing an entry stores the
 * count in the shared registration model and opens the password step.
 */
using I18NPortable;
using ReactiveUI.Legacy;
using System;
using System.Collections.Generic;
using Selvolia.Mobile.Common.Core;

namespace Selvolia.Medical.AlbuSoins.App
{
	public class InscrInfCountViewModel : InscrViewModelBase
	{
		ReactiveList<AddElementItem> items;
		[ListBinding(UIComponentName = "rvDataSource")]
		public ReactiveList<AddElementItem> Items
		{
			get
			{
				// Built once on first access. The tap handler records the item, then runs the
				// action captured for it.
				return items ?? (items = Factory.Singleton.Binder.BuildReactiveList(BuildItems(), (item)=>{
                    SelectedItem = item;
					SelectedItem.CommandAction();
                }));
			}
		}

		System.Collections.Generic.IEnumerable<AddElementItem> BuildItems()
		{
			// "Plus de 4" stores 5 and "Exercice hospitalier" stores 0; the other entries store
			// their own number.
			return new List<AddElementItem>
			{
				new AddElementItem("1", null, ShowNextActivity(1)),
				new AddElementItem("2", null, ShowNextActivity(2)),
				new AddElementItem("3", null, ShowNextActivity(3)),
				new AddElementItem("4", null, ShowNextActivity(4)),
				new AddElementItem("Plus de 4", null, ShowNextActivity(5)),
				new AddElementItem("Exercice hospitalier", null, ShowNextActivity(0))
			};
		}

		/// <summary>
		/// Each call captures its own count, so every item's action writes its own distinct value.
		/// </summary>
		Action ShowNextActivity(int _infCount)
		{
			return () =>
			{
				InscrModel.InfCount = _infCount;
				Factory.Singleton.Navigator.StartView(eViewKind.InscrPassword);
			};
		}

        public override string ScreenTitle
        {
            get
            {
                return "infCount".Translate();
            }
        }

        public AddElementItem SelectedItem { get; set; }

		public InscrInfCountViewModel()
		{
			// Receives the same model instance that the coordinates step filled.
			AddInitiator<InscrCoordinatesViewModel>(model => InscrModel = model.InscrModel);
		}
	}
}
