// Stand-in for the program's missing core framework.
using System;
using System.Windows.Forms;
using Brivelin.CyAEC.Elements.Stair;
using Brivelin.CyAEC.Elements.Stair.StairMath;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyMath;

namespace Brivelin.CyAEC.Elements
{
    /// <summary>
    /// A stair on a story, built from its properties. The stair is placed at the first point of its
    /// input polygon; its steps, handrails and opening need the stair engine.
    /// </summary>
    [Serializable]
    public class BaseStair : BaseObject, IDisposable
    {
        protected BaseStair(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }

        public BaseStair(Document document, BStory story, BaseStairProperties properties) : base(document)
        {
            Story = story;
            objectProps.Add(properties);
            if (properties.InputPolygon != null && properties.InputPolygon.Points.Count > 0)
                Transformation.Matrix = Matrix4.Translation(properties.InputPolygon.Points[0]);
        }

        public BStory Story { get; private set; }

        /// <summary>The stair's properties (among its properties).</summary>
        private BaseStairProperties StairProps
        {
            get { return objectProps.GetTypedObject(typeof(BaseStairProperties)) as BaseStairProperties; }
        }

        /// <summary>The stair's plan: a band of its width about its walking line (its input polygon, placed by the stair's transformation).</summary>
        public override Brivelin.CyMath.Geo2D.Poly2 GetPoly2D(ViewMan2D viewMan)
        {
            BaseStairProperties props = StairProps;
            if (props == null || props.InputPolygon == null || props.InputPolygon.Points.Count < 2)
                return null;
            var line = new System.Collections.Generic.List<Vector2>();
            foreach (Vector3 point in props.InputPolygon.Points)
            {
                Vector3 placed = point - props.InputPolygon.Points[0];
                placed.Transform(Transformation.Matrix);
                line.Add(new Vector2(placed));
            }
            var band = new System.Collections.Generic.List<Vector2>();
            for (int i = 0; i < line.Count; i++)
            {
                Vector2 side = (line[Math.Min(i + 1, line.Count - 1)] - line[Math.Max(i - 1, 0)]).Normalized().Perpendiculared() * (props.StairWidth / 2);
                band.Insert(i, line[i] + side);
                band.Insert(i + 1, line[i] - side);
            }
            return new Brivelin.CyMath.Geo2D.Poly2(band) { Closed = true };
        }

        /// <summary>The stair model of the properties (the walking line and the steps).</summary>
        public static StaircaseBase NewStairModel(BaseStairProperties properties)
        {
            return new StaircaseBase(properties);
        }

        /// <summary>The properties dialog of the stair, with the pages the plug-ins add.</summary>
        public override DialogResult ShowDialog(IWin32Window owner)
        {
            return PropertiesDialog.ShowPages(owner, StairProps, Name);
        }

        /// <summary>Cuts the stair's opening into the ceiling above; that needs the ceiling's solid, which the stand-in has not.</summary>
        public void CreateAndInsertAperture()
        {
        }

        /// <summary>Frees what the renderer and the solid kernel hold for the stair: the stand-in holds nothing there.</summary>
        public void Dispose()
        {
        }
    }
}
