// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyVisu.Public;

namespace Brivelin.CyAEC.Elements
{
    /// <summary>A panel laid on a roof crease (roof panels, solar modules).</summary>
    public class BaseRoofPanel : AECRoofElement
    {
        public virtual void OnParentChanged()
        {
        }

        public virtual dynamic ParentRoofCrease { get; set; }

        /// <summary>
        /// The roof panel description a catalogue 3D object carries in its data chunks. The chunk is
        /// written by the catalogue's tools, whose format is not part of the program; objects without
        /// it (all the program's own) give null, and the callers keep their panel's values.
        /// </summary>
        public static BaseRoofPanelContour ReadRoofPanelChunkFromSceneNode(ISceneNode sceneNode)
        {
            return null;
        }
    }
}
