/*
 * Add-element entry that also carries the sequence it stands for, so a click handler can reach
 * that sequence.
 */
using System;

namespace Selvolia.Medical.AlbuSoins.App
{
    public class SequenceItem : AddElementItem
    {
        public Selvolia.Medical.AlbuSoinsV2.Objects.Sequence Sequence { get; set; }

        public SequenceItem(string _text,
           string _iconPath,
           Action _onClicked,
            Selvolia.Medical.AlbuSoinsV2.Objects.Sequence _sequence)
           : base(_text, _iconPath, _onClicked, true)
        {
            Sequence = _sequence;
        }

    }
}
