// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyAEC.Elements.Roof
{
	/// <summary>A crease's rafters: their section, spacing and cuts at the eaves.</summary>
	[Serializable]
	public class RafterProperties : ICloneable
	{
		public eRafterCutType CutType1 { get; set; } = eRafterCutType.Plumb;

		public eRafterCutType CutType2 { get; set; } = eRafterCutType.None;

		public double CutAngle1 { get; set; }

		public double CutAngle2 { get; set; }

		public double HeadDistance { get; set; }

		/// <summary>The rafter's width.</summary>
		public double Width { get; set; } = 0.1;

		/// <summary>The largest distance between two rafters' axes.</summary>
		public double MaxDistance { get; set; } = 0.8;

		/// <summary>The rafter's height (depth of its section).</summary>
		public double Height { get; set; } = 0.2;

		public object Tag { get; set; }

		public object Clone()
		{
			return MemberwiseClone();
		}
	}
}
