// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Brivelin.CyCore;
using Brivelin.CyMath;

namespace Brivelin.CyAEC.Elements.Terrain
{
    /// <summary>A bank along a line: the terrain rises to its height on the line, falling to 0 at half its width beside it.</summary>
    [Serializable]
    public class TerrainFormBank : BaseTerrainShaper
    {
        public TerrainFormBank(Document document, TerrainFormBankProperties props) : base(document, props)
        {
        }

        protected TerrainFormBank(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        public TerrainFormBankProperties Props
        {
            get { return (TerrainFormBankProperties)ShaperProps; }
        }

        public override double HeightAt(Vector2 point)
        {
            var a = Props.Line.p1; var b = Props.Line.p2;
            double lx = b.x - a.x, ly = b.y - a.y, len2 = lx * lx + ly * ly;
            double t = len2 > 0 ? Math.Max(0, Math.Min(1, ((point.x - a.x) * lx + (point.y - a.y) * ly) / len2)) : 0;
            double dist = Math.Sqrt(Math.Pow(point.x - a.x - t * lx, 2) + Math.Pow(point.y - a.y - t * ly, 2));
            if (dist > Props.Width / 2 + 1e-9)
                return double.NaN;
            return Props.Height * (1 - dist / (Props.Width / 2));
        }

        public override List<Vertex3> HeightPoints
        {
            get
            {
                // Along the line at its full height, and beside it (half the width off) at 0.
                var a = Props.Line.p1; var b = Props.Line.p2;
                double len = Math.Sqrt((b.x - a.x) * (b.x - a.x) + (b.y - a.y) * (b.y - a.y));
                var points = new List<Vertex3>();
                if (len == 0)
                    return points;
                double nx = -(b.y - a.y) / len * Props.Width / 2, ny = (b.x - a.x) / len * Props.Width / 2;
                foreach (Vector2 p in new[] { a, b })
                {
                    points.Add(new Vertex3(new Vector3(p.x, p.y, HeightAt(p))));
                    points.Add(new Vertex3(new Vector3(p.x + nx, p.y + ny, 0)));
                    points.Add(new Vertex3(new Vector3(p.x - nx, p.y - ny, 0)));
                }
                return points;
            }
        }
    }
}
