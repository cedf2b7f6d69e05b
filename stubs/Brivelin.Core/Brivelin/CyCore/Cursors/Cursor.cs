// Stand-in for the program's missing core framework.
using System.Collections.Generic;
using System.Drawing;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyVisu.Public;

namespace Brivelin.CyCore.Cursors
{
    /// <summary>
    /// The cursor a tool shows in the views: its 3D lines and an optional 3D object. Drawing them
    /// needs the renderer; the stand-in keeps them for whoever asks.
    /// </summary>
    public class Cursor
    {
        private readonly List<Line3> lines3D = new List<Line3>();
        protected ISceneNode visuObject;

        public Cursor(Tool tool)
        {
            Tool = tool;
        }

        public Tool Tool { get; private set; }

        public List<Line3> Lines3D
        {
            get { return lines3D; }
        }

        /// <summary>The 3D object of the cursor.</summary>
        public ISceneNode Cursor3D
        {
            get { return visuObject; }
            set { visuObject = value; }
        }

        public void Lines3DAddLine(Line3 line)
        {
            lines3D.Add(line);
        }

        /// <summary>Adds the edges of the polygon, closed when the polygon is.</summary>
        public void Lines3DAddPoly(Poly3 poly)
        {
            int count = poly.Points.Count;
            int edges = poly.Closed ? count : count - 1;
            for (int i = 0; i < edges; i++)
                lines3D.Add(new Line3(poly.Points[i], poly.Points[(i + 1) % count]));
        }

        public virtual void Draw(Graphics graphics, IViewMapGeo viewMap, Vector3 point)
        {
        }

        public virtual void Draw3D(IViewMapGeo viewMap, Vector3 point)
        {
        }

        public virtual void Clear3D(IViewMapGeo viewMap)
        {
        }
    }
}
