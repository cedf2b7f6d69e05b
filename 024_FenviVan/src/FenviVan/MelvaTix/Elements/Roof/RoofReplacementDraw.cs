using Brivelin.CyAEC;
using Brivelin.CyCore;
using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.Elements.Roof
{
	public class RoofReplacementDraw
	{
		public RoofReplacementDraw()
		{
		}

		public RoofReplacementDraw(BaseDormerShape baseDormerShape)
		{
		}

		public virtual void At(ViewMan2D viewMan, ViewAECProperties properties)
		{
		}

		public virtual void DrawOutline(ViewMan2D viewMan, ViewAECProperties viewProps)
		{
		}

		public virtual void DrawHatch(ViewMan2D viewMan, ViewAECProperties viewProps)
		{
		}

		public RoofReplacementDraw(BaseRoofShape baseRoofShape)
		{
		}
	}
}
