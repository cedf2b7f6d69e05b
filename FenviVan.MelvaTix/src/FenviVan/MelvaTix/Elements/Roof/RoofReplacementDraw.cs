using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyCore;
using Brivelin.CyCore.Hatchures;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyCore.V2D;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyRoof;
using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.Elements.Roof
{
	/// <summary>
	/// A roof's (or dormer's) replacement drawing in a plan view: its roof surfaces (not those of the dormers
	/// below it) as outlines with the view's roof surface line, and as hatches with its roof surface fill.
	/// </summary>
	public class RoofReplacementDraw
	{
		private readonly AECRoofElement roof;

		public RoofReplacementDraw()
		{
		}

		public RoofReplacementDraw(BaseDormerShape baseDormerShape)
		{
			roof = baseDormerShape;
		}

		/// <summary>Draws the outline and the hatch.</summary>
		public virtual void Draw(ViewMan2D viewMan, ViewAECProperties properties)
		{
			DrawOutline(viewMan, properties);
			DrawHatch(viewMan, properties);
		}

		public virtual void DrawOutline(ViewMan2D viewMan, ViewAECProperties viewProps)
		{
			foreach (CyRoofSurface surface in Surfaces())
				viewMan.InsertPoly3Ex(roof, new Poly3Ex(surface), viewProps.RoofSurfaceLineProps ?? new LineProperties(), new HatchFillProperties(), V2DObjectBehaviorFlags.eAll);
		}

		public virtual void DrawHatch(ViewMan2D viewMan, ViewAECProperties viewProps)
		{
			if (viewProps.RoofSurfaceFillProps == null)
				return;
			foreach (CyRoofSurface surface in Surfaces())
				viewMan.InsertPoly3Ex(roof, new Poly3Ex(surface), new LineProperties(), viewProps.RoofSurfaceFillProps, V2DObjectBehaviorFlags.eAll);
		}

		private IEnumerable<CyRoofSurface> Surfaces()
		{
			if (roof == null)
				yield break;
			foreach (BaseRoofSurface surface in roof.FindChildren(typeof(BaseRoofSurface), true, typeof(BaseDormer)))
			{
				if (surface.RoofSurface != null)
					yield return surface.RoofSurface;
			}
		}

		public RoofReplacementDraw(BaseRoofShape baseRoofShape)
		{
			roof = baseRoofShape;
		}
	}
}
