/*
 * Base view model for login screens, holding the login and password bound to edtLogin and
 * edtPassword along with their error texts. The constructor fills both fields from saved settings
 * and then applies any debug values. ValidateInput checks the fields before a subclass proceeds
 * and stops at the first empty one.
 */
using ReactiveUI;
using Selvolia.Mobile.Common.Core;

namespace Selvolia.Medical.AlbuSoins.App
{
    public abstract class AuthenticationViewModel : ViewModel
    {
        public AuthenticationViewModel()
        {
            // The saved login is always prefilled, but the saved password only when RememberUser
            // is set.
            UserLogin = SettingsHelper.Login;
            if (SettingsHelper.RememberUser)
            {
                UserPassword = SettingsHelper.Password;
            }
            // Non-null DebugConfig values take precedence over the saved settings, while a null
            // keeps what was loaded.
            UserLogin = DebugConfig.UserLogin ?? UserLogin;
            UserPassword = DebugConfig.UserPassword ?? UserPassword;
        }

        private string userLogin;
        [TWPropertyBinding(UIComponentName = "edtLogin")]
        public string UserLogin
        {
            get { return userLogin; }
            set { this.RaiseAndSetIfChanged(ref userLogin, value); }
        }

        private string userPassword;
        [TWPropertyBinding(UIComponentName = "edtPassword")]
        public string UserPassword
        {
            get { return userPassword; }
            set { this.RaiseAndSetIfChanged(ref userPassword, value); }
        }

        private string userLoginError;
        [OWPropertyBinding(UIComponentName = "edtLogin", PropertyNameLogic = ePropertyNameLogic.Error)]
        public string UserLoginError
        {
            get { return userLoginError; }
            set { this.RaiseAndSetIfChanged(ref userLoginError, value); }
        }

        private string userPasswordError;
        [OWPropertyBinding(UIComponentName = "edtPassword", PropertyNameLogic = ePropertyNameLogic.Error)]
        public string UserPasswordError
        {
            get { return userPasswordError; }
            set { this.RaiseAndSetIfChanged(ref userPasswordError, value); }
        }

        public bool ValidateInput()
        {
            if (UserLogin.IsNullOrWhiteSpace())
            {
                // Clearing first makes RaiseAndSetIfChanged see a change even when the same
                // message is already shown, so the bound field is notified again on every failed
                // attempt.
                UserLoginError = null;
                UserLoginError = "Renseignez votre identifiant de connexion.";
                // The password is not checked while the login is empty, so at most one field shows
                // an error per call.
                return false;
            }
            if (UserPassword.IsNullOrWhiteSpace())
            {
                UserPasswordError = null;
                UserPasswordError = "Renseignez votre mot de passe.";
                return false;
            }
            return true;
        }
    }
}
