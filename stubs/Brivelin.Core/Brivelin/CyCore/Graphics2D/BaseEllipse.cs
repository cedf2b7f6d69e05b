// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyMath.Geo3D;

namespace Brivelin.CyCore.Graphics2D
{
    /// <summary>A 2D ellipse.</summary>
    [Serializable]
    public class BaseEllipse : Base2DObject
    {
        public BaseEllipse(Document document, bool viewSpecific, Ellipse3 ellipse, Filled2DProperties properties, bool copyProperties)
            : base(document, viewSpecific, properties, copyProperties)
        {
            Ellipse = ellipse;
        }

        public Ellipse3 Ellipse { get; set; }

        /// <summary>The object's own properties.</summary>
        public new Filled2DProperties Props2D
        {
            get { return (Filled2DProperties)base.Props2D; }
        }
    }
}
