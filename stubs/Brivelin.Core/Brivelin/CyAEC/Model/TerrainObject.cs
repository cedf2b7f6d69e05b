// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Brivelin.CyAEC.Elements.Terrain;
using Brivelin.CyCore;
using Brivelin.CyMath;

namespace Brivelin.CyAEC.Model
{
    /// <summary>
    /// The terrain element, cut by the stories that reach into it: a height field over the terrain foil. Its height at a
    /// point is the last form's there (forms inserted later win), else that of the height points (weighted by inverse
    /// squared distance), else 0.
    /// </summary>
    [Serializable]
    public class TerrainObject : BaseTerrain
    {
        private int m_lockCount;

        public TerrainObject(Document document, BFoil foil) : base(document)
        {
            Parent = foil;
        }

        protected TerrainObject(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        /// <summary>True while updates are held back (a batch of height points goes in).</summary>
        public bool IsUpdateLocked
        {
            get { return m_lockCount > 0; }
        }

        public void LockUpdate()
        {
            m_lockCount++;
        }

        public void UnlockUpdate()
        {
            if (m_lockCount > 0)
                m_lockCount--;
        }

        /// <summary>Rebuilds the terrain's solid; that needs the solid kernel, so the stand-in keeps it as it is.</summary>
        public void Rebuild(bool redraw)
        {
        }

        /// <summary>The height of the terrain at a plan point.</summary>
        public double HeightAt(Vector2 point)
        {
            var objects = Foil != null ? Foil.BaseObjectList : new BaseObjectList(this);
            for (int i = objects.Count - 1; i >= 0; i--)
            {
                var shaper = objects[i] as BaseTerrainShaper;
                if (shaper != null && shaper.CombineMode == BTerrain.TerrainOp.Shaper)
                {
                    double h = shaper.HeightAt(point);
                    if (!double.IsNaN(h))
                        return h;
                }
            }
            double sum = 0, weights = 0;
            foreach (IBaseObject baseObject in objects)
            {
                var heightPoint = baseObject as TerrainFormHeightPoint;
                if (heightPoint == null)
                    continue;
                Vector3 p = heightPoint.Props.Point;
                double d2 = (p.x - point.x) * (p.x - point.x) + (p.y - point.y) * (p.y - point.y);
                if (d2 < 1e-12)
                    return p.z;
                sum += p.z / d2;
                weights += 1 / d2;
            }
            return weights > 0 ? sum / weights : 0;
        }

        /// <summary>
        /// The volume between the terrain and the level over a plan polygon (positive above the level), summed over a
        /// grid of cells of the given size inside the polygon.
        /// </summary>
        public double VolumeAbove(Brivelin.CyMath.Geo2D.Poly2 outline, double level, double cell)
        {
            double minX = double.MaxValue, minY = double.MaxValue, maxX = double.MinValue, maxY = double.MinValue;
            foreach (Vector2 p in outline.Points)
            {
                minX = Math.Min(minX, p.x); minY = Math.Min(minY, p.y); maxX = Math.Max(maxX, p.x); maxY = Math.Max(maxY, p.y);
            }
            double volume = 0;
            for (double x = minX + cell / 2; x < maxX; x += cell)
                for (double y = minY + cell / 2; y < maxY; y += cell)
                {
                    var p = new Vector2(x, y);
                    if (outline.IsPointInside(p))
                        volume += (HeightAt(p) - level) * cell * cell;
                }
            return volume;
        }
    }
}
