// Stand-in for the program's missing core framework.
using Brivelin.CyAEC.Elements.Layer;
using System;
using System.Collections.Generic;

namespace Brivelin.CyAEC.Elements
{
	public class BaseWall : AECElement
	{
		public BaseWall()
		{
		}

		/// <summary>A wall in the story along its centre line from start to end, with the properties of the list.</summary>
		public BaseWall(Brivelin.CyCore.Document doc, Brivelin.CyAEC.Model.BStory story, Brivelin.CyMath.Vector3 start, Brivelin.CyMath.Vector3 end,
			double startAngle, double endAngle, Brivelin.CyCore.Collections.BasePropertiesCollList properties) : base(doc)
		{
			CenterLine = new Brivelin.CyMath.Geo3D.Line3(start, end);
			foreach (Brivelin.CyCore.BaseProperties p in properties)
			{
				objectProps.Add(p);
				if (p is Brivelin.CyAEC.Elements.Wall.BaseWallProperties)
				{
					Props = p;
					Thickness = ((Brivelin.CyAEC.Elements.Wall.BaseWallProperties)p).Thickness;
				}
				if (p is BaseLayoutProperties)
					LayoutProps = (BaseLayoutProperties)p;
			}
		}
		public virtual BaseLayoutProperties LayoutProps { get; set; }

		public virtual dynamic CenterLine { get; set; }

		public virtual dynamic Props { get; set; }

		public virtual dynamic Height { get; set; }

		public virtual double Thickness { get; set; }
	}
}
