// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;
using Brivelin.CyMath;
using Brivelin.CyVisu.Public;

namespace Brivelin.CyVisu.SceneGraph
{
	/// <summary>
	/// A scene node holding faces: each face is its outer contour followed by its holes.
	/// </summary>
	[Serializable]
	public class GeometryNode : SceneNode, IGeometryNode
	{
		private readonly List<List<List<Vector3>>> faces = new List<List<List<Vector3>>>();
		private List<List<Vector3>> current = new List<List<Vector3>> { new List<Vector3>() };

		public IMaterial Material { get; set; }

		public int SolidMaterialIndex { get; set; }

		/// <summary>The finished faces: per face the outer contour, then the holes.</summary>
		public List<List<List<Vector3>>> Faces { get { return faces; } }

		public void AddVertex(double x, double y, double z, double nx, double ny, double nz, double u, double v)
		{
			current[0].Add(new Vector3(x, y, z));
		}

		public void AddHoleVertex(int holeIndex, double x, double y, double z, double nx, double ny, double nz, double u, double v)
		{
			while (current.Count <= holeIndex + 1)
			{
				current.Add(new List<Vector3>());
			}
			current[holeIndex + 1].Add(new Vector3(x, y, z));
		}

		public void AddFace()
		{
			faces.Add(current);
			current = new List<List<Vector3>> { new List<Vector3>() };
		}
	}
}
