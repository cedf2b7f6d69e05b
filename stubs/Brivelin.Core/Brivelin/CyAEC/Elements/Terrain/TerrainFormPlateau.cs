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
            double u, v;
            return InRect(Props.Rect, point, out u, out v) ? Props.Height : double.NaN;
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
