/*
 * Event data for a carousel item click: it carries the index of the clicked item, which is fixed
 * when the object is made, and the item's name, which handlers can change.
 */
using System;

namespace Brivelin.CyGUI.Controls
{
    public class CarouselItemClickedEventArgs : EventArgs
    {
        private readonly int m_index;
        private string m_itemName;
        public CarouselItemClickedEventArgs(int index, string itemName)
        {
            this.m_index = index;
            this.m_itemName = itemName;
        }
        /// <summary>
        /// Unlike Index, this property has a setter, so any code that holds the object can replace
        /// the name.
        /// </summary>
        public string ItemName
        {
            get
            {
                return this.m_itemName;
            }
            set
            {
                this.m_itemName = value;
            }
        }
        public int Index
        {
            get 
            {
                return this.m_index; 
            }
        }
    }
}
