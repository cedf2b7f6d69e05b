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

		public virtual int Width { get; set; }

		public virtual int Depth { get; set; }

		public virtual dynamic Transformation { get; set; }

		public virtual List<BaseProperties> Properties { get; set; }
	}
}
