/*
 * Second registration step, which collects first name, last name and phone into the shared
 * registration model. The three text properties read from and write to that model, so the values
 * carry over between steps. The next command validates the fields in order. It then opens the
 * InscrInfCount view, or goes straight to the password view, depending on a flag of the bound
 * sub-object.
 */
using System.Windows.Input;
using I18NPortable;
using ReactiveUI;
using Selvolia.Mobile.Common.Core;

namespace Selvolia.Medical.AlbuSoins.App
{
	public class InscrCoordinatesViewModel : InscrViewModelBase
	{
		InscrCoordinatesBinding inscrCoordinates;
		[SubObjectBinding]
		public InscrCoordinatesBinding InscrCoordinates
		{
			get
			{
				// Fetched lazily from the shared bindings on first access and cached afterwards.
				return inscrCoordinates ?? (inscrCoordinates = Factory.Singleton.Bindings.InscrCoordinates);
			}
		}

		private const string EdtFirstname = "edtFirstname";
	
	
		[OWPropertyBinding(UIComponentName = EdtFirstname, PropertyNameLogic = ePropertyNameLogic.Error)]
		public string FirstnameError
		{
			get { return firstnameError; }
			set { this.RaiseAndSetIfChanged(ref firstnameError, value); }
		}
		private string firstnameError;

		[TWPropertyBinding(UIComponentName = EdtFirstname)]
		public string Firstname
		{
			// The getter reads the model, so the backing field below only serves change
			// notification.
			get { return InscrModel.FirstName; }
			set
			{
				InscrModel.FirstName = value;
				this.RaiseAndSetIfChanged(ref firstname, value);
			}
		}
		private string firstname;

		private const string EdtLastname = "edtLastname";

		[OWPropertyBinding(UIComponentName = EdtLastname, PropertyNameLogic = ePropertyNameLogic.Error)]
		public string LastnameError
		{
			get { return lastnameError; }
			set { this.RaiseAndSetIfChanged(ref lastnameError, value); }
		}
		private string lastnameError;

		[TWPropertyBinding(UIComponentName = EdtLastname)]
		public string LastName
		{
			get { return InscrModel.LastName; }
			set
			{
				InscrModel.LastName = value;
				this.RaiseAndSetIfChanged(ref lastName, value);
			}
		}
		private string lastName;

		private const string EdtPhone = "edtPhone";
	
		[OWPropertyBinding(UIComponentName = EdtPhone, PropertyNameLogic = ePropertyNameLogic.Error)]
		public string PhoneError
		{
			get { return phoneError; }
			set { this.RaiseAndSetIfChanged(ref phoneError, value); }
		}
		private string phoneError;
		
		[TWPropertyBinding(UIComponentName = EdtPhone)]
		public string Phone
		{
			get { return InscrModel.Phone; }
			set
			{
				InscrModel.Phone = value;
				this.RaiseAndSetIfChanged(ref phone, value);
			}
		}
		private string phone;

		/// <summary>
		/// Bound only for the iOS platform.
		/// </summary>
		[CommandBinding(UIComponentName = "btNext", Platform = eBindingPlatform.Ios)]
		public ICommand BtNextCommand
		{
			get
			{
				return btNextCommand ?? (btNextCommand = BuildCommand(SaveCoordinates));
			}
		}
		private ICommand btNextCommand;
		
		public override string ScreenTitle
		{
			get
			{
				return "coordinates".Translate();
			}
		}

		public InscrCoordinatesViewModel()
		{
			// Arriving from the client-type step keeps that step's model; arriving from login
			// starts a fresh, empty registration model.
			AddInitiator<InscrClientTypeViewModel>(model => InscrModel = model.InscrModel);
			AddInitiator<LoginViewModel>(vm => InscrModel = new InscriptionModel());
		}

		public void SaveCoordinates()
		{
			if (ValidateForm())
			{
				// When false, the count step is skipped; the password view accepts this screen as
				// an initiator and takes its model from here.
				if (InscrCoordinates.ShowInscrInfCountSelection)
				{
					Factory.Singleton.Navigator.StartView(eViewKind.InscrInfCount);
				}
				else
				{
					Factory.Singleton.Navigator.StartView(eViewKind.InscrPassword);
				}
			}
		}	

		bool ValidateForm()
		{
			// All errors are cleared first, so a message from an earlier attempt does not stay
			// once its field is fixed.
			LastnameError = null;
			FirstnameError = null;
			PhoneError = null;

			// Checks stop at the first failure, in the order first name, last name, phone. At most
			// one field shows an error, and the view scrolls to it.
			if (string.IsNullOrEmpty(Firstname))
			{
				FirstnameError = "Le prénom n'est pas renseigné.";
				Factory.Singleton.UIHelper.ScrollTo(EdtFirstname);
				return false;
			}
			if (string.IsNullOrEmpty(LastName))
			{
				LastnameError = "Le nom n'est pas renseigné.";
				Factory.Singleton.UIHelper.ScrollTo(EdtLastname);
				return false;
			}

			// An empty number fails before the format check is reached.
			if (string.IsNullOrEmpty(Phone) || !MobilePhoneNumberUtility.IsValidPhoneNumber(Phone))
			{
				PhoneError = "phoneNumberNotValid".Translate();
				Factory.Singleton.UIHelper.ScrollTo(EdtPhone);
				return false;
			}

			return true;
		}
	}
}
