/*
 * Holds the visibility flags for the settings screen. Each flag drives the Visible state of the
 * named UI component: the sync label and button, the assistance contact button and the suggestion
 * button.
 */
using Selvolia.Mobile.Common.Core;

namespace Selvolia.Medical.AlbuSoins.App
{
    public class SettingsBinding : SpecialBinding
    {
        [OWPropertyBinding(PropertyNameLogic = ePropertyNameLogic.Visible, UIComponentName = "tvSync")]
        public bool ShowTvSync { get; set; }
        [OWPropertyBinding(PropertyNameLogic = ePropertyNameLogic.Visible, UIComponentName = "flSync")]
        public bool ShowBtSync { get; set; }
        [OWPropertyBinding(PropertyNameLogic = ePropertyNameLogic.Visible, UIComponentName = "flContactAssistance")]
        public bool ShowBtContactAssistance { get; set; }
        [OWPropertyBinding(PropertyNameLogic = ePropertyNameLogic.Visible, UIComponentName = "flDisplayIdea")]
        public bool ShowBtSuggestion { get; set; }
    }
}
