// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Brivelin.CyCore;
using Brivelin.CyMath;

namespace Brivelin.CyAEC.Elements.Terrain
{
    /// <summary>A plateau: the rectangle lies flat at its height.</summary>
    [Serializable]
    public class TerrainFormPlateau : BaseTerrainShaper
    {
        public TerrainFormPlateau(Document document, TerrainFormPlateauProperties props) : base(document, props)
        {
        }

        protected TerrainFormPlateau(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        public TerrainFormPlateauProperties Props
        {
            get { return (TerrainFormPlateauProperties)ShaperProps; }
        }

        public override double HeightAt(Vector2 point)
        {
            var r = Props.Rect;
            double u = r.width > 0 ? (point.x - r.origin.x) / r.width : -1, v = r.height > 0 ? (point.y - r.origin.y) / r.height : -1;
            if (u < -1e-9 || u > 1 + 1e-9 || v < -1e-9 || v > 1 + 1e-9)
                return double.NaN;
            return Props.Height;
        }

        public override List<Vertex3> HeightPoints
        {
            get
            {
                return GridPoints(Props.Rect, 3);
            }
        }
    }
}
