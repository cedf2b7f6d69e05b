// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyAEC.Elements.Roof
{
	/// <summary>The cuts of a crease's rafters at the eaves.</summary>
	[Serializable]
	public class RafterProperties : ICloneable
	{
		public eRafterCutType CutType1 { get; set; } = eRafterCutType.Plumb;

		public eRafterCutType CutType2 { get; set; } = eRafterCutType.None;

		public double CutAngle1 { get; set; }

		public double CutAngle2 { get; set; }

		public double HeadDistance { get; set; }

		/// <summary>The rafter's height (depth of its section).</summary>
		public double Height { get; set; } = 0.2;

		public object Tag { get; set; }

		public object Clone()
		{
			return MemberwiseClone();
		}
	}
}
