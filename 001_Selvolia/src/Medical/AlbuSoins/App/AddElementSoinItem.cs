/*
 * Add-element entry that also carries the Soin it refers to. Unlike the Constante variant, its
 * accessory view stays hidden unless the caller passes true.
 */
using System;
using Selvolia.Medical.AlbuSoinsV2.Objects;

namespace Selvolia.Medical.AlbuSoins.App
{
    public class AddElementSoinItem : AddElementItem
    {
        public Soin Soin { get; set; }
        public AddElementSoinItem(string _text, string _iconPath, Action _onClicked, Soin _soin, bool _accessoryViewVisible = false) : base(_text, _iconPath, _onClicked, _accessoryViewVisible)
        {
            Soin = _soin;
        }
    }
}
