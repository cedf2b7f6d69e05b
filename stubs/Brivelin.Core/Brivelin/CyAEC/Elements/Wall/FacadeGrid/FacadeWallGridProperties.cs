// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyAEC.Elements;

namespace Brivelin.CyAEC.Elements.Wall.FacadeGrid
{
    /// <summary>The grid (posts and transoms) of a facade wall.</summary>
    [Serializable]
    public class FacadeWallGridProperties : AECProperties
    {
    public FacadeWallGridProperties()
        {
        }

        public FacadeWallGridProperties(Type objectType, int objectSubType) : base(objectType, objectSubType)
        {
        }

    /// <summary>The colour of the grid's cells (panels).</summary>
    public virtual System.Drawing.Color CellColor { get; set; }
    }
}
