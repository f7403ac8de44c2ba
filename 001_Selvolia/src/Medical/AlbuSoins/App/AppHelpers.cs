using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Selvolia.Inputs;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Selvolia.Mobile.Common.Core;

namespace Selvolia.Medical.AlbuSoins.App
{
    /// <summary>
    /// The vital signs the user can pick, in name order.
    /// </summary>
    public static class ConstanteExtensions
    {
        public static IEnumerable<Constante> GetConstantes()
        {
            return Factory.Singleton.DatabaseManager.GetConstantes().OrderBy(c => c.Nom, StringComparer.CurrentCultureIgnoreCase);
        }
    }

    /// <summary>
    /// The care acts the user can pick, in name order.
    /// </summary>
    public static class SoinExtensions
    {
        public static IEnumerable<Soin> GetSoins()
        {
            return Factory.Singleton.DatabaseManager.GetSoins().OrderBy(s => s.Nom, StringComparer.CurrentCultureIgnoreCase);
        }
    }

    /// <summary>
    /// A patient's routines, in name order.
    /// </summary>
    public static class SequenceExtensions
    {
        public static IEnumerable<Sequence> GetSequences(Guid _patientId)
        {
            return Factory.Singleton.DatabaseManager.GetSequences(_patientId).OrderBy(s => s.Nom, StringComparer.CurrentCultureIgnoreCase);
        }
    }

    /// <summary>
    /// The order of the vital sign list: by name, as GetConstantes gives it.
    /// </summary>
    public class ConstanteItemComparer : IComparer<AddElementConstanteItem>
    {
        public int Compare(AddElementConstanteItem x, AddElementConstanteItem y)
        {
            return StringComparer.CurrentCultureIgnoreCase.Compare(x.Constante.Nom, y.Constante.Nom);
        }
    }

    /// <summary>
    /// The order of the care act list: by name, as GetSoins gives it.
    /// </summary>
    public class SoinItemComparer : IComparer<AddElementSoinItem>
    {
        public int Compare(AddElementSoinItem x, AddElementSoinItem y)
        {
            return StringComparer.CurrentCultureIgnoreCase.Compare(x.Soin.Nom, y.Soin.Nom);
        }
    }

    public static class MobilePhoneNumberUtility
    {
        /// <summary>
        /// A French mobile number, separators allowed: "06 12 34 56 78".
        /// </summary>
        public static bool IsValidPhoneNumber(string _phone)
        {
            return PhoneHelper.RemoveSeparators(_phone.Trim()).IsValidPortableNumber();
        }
    }

    public static class ASDeviceHelper
    {
        /// <summary>
        /// Links that open a patient's timeline: albusoins:///?patientId=…&amp;auteurId=…, where
        /// auteurId is the user the link was made for.
        /// </summary>
        public static class DeepLinking
        {
            public static bool IsSameUserConnected(string _uri)
            {
                return GetGuid(_uri, "auteurId") is Guid auteurId && auteurId == SettingsHelper.UserId && SettingsHelper.UserId != Guid.Empty;
            }

            /// <summary>
            /// The patient to open, when the link is for the connected user.
            /// </summary>
            public static Guid? ValidateDeepLinking(string _uri)
            {
                return IsSameUserConnected(_uri) ? GetGuid(_uri, "patientId") : null;
            }

            static Guid? GetGuid(string _uri, string _name)
            {
                Dictionary<string, string> parameters = StringHelper.GetParameters(_uri);
                return parameters != null && parameters.TryGetValue(_name, out string value) && Guid.TryParse(value, out Guid id) ? id : (Guid?)null;
            }
        }
    }

    public static class SynchroHelper
    {
        /// <summary>
        /// Sends everything waiting on the device to the server.
        /// </summary>
        public static Task<SyncResult> Push()
        {
            var done = new TaskCompletionSource<SyncResult>();
            SynchronizerManager.New().GlobalPush(result => done.TrySetResult(result));
            return done.Task;
        }
    }
}
