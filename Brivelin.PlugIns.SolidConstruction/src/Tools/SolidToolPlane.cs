using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.SolidConstruction;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;

namespace Brivelin.PlugIns.SolidConstruction.Tools
{
    //*****************************************************************************
    /// <summary>
    /// Tool to place a subtraction plane: a vertical plane through two points, or the plane through
    /// three points. Solids are cut away on the side the plane's normal points to.
    /// </summary>
    public class SolidToolPlane : ToolPointsBase
    {
        readonly BasePropertiesCollList properties;

        readonly bool vertical;

        public SolidToolPlane(Document doc, BFoil foil, bool vertical)
            : base(doc, foil, SolidConstruction.GetGeneralPrimitiveName(PrimitiveType.Plane), null, ExclusiveMode.None, vertical ? 2 : 3)
        {
            this.RestrictToWorkingPlane = false;
            this.vertical = vertical;
            this.properties = Application.BaseProps.FindBasePropertiesList(typeof(BaseSolidSubtraction), (int)PrimitiveType.Plane);
            if (this.properties.Count == 0)
                this.properties.Add(new SolidSubtractionProperties(PrimitiveType.Plane));
            CreateDefaultCursor(true);
        }

        public override BasePropertiesCollList Properties
        {
            get { return this.properties; }
        }

        protected override Tool.Result TransferPoint(Vector3 point)
        {
            if (base.TransferPoint(point) != Tool.Result.Finish)
                return Tool.Result.Continue;

            Plane plane = CreatePlane(this.Points, this.vertical);
            if (plane == null)
                return Tool.Result.Error;
            Insert(plane);
            return Tool.Result.Finish;
        }

        /// <summary>A plane chosen on top of the tool (the "by choice" how-tool) is the subtraction plane.</summary>
        public override void OnDataReceived(Tool.Result result)
        {
            Plane plane = this.resultingObject as Plane;
            if (plane != null)
                Insert(plane);
            base.OnDataReceived(result);
        }

        private void Insert(Plane plane)
        {
            BaseSolidSubtraction planeElement = new BaseSolidSubtraction(this.document, this.properties);
            planeElement.Transform(plane.CreateMatrix());
            planeElement.ConstructSolidGeometry();
            this.document.Insert(planeElement, this.foil, this.undoText);
        }

        /// <summary>
        /// The vertical plane through the first two points, or the plane through the first three; null when
        /// the points do not span one.
        /// </summary>
        internal static Plane CreatePlane(System.Collections.Generic.IList<Vector3> points, bool vertical)
        {
            Vector3 normal = vertical
                ? Vector3.CrossProduct(points[1] - points[0], Vector3.unitZ)
                : Vector3.CrossProduct(points[1] - points[0], points[2] - points[0]);
            if (normal.NearEqual(Vector3.zeroVector))
                return null;
            return new Plane(normal, points[0]);
        }
    }
}
