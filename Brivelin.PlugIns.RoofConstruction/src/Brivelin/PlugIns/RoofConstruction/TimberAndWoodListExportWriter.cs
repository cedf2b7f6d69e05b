/*
 * Holds the nested result of a timber list export. Each story groups parts, each part groups
 * materials, and each material holds beam rows plus running sums of length, surface and volume.
 * Sorting runs from a part down to its materials, where beams are ordered by name without regard
 * to case.
 */
using System;
using System.Collections.Generic;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyCore.Export;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Interop;

using Brivelin.CyUtil;
using Brivelin.CyNcStruct;
using Brivelin.CyNcStruct.PartsList;

using DormerShapeTools;

namespace Brivelin.PlugIns.RoofConstruction
{


    public class WoodenListStory
    {
        public string name = "";      

        public List<WoodenListPart> parts = new List<WoodenListPart>();

        public WoodenListStory(string name) { this.name = name; }
       
    }


    public class WoodenListPart
    {
       
        public string name = "";
        public string story="";

       
        public List<WoodenListMaterial> materials = new List<WoodenListMaterial>();

        public WoodenListPart(string name, string story) { this.name = name; this.story = story; }


        public void SortWooden()
        {
            foreach (var m in materials)
            {
                m.SortWooden();
            }
        }
    }

    public class WoodenListMaterial
    {
        public string name = "";
        
        /// <summary>
        /// These stay zero until totals are added over all beams of the material; nothing in this
        /// class resets them.
        /// </summary>
        public double sumLen = 0;
        public double sumSur = 0;
        public double sumVol = 0;

        public List<WoodenListBeam> beams = new List<WoodenListBeam>();

        public WoodenListMaterial(string name) { this.name = name; }

        public void SortWooden()
        {
            BeamNameComparer beamsor = new BeamNameComparer();
            beams.Sort(beamsor);
        }
    }


    public class WoodenListBeam
    {
        public string name = "";
        
        /// <summary>
        /// One-based index of the beam within its material after sorting; count is how many equal
        /// pieces the row stands for.
        /// </summary>
        public int position = 0;
        public int count = 0;
        public double width = 0;
        public double thickness = 0;
        public double length = 0;
        public double totalLen = 0;
        public double surface = 0;
        public double volume = 0;

        public WoodenListBeam(string name) { this.name = name; }
    }   

}

namespace DormerShapeTools
{
    internal class BeamNameComparer : IComparer<Brivelin.PlugIns.RoofConstruction.WoodenListBeam>
        {
            public int Compare(Brivelin.PlugIns.RoofConstruction.WoodenListBeam a, Brivelin.PlugIns.RoofConstruction.WoodenListBeam b)
            {
                // The third argument makes the comparison ignore case, so names that differ only
                // in case sort as equal.
                return string.Compare(a.name, b.name, true);  
            }
        }
}
