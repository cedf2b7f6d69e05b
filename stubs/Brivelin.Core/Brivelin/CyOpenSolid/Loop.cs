// Stand-in for the program's missing core framework.
namespace Brivelin.CyOpenSolid
{
	/// <summary>
	/// A closed loop of a face; the kernel lists its vertices clockwise seen from outside the solid.
	/// </summary>
	public class Loop
	{
		public Vertex[] vertices;

		public int vertexCount
		{
			get { return vertices == null ? 0 : vertices.Length; }
		}
	}
}
