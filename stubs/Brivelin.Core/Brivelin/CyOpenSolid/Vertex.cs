// Stand-in for the program's missing core framework.
namespace Brivelin.CyOpenSolid
{
	/// <summary>
	/// A vertex of a solid's face as the kernel hands it out: position, normal (pointing into the
	/// solid) and texture coordinates.
	/// </summary>
	public class Vertex
	{
		public double x, y, z;
		public double nx, ny, nz;
		public double u, v;
	}
}
