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
	}
}
