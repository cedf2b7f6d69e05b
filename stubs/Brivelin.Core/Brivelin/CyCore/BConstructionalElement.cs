// Stand-in for the program's missing core framework.
using Brivelin.CyAEC.Elements;
using System;
using System.Collections.Generic;

namespace Brivelin.CyCore
{
	public class BConstructionalElement : AECElement
	{
		public virtual void ConstructSolidGeometry()
		{
		}

		/// <summary>Whether the views draw the element see-through.</summary>
		public bool TransparentVisualization { get; set; }
	}
}
