// Stand-in for the program's missing core framework.
using Brivelin.CyMath;
using Brivelin.CyAEC.Elements;
using Brivelin.CyCore.Hatchures;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyAEC.Elements.Roof;
namespace Brivelin.CyCore
{
    /// <summary>A plan (2D) view manager.</summary>
    public class ViewMan2D : ViewMan
    {
        public ViewMan2D(Document document) : base(document)
        {
        }

        /// <summary>The view maps that show this view manager (the stand-in has at most one).</summary>
        public System.Collections.IEnumerator GetEnumerator()
        {
            if (ViewMap != null)
                yield return ViewMap;
        }

        /// <summary>Drawing scale denominator (100 for 1:100).</summary>
        public double Scale { get; set; } = 100;

		public virtual void InsertPoly3Ex(AECRoofSurface baseRoofSurface, Poly3Ex poly3Ex, LineProperties lineProps, HatchFillProperties fillProps, object value)
		{
		}

		public virtual void InsertLineSegment(AECElement baseBeamArea, Vector3 vector3, Vector3 vector32, LineProperties prop, object value)
		{
		}

		public virtual dynamic ViewVisibilities { get; set; }

		public virtual void InsertPoly3Ex(BaseDormer baseDormerShape, Poly3Ex poly3Ex, LineProperties lineProperties, HatchFillProperties hatchFillProperties, dynamic tRANSPARENT)
		{
		}

		public virtual void InsertPoly3Ex(AECElement baseBeamArea, Poly3Ex outlinePoly, LineProperties lineProperties, HatchFillProperties hatchFillProperties, dynamic dynamic)
		{
		}

		public virtual void InsertPoly3Ex(BaseRoof baseRoofShape, Poly3Ex poly3Ex, LineProperties lineProperties, HatchFillProperties hatchFillProperties, dynamic eAll)
		{
		}
	}
}
