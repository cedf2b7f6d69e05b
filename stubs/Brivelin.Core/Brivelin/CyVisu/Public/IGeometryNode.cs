// Stand-in for the program's missing core framework.
namespace Brivelin.CyVisu.Public
{
	/// <summary>
	/// A scene node holding polygon faces of one material, built vertex by vertex.
	/// </summary>
	public interface IGeometryNode : ISceneNode
	{
		IMaterial Material { get; set; }

		int SolidMaterialIndex { get; set; }

		/// <summary>Adds a vertex to the outer contour of the face being built.</summary>
		void AddVertex(double x, double y, double z, double nx, double ny, double nz, double u, double v);

		/// <summary>Adds a vertex to hole <paramref name="holeIndex"/> of the face being built.</summary>
		void AddHoleVertex(int holeIndex, double x, double y, double z, double nx, double ny, double nz, double u, double v);

		/// <summary>Closes the face being built.</summary>
		void AddFace();
	}
}
