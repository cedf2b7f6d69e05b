// Stand-in for the program's missing core framework.
using Brivelin.CyMath;

namespace Brivelin.CyNcStruct.PartsList
{
	/// <summary>One kind of timber piece of an NC tree: its node, size (length, width, height), count, surface and material.</summary>
	public class TimberPart
	{
		public NcNode NodeRef { get; set; }

		public Vector3 Size { get; set; } = new Vector3();

		public int Cnt { get; set; }

		public double SurfaceValue { get; set; }

		public string MatID { get; set; }
	}
}
