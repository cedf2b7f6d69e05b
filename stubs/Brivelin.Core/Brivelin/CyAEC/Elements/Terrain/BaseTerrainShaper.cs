// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;

namespace Brivelin.CyAEC.Elements.Terrain
{
    /// <summary>A form that shapes the terrain (hill, hollow, slope ...): it sets the height of the terrain at the points it covers.</summary>
    [Serializable]
    public class BaseTerrainShaper : BaseObject
    {
        public BaseTerrainShaper()
        {
        }

        public BaseTerrainShaper(Document document) : base(document)
        {
        }

        /// <summary>A form with a copy of the properties (the tools' properties stay theirs).</summary>
        protected BaseTerrainShaper(Document document, BaseTerrainShaperProperties props) : base(document)
        {
            var own = (BaseTerrainShaperProperties)Activator.CreateInstance(props.GetType(), true);
            props.CopyValuesTo(own);
            own.Parent = this;
            objectProps.Add(own);
        }

        protected BaseTerrainShaper(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        public BaseTerrainShaperProperties ShaperProps
        {
            get { return (BaseTerrainShaperProperties)objectProps.GetTypedObject(typeof(BaseTerrainShaperProperties)); }
        }

        public BTerrain.TerrainOp CombineMode
        {
            get { return ShaperProps.CombineMode; }
        }

        /// <summary>The height the form gives the terrain at a plan point; NaN outside the form.</summary>
        public virtual double HeightAt(Vector2 point)
        {
            return double.NaN;
        }

        /// <summary>The points of the form's outline and inside, at the heights the form gives them.</summary>
        public virtual List<Vertex3> HeightPoints
        {
            get { return new List<Vertex3>(); }
        }

        /// <summary>Height points on a grid of n x n over the rectangle, at the form's heights.</summary>
        protected List<Vertex3> GridPoints(Brivelin.CyMath.Geo2D.Rect2 rect, int n)
        {
            var points = new List<Vertex3>();
            for (int i = 0; i < n; i++)
                for (int j = 0; j < n; j++)
                {
                    var p = new Vector2(rect.origin.x + rect.width * i / (n - 1), rect.origin.y + rect.height * j / (n - 1));
                    points.Add(new Vertex3(new Vector3(p.x, p.y, HeightAt(p))));
                }
            return points;
        }

        /// <summary>Whether the point lies in the rectangle; u and v are its place across the width and height (0 to 1).</summary>
        protected static bool InRect(Rect2 rect, Vector2 point, out double u, out double v)
        {
            u = rect.width > 0 ? (point.x - rect.origin.x) / rect.width : -1;
            v = rect.height > 0 ? (point.y - rect.origin.y) / rect.height : -1;
            return u >= -1e-9 && u <= 1 + 1e-9 && v >= -1e-9 && v <= 1 + 1e-9;
        }

        /// <summary>A sine bump over the rectangle: 1 in the middle, 0 at the edges; NaN outside.</summary>
        protected static double Bump(Rect2 rect, Vector2 point)
        {
            double u, v;
            return InRect(rect, point, out u, out v) ? Math.Sin(Math.PI * u) * Math.Sin(Math.PI * v) : double.NaN;
        }

        /// <summary>A band along the line: 1 on the line, falling to 0 at half the width beside it; NaN beyond.</summary>
        protected static double Band(Line2 line, double width, Vector2 point)
        {
            Vector2 a = line.p1, b = line.p2;
            double lx = b.x - a.x, ly = b.y - a.y, len2 = lx * lx + ly * ly;
            double t = len2 > 0 ? Math.Max(0, Math.Min(1, ((point.x - a.x) * lx + (point.y - a.y) * ly) / len2)) : 0;
            double dist = Math.Sqrt(Math.Pow(point.x - a.x - t * lx, 2) + Math.Pow(point.y - a.y - t * ly, 2));
            return dist > width / 2 + 1e-9 ? double.NaN : 1 - dist / (width / 2);
        }

        /// <summary>Height points of a band: along the line at the form's height, and beside it (half the width off) at 0.</summary>
        protected List<Vertex3> BandPoints(Line2 line, double width)
        {
            Vector2 a = line.p1, b = line.p2;
            double len = Math.Sqrt((b.x - a.x) * (b.x - a.x) + (b.y - a.y) * (b.y - a.y));
            var points = new List<Vertex3>();
            if (len == 0)
                return points;
            double nx = -(b.y - a.y) / len * width / 2, ny = (b.x - a.x) / len * width / 2;
            foreach (Vector2 p in new[] { a, b })
            {
                points.Add(new Vertex3(new Vector3(p.x, p.y, HeightAt(p))));
                points.Add(new Vertex3(new Vector3(p.x + nx, p.y + ny, 0)));
                points.Add(new Vertex3(new Vector3(p.x - nx, p.y - ny, 0)));
            }
            return points;
        }

        /// <summary>The element's properties pages over a copy of its properties; OK takes the copy back.</summary>
        public override DialogResult ShowDialog(IWin32Window owner)
        {
            return TerrainDialogs.ShowPages(this);
        }
    }
}
