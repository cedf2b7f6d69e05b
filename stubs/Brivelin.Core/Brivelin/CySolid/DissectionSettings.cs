// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CySolid
{
	/// <summary>
	/// How <c>Solid.Dissect</c> cuts a solid into primitive pieces.
	/// </summary>
	[Serializable]
	public class DissectionSettings
	{
		public bool Enabled { get; set; }

		/// <summary>Pieces below this volume are not cut further.</summary>
		public double MinDissectionVolume { get; set; }

		public double SplitMarkTolerance { get; set; }

		public int OptimzationMaxIterations { get; set; }

		public int OptimzationMaxElements { get; set; }
	}
}
