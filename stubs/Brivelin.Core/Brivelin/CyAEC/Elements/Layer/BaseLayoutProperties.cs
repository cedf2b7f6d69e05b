// Stand-in for the program's missing core framework.
using Brivelin.CyAEC.Elements;
using System;
using System.Collections.Generic;

namespace Brivelin.CyAEC.Elements.Layer
{
	public class BaseLayoutProperties : AECProperties
	{
		public virtual dynamic BaseObjectSubType { get; set; }

		/// <summary>The layers, from one side of the wall to the other.</summary>
		public List<BaseLayer> Layers { get; } = new List<BaseLayer>();
	}
}
