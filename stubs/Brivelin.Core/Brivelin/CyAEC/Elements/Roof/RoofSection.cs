// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;

namespace Brivelin.CyAEC.Elements.Roof
{
	public class RoofSection
	{
		public virtual dynamic ReferenceEdge { get; set; }

		public virtual void SetParents()
		{
		}

		public virtual dynamic WallInfo { get; set; }
	}
}
