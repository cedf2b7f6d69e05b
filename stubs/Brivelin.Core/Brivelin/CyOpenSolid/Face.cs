// Stand-in for the program's missing core framework.
namespace Brivelin.CyOpenSolid
{
	/// <summary>
	/// A planar face of a solid: loop 0 is the outer contour, the others are holes.
	/// </summary>
	public class Face
	{
		public Loop[] loops;

		public int SurfaceNb;

		public int loopCount
		{
			get { return loops == null ? 0 : loops.Length; }
		}
	}
}
