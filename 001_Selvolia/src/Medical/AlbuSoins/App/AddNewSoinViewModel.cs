/*
 * Creates a new Soin named from TypeName after the base class's SaveNewType has rejected empty,
 * duplicate and overlong names. Duplicates are found by comparing lowercased names against every
 * stored soin. On a successful insert the new id is placed in CreatedSoinId, which is serialized
 * with the view model, and the view is popped.
 */
using System;
using System.Linq;
using Newtonsoft.Json;
using Selvolia.Mobile.Common.Core;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using ReactiveUI.Legacy;
using I18NPortable;

namespace Selvolia.Medical.AlbuSoins.App
{
    [JsonObject(MemberSerialization.OptIn)]
    public class AddNewSoinViewModel : AddNewTypeViewModel
    {
        [JsonProperty]
        public Guid CreatedSoinId { get; set; }

        public override string ScreenTitle => "addNewSoin".Translate();

        protected override bool CheckHasDuplicate()
        {
            // Lowercasing both sides makes the match case-insensitive, so "Pansement" matches an
            // existing "pansement".
            string typeName = TypeName.ToLower();
            return Factory.DatabaseManager.GetSoins().Where(s => s.Nom.ToLower() == typeName).Any();
        }

        protected override string GetEmptyErrorText() => "Saisissez un nom de soin";

        protected override string GetDuplicateErrorText() => "Il existe déjà un soin du nom de " + TypeName + ".";

        protected override void SaveAndQuit(int _buttonId = 0)
        {
            // The id is generated here, before the insert, so the same value can be handed back
            // through CreatedSoinId afterwards.
            Soin item = new Soin()
            {
                AuteurId = SettingsHelper.UserId,
                SoinId = Guid.NewGuid(),
                Nom = TypeName,
                SyncStatus = eSyncStatus.Update
            };
            // A failed insert is logged and reported to the user, and the view stays open, so the
            // caller never receives an id that is not in the database.
            try
            {
                Factory.DatabaseManager.Insert(item);
            }
            catch (Exception ex)
            {
                Factory.LogManager.AddError(ex);
                ASUiHelper.ShowErrorDialog("Le soin n'a pas pu être enregistré.");
                return;
            }
            CreatedSoinId = item.SoinId;
            Factory.Navigator.PopCurrentView(true);
        }
    }
}
