// Stand-in for the program's missing core framework.
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Brivelin.CyRoof
{
	/// <summary>
	/// A roof style: its sections (one an eaves edge of the outline) and the surfaces the roof engine computes from them.
	/// The stand-in's engine is the plainest one: each section's first crease is a plane through its reference edge
	/// rising inward at the crease's pitch (a verge's plane is vertical and makes no surface); each surface is the part
	/// of the outline where its plane lies lowest, lifted onto it. That is exact for convex outlines.
	/// </summary>
	[Serializable]
	public class CyRoofStyle
	{
		private const double Tolerance = 1e-6;

		private readonly List<CyRoofSection> m_sections = new List<CyRoofSection>();

		/// <summary>The surfaces of all creases of the style.</summary>
		public virtual Poly3List GetRoofPolygons()
		{
			var polygons = new Poly3List();
			foreach (CyRoofSection section in m_sections)
				for (int i = 0; i < section.GetCreaseCount(); i++)
					for (int j = 0; j < section.GetCrease(i).GetSurfaceCount(); j++)
						polygons.Add(section.GetCrease(i).GetSurface(j));
			return polygons;
		}

		/// <summary>
		/// A layer of the roof: a copy of its sections whose crease surfaces are moved along their normals by the distance
		/// listed for the crease (<see cref="CyRoofLayerDistance"/>; creases not listed keep their place). The crease copies
		/// refer to the same crease data.
		/// </summary>
		public static CyRoofStyle CreateLayer(CyRoofStyle roof, ArrayList distances, CyRoofLayerProperties layerProps)
		{
			if (roof == null)
				return null;
			var layer = new CyRoofStyle { BaseObjectReference = roof.BaseObjectReference };
			foreach (CyRoofSection section in roof.m_sections)
			{
				var copy = new CyRoofSection(section.BaseLine) { IsDormer = section.IsDormer };
				for (int i = 0; i < section.GetCreaseCount(); i++)
				{
					CyRoofCreaseBase crease = section.GetCrease(i);
					CyRoofLayerDistance distance = distances == null ? null : distances.OfType<CyRoofLayerDistance>().FirstOrDefault(d => d.creaseReference == crease);
					var creaseCopy = new CyRoofCrease { Pitch = crease.Pitch, IsVerge = crease.IsVerge, Overhang = crease.Overhang, EavesHeight = crease.EavesHeight, CreaseDataReference = crease.CreaseDataReference };
					copy.AddCrease(creaseCopy);
					for (int j = 0; j < crease.GetSurfaceCount(); j++)
					{
						CyRoofSurface surface = crease.GetSurface(j);
						Vector3 normal = surface.GetNormal();
						if (normal.z < 0)
							normal = normal * -1.0;
						Vector3 shift = normal * (distance != null ? distance.distance : 0.0);
						var moved = new CyRoofSurface();
						foreach (CyRoofEdge edge in surface.GetEdgeList(false))
							moved.Add(new CyRoofEdge(edge.x + shift.x, edge.y + shift.y, edge.z + shift.z, new CyRoofEdgeInfo(moved, edge.Info.TypeID)));
						creaseCopy.AddSurface(moved);
					}
				}
				layer.AddSection(copy);
			}
			return layer;
		}

		public virtual AECRoofElement BaseObjectReference { get; set; }

		/// <summary>The lowest corner of the box round the style's surfaces (the origin without surfaces).</summary>
		public virtual Vector3 Min
		{
			get { return Corner(Math.Min); }
		}

		public virtual int GetSectionCount()
		{
			return m_sections.Count;
		}

		public virtual CyRoofSection GetSection(int sectionIndex)
		{
			return m_sections[sectionIndex];
		}

		/// <summary>The highest corner of the box round the style's surfaces (the origin without surfaces).</summary>
		public virtual Vector3 Max
		{
			get { return Corner(Math.Max); }
		}

		private Vector3 Corner(Func<double, double, double> pick)
		{
			List<Vector3> points = GetRoofPolygons().Cast<CyMath.Geo3D.Poly3>().SelectMany(p => p.Points).ToList();
			if (points.Count == 0)
				return new Vector3();
			return new Vector3(points.Select(p => p.x).Aggregate(pick), points.Select(p => p.y).Aggregate(pick), points.Select(p => p.z).Aggregate(pick));
		}

		public virtual void Clear()
		{
			m_sections.Clear();
		}

		public virtual void AddSection(CyRoofSection cySec)
		{
			m_sections.Add(cySec);
			cySec.ParentRoof = this;
		}

		/// <summary>The sections of the style, in outline order.</summary>
		public virtual List<CyRoofSection> Sections
		{
			get { return m_sections; }
		}

		/// <summary>
		/// Computes the surfaces of the sections' first creases (see the class); false when the sections (those that are
		/// no dormer's, with a reference edge) do not make an outline of three edges.
		/// </summary>
		public virtual bool ComputeRoof()
		{
			List<CyRoofSection> sections = m_sections.Where(s => !s.IsDormer && s.BaseLine != null && s.BaseLine.Length > Tolerance && s.GetCreaseCount() > 0).ToList();
			foreach (CyRoofSection section in sections)
				for (int i = 0; i < section.GetCreaseCount(); i++)
					section.GetCrease(i).Surfaces = new List<CyRoofSurface>();
			if (sections.Count < 3)
				return false;
			var outline = new List<Vector2>(sections.Select(s => new Vector2(s.BaseLine.p1)));
			double signedArea = 0.0;
			for (int i = 0; i < outline.Count; i++)
				signedArea += outline[i].x * outline[(i + 1) % outline.Count].y - outline[(i + 1) % outline.Count].x * outline[i].y;
			double side = signedArea >= 0 ? 1.0 : -1.0;

			// Each plane as z = a x + b y + c; a verge's is none.
			var planes = new double[sections.Count][];
			for (int i = 0; i < sections.Count; i++)
			{
				CyRoofCreaseBase crease = sections[i].GetCrease(0);
				if (crease.IsVerge)
					continue;
				Vector3 p1 = sections[i].BaseLine.p1, p2 = sections[i].BaseLine.p2;
				double dx = p2.x - p1.x, dy = p2.y - p1.y, length = Math.Sqrt(dx * dx + dy * dy);
				double nx = -dy / length * side, ny = dx / length * side, slope = Math.Tan(crease.Pitch);
				planes[i] = new[] { slope * nx, slope * ny, p1.z - slope * (nx * p1.x + ny * p1.y) };
				crease.SweepVector = new Vector3(nx, ny, 0);
			}

			var surfaces = new CyRoofSurface[sections.Count];
			for (int i = 0; i < sections.Count; i++)
			{
				if (planes[i] == null)
					continue;
				List<Vector2> region = outline;
				for (int j = 0; j < sections.Count && region.Count > 0; j++)
				{
					if (j == i || planes[j] == null)
						continue;
					// Where plane i is not above plane j: a x + b y + c <= 0; alike planes go to the first section.
					double a = planes[i][0] - planes[j][0], b = planes[i][1] - planes[j][1], c = planes[i][2] - planes[j][2];
					if (Math.Abs(a) < Tolerance && Math.Abs(b) < Tolerance)
					{
						if (c > Tolerance || (c > -Tolerance && j < i))
							region = new List<Vector2>();
						continue;
					}
					region = Clip(region, a, b, c);
				}
				if (Area(region) < Tolerance)
					continue;
				var surface = new CyRoofSurface();
				foreach (Vector2 p in region)
					surface.Add(new CyRoofEdge(p.x, p.y, Height(planes[i], p), new CyRoofEdgeInfo(surface)));
				surfaces[i] = surface;
				sections[i].GetCrease(0).AddSurface(surface);
			}
			for (int i = 0; i < sections.Count; i++)
				if (surfaces[i] != null)
					SetEdgeTypes(sections, planes, surfaces, i);
			return true;
		}

		/// <summary>
		/// The type of each edge of surface i (<see cref="RoofEdgeInfoType"/>): on its own reference edge the eaves, on a
		/// verge's a verge, shared with another surface a ridge (level), hip or valley, with that surface
		/// as its neighbour (active on the first of the two surfaces only).
		/// </summary>
		private static void SetEdgeTypes(List<CyRoofSection> sections, double[][] planes, CyRoofSurface[] surfaces, int i)
		{
			foreach (CyRoofEdge edge in surfaces[i].GetEdgeList(false))
			{
				CyRoofEdgeInfo info = edge.Info;
				Vector3 end = edge.P2;
				info.IsActive = true;
				info.TypeID = RoofEdgeInfoType.rfeFree;
				int onSection = sections.FindIndex(s => OnLine(s.BaseLine, edge) && OnLine(s.BaseLine, end));
				if (onSection == i || (onSection >= 0 && planes[onSection] != null))
				{
					info.TypeID = RoofEdgeInfoType.Eaves;
					continue;
				}
				if (onSection >= 0)
				{
					info.TypeID = RoofEdgeInfoType.Verge;
					continue;
				}
				for (int j = 0; j < surfaces.Length; j++)
				{
					if (j == i || surfaces[j] == null || Math.Abs(Height(planes[j], new Vector2(edge)) - edge.z) > 1e-5 || Math.Abs(Height(planes[j], new Vector2(end)) - end.z) > 1e-5)
						continue;
					info.NeighbourSurface = surfaces[j];
					// Of the two copies of a shared edge, the first surface's is the active one (counted once).
					info.IsActive = j > i;
					info.NeighbourEdge = surfaces[j].GetEdgeList(false).FirstOrDefault(e => e.GetDistanceTo(end) < 1e-5 && e.P2.GetDistanceTo(edge) < 1e-5);
					if (Math.Abs(end.z - edge.z) < 1e-5)
					{
						info.TypeID = RoofEdgeInfoType.Ridge;
					}
					else
					{
						// A hip where the neighbour's plane lies above this surface beside the edge, else a valley.
						Vector3 inside = surfaces[i].GetCenter();
						info.TypeID = Height(planes[j], new Vector2(inside)) >= Height(planes[i], new Vector2(inside)) ? RoofEdgeInfoType.Hip : RoofEdgeInfoType.Valley;
					}
					break;
				}
			}
		}

		private static bool OnLine(CyMath.Geo3D.Line3 line, Vector3 p)
		{
			return new CyMath.Geo2D.Line2(new Vector2(line.p1), new Vector2(line.p2)).GetDistanceTo(new Vector2(p)) < 1e-5;
		}

		private static double Height(double[] plane, Vector2 p)
		{
			return plane[0] * p.x + plane[1] * p.y + plane[2];
		}

		/// <summary>The part of the polygon where a x + b y + c &lt;= 0.</summary>
		private static List<Vector2> Clip(List<Vector2> polygon, double a, double b, double c)
		{
			var result = new List<Vector2>();
			for (int k = 0; k < polygon.Count; k++)
			{
				Vector2 p = polygon[k], q = polygon[(k + 1) % polygon.Count];
				double fp = a * p.x + b * p.y + c, fq = a * q.x + b * q.y + c;
				if (fp <= Tolerance)
					result.Add(p);
				if ((fp < -Tolerance && fq > Tolerance) || (fp > Tolerance && fq < -Tolerance))
				{
					double t = fp / (fp - fq);
					result.Add(new Vector2(p.x + t * (q.x - p.x), p.y + t * (q.y - p.y)));
				}
			}
			// Points that the clipping put twice in a row are one.
			for (int k = result.Count - 1; k >= 0 && result.Count > 1; k--)
				if (result[k].GetDistanceTo(result[(k + 1) % result.Count]) < Tolerance)
					result.RemoveAt(k);
			return result;
		}

		private static double Area(List<Vector2> polygon)
		{
			double area = 0.0;
			for (int k = 0; k < polygon.Count; k++)
				area += polygon[k].x * polygon[(k + 1) % polygon.Count].y - polygon[(k + 1) % polygon.Count].x * polygon[k].y;
			return Math.Abs(area) / 2.0;
		}
	}
}
