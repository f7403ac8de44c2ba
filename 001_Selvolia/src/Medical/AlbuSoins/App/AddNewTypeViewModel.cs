/*
 * Base for the screens that add a named type, holding the entered name and its inline error.
 * SaveNewType runs the shared checks before handing off to the subclass. The order is empty name,
 * then duplicate through CheckHasDuplicate, then length. The first failing check reports and
 * stops, and only when all pass is the keyboard hidden and SaveAndQuit called with the same button
 * id.
 */
using Newtonsoft.Json;
using ReactiveUI;
using Selvolia.Mobile.Common.Core;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using ReactiveUI.Legacy;
using I18NPortable;

namespace Selvolia.Medical.AlbuSoins.App
{
    public abstract class AddNewTypeViewModel : EvenementViewModel
    {
        public AddNewTypeViewModel()
        {
            // Initiators for both select-type view models are registered with empty bodies, so
            // neither changes any state here.
            this.AddInitiator<SelectConstanteTypeViewModel>(vm => { });
            this.AddInitiator<SelectSoinTypeViewModel>(vm => { });
        }

        private string typeName;
        [JsonProperty]
        [TWPropertyBinding(UIComponentName = "edtConstanteName")]
        public string TypeName
        {
            get { return typeName; }
            set { this.RaiseAndSetIfChanged(ref typeName, value); }
        }

        private string editTextError;
        [OWPropertyBinding(UIComponentName = "edtConstanteName", PropertyNameLogic = ePropertyNameLogic.Error)]
        public string EditTextError
        {
            get { return editTextError; }
            set { this.RaiseAndSetIfChanged(ref editTextError, value); }
        }

        protected abstract string GetEmptyErrorText();
        protected abstract string GetDuplicateErrorText();

        protected abstract bool CheckHasDuplicate();
        protected abstract void SaveAndQuit(int _buttonId = 0);
        internal void SaveNewType(int _buttonId = 0)
        {
            if (TypeName.IsNullOrWhiteSpace())
            {
                // An empty name is shown as an error on the edit field itself, while the later
                // failures use a dialog.
                EditTextError = GetEmptyErrorText();
                return;
            }
            if (CheckHasDuplicate())
            {
                ASUiHelper.ShowErrorDialog(GetDuplicateErrorText());
                return;
            }
            // With the default limit of 200, a 200-character name passes and a 201-character name
            // is rejected; the limit is also passed into the translated message.
            if (TypeName.Length > TypeNameMaxLength)
            {
                ASUiHelper.ShowErrorDialog("nameTooLong".Translate(TypeNameMaxLength));
                return;
            }
            Factory.UIHelper.HideKeyboard();
            SaveAndQuit(_buttonId);

        }

        /// <summary>
        /// Subclasses may override this limit, and SaveNewType reads it for both the check and the
        /// message.
        /// </summary>
        protected virtual int TypeNameMaxLength => 200;
    }
}
