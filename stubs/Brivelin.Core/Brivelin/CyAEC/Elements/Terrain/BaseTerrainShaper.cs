// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyMath;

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

        /// <summary>The element's properties pages over a copy of its properties; OK takes the copy back.</summary>
        public override DialogResult ShowDialog(IWin32Window owner)
        {
            return TerrainDialogs.ShowPages(this);
        }
    }
}
