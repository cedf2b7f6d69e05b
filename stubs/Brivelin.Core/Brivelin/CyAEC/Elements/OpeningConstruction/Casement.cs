// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyAEC.Elements.OpeningConstruction
{
    /// <summary>A casement of a window construction.</summary>
    public class Casement : ElementBase
    {
        /// <summary>The raster node at the casement's left bottom corner.</summary>
        public RasterNode NodeLeftBottom { get; set; } = new RasterNode(0, 0);

        /// <summary>The raster node at the casement's right top corner.</summary>
        public RasterNode NodeRightTop { get; set; } = new RasterNode(0, 0);


    public virtual dynamic CreateFrame { get; set; }

    public virtual dynamic CreateSolidOutlines(params object[] args)
    {
        return null;
    }

    public virtual dynamic Elements { get; set; }

    public virtual dynamic Filling { get; set; }

    public virtual dynamic CreateTypeSymbol(params object[] args)
    {
        return null;
    }
    }
}
