// Stand-in for the program's missing core framework.
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo3D;

namespace Brivelin.CyAEC.Elements
{
	/// <summary>The faces of an upright box (supports, chimneys) as polygons, for their area results.</summary>
	internal static class BoxFaces
	{
		/// <summary>The cross section: a width by depth rectangle.</summary>
		internal static Poly3ExList CrossSection(double width, double depth)
		{
			var faces = new Poly3ExList();
			faces.Add(new Poly3Ex(new Poly3(new[] { new Vector3(0, 0, 0), new Vector3(width, 0, 0), new Vector3(width, depth, 0), new Vector3(0, depth, 0) })));
			return faces;
		}

		/// <summary>The plan of the box standing centred at the position: a width by depth rectangle; null without a position or size.</summary>
		internal static Brivelin.CyMath.Geo2D.Poly2 Plan(Vector3 position, double width, double depth)
		{
			if (position == null || width <= 0 || depth <= 0)
				return null;
			Brivelin.CyMath.Geo2D.Poly2 plan = Brivelin.CyMath.Geo2D.Poly2.CreateShapeRectangular(width, depth);
			plan.Translate(position.x - width / 2, position.y - depth / 2);
			plan.Closed = true;
			return plan;
		}

		/// <summary>The four upright sides.</summary>
		internal static Poly3ExList Sides(double width, double depth, double height)
		{
			var faces = new Poly3ExList();
			foreach (double side in new[] { width, depth, width, depth })
				faces.Add(new Poly3Ex(new Poly3(new[] { new Vector3(0, 0, 0), new Vector3(side, 0, 0), new Vector3(side, 0, height), new Vector3(0, 0, height) })));
			return faces;
		}
	}
}
