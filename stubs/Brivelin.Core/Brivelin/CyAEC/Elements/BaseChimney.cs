// Stand-in for the program's missing core framework.
using Brivelin.CyCore;
using System;
using System.Collections.Generic;

namespace Brivelin.CyAEC.Elements
{
	public class BaseChimney : AECElement
	{
		/// <summary>Which area of a chimney is measured.</summary>
		public enum AreaType
		{
			Outside,
			Inside
		}

		public virtual double Width { get; set; }

		public virtual double Depth { get; set; }

		/// <summary>The chimney's properties objects.</summary>
		public virtual List<BaseProperties> Properties { get; set; } = new List<BaseProperties>();
	}
}
