/*
 * Selectable row for one Cabinet that copies the cabinet's name and id. The row starts selected
 * when the cabinet's id is in the given list, so that list must not be null.
 */
using System;
using System.Collections.Generic;
using Selvolia.Medical.AlbuSoinsV2.Objects;

namespace Selvolia.Medical.AlbuSoins.App
{
    public class CabinetListItem
    {
        public CabinetListItem(Cabinet _cabinet, List<Guid> _selectedCabinetIds)
        {
            Name = _cabinet.Name;
            CabinetId = _cabinet.CabinetId;
            Selected = _selectedCabinetIds.Contains(_cabinet.CabinetId);
        }

        public string Name { get; set; }
        public Guid CabinetId { get; set; }
        public bool Selected { get; set; }
    }
}
