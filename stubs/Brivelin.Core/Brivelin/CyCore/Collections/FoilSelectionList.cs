// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;

namespace Brivelin.CyCore.Collections
{
    /// <summary>Foils, each selected or not.</summary>
    [Serializable]
    public class FoilSelectionList : List<BFoil>
    {
        private readonly HashSet<BFoil> m_deselected = new HashSet<BFoil>();

        public FoilSelectionList()
        {
        }

        public FoilSelectionList(FoilSelectionList source) : base(source)
        {
            m_deselected.UnionWith(source.m_deselected);
        }

        public void SetSelected(BFoil foil, bool selected)
        {
            if (selected)
                m_deselected.Remove(foil);
            else
                m_deselected.Add(foil);
        }

        /// <summary>Whether the foil is in the list and selected.</summary>
        public bool IsSelected(BFoil foil)
        {
            return Contains(foil) && !m_deselected.Contains(foil);
        }
    }
}
