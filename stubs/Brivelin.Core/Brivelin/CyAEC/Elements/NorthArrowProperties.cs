// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyCore;

namespace Brivelin.CyAEC.Elements
{
	/// <summary>The properties of a north arrow: its rotation from the y axis.</summary>
	[Serializable]
	public class NorthArrowProperties : BaseProperties
	{
		public NorthArrowProperties() : base(typeof(BNorthArrow))
		{
		}

		public double Rotation { get; set; }
	}
}
