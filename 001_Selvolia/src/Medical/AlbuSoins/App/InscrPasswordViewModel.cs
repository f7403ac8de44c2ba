/*
 * Final registration step: collects email and password, validates them, and sends the whole
 * registration model to the server. Email and password write through to the shared model, while
 * the confirmation stays only on this view model. Account creation runs behind a waiting overlay.
 * The server's outcome then selects an error dialog, an info dialog, or a success dialog that
 * returns to the login screen.
 */
using I18NPortable;
using ReactiveUI;
using Selvolia.Inputs;
using Selvolia.Medical.Mobile.WebApi;
using Selvolia.Mobile.Common.Core;
using System;
using System.Windows.Input;

namespace Selvolia.Medical.AlbuSoins.App
{
	public class InscrPasswordViewModel : InscrViewModelBase
	{
		private const string EdtEmail = "edtEmail";

		[OWPropertyBinding(UIComponentName = EdtEmail, PropertyNameLogic = ePropertyNameLogic.Error)]
		public string EmailError
		{
			get { return emailError; }
			set { this.RaiseAndSetIfChanged(ref emailError, value); }
		}
		private string emailError;

		[TWPropertyBinding(UIComponentName = EdtEmail)]
		public string Email
		{
			get { return InscrModel.Email; }
			set
			{
				InscrModel.Email = value;
				this.RaiseAndSetIfChanged(ref email, value);
			}
		}
		private string email;

		private const string EdtPassword = "edtPassword";
	
		[OWPropertyBinding(UIComponentName = EdtPassword, PropertyNameLogic = ePropertyNameLogic.Error)]
		public string PasswordError
		{
			get { return passwordError; }
			set { this.RaiseAndSetIfChanged(ref passwordError, value); }
		}
		private string passwordError;

		[TWPropertyBinding(UIComponentName = EdtPassword)]
		public string Password
		{
			get { return InscrModel.Password; }
			set
			{
				InscrModel.Password = value;
				this.RaiseAndSetIfChanged(ref password, value);
			}
		}
		private string password;

		private const string EdtPasswordConfirm = "edtPasswordconfirm";

		[OWPropertyBinding(UIComponentName = EdtPasswordConfirm, PropertyNameLogic = ePropertyNameLogic.Error)]
		public string PasswordConfirmError
		{
			get { return passwordConfirmError; }
			set { this.RaiseAndSetIfChanged(ref passwordConfirmError, value); }
		}
		private string passwordConfirmError;

		[TWPropertyBinding(UIComponentName = EdtPasswordConfirm)]
		public string PasswordConfirm
		{
			// Not stored in the model, so it is never sent; it only feeds the equality check.
			get { return passwordConfirm; }
			set { this.RaiseAndSetIfChanged(ref passwordConfirm, value); }
		}
		private string passwordConfirm;

		[CommandBinding(UIComponentName = "btCreateAccount", Platform = eBindingPlatform.Ios)]
		public ICommand BtCreateCommand
		{
			get
			{
				return btCreateCommand ?? (btCreateCommand = BuildCommand(SaveAccount));
			}
		}
		private ICommand btCreateCommand;

		public override string ScreenTitle
		{
			get
			{
				return "access".Translate();
			}
		}

		public InscrPasswordViewModel()
		{
			// Both earlier steps can lead here because the count step is optional, and each one
			// hands over its model.
			AddInitiator<InscrInfCountViewModel>(model => Init(model));
			AddInitiator<InscrCoordinatesViewModel>(model => Init(model));
		}
 
		void Init(InscrViewModelBase _model)
		{
			InscrModel = _model.InscrModel;
		}

		bool IsValidForm()
		{
			// Null, blank and whitespace-only emails are rejected first, so the format check never
			// sees them.
			if (string.IsNullOrWhiteSpace(Email))
			{
				EmailError = "emailNotEntered".Translate();
				Factory.Singleton.UIHelper.ScrollTo(EdtEmail);
				return false;
			}
			if (!Email.IsValidEmail())
			{
				EmailError = "emailIsNotValid".Translate();
				Factory.Singleton.UIHelper.ScrollTo(EdtEmail);
				return false;
			}

			// A weak password shows a general error dialog rather than a field error, then scrolls
			// to the field.
			if (!CryptoHelper.IsPasswordValid(Password))
			{
				Factory.Singleton.UIHelper.ShowError("passwordTooSimple".Translate());
				Factory.Singleton.UIHelper.ScrollTo(EdtPassword);
				return false;
			}

			// The confirmation is also checked for strength before equality, so a mismatch is
			// reported only when both values pass.
			if (!CryptoHelper.IsPasswordValid(PasswordConfirm))
			{
				Factory.Singleton.UIHelper.ShowError("passwordTooSimple".Translate());
				Factory.Singleton.UIHelper.ScrollTo(EdtPasswordConfirm);
				return false;
			}

			if (Password != PasswordConfirm)
			{
				PasswordConfirmError = "passwordsAreNotTheSame".Translate();
				Factory.Singleton.UIHelper.ScrollTo(EdtPasswordConfirm);
				return false;
			}

			return true;
		}
	
		public void SaveAccount()
		{
			if (IsValidForm())
			{
				// The work runs inside the waiting manager's async callback. The overlay is closed
				// once the call returns, before any dialog is shown.
				Factory.Singleton.UIHelper.WaitingManager.Show("creatingAccount".Translate(), async () =>
				{
					var md = InscrModel;
					// When the count step was skipped, InfCount keeps whatever value the model
					// already holds.
					var registerAccountResult = await Factory.Singleton.RemoteManager.AlbuSoins.RegisterAccount(md.Email, md.Password, md.FirstName, md.LastName, md.Phone, md.InfCount, md.CustomerType);
					Factory.Singleton.UIHelper.WaitingManager.Close();

					// IsSuccess reflects the call itself; Data then carries the registration
					// outcome that selects the dialog.
					if (registerAccountResult.IsSuccess)
					{
						switch (registerAccountResult.Data)
						{
							case eRegistrationResult.AccountCreationError:
								ASUiHelper.ShowErrorDialog("inscrError".Translate());
								break;

							case eRegistrationResult.InvalidInput:
								ASUiHelper.ShowErrorDialog("inscrErrorInvalidInput".Translate());
								break;

							case eRegistrationResult.LoginAllreadyUsed:
								ASUiHelper.ShowInfoDialog("inscrErrorLoginAlreadyUsed".Translate());
								break;

							case eRegistrationResult.Success:
								Factory.Singleton.UIHelper.ShowDialog(
									"congratulations".Translate(),
									"N'oubliez pas de consulter vos mails pour valider votre inscription.",
									() =>
									{
										// The action passed to the dialog pops navigation back to
										// the login screen.
										Factory.Singleton.Navigator.PopToView(eViewKind.Login);
									},
									false);
								break;

							default:
								// Any outcome not listed above throws, so a new enum value needs
								// its own case here.
								throw new InvalidEnumException<eRegistrationResult>(registerAccountResult.Data);
						}
					}
					else
					{
						// Message and Error are joined with a newline, so "A" and "B" become two
						// lines. The same text is both logged and shown to the user.
						var error = string.Join("\n", registerAccountResult.Message, registerAccountResult.Error);
						Factory.Singleton.LogManager.AddError("Erreur lors de l'appel au serveur", error);
						ASUiHelper.ShowErrorDialog(error);
					}
				});
			}
		}
	}
}
