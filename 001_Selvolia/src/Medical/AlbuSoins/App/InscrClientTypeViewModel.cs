/*
 * Offers the client-type choices at the start of sign-up, each as a tappable list entry. The
 * constructor gives the sign-up a fresh InscriptionModel when this screen is initiated from
 * LoginViewModel. Choosing a type either records a customer type and moves on to the coordinates
 * step, or shows a dialog and leaves the model untouched. Items is built lazily once, and a tap
 * stores the item and runs its action.
 */
using System;
using System.Collections.Generic;
using I18NPortable;
using ReactiveUI.Legacy;
using Selvolia.Medical.Mobile.WebApi;
using Selvolia.Mobile.Common.Core;
using Newtonsoft.Json;

namespace Selvolia.Medical.AlbuSoins.App
{
    public class InscrClientTypeViewModel : InscrViewModelBase 
    {
        private ReactiveList<AddElementItem> items;

        public override string ScreenTitle
        {
            get { return "client".Translate(); }
        }

        public InscrClientTypeViewModel()
        {
			this.AddInitiator<LoginViewModel>(vm =>
			{
				InscrModel = new InscriptionModel();
			});
        }

		/// <summary>
		/// One entry per eClientType value, each bound to the action that ShowNextActivity builds
		/// for it.
		/// </summary>
		private IEnumerable<AddElementItem> BuildItems()
		{
			return new List<AddElementItem>
			{
				new AddElementItem("noClient".Translate(), null, ShowNextActivity(eClientType.NotClient)),
				new AddElementItem("clientAlbus".Translate(), null, ShowNextActivity(eClientType.Albus)),
				new AddElementItem("clientArd".Translate(), null, ShowNextActivity(eClientType.Ard)),
				new AddElementItem("clientAir".Translate(), null, ShowNextActivity(eClientType.Air)),
            };
		}

		/// <summary>
		/// Returns a closure, so the switch runs on tap rather than while the list is built.
		/// </summary>
		private Action ShowNextActivity(eClientType _type)
		{
			return () =>
			{
				switch (_type)
				{
					// NotClient and Albus differ only in the CustomerType stored before the
					// coordinates step opens.
					case eClientType.NotClient:
						InscrModel.CustomerType = eCustomerType.Normal;
						Factory.Singleton.Navigator.StartView(eViewKind.InscrCoordinates);
						break;
					case eClientType.Albus:
						InscrModel.CustomerType = eCustomerType.Albus;
						Factory.Singleton.Navigator.StartView(eViewKind.InscrCoordinates);
						break;
					case eClientType.Ard:
						// The "Comment faire ?" button opens a help page in the browser and closes
						// this screen; OK only closes it.
						DialogButton createAccountButton = new DialogButton("Comment faire ?", () =>
						{
							Factory.Singleton.DeviceManager.OpenUrl("https://support.example/knowledgebase/articles/195500-creation-acces-mobile");
							Factory.Singleton.Navigator.PopCurrentView(false);
						});
						DialogButton okButton = new DialogButton("OK", () =>
						{
							Factory.Singleton.Navigator.PopCurrentView(false);
						});
						Factory.Singleton.UIHelper.ShowDialog("Vous êtes déjà client", "Vous devez créer votre compte Albus depuis votre logiciel Albus Réseau Distant.", createAccountButton, null, okButton);
						break;
					case eClientType.Air:
						Factory.Singleton.UIHelper.ShowDialog("Vous êtes déjà client", "Rien de plus facile, utilisez simplement les identifiants de votre compte EvbeTec pour vous connecter à AlbuSoins !", () =>
						{
							Factory.Singleton.Navigator.PopCurrentView(false);
						});
						break;
					default:
						// Throws for any eClientType value that has no case above.
						throw new InvalidEnumException<eClientType>(_type);
				}
			};
		}

        public AddElementItem SelectedItem { get; set; }

		[ListBinding(UIComponentName = "rvDataSource")]
		public ReactiveList<AddElementItem> Items
		{
			// Built on first access and then cached; the tap handler keeps the tapped item in
			// SelectedItem before running its action.
			get { return items ?? (items = Factory.Singleton.Binder.BuildReactiveList(BuildItems(), item =>
			{
				this.SelectedItem = item;
				this.SelectedItem.CommandAction();
			})); }
		}

		private enum eClientType
		{
			NotClient,
			Albus,
			Ard,
			Air,
		}
    }
}
