/*
 * Lists the outcomes of an access attempt, each with a French Description text: success,
 * maintenance, failed login, server error or redirect.
 */
using Selvolia.Medical.SesamVitale.Objects;
using Newtonsoft.Json;
using System.ComponentModel;

namespace Selvolia.Medical.Mobile.WebApi
{
    public enum eAccessResult
    {
        [Description("L'accès est autorisé")]
        Success,
        [Description("Le serveur est en cours de maintenance")]
        Maintenance,
        [Description("Le login a échoué")]
        LoginFailed,
        [Description("Erreur serveur")]
        ServerError,
        [Description("Redirection vers un autre serveur")]
        Redirect
    }
}
