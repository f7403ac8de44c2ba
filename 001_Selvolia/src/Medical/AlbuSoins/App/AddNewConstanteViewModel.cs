/*
 * Creates a new Constante named from TypeName once the base class's SaveNewType checks have
 * passed, with duplicates detected case-insensitively against the stored constantes. The new row
 * gets a fresh id and the current user as author and is inserted. Its id is then exposed through
 * CreatedConstanteId, which is serialized with the view model, before the view is popped.
 */
using System;
using System.Linq;
using Newtonsoft.Json;
using Selvolia.Mobile.Common.Core;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using I18NPortable;

namespace Selvolia.Medical.AlbuSoins.App
{
    [JsonObject(MemberSerialization.OptIn)]
    public class AddNewConstanteViewModel : AddNewTypeViewModel
    {
        [JsonProperty]
        public Guid CreatedConstanteId { get; set; }

        public override string ScreenTitle => "addNewConstante".Translate();

        protected override bool CheckHasDuplicate()
        {
            // Both sides are lowercased, so "Pouls" and "pouls" count as the same name.
            string typeName = TypeName.ToLower();
            return Factory.DatabaseManager.GetConstantes().Where(s => s.Nom.ToLower() == typeName).Any();
        }

        protected override string GetEmptyErrorText() => "Saisissez un nom de constante.";

        protected override string GetDuplicateErrorText() => "Il existe déjà une constante du nom de " + TypeName + ".";

        protected override void SaveAndQuit(int _buttonId = 0)
        {
            Constante item = new Constante()
            {
                AuteurId = SettingsHelper.UserId,
                ConstanteId = Guid.NewGuid(),
                Nom = TypeName,
                SyncStatus = eSyncStatus.Update
            };
            // A failed insert is logged and execution continues, so the id is set and the view
            // closes either way.
            try
            {
                Factory.DatabaseManager.Insert(item);
            }
            catch (Exception ex)
            {
                Factory.LogManager.AddError(ex);
            }
            CreatedConstanteId = item.ConstanteId;
            Factory.Navigator.PopCurrentView(true);
        }
    }
}
