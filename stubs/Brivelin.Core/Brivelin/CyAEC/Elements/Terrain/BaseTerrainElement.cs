// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Brivelin.CyCore;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;

namespace Brivelin.CyAEC.Elements.Terrain
{
    /// <summary>
    /// An element laid into the terrain (bed, path, water ...): an area over its outline, or along its middle line at its
    /// width, raised by its height above the ground and dug its depth below it.
    /// </summary>
    [Serializable]
    public class BaseTerrainElement : BaseObject, ITerrainAreaAndVolumeProvider
    {
        public BaseTerrainElement()
        {
        }

        public BaseTerrainElement(Document document) : base(document)
        {
        }

        /// <summary>An element with a copy of the properties (the tools' properties stay theirs).</summary>
        protected BaseTerrainElement(Document document, BaseTerrainElementProperties props) : base(document)
        {
            var own = (BaseTerrainElementProperties)props.Clone();
            props.CopyValuesTo(own);
            own.Parent = this;
            objectProps.Add(own);
        }

        protected BaseTerrainElement(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        public BaseTerrainElementProperties ElementProps
        {
            get { return (BaseTerrainElementProperties)objectProps.GetTypedObject(typeof(BaseTerrainElementProperties)); }
        }

        /// <summary>True where the element lies along its middle line (paths, rivers) rather than inside its outline.</summary>
        protected virtual bool IsAlongLine
        {
            get { return false; }
        }

        /// <summary>The element's plan outline: the polygon, or the band of its width around the middle line.</summary>
        public Poly2 Outline
        {
            get
            {
                var points = new List<Vector2>();
                List<Vector3> line = ElementProps.Poly.Points;
                if (!IsAlongLine)
                {
                    foreach (Vector3 p in line)
                        points.Add(new Vector2(p.x, p.y));
                    return new Poly2(points);
                }
                var left = new List<Vector2>();
                var right = new List<Vector2>();
                double half = ElementProps.Width / 2;
                for (int i = 0; i < line.Count; i++)
                {
                    // The normal at a point: of the segment before and after it, averaged.
                    Vector3 a = line[Math.Max(0, i - 1)], b = line[Math.Min(line.Count - 1, i + 1)];
                    double dx = b.x - a.x, dy = b.y - a.y, len = Math.Sqrt(dx * dx + dy * dy);
                    if (len == 0)
                        continue;
                    left.Add(new Vector2(line[i].x - dy / len * half, line[i].y + dx / len * half));
                    right.Add(new Vector2(line[i].x + dy / len * half, line[i].y - dx / len * half));
                }
                right.Reverse();
                points.AddRange(left);
                points.AddRange(right);
                return new Poly2(points);
            }
        }

        /// <summary>The element's plan: its outline, closed (a click inside it picks the element).</summary>
        public override Poly2 GetPoly2D(ViewMan2D viewMan)
        {
            Poly2 outline = Outline;
            outline.Closed = true;
            return outline;
        }

        /// <summary>The element's plan area.</summary>
        public double Area
        {
            get { return Math.Abs(Outline.Area); }
        }

        public double VolumeAboveGround
        {
            get { return Area * ElementProps.Height; }
        }

        public double VolumeBelowGround
        {
            get { return Area * ElementProps.HeightBelowGround; }
        }

        /// <summary>The element's body: its outline from its depth below the ground up to its height (the ground taken at the level 0).</summary>
        public List<CySolid.Solid> Solids
        {
            get
            {
                var solid = new CySolid.Solid();
                double bottom = -ElementProps.HeightBelowGround;
                solid.Sweep(new CyMath.Geo3D.Poly3(Outline, bottom) { Closed = true }, new Vector3(0, 0, ElementProps.Height - bottom));
                return new List<CySolid.Solid> { solid };
            }
        }

        /// <summary>What the element digs out of the terrain: its outline from its depth below the ground up to the level 0.</summary>
        public CySolid.Solid ExcavationSolid
        {
            get
            {
                var solid = new CySolid.Solid();
                double depth = ElementProps.HeightBelowGround;
                solid.Sweep(new CyMath.Geo3D.Poly3(Outline, -depth) { Closed = true }, new Vector3(0, 0, depth));
                return solid;
            }
        }

        /// <summary>The element's properties pages over a copy of its properties; OK takes the copy back.</summary>
        public override DialogResult ShowDialog(IWin32Window owner)
        {
            return TerrainDialogs.ShowPages(this);
        }
    }
}
