/*
 * Holds what is returned after a login: the user's first name and name, user id, network option
 * flag, account type, cabinets and app version data, all as settable properties.
 */
using System;
using Selvolia.Medical.Mobile.WebApi;

namespace Selvolia.Medical.AlbuSoinsV2.Synchro
{
    public class LoginItem
    {
        public LoginItem()
        {
        }

        /// <summary>
        /// Sets only AppVersion; the parameterless constructor leaves it null.
        /// </summary>
        public LoginItem(ASAppVersion _appVersion)
        {
            AppVersion = _appVersion;
        }

        public string FirstName
        {
            get;
            set;
        }

        public string Name
        {
            get;
            set;
        }

        /// <summary>
        /// I'Id de l'utilisateur dans les bases Raven S'IL est non défini, empty Guid
        /// </summary>
        public Guid UserId
        {
            get; set;
        }

        public bool IsASNetworkOptionActivated
        {
            get;
            set;
        }

        public eAppCompteType LoginType
        {
            get;
            set;
        }

        public Objects.Cabinet[] Cabinets
        {
            get;
            set;
        }

        public ASAppVersion AppVersion
        {
            get;
            set;
        }

    }
}
