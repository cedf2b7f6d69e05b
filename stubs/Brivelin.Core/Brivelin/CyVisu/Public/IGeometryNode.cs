// Stand-in for the program's missing core framework.
namespace Brivelin.CyVisu.Public
{
	/// <summary>A node with a polygon mesh: vertices are added, then closed into a face.</summary>
	public interface IGeometryNode : ISceneNode
	{
		void AddVertex(double x, double y, double z, double u, double v);
		void AddVertex(double x, double y, double z, double nx, double ny, double nz, double u, double v);
		void AddHoleVertex(int holeIndex, double x, double y, double z, double nx, double ny, double nz, double u, double v);
		void AddFace();
		/// <summary>Adds the polygon as a face.</summary>
		void AddPolygon(Brivelin.CyMath.Geo3D.Poly3 polygon);
		/// <summary>Adds each contour of the polygons as a face.</summary>
		void AddPolygons(Brivelin.CyMath.Collections.Poly3ExList polygons);

		/// <summary>Removes the node's vertices and faces.</summary>
		void ClearGeometry();

		/// <summary>Removes the node's children.</summary>
		void RemoveChildren();
	}
}
