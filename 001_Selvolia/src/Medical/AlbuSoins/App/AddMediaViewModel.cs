/*
 * Inserts a Media row and returns the id it was given. A new media is marked ToSend and an
 * existing one AlreadySent, and the author defaults to SettingsHelper.UserId. An insert failure is
 * only logged, so the id is returned either way.
 */
using System;
using Newtonsoft.Json;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Selvolia.Mobile.Common.Core;

namespace Selvolia.Medical.AlbuSoins.App
{
    public abstract class AddMediaViewModel : EvenementViewModel
    {
        public static Guid CreateMedia(Guid _medId, eMediaType _type, string _path, bool newMedia = true, Guid? auteurId = null)
        {
            var instance = new Media { MediaId = _medId, Path = _path, Type = _type, SyncStatus = newMedia ? eSyncStatus.ToSend : eSyncStatus.AlreadySent, AuteurId = auteurId ?? SettingsHelper.UserId };
            try
            {
                Factory.Singleton.DatabaseManager.Insert(instance);
            }
            catch (Exception ex)
            {
                Factory.Singleton.LogManager.AddError(ex);
            }

            return _medId;
        }
    }
}
