// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;
using System.Linq;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyUtil;
using Clipper2Lib;

namespace Brivelin.CyOpenSolid
{
	/// <summary>
	/// The solid kernel behind <c>Brivelin.CySolid.Solid</c>. A solid is a list of planar faces held
	/// under a handle; each face keeps its outer loop counter-clockwise seen from outside and its holes
	/// the other way. Primitives, sweeps, constructed solids, transforms, bounds, volume, area and plane
	/// splits of convex solids are computed; union appends the operand's faces. Intersection and
	/// difference are computed for vertical extrusions (every face level or upright: plan outlines
	/// between heights, as the program's elements are built) by clipping their outlines in plan per
	/// height range; other operands only when their bounds do not overlap (otherwise the solid stays as it is).
	/// </summary>
	public static class Adapter
	{
		private class KFace
		{
			public List<List<Vector3>> Loops = new List<List<Vector3>>();
			public int Material;

			public KFace Copy()
			{
				KFace face = new KFace();
				face.Material = Material;
				foreach (List<Vector3> loop in Loops)
				{
					face.Loops.Add(loop.Select(p => new Vector3(p)).ToList());
				}
				return face;
			}

			public Vector3 VectorArea()
			{
				Vector3 sum = new Vector3();
				foreach (List<Vector3> loop in Loops)
				{
					sum.AddToPoint(LoopArea(loop));
				}
				return sum;
			}
		}

		private class KSolid
		{
			public List<KFace> Faces = new List<KFace>();
		}

		private static readonly Dictionary<IntPtr, KSolid> solids = new Dictionary<IntPtr, KSolid>();
		private static long nextHandle;

		private static KSolid Get(IntPtr handle)
		{
			lock (solids)
			{
				KSolid solid;
				if (!solids.TryGetValue(handle, out solid))
				{
					throw new BaseArgumentException("Unknown solid handle.", "solid");
				}
				return solid;
			}
		}

		#region Handles

		public static IntPtr CreateSolid()
		{
			lock (solids)
			{
				IntPtr handle = new IntPtr(++nextHandle);
				solids[handle] = new KSolid();
				return handle;
			}
		}

		public static IntPtr CopySolid(IntPtr source)
		{
			KSolid original = Get(source);
			IntPtr handle = CreateSolid();
			Get(handle).Faces.AddRange(original.Faces.Select(f => f.Copy()));
			return handle;
		}

		public static void DisposeSolid(ref IntPtr handle)
		{
			lock (solids)
			{
				solids.Remove(handle);
			}
			handle = IntPtr.Zero;
		}

		public static void ClearSolid(IntPtr handle)
		{
			Get(handle).Faces.Clear();
		}

		#endregion

		#region Generation

		/// <summary>The box spanned by the origin and <paramref name="diagonal"/>.</summary>
		public static void SolidBox(IntPtr handle, Vector3 diagonal, int topMaterialID, int bottomMaterialID, int lateralMaterialID)
		{
			List<Vector3> bottom = new List<Vector3>
			{
				new Vector3(0, 0, 0), new Vector3(diagonal.x, 0, 0), new Vector3(diagonal.x, diagonal.y, 0), new Vector3(0, diagonal.y, 0)
			};
			SetSweep(handle, bottom, null, new Vector3(0, 0, diagonal.z), topMaterialID, bottomMaterialID, lateralMaterialID);
		}

		/// <summary>A cylinder on the xy plane around the z axis.</summary>
		public static void SolidCylinder(IntPtr handle, double radius, double height, int segments, int topMaterialID, int bottomMaterialID, int lateralMaterialID)
		{
			SetSweep(handle, Circle(radius, 0.0, segments), null, new Vector3(0, 0, height), topMaterialID, bottomMaterialID, lateralMaterialID);
		}

		/// <summary>A cone (top radius 0) or frustrum on the xy plane around the z axis.</summary>
		public static void SolidFrustrum(IntPtr handle, double bottomRadius, double topRadius, double height, int segments, int topMaterialID, int bottomMaterialID, int lateralMaterialID)
		{
			KSolid solid = Get(handle);
			solid.Faces.Clear();
			List<Vector3> bottom = Circle(bottomRadius, 0.0, segments);
			List<Vector3> top = Circle(topRadius, height, segments);
			bool cone = Math.Abs(topRadius) < Util.Epsilon;
			AddFace(solid, Enumerable.Reverse(bottom).ToList(), bottomMaterialID);
			if (!cone)
			{
				AddFace(solid, top, topMaterialID);
			}
			for (int i = 0; i < segments; i++)
			{
				int j = (i + 1) % segments;
				if (cone)
				{
					AddFace(solid, new List<Vector3> { bottom[i], bottom[j], new Vector3(0, 0, height) }, lateralMaterialID);
				}
				else
				{
					AddFace(solid, new List<Vector3> { bottom[i], bottom[j], top[j], top[i] }, lateralMaterialID);
				}
			}
			OrientOutward(solid);
		}

		/// <summary>A sphere around the origin.</summary>
		public static void SolidSphere(IntPtr handle, double radius, int verticalSegments, int horizontalSegments, int materialID)
		{
			KSolid solid = Get(handle);
			solid.Faces.Clear();
			Func<int, int, Vector3> point = (i, j) =>
			{
				double theta = Math.PI * i / verticalSegments - Math.PI * 0.5;
				double phi = 2.0 * Math.PI * j / horizontalSegments;
				return new Vector3(radius * Math.Cos(theta) * Math.Cos(phi), radius * Math.Cos(theta) * Math.Sin(phi), radius * Math.Sin(theta));
			};
			for (int i = 0; i < verticalSegments; i++)
			{
				for (int j = 0; j < horizontalSegments; j++)
				{
					List<Vector3> quad = new List<Vector3> { point(i, j), point(i, j + 1), point(i + 1, j + 1), point(i + 1, j) };
					if (i == 0)
					{
						quad.RemoveAt(0);
					}
					else if (i == verticalSegments - 1)
					{
						quad.RemoveAt(2);
					}
					AddFace(solid, quad, materialID);
				}
			}
			OrientOutward(solid);
		}

		/// <summary>A torus around the z axis.</summary>
		public static void SolidTorus(IntPtr handle, double radius1, double radius2, int segmentsRadius1, int segmentsRadius2, int materialID)
		{
			KSolid solid = Get(handle);
			solid.Faces.Clear();
			Func<int, int, Vector3> point = (i, j) =>
			{
				double phi = 2.0 * Math.PI * i / segmentsRadius1;
				double theta = 2.0 * Math.PI * j / segmentsRadius2;
				double r = radius1 + radius2 * Math.Cos(theta);
				return new Vector3(r * Math.Cos(phi), r * Math.Sin(phi), radius2 * Math.Sin(theta));
			};
			for (int i = 0; i < segmentsRadius1; i++)
			{
				for (int j = 0; j < segmentsRadius2; j++)
				{
					AddFace(solid, new List<Vector3> { point(i, j), point(i + 1, j), point(i + 1, j + 1), point(i, j + 1) }, materialID);
				}
			}
			OrientOutward(solid);
		}

		/// <summary>The polygon swept along <paramref name="sweepVector"/>.</summary>
		public static void SolidSweep(IntPtr handle, Poly3 basePolygon, Vector3 sweepVector, int topMaterialID, int bottomMaterialID, int lateralMaterialID)
		{
			SetSweep(handle, basePolygon.Points, null, sweepVector, topMaterialID, bottomMaterialID, lateralMaterialID);
		}

		/// <summary>The polygon with holes swept along <paramref name="sweepVector"/>.</summary>
		public static void SolidSweep(IntPtr handle, Poly3Ex basePolygon, Vector3 sweepVector, int topMaterialID, int bottomMaterialID, int lateralMaterialID)
		{
			if (basePolygon.ContourCount == 0)
			{
				Get(handle).Faces.Clear();
				return;
			}
			SetSweep(handle, basePolygon.Contours[0].Points, basePolygon.Contours.Skip(1).Select(c => (IList<Vector3>)c.Points).ToList(),
				sweepVector, topMaterialID, bottomMaterialID, lateralMaterialID);
		}

		/// <summary>
		/// The profile (in the xy plane, along the x axis: a point's y is its distance from the axis) turned
		/// once around the x axis in <paramref name="segments"/> steps.
		/// </summary>
		public static void SolidRotational(IntPtr handle, Poly3 basePolygon, int segments, int materialID)
		{
			KSolid solid = Get(handle);
			solid.Faces.Clear();
			List<Vector3> profile = basePolygon.Points;
			int edges = basePolygon.Closed ? profile.Count : profile.Count - 1;
			for (int s = 0; s < segments; s++)
			{
				Matrix34 r1 = Matrix34.RotationX(2.0 * Math.PI * s / segments);
				Matrix34 r2 = Matrix34.RotationX(2.0 * Math.PI * (s + 1) / segments);
				for (int e = 0; e < edges; e++)
				{
					Vector3 a = new Vector3(profile[e].x, profile[e].y, 0);
					Vector3 b = new Vector3(profile[(e + 1) % profile.Count].x, profile[(e + 1) % profile.Count].y, 0);
					List<Vector3> quad = new List<Vector3> { r1.MultPoint(a), r1.MultPoint(b), r2.MultPoint(b), r2.MultPoint(a) };
					RemoveDuplicates(quad);
					if (quad.Count >= 3)
					{
						AddFace(solid, quad, materialID);
					}
				}
			}
			OrientOutward(solid);
		}

		/// <summary>The solid bounded by the given polygons (counter-clockwise seen from outside).</summary>
		public static void SolidConstruct(IntPtr handle, Poly3List polygons, int materialID)
		{
			SolidConstruct(handle, polygons, Enumerable.Repeat(materialID, polygons.Count).ToArray());
		}

		public static void SolidConstruct(IntPtr handle, Poly3List polygons, int[] materialIDs)
		{
			KSolid solid = Get(handle);
			solid.Faces.Clear();
			for (int i = 0; i < polygons.Count; i++)
			{
				List<Vector3> loop = polygons[i].Points.Select(p => new Vector3(p)).ToList();
				RemoveDuplicates(loop);
				if (loop.Count >= 3)
				{
					AddFace(solid, loop, materialIDs != null && i < materialIDs.Length ? materialIDs[i] : 0);
				}
			}
		}

		public static void SolidConstructEx(IntPtr handle, VertexPoly3List polygons, int materialID)
		{
			SolidConstruct(handle, new Poly3List(polygons), materialID);
		}

		public static void SolidConstructEx(IntPtr handle, VertexPoly3List polygons, int[] materialIDs)
		{
			SolidConstruct(handle, new Poly3List(polygons), materialIDs);
		}

		#endregion

		#region Splitting and booleans

		/// <summary>
		/// Cuts the solid by the plane Normal . p + D = 0 into the parts on the normal's side and on the
		/// other side; each part is closed by a section face (exact for convex solids).
		/// </summary>
		public static void SolidSplit(IntPtr handle, Plane plane, IntPtr above, IntPtr below, int sectionMaterialID)
		{
			KSolid solid = Get(handle);
			KSolid up = Get(above);
			KSolid down = Get(below);
			up.Faces.Clear();
			down.Faces.Clear();
			Vector3 n = plane.Normal;
			Func<Vector3, double> side = p => Vector3.DotProduct(n, p) + plane.D;
			List<Vector3> section = new List<Vector3>();
			foreach (KFace face in solid.Faces)
			{
				List<Vector3> outer = face.Loops[0];
				double lo = outer.Min(side), hi = outer.Max(side);
				if (lo >= -Util.Epsilon)
				{
					up.Faces.Add(face.Copy());
					section.AddRange(outer.Where(p => Math.Abs(side(p)) < Util.Epsilon));
					continue;
				}
				if (hi <= Util.Epsilon)
				{
					down.Faces.Add(face.Copy());
					section.AddRange(outer.Where(p => Math.Abs(side(p)) < Util.Epsilon));
					continue;
				}
				AddClipped(up, Clip(outer, side, 1.0, section), face.Material);
				AddClipped(down, Clip(outer, side, -1.0, section), face.Material);
			}
			List<Vector3> cap = ConvexHullInPlane(section, n);
			if (cap.Count >= 3 && up.Faces.Count > 0 && down.Faces.Count > 0)
			{
				AddFace(down, cap, sectionMaterialID);
				AddFace(up, Enumerable.Reverse(cap).Select(p => new Vector3(p)).ToList(), sectionMaterialID);
			}
		}

		/// <summary>Adds the operand's faces (exact when the two do not overlap).</summary>
		public static void Union(IntPtr handle, IntPtr operand)
		{
			Get(handle).Faces.AddRange(Get(operand).Faces.Select(f => f.Copy()));
		}

		public static void Merge(IntPtr handle, IntPtr operand)
		{
			Union(handle, operand);
		}

		/// <summary>Empty when the bounds do not overlap; vertical extrusions are intersected; otherwise the solid stays as it is.</summary>
		public static void Intersection(IntPtr handle, IntPtr operand)
		{
			if (Extrusions(handle, operand, ClipType.Intersection))
			{
				return;
			}
			if (!BoundsOverlap(handle, operand))
			{
				Get(handle).Faces.Clear();
			}
			else
			{
				Logging.Log(null, "Adapter.Intersection", "Overlapping solids are not intersected by the stand-in kernel.", LoggingType.Warning);
			}
		}

		/// <summary>Unchanged when the bounds do not overlap; vertical extrusions are subtracted, other overlapping operands are not.</summary>
		public static void Difference(IntPtr handle, IntPtr operand)
		{
			if (!Extrusions(handle, operand, ClipType.Difference) && BoundsOverlap(handle, operand))
			{
				Logging.Log(null, "Adapter.Difference", "Overlapping solids are not subtracted by the stand-in kernel.", LoggingType.Warning);
			}
		}


		/// <summary>
		/// When both solids are vertical extrusions, replaces the first by the boolean of the two: per height
		/// range between their levels, the clip of their plan sections, swept over the range. False (nothing
		/// done) when one of them has a slanted face.
		/// </summary>
		private static bool Extrusions(IntPtr handle, IntPtr operand, ClipType operation)
		{
			KSolid solid = Get(handle);
			SortedDictionary<double, PathsD> a = Sections(solid), b = Sections(Get(operand));
			if (a == null || b == null)
			{
				return false;
			}
			List<double> levels = a.Keys.Union(b.Keys).OrderBy(z => z).ToList();
			solid.Faces.Clear();
			for (int i = 0; i + 1 < levels.Count; i++)
			{
				PathsD section = Clipper.BooleanOp(operation, SectionAt(a, levels[i]), SectionAt(b, levels[i]), FillRule.NonZero, 6);
				PolyTreeD tree = new PolyTreeD();
				Clipper.BooleanOp(ClipType.Union, section, null, tree, FillRule.NonZero, 6);
				AddPrisms(solid, tree, levels[i], levels[i + 1]);
			}
			return true;
		}

		/// <summary>
		/// The plan sections of a vertical extrusion: for each of its levels (but the top), the area inside it
		/// from there up to the next level (counter-clockwise outlines, clockwise holes); null when a face is
		/// neither level nor upright. Going up through a bottom face enters the solid and through a top face
		/// leaves it, so the section is where the level faces below it, each turned over, wind positively.
		/// </summary>
		private static SortedDictionary<double, PathsD> Sections(KSolid solid)
		{
			List<KeyValuePair<double, PathsD>> levelFaces = new List<KeyValuePair<double, PathsD>>();
			SortedSet<double> levels = new SortedSet<double>();
			foreach (KFace face in solid.Faces)
			{
				Vector3 normal = Vector3.Normalize(face.VectorArea());
				if (Math.Abs(normal.z) < 1e-9)
				{
					face.Loops.ForEach(l => l.ForEach(p => levels.Add(Math.Round(p.z, 9))));
				}
				else if (Math.Abs(normal.z) > 1.0 - 1e-9)
				{
					double z = Math.Round(face.Loops[0][0].z, 9);
					levels.Add(z);
					levelFaces.Add(new KeyValuePair<double, PathsD>(z, new PathsD(face.Loops.Select(l => new PathD(Enumerable.Reverse(l).Select(p => new PointD(p.x, p.y)))))));
				}
				else
				{
					return null;
				}
			}
			SortedDictionary<double, PathsD> sections = new SortedDictionary<double, PathsD>();
			foreach (double level in levels)
			{
				PathsD below = new PathsD(levelFaces.Where(f => f.Key <= level).SelectMany(f => f.Value));
				sections[level] = Clipper.BooleanOp(ClipType.Union, below, null, FillRule.Positive, 6);
			}
			return sections;
		}

		/// <summary>The section of the height range that begins at the level (empty below the lowest and from the highest up).</summary>
		private static PathsD SectionAt(SortedDictionary<double, PathsD> sections, double level)
		{
			KeyValuePair<double, PathsD> below = sections.LastOrDefault(s => s.Key <= level);
			return below.Value != null && below.Key != sections.Keys.Last() ? below.Value : new PathsD();
		}

		/// <summary>Adds each outline of the tree, with its holes, swept from z0 to z1.</summary>
		private static void AddPrisms(KSolid solid, PolyPathD node, double z0, double z1)
		{
			for (int i = 0; i < node.Count; i++)
			{
				PolyPathD outline = node[i];
				List<IList<Vector3>> holes = new List<IList<Vector3>>();
				for (int j = 0; j < outline.Count; j++)
				{
					holes.Add(outline[j].Polygon.Select(p => new Vector3(p.x, p.y, z0)).ToList());
					AddPrisms(solid, outline[j], z0, z1);
				}
				KSolid prism = new KSolid();
				AddSweep(prism, outline.Polygon.Select(p => new Vector3(p.x, p.y, z0)).ToList(), holes, new Vector3(0, 0, z1 - z0), 0, 0, 0);
				solid.Faces.AddRange(prism.Faces);
			}
		}
		#endregion

		#region Transformations

		/// <summary>Rotates counter-clockwise about the x, then the y, then the z axis (radians).</summary>
		public static void Rotate(IntPtr handle, double rotationX, double rotationY, double rotationZ)
		{
			Apply(handle, Matrix34.RotationX(-rotationX) * Matrix34.RotationY(-rotationY) * Matrix34.RotationZ(-rotationZ));
		}

		public static void Scale(IntPtr handle, double scaleFactor)
		{
			Apply(handle, Matrix34.Scaling(scaleFactor));
		}

		public static void Translate(IntPtr handle, double x, double y, double z)
		{
			Apply(handle, Matrix34.Translation(x, y, z));
		}

		public static void Transform(IntPtr handle, Matrix4 transformation)
		{
			Apply(handle, transformation.GetMatrix34());
		}

		public static void Revert(IntPtr handle)
		{
			foreach (KFace face in Get(handle).Faces)
			{
				face.Loops.ForEach(l => l.Reverse());
			}
		}

		public static void OptimizeSolid(IntPtr handle)
		{
			Get(handle);
		}

		#endregion

		#region Queries

		public static bool IsEmpty(IntPtr handle)
		{
			return Get(handle).Faces.Count == 0;
		}

		/// <summary>True when the solid is not empty and every edge is met once in each direction (closed and consistently oriented).</summary>
		public static bool IntegrityTest(IntPtr handle)
		{
			KSolid solid = Get(handle);
			if (solid.Faces.Count == 0)
			{
				return false;
			}
			Dictionary<string, int> edges = new Dictionary<string, int>();
			foreach (KFace face in solid.Faces)
			{
				foreach (List<Vector3> loop in face.Loops)
				{
					for (int i = 0; i < loop.Count; i++)
					{
						string a = Key(loop[i]), b = Key(loop[(i + 1) % loop.Count]);
						int count;
						edges.TryGetValue(a + "|" + b, out count);
						edges[a + "|" + b] = count + 1;
					}
				}
			}
			foreach (KeyValuePair<string, int> edge in edges)
			{
				string[] ends = edge.Key.Split('|');
				int reverse;
				edges.TryGetValue(ends[1] + "|" + ends[0], out reverse);
				if (reverse != edge.Value)
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>Sets min and max to the bounds; an empty solid gives min = +max value, max = -max value.</summary>
		public static void GetBounds(IntPtr handle, Vector3 min, Vector3 max)
		{
			BBox3 box = new BBox3();
			foreach (KFace face in Get(handle).Faces)
			{
				face.Loops[0].ForEach(box.Add);
			}
			min.CopyValuesFrom(box.min);
			max.CopyValuesFrom(box.max);
		}

		public static double Volume(IntPtr handle)
		{
			double volume = 0.0;
			foreach (KFace face in Get(handle).Faces)
			{
				volume += Vector3.DotProduct(face.Loops[0][0], face.VectorArea());
			}
			return volume / 3.0;
		}

		public static double Area(IntPtr handle)
		{
			return Get(handle).Faces.Sum(f => f.VectorArea().Length);
		}

		public static int GetSurfaceNb(IntPtr handle)
		{
			KSolid solid = Get(handle);
			return solid.Faces.Count == 0 ? 0 : solid.Faces[0].Material;
		}

		public static void SetSurfaceNb(IntPtr handle, int materialID)
		{
			Get(handle).Faces.ForEach(f => f.Material = materialID);
		}

		/// <summary>
		/// A fresh copy of the faces: loops clockwise seen from outside, normals pointing inside, texture
		/// coordinates from the face plane.
		/// </summary>
		public static Face[] GetGeometry(IntPtr handle)
		{
			List<Face> result = new List<Face>();
			foreach (KFace kface in Get(handle).Faces)
			{
				Vector3 normal = Vector3.Normalize(kface.VectorArea());
				Vector3 uAxis = Vector3.CrossProduct(Math.Abs(normal.z) > 0.9 ? Vector3.unitY : Vector3.unitZ, normal).Normalized();
				Vector3 vAxis = Vector3.CrossProduct(normal, uAxis);
				Face face = new Face();
				face.SurfaceNb = kface.Material;
				face.loops = kface.Loops.Select(l => new Loop
				{
					vertices = Enumerable.Reverse(l).Select(p => new Vertex
					{
						x = p.x, y = p.y, z = p.z,
						nx = -normal.x, ny = -normal.y, nz = -normal.z,
						u = Vector3.DotProduct(p, uAxis), v = Vector3.DotProduct(p, vAxis)
					}).ToArray()
				}).ToArray();
				result.Add(face);
			}
			return result.ToArray();
		}

		#endregion

		#region Helpers

		private static Vector3 LoopArea(List<Vector3> loop)
		{
			Vector3 sum = new Vector3();
			for (int i = 0; i < loop.Count; i++)
			{
				sum.AddToPoint(Vector3.CrossProduct(loop[i], loop[(i + 1) % loop.Count]));
			}
			return sum * 0.5;
		}

		/// <summary>Adds a face of its own copies of the points (faces that meet at a point do not share it, so a transform moves it once).</summary>
		private static void AddFace(KSolid solid, List<Vector3> loop, int material)
		{
			KFace face = new KFace();
			face.Loops.Add(loop.Select(p => new Vector3(p)).ToList());
			face.Material = material;
			solid.Faces.Add(face);
		}

		private static void Apply(IntPtr handle, Matrix34 m)
		{
			bool mirrored = m.Determinant < 0.0;
			foreach (KFace face in Get(handle).Faces)
			{
				foreach (List<Vector3> loop in face.Loops)
				{
					loop.ForEach(p => p.Transform(m));
					if (mirrored)
					{
						loop.Reverse();
					}
				}
			}
		}

		/// <summary>Replaces the solid by the base loop (with holes) swept along v.</summary>
		private static void SetSweep(IntPtr handle, IList<Vector3> basePoints, List<IList<Vector3>> holes, Vector3 v, int topMaterialID, int bottomMaterialID, int lateralMaterialID)
		{
			KSolid solid = Get(handle);
			solid.Faces.Clear();
			AddSweep(solid, basePoints, holes, v, topMaterialID, bottomMaterialID, lateralMaterialID);
		}

		/// <summary>Puts the faces of the base loop (with holes) swept along v in front of the solid's faces.</summary>
		private static void AddSweep(KSolid solid, IList<Vector3> basePoints, List<IList<Vector3>> holes, Vector3 v, int topMaterialID, int bottomMaterialID, int lateralMaterialID)
		{
			List<Vector3> outer = basePoints.Select(p => new Vector3(p)).ToList();
			RemoveDuplicates(outer);
			if (outer.Count < 3 || v.Length < Util.Epsilon)
			{
				return;
			}
			// The base runs counter-clockwise around v, the holes the other way.
			Vector3 direction = Vector3.Normalize(v);
			if (Vector3.DotProduct(LoopArea(outer), direction) < 0.0)
			{
				outer.Reverse();
			}
			List<List<Vector3>> loops = new List<List<Vector3>> { outer };
			foreach (IList<Vector3> hole in holes ?? new List<IList<Vector3>>())
			{
				List<Vector3> loop = hole.Select(p => new Vector3(p)).ToList();
				RemoveDuplicates(loop);
				if (loop.Count < 3)
				{
					continue;
				}
				if (Vector3.DotProduct(LoopArea(loop), direction) > 0.0)
				{
					loop.Reverse();
				}
				loops.Add(loop);
			}
			KFace bottom = new KFace { Material = bottomMaterialID };
			KFace top = new KFace { Material = topMaterialID };
			foreach (List<Vector3> loop in loops)
			{
				bottom.Loops.Add(Enumerable.Reverse(loop).Select(p => new Vector3(p)).ToList());
				top.Loops.Add(loop.Select(p => p + v).ToList());
				for (int i = 0; i < loop.Count; i++)
				{
					Vector3 a = loop[i], b = loop[(i + 1) % loop.Count];
					AddFace(solid, new List<Vector3> { new Vector3(a), new Vector3(b), b + v, a + v }, lateralMaterialID);
				}
			}
			solid.Faces.Insert(0, bottom);
			solid.Faces.Insert(0, top);
		}

		private static List<Vector3> Circle(double radius, double z, int segments)
		{
			List<Vector3> points = new List<Vector3>();
			for (int i = 0; i < segments; i++)
			{
				double angle = 2.0 * Math.PI * i / segments;
				points.Add(new Vector3(radius * Math.Cos(angle), radius * Math.Sin(angle), z));
			}
			return points;
		}

		/// <summary>Turns all faces over when the solid, built with consistent faces, came out inside out.</summary>
		private static void OrientOutward(KSolid solid)
		{
			double volume = solid.Faces.Sum(f => Vector3.DotProduct(f.Loops[0][0], f.VectorArea()));
			if (volume < 0.0)
			{
				solid.Faces.ForEach(f => f.Loops.ForEach(l => l.Reverse()));
			}
		}

		private static void RemoveDuplicates(List<Vector3> loop)
		{
			for (int i = loop.Count - 1; i >= 0 && loop.Count > 1; i--)
			{
				if (loop[i].NearEqual(loop[(i + 1) % loop.Count]))
				{
					loop.RemoveAt(i);
				}
			}
		}

		private static string Key(Vector3 p)
		{
			return Math.Round(p.x, 6) + ";" + Math.Round(p.y, 6) + ";" + Math.Round(p.z, 6);
		}

		private static bool BoundsOverlap(IntPtr a, IntPtr b)
		{
			Vector3 minA = new Vector3(), maxA = new Vector3(), minB = new Vector3(), maxB = new Vector3();
			GetBounds(a, minA, maxA);
			GetBounds(b, minB, maxB);
			return new BBox3(minA, maxA).IntersectsBounds(new BBox3(minB, maxB));
		}

		/// <summary>The part of the loop where sign * side(p) >= 0; cut points are added to <paramref name="section"/>.</summary>
		private static List<Vector3> Clip(List<Vector3> loop, Func<Vector3, double> side, double sign, List<Vector3> section)
		{
			List<Vector3> result = new List<Vector3>();
			for (int i = 0; i < loop.Count; i++)
			{
				Vector3 a = loop[i], b = loop[(i + 1) % loop.Count];
				double da = sign * side(a), db = sign * side(b);
				if (da >= 0.0)
				{
					result.Add(new Vector3(a));
				}
				if ((da > 0.0 && db < 0.0) || (da < 0.0 && db > 0.0))
				{
					Vector3 cut = a + (b - a) * (da / (da - db));
					result.Add(cut);
					section.Add(new Vector3(cut));
				}
			}
			return result;
		}

		private static void AddClipped(KSolid solid, List<Vector3> loop, int material)
		{
			RemoveDuplicates(loop);
			if (loop.Count >= 3)
			{
				AddFace(solid, loop, material);
			}
		}

		/// <summary>The convex hull of points on a plane, counter-clockwise around <paramref name="normal"/>.</summary>
		private static List<Vector3> ConvexHullInPlane(List<Vector3> points, Vector3 normal)
		{
			Vector3 u = Vector3.CrossProduct(Math.Abs(normal.z) > 0.9 ? Vector3.unitY : Vector3.unitZ, normal).Normalized();
			Vector3 w = Vector3.CrossProduct(normal, u);
			List<Vector3> sorted = points.GroupBy(Key).Select(g => g.First())
				.OrderBy(p => Vector3.DotProduct(p, u)).ThenBy(p => Vector3.DotProduct(p, w)).ToList();
			if (sorted.Count < 3)
			{
				return sorted;
			}
			Func<Vector3, Vector3, Vector3, double> cross = (o, a, b) =>
				Vector3.DotProduct(Vector3.CrossProduct(a - o, b - o), normal);
			List<Vector3> hull = new List<Vector3>();
			for (int pass = 0; pass < 2; pass++)
			{
				int start = hull.Count;
				foreach (Vector3 p in sorted)
				{
					while (hull.Count >= start + 2 && cross(hull[hull.Count - 2], hull[hull.Count - 1], p) <= 1e-12)
					{
						hull.RemoveAt(hull.Count - 1);
					}
					hull.Add(p);
				}
				hull.RemoveAt(hull.Count - 1);
				sorted.Reverse();
			}
			return hull;
		}

		#endregion
	}
}
