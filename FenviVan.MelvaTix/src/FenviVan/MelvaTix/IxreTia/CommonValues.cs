using System;

namespace FenviVan.MelvaTix.IxreTia
{
	/// <summary>The edge lengths of a roof or dormer, summed per edge type, and the name it is listed under.</summary>
	public class CommonValues
	{
		public string name = "";
		public string storyName = "";
		public double vergeLeft;
		public double vergeRight;
		public double eaves;
		public double ridge;
		public double halfRidge;
		public double angle;
		public double valley;
		public double hole;

		public CommonValues(string name, string storyName)
		{
			this.name = name;
			this.storyName = storyName;
		}
	}
}
