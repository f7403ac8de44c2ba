/*
 * Adjusts the nurse bindings of ASNurseBindingBuilder: ShowBtSendToDoc is set false on the QR code
 * binding and ShowBtSuggestion is set false in settings. Every other binding is left as the base
 * builds it.
 */
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Selvolia.Medical.AlbuSoins.App;
using System.Reactive.Linq;
using Selvolia.Mobile.Common.Core;

namespace Selvolia.Medical.AlbuSoins.App
{
    class TSNurseBindingBuilder : ASNurseBindingBuilder
    {
        public override DisplayQRCodeBinding DisplayQRCode
        {
            get
            {
                var binding = base.DisplayQRCode;
                binding.ShowBtSendToDoc = false;
                return binding;
            }
        }

        public override SettingsBinding Settings
        {
            get
            {
                var binding = base.Settings;
                binding.ShowBtSuggestion = false;
                return binding;
            }
        }

    }


}
