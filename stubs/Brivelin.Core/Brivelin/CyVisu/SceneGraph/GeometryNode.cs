// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;
using Brivelin.CyMath;
using Brivelin.CyVisu.Public;

namespace Brivelin.CyVisu.SceneGraph
{
	/// <summary>
	/// A node with a polygon mesh: the vertices added since the last <see cref="AddFace"/> form one
	/// polygon, split into a fan of triangles. The node is its own display list.
	/// </summary>
	[Serializable]
	public class GeometryNode : SceneNode, IGeometryNode, IDisplayList
	{
		/// <summary>x, y, z, nx, ny, nz, u, v of each vertex.</summary>
		private readonly List<double[]> vertices = new List<double[]>();
		private readonly List<int[]> triangles = new List<int[]>();
		private int faceStart;
		/// <summary>
		/// The hole contours of each face (hole index, x, y, z, nx, ny, nz, u, v); they are kept but
		/// not cut out of the face's triangles.
		/// </summary>
		private readonly List<double[]> holeVertices = new List<double[]>();

		public override IMaterial Material { get; set; }

		public override IDisplayList DisplayList { get { return this; } }

		public ISceneNode SceneNode { get { return this; } }

		public void AddVertex(double x, double y, double z, double u, double v)
		{
			vertices.Add(new double[] { x, y, z, double.NaN, 0, 0, u, v });
		}

		public void AddVertex(double x, double y, double z, double nx, double ny, double nz, double u, double v)
		{
			vertices.Add(new double[] { x, y, z, nx, ny, nz, u, v });
		}

		public void AddHoleVertex(int holeIndex, double x, double y, double z, double nx, double ny, double nz, double u, double v)
		{
			holeVertices.Add(new double[] { holeIndex, x, y, z, nx, ny, nz, u, v });
		}

		/// <summary>
		/// Closes the polygon of the vertices added since the last face; vertices without a normal
		/// get the polygon's normal. Fewer than three vertices make no face.
		/// </summary>
		public void AddPolygon(Brivelin.CyMath.Geo3D.Poly3 polygon)
		{
			foreach (Vector3 point in polygon.Points)
			{
				AddVertex(point.x, point.y, point.z, 0, 0);
			}
			AddFace();
		}

		public void AddPolygons(Brivelin.CyMath.Collections.Poly3ExList polygons)
		{
			foreach (Brivelin.CyMath.Geo3D.Poly3Ex polygon in polygons)
			{
				foreach (Brivelin.CyMath.Geo3D.Poly3 contour in polygon.Contours)
				{
					AddPolygon(contour);
				}
			}
		}

		public void AddFace()
		{
			int count = vertices.Count - faceStart;
			if (count >= 3)
			{
				Vector3 n = new Vector3();
				for (int i = 0; i < count; i++)
				{
					double[] a = vertices[faceStart + i], b = vertices[faceStart + (i + 1) % count];
					n.x += (a[1] - b[1]) * (a[2] + b[2]);
					n.y += (a[2] - b[2]) * (a[0] + b[0]);
					n.z += (a[0] - b[0]) * (a[1] + b[1]);
				}
				n.Normalize();
				for (int i = 0; i < count; i++)
				{
					double[] a = vertices[faceStart + i];
					if (double.IsNaN(a[3]))
					{
						a[3] = n.x; a[4] = n.y; a[5] = n.z;
					}
				}
				for (int i = 1; i + 1 < count; i++)
					triangles.Add(new int[] { faceStart, faceStart + i, faceStart + i + 1 });
				RaiseBoundsChanged();
			}
			faceStart = vertices.Count;
		}

		public int VertexCount { get { return vertices.Count; } }

		public int FaceCount { get { return triangles.Count; } }

		public void GetVertex(int index, Vector3 vertex)
		{
			double[] a = vertices[index];
			vertex.Set(a[0], a[1], a[2]);
		}

		public void GetNormal(int index, Vector3 normal)
		{
			double[] a = vertices[index];
			if (double.IsNaN(a[3]))
				normal.Set(0, 0, 1);
			else
				normal.Set(a[3], a[4], a[5]);
		}

		public void GetTexCoord(int index, Vector2 texCoord)
		{
			double[] a = vertices[index];
			texCoord.x = a[6];
			texCoord.y = a[7];
		}

		public void GetFace(int index, ref int i0, ref int i1, ref int i2)
		{
			int[] t = triangles[index];
			i0 = t[0]; i1 = t[1]; i2 = t[2];
		}

		public void GetFaceNormal(int index, Vector3 normal)
		{
			int[] t = triangles[index];
			Vector3 a = new Vector3(), b = new Vector3(), c = new Vector3();
			GetVertex(t[0], a); GetVertex(t[1], b); GetVertex(t[2], c);
			normal.CopyValuesFrom(Vector3.CrossProduct(b - a, c - a).Normalized());
		}

		public override IBounds WorldBounds
		{
			get
			{
				BoundingBox box = (BoundingBox)base.WorldBounds;
				Matrix4 world = WorldTransform.Matrix;
				foreach (double[] a in vertices)
					box.Add(world.MultPoint(new Vector3(a[0], a[1], a[2])));
				return box;
			}
		}

		/// <summary>
		/// The nearest triangle hit in world space (Moller-Trumbore) closer than the ray's length,
		/// children included; the ray's length becomes the hit distance.
		/// </summary>
		public override bool GetRayIntersection(Ray r, ref ISceneNode node, Vector3 pos, Vector3 nrm, Vector2 tex, out int face)
		{
			bool found = base.GetRayIntersection(r, ref node, pos, nrm, tex, out face);
			Matrix4 world = WorldTransform.Matrix;
			for (int f = 0; f < triangles.Count; f++)
			{
				int[] t = triangles[f];
				Vector3 a = new Vector3(), b = new Vector3(), c = new Vector3();
				GetVertex(t[0], a); GetVertex(t[1], b); GetVertex(t[2], c);
				a.Transform(world); b.Transform(world); c.Transform(world);
				Vector3 e1 = b - a, e2 = c - a;
				Vector3 p = Vector3.CrossProduct(r.direction, e2);
				double det = e1.DotProduct(p);
				if (Math.Abs(det) < 1e-12)
					continue;
				Vector3 s = r.origin - a;
				double u = s.DotProduct(p) / det;
				if (u < 0 || u > 1)
					continue;
				Vector3 q = Vector3.CrossProduct(s, e1);
				double v = r.direction.DotProduct(q) / det;
				if (v < 0 || u + v > 1)
					continue;
				double dist = e2.DotProduct(q) / det;
				if (dist < 0 || dist >= r.length)
					continue;
				r.length = dist;
				node = this;
				face = f;
				pos.CopyValuesFrom(r.GetPoint(dist));
				if (nrm != null)
					nrm.CopyValuesFrom(Vector3.CrossProduct(e1, e2).Normalized());
				if (tex != null)
				{
					double[] va = vertices[t[0]], vb = vertices[t[1]], vc = vertices[t[2]];
					tex.x = (1 - u - v) * va[6] + u * vb[6] + v * vc[6];
					tex.y = (1 - u - v) * va[7] + u * vb[7] + v * vc[7];
				}
				found = true;
			}
			return found;
		}

		/// <summary>Removes the node's vertices and faces.</summary>
		public void ClearGeometry()
		{
			vertices.Clear();
			triangles.Clear();
			holeVertices.Clear();
			faceStart = 0;
			RaiseBoundsChanged();
		}
	}
}
