// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyMath.Geo3D;
using System.Collections.Generic;

namespace Brivelin.CyAEC.Elements.Roof
{
	public class RoofSection
	{
		public virtual Line3 ReferenceEdge { get; set; }

		public virtual void SetParents()
		{
		}

		public virtual dynamic WallInfo { get; set; }

		/// <summary>The creases (roof faces) of the section, eaves side first.</summary>
		public virtual dynamic RoofCreases { get; set; }
	}
}
