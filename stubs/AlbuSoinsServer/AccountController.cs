// Stand-in for the real AlbuSoins sync server: accounts (004 IAccountController). Accounts live in
// memory: the ones registered here are the ones that log in. Login never grants the paid network
// option (IsASNetworkOptionActivated is always false), whatever the account.
using System;
using System.Threading.Tasks;
using System.Web.Mvc;
using Newtonsoft.Json.Linq;
using Selvolia.Inputs;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Selvolia.Medical.AlbuSoinsV2.Synchro;
using Selvolia.Medical.Mobile.WebApi;
using Auteur = Selvolia.Medical.AlbuSoinsV2.Synchro.Auteur;

namespace AlbuSoinsServer
{
    public sealed class AccountController : StandInController, IAccountController
    {
        public AccountController(Call _request) : base(_request)
        {
        }

        public Task<ActionResult> Login(LoginViewModel model)
        {
            lock (State)
            {
                Account account = Authenticate(State, model, out EnvelopeResult refusal);
                if (account == null)
                    return Done(refusal);

                return Done(EnvelopeResult.Ok(new LoginItem
                {
                    FirstName = account.FirstName,
                    Name = account.Name,
                    UserId = account.UserId,
                    IsASNetworkOptionActivated = false,
                    // Customers of the Albus office software may import their patients (the app
                    // allows it to LocalAccount only); other accounts are plain app accounts.
                    LoginType = account.CustomerType == eCustomerType.Albus ? eAppCompteType.LocalAccount : eAppCompteType.Toolbox,
                    Cabinets = new Cabinet[0],
                    // No version policy: the app then skips its update check.
                    AppVersion = null,
                }));
            }
        }

        /// <summary>
        /// The account for a login and password; otherwise null and the refusal to send
        /// (LoginError for an unknown login, PasswordError for a wrong password).
        /// </summary>
        internal static Account Authenticate(ServerState _state, LoginViewModel _model, out EnvelopeResult _refusal)
        {
            _refusal = null;
            if (_model == null || string.IsNullOrWhiteSpace(_model.Login) || !_state.Accounts.TryGetValue(_model.Login.Trim(), out Account account))
            {
                _refusal = EnvelopeResult.Refused(ResultStatus.LoginError, "Identifiant inconnu.");
                return null;
            }
            if (account.PasswordHash != ServerState.Hash(_model.Password))
            {
                _refusal = EnvelopeResult.Refused(ResultStatus.PasswordError, "Mot de passe incorrect.");
                return null;
            }
            return account;
        }

        public ActionResult RegisterAccount(string _email, string _password, string _firstName, string _name, string _phone, int _infCount, eCustomerType _customerType, eSubSoftwareMark _subSoftwareMark)
        {
            string login = _email?.Trim();
            if (!login.IsValidEmail() || string.IsNullOrWhiteSpace(_password) || string.IsNullOrWhiteSpace(_firstName)
                || string.IsNullOrWhiteSpace(_name) || string.IsNullOrWhiteSpace(_phone) || _infCount < 0 || !Enum.IsDefined(_customerType))
                return EnvelopeResult.Ok(RegistrationResult.InvalidInput);

            lock (State)
            {
                if (State.Accounts.ContainsKey(login))
                    return EnvelopeResult.Ok(RegistrationResult.LoginAllreadyUsed);

                var account = new Account
                {
                    Login = login,
                    PasswordHash = ServerState.Hash(_password),
                    FirstName = _firstName.Trim(),
                    Name = _name.Trim(),
                    Phone = _phone.Trim(),
                    InfCount = _infCount,
                    CustomerType = _customerType,
                    SubMark = _subSoftwareMark,
                    UserId = Guid.NewGuid(),
                };
                State.Accounts[login] = account;

                // The nurse's own author row, which a new device gets at its first pull.
                var auteur = new Auteur { AuteurId = account.UserId, Prenom = account.FirstName, Nom = account.Name, Email = login, Telephone = account.Phone };
                State.Save(account.UserId, Guid.Empty, "Auteur", account.UserId, JObject.FromObject(auteur), false);

                State.SendMail($"{login}: confirmation d'inscription");
                return EnvelopeResult.Ok(RegistrationResult.Success);
            }
        }

        public ActionResult SendPasswordArd(string login)
        {
            if (string.IsNullOrWhiteSpace(login))
                return EnvelopeResult.Ok(PasswordLostResult.InvalidFormat);

            lock (State)
            {
                if (!State.Accounts.TryGetValue(login.Trim(), out Account account))
                    return EnvelopeResult.Ok(PasswordLostResult.NoAccount);

                // Passwords are kept hashed: the mail would carry a way to reset it.
                State.SendMail($"{account.Login}: mot de passe oublié");
                return EnvelopeResult.Ok(PasswordLostResult.PasswordSent);
            }
        }
    }
}
