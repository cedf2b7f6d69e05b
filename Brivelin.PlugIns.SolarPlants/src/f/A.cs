using System;
using Brivelin.PlugIns.SolarPlants;

namespace f
{
	/// <summary>
	/// The arguments of SolarYieldPicked: the range of the regional yield picked on the map.
	/// </summary>
	internal class A : EventArgs
	{
		private readonly SolarYield solarYield;

		public A(SolarYield solarYield)
		{
			this.solarYield = solarYield;
		}

		public SolarYield SolarYield
		{
			get { return solarYield; }
		}
	}
}
