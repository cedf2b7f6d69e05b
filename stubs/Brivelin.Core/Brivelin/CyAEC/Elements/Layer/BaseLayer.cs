// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyAEC.Elements.Layer
{
    /// <summary>One layer of a layout (name, width, whether it bears load).</summary>
    public class BaseLayer
    {
        public virtual string Name { get; set; }

        public virtual double Width { get; set; }

        public virtual bool LoadBearing { get; set; }

        /// <summary>A separator layer closes a group of layers.</summary>
        public virtual bool Separator { get; set; }
    }
}
