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
        private readonly BFoil m_foil;

        /// <summary>The terrain object lies among the document's foils; its elements go into its own foil.</summary>
        public TerrainObject(Document document, BFoil foil) : base(document)
        {
            m_foil = foil;
        }

        /// <summary>The terrain's foil: its forms, height points and elements lie in it.</summary>
        public override BFoil Foil
        {
            get { return m_foil; }
        }

        /// <summary>
        /// The terrain's body: its outline (the estate's, else the rectangle round its elements) from its depth (the
        /// registered terrain properties') up to the level 0; its volume is the kernel's.
        /// </summary>
        public override Brivelin.CyCore.Quantities.VolumeResult GetVolumeResult(object[] args)
        {
            var estate = System.Linq.Enumerable.FirstOrDefault(System.Linq.Enumerable.OfType<TerrainEstate>(m_foil.BaseObjectList));
            Brivelin.CyMath.Geo2D.Poly2 outline = estate != null ? estate.Outline : null;
            if (outline == null)
            {
                var box = new Brivelin.CyMath.Geo2D.BBox2();
                bool any = false;
                foreach (BaseTerrainElement element in System.Linq.Enumerable.OfType<BaseTerrainElement>(m_foil.BaseObjectList))
                    foreach (Vector2 p in element.Outline.Points)
                    {
                        box.Add(p);
                        any = true;
                    }
                if (!any)
                    return null;
                outline = new Brivelin.CyMath.Geo2D.Rect2(box.min.x, box.min.y, box.Width, box.Height).CreatePolygon();
            }
            var props = Application.BaseProps.FindBaseProperties(typeof(BaseTerrain), 0) as BaseTerrainProperties;
            double depth = props != null ? props.Depth : 2.0;
            var solid = new Brivelin.CySolid.Solid();
            solid.Sweep(new Brivelin.CyMath.Geo3D.Poly3(outline, -depth) { Closed = true }, new Vector3(0, 0, depth));
            return new Brivelin.CyCore.Quantities.VolumeResult(string.Format("{0:0.00} * {1:0.00}", outline.Area, depth), solid, new Brivelin.CySolid.Collections.SolidCollList());
        }

        protected TerrainObject(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        /// <summary>Holds back the terrain's updates while a batch of height points goes in.</summary>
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
    }
}
