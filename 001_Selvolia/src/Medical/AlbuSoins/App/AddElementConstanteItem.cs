/*
 * Menu entry for adding an element tied to a Constante. It always shows the accessory view,
 * because the base constructor receives true for that flag.
 */
using System;
using Selvolia.Medical.AlbuSoinsV2.Objects;

namespace Selvolia.Medical.AlbuSoins.App
{
    public class AddElementConstanteItem : AddElementItem
    {
        public Constante Constante { get; set; }

        public AddElementConstanteItem(string _text, string _iconPath, Action _onClicked, Constante _constante) : base(_text, _iconPath, _onClicked, true)
        {
            Constante = _constante;
        }
    }
}
