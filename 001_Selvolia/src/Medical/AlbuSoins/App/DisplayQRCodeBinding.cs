/*
 * Extends SpecialBinding with one flag, ShowBtSendToDoc, which builders set per screen.
 */
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Selvolia.Mobile.Common.Core;

namespace Selvolia.Medical.AlbuSoins.App
{
    public class DisplayQRCodeBinding : SpecialBinding
    {
        public bool ShowBtSendToDoc { get; set; }
    }
}
