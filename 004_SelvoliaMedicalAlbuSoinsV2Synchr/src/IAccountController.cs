using Selvolia.Medical.AlbuSoinsV2.Objects;
using Selvolia.Medical.AlbuSoinsV2.Synchro;
using Selvolia.Medical.Mobile.WebApi;
using System.Web.Mvc;
using System.Threading.Tasks;

namespace Selvolia.Medical.AlbuSoinsV2.Synchro
{
    /// <summary>
    /// Interface for account management
    /// </summary>
    public interface IAccountController
    {
        /// <summary>
        /// Authentification
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        Task<ActionResult> Login(LoginViewModel model);

        /// <summary>
        /// Enregistrement d'un compte
        /// </summary>
        /// <param name="_email">email</param>
        /// <param name="_password">mot de passe</param>
        /// <param name="_firstName">prénom</param>
        /// <param name="_name">nom</param>
        /// <param name="_phone">téléphone</param>
        /// <param name="_infCount">nombre d'infirmiers</param>
        /// <param name="_customerType">type de compte</param>
        /// <param name="_subSoftwareMark">logiciel</param>
        /// <returns>résultat de la création du compte</returns>
        ActionResult RegisterAccount(string _email, string _password, string _firstName, string _name, string _phone, int _infCount, eCustomerType _customerType, eSubSoftwareMark _subSoftwareMark);

        /// <summary>
        /// Envoi d'un mot de passe par mail
        /// </summary>
        /// <param name="login">login</param>
        /// <returns></returns>
        ActionResult SendPasswordArd(string login);
    }
}
