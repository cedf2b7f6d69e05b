// Stand-in for the program's missing core framework.
using Brivelin.CyAEC.Elements.Layer;
using System;
using System.Collections.Generic;

namespace Brivelin.CyAEC.Elements
{
	public class BaseWall : AECElement
	{
		public virtual BaseLayoutProperties LayoutProps { get; set; }

		public virtual dynamic CenterLine { get; set; }

		public virtual dynamic Props { get; set; }

		public virtual dynamic Height { get; set; }

		public virtual double Thickness { get; set; }

		/// <summary>The wall's two faces, from its centre line and thickness (none without a centre line).</summary>
		public System.Collections.Generic.Dictionary<Wall.WallSideType, Wall.WallSide> WallSides
		{
			get
			{
				var sides = new System.Collections.Generic.Dictionary<Wall.WallSideType, Wall.WallSide>();
				Brivelin.CyMath.Geo3D.Line3 center = CenterLine as Brivelin.CyMath.Geo3D.Line3;
				if (center != null)
				{
					sides[Wall.WallSideType.Inside] = new Wall.WallSide(center, Thickness, Wall.WallSideType.Inside);
					sides[Wall.WallSideType.Outside] = new Wall.WallSide(center, Thickness, Wall.WallSideType.Outside);
				}
				return sides;
			}
		}
	}
}
