/*
 * Holds one entry of an add-element list: its label, an optional icon and the action run when the
 * entry is chosen. The icon shows only when a non-empty icon path was given. The accessory view
 * stays hidden unless the caller passes true.
 */
using System;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Selvolia.Medical.AlbuSoins.App;

namespace Selvolia.Medical.AlbuSoins.App
{
	public class AddElementItem
	{
        public AddElementItem(string _text, string _iconPath, Action _onClicked, bool _accessoryViewVisible = false)
        {
            Text = _text;
            IconPath = _iconPath;
            CommandAction = _onClicked;

            IconVisible = !string.IsNullOrEmpty(IconPath);
            AccessoryViewVisible = _accessoryViewVisible;
        }

        public Action CommandAction { get; set; }
        public bool IconVisible { get; protected set; }
        public bool AccessoryViewVisible { get; set; }
        public string IconPath { get; protected set; }
        public string Text { get; private set; }
    }
}
