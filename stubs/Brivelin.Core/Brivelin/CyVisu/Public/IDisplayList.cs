// Stand-in for the program's missing core framework.
using Brivelin.CyMath;

namespace Brivelin.CyVisu.Public
{
	/// <summary>The triangles of a node as a renderer draws them.</summary>
	public interface IDisplayList
	{
		ISceneNode SceneNode { get; }
		IMaterial Material { get; }
		int VertexCount { get; }
		int FaceCount { get; }
		void GetVertex(int index, Vector3 vertex);
		void GetNormal(int index, Vector3 normal);
		void GetTexCoord(int index, Vector2 texCoord);
		void GetFace(int index, ref int i0, ref int i1, ref int i2);
		void GetFaceNormal(int index, Vector3 normal);
	}
}
