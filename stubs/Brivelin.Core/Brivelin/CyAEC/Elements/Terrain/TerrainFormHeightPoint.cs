// Stand-in for the program's missing core framework.
using System;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Brivelin.CyCore;

namespace Brivelin.CyAEC.Elements.Terrain
{
    /// <summary>A height point of the terrain: the terrain passes through it.</summary>
    [Serializable]
    public class TerrainFormHeightPoint : BaseObject
    {
        public TerrainFormHeightPoint(Document document, TerrainFormHeightPointProperties props) : base(document)
        {
            var own = (TerrainFormHeightPointProperties)props.Clone();
            own.Parent = this;
            objectProps.Add(own);
        }

        protected TerrainFormHeightPoint(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        public TerrainFormHeightPointProperties Props
        {
            get { return (TerrainFormHeightPointProperties)objectProps.GetTypedObject(typeof(TerrainFormHeightPointProperties)); }
        }

        /// <summary>The point's plan: its place (a click on it picks the point).</summary>
        public override Brivelin.CyMath.Geo2D.Poly2 GetPoly2D(ViewMan2D viewMan)
        {
            return new Brivelin.CyMath.Geo2D.Poly2(new[] { new Brivelin.CyMath.Vector2(Props.Point.x, Props.Point.y) });
        }

        /// <summary>The element's properties pages over a copy of its properties; OK takes the copy back.</summary>
        public override DialogResult ShowDialog(IWin32Window owner)
        {
            return TerrainDialogs.ShowPages(this);
        }
    }
}
