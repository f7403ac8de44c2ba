/*
 * Marks a field with an integer parent value and a selection mode. Both can be set by a
 * constructor or changed later through the properties.
 */
using System;

namespace Selvolia
{
    [AttributeUsage(AttributeTargets.Field)]    
    public class EnumParentAttribute : Attribute
    {
        int parent;        
        eEnumParentSelectionMode selectionMode;

        /// <summary>
        /// With this constructor, SelectionMode keeps its default, which is the enum's zero value.
        /// </summary>
        public EnumParentAttribute(int _parent)
        {
            this.parent = _parent;
        }

        public EnumParentAttribute(int _parent, eEnumParentSelectionMode _selectionMod)
        {
            this.parent = _parent;
            this.selectionMode = _selectionMod;
        }
        
        public int Parent
        {
            get { return parent; }
            set { parent = value; }
        }

        public eEnumParentSelectionMode SelectionMode
        {
            get { return selectionMode; }
            set { selectionMode = value; }
        }
    }
}
