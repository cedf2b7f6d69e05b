// Stand-in for the program's missing core framework.
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using System;
using Brivelin.CyNcStruct.Lib3D;
using System.Collections.Generic;
using System.Linq;

using Brivelin.CyMath.Collections;

namespace Brivelin.CyRoof
{
	[Serializable]
	public class CyRoofSurface : Poly3W
	{
		public virtual Poly3List Holes { get; set; }

		public virtual CyRoofCreaseBase Crease { get; set; }

		public virtual bool IsFromDormer { get; set; }

		/// <summary>The rungs (steps) of a curved surface, each a surface of its own; null for a plane surface.</summary>
		public virtual Poly3List Rungs { get; set; }

		/// <summary>Adds an opening (a hole polygon) to the surface.</summary>
		public virtual void AddHole(CyRoofSurface hdp)
		{
			if (Holes == null)
				Holes = new Poly3List();
			Holes.Add(hdp);
		}

		public virtual bool IsCurved { get; set; }

		public virtual bool IsRung { get; set; }

		/// <summary>The edge of type <paramref name="typeId"/> that starts or ends within <paramref name="tolerance"/> of <paramref name="point"/>, or null.</summary>
		public virtual CyRoofEdge FindEdge(int typeId, Vector3 point, double tolerance)
		{
			foreach (CyRoofEdge edge in Points.OfType<CyRoofEdge>())
			{
				if (edge.Info != null && edge.Info.TypeID == typeId && Touches(edge, point, tolerance))
				{
					return edge;
				}
			}
			return null;
		}

		private static bool Touches(CyRoofEdge edge, Vector3 point, double tolerance)
		{
			return edge.GetDistanceTo(point) <= tolerance || edge.NextEdge != null && edge.NextEdge.GetDistanceTo(point) <= tolerance;
		}

		/// <summary>The surface's edges, each from its point to the next.</summary>
		public virtual List<CyRoofEdge> GetEdgeList(bool boolean)
		{
			return Points.OfType<CyRoofEdge>().ToList();
		}

		/// <summary>The first edge of the type (<see cref="RoofEdgeInfoType"/> id), or null.</summary>
		public virtual CyRoofEdge FindEdge(int int32)
		{
			return Points.OfType<CyRoofEdge>().FirstOrDefault(e => e.Info != null && e.Info.TypeID == int32);
		}

		/// <summary>Gives the surface the polygon's points: its edges in order keep their information and take the new places, points beyond them become new edges.</summary>
		public virtual void SetCoordinates(Poly3 poly)
		{
			List<CyRoofEdge> edges = Points.OfType<CyRoofEdge>().ToList();
			Points.Clear();
			for (int i = 0; i < poly.Points.Count; i++)
			{
				Vector3 p = poly.Points[i];
				CyRoofEdge edge = i < edges.Count ? edges[i] : new CyRoofEdge();
				edge.x = p.x;
				edge.y = p.y;
				edge.z = p.z;
				Add(edge);
			}
		}

		/// <summary>Appends the edge starting at <paramref name="roofEdge"/>; it runs to the first point, closing the surface.</summary>
		public virtual void Add(CyRoofEdge roofEdge)
		{
			CyRoofEdge first = Points.Count > 0 ? Points[0] as CyRoofEdge : null;
			CyRoofEdge last = Points.Count > 0 ? Points[Points.Count - 1] as CyRoofEdge : null;
			Points.Add(roofEdge);
			if (roofEdge.Info != null && roofEdge.Info.ParentSurface == null)
				roofEdge.Info.ParentSurface = this;
			if (last != null)
			{
				last.P2 = roofEdge;
				last.NextEdge = roofEdge;
				roofEdge.PrevEdge = last;
			}
			if (first != null)
			{
				roofEdge.P2 = first;
				roofEdge.NextEdge = first;
				first.PrevEdge = roofEdge;
			}
		}

		/// <summary>The edge other than <paramref name="qEdge"/> of the type (<see cref="RoofEdgeInfoType"/> id or an enum of those ids; the stand-in's edges have no other kinds) that starts or ends within <paramref name="value"/> of the point, or null.</summary>
		public virtual CyRoofEdge FindEdge(CyRoofEdge qEdge, object type, Vector3 qP2Line, double value)
		{
			return Points.OfType<CyRoofEdge>().FirstOrDefault(e => !ReferenceEquals(e, qEdge) && e.IsTyp(type) && Touches(e, qP2Line, value));
		}

		/// <summary>The information of the roof edge at <paramref name="i"/>; null where the point is no roof edge.</summary>
		public virtual CyRoofEdgeInfo GetEdgeInfo(int i)
		{
			CyRoofEdge edge = GetEdge(i);
			return edge == null ? null : edge.Info;
		}

		/// <summary>The edge other than <paramref name="cyRoofEdge"/> that starts or ends within <paramref name="tolerance"/> of <paramref name="point"/>, or null.</summary>
		public virtual CyRoofEdge FindEdge(CyRoofEdge cyRoofEdge, Vector3 point, double tolerance)
		{
			foreach (CyRoofEdge edge in Points.OfType<CyRoofEdge>())
			{
				if (!ReferenceEquals(edge, cyRoofEdge) && Touches(edge, point, tolerance))
				{
					return edge;
				}
			}
			return null;
		}

		/// <summary>The edge that runs along <paramref name="dir"/> (either way) and passes within <paramref name="tolerance"/> of <paramref name="org"/>, or null.</summary>
		public virtual CyRoofEdge FindEdge(Vector3 org, Vector3 dir, double tolerance)
		{
			foreach (CyRoofEdge edge in Points.OfType<CyRoofEdge>())
			{
				Vector3 end = edge.NextEdge ?? edge.P2;
				if (end == null || dir.IsZero || (end - edge).IsZero)
					continue;
				bool along = Vector3.CrossProduct((end - edge).Normalized(), dir.Normalized()).Length < 1e-6;
				if (along && new Line3(edge, end).GetDistanceTo(org) <= tolerance)
					return edge;
			}
			return null;
		}

		/// <summary>The surface's edges as rays from each point to the next (and back to the first when <paramref name="closed"/>), each tagged with its start point.</summary>
		public virtual RayXYZArray GetEdges(bool closed)
		{
			RayXYZArray rays = new RayXYZArray();
			int count = closed ? Points.Count : Points.Count - 1;
			for (int i = 0; i < count; i++)
				rays.Add(new RayXYZ(true, Points[i], Points[(i + 1) % Points.Count], Points[i]));
			return rays;
		}

		/// <summary>The roof edge that starts at point <paramref name="index"/>; null where the point is no roof edge.</summary>
		public new virtual CyRoofEdge GetEdge(int index)
		{
			return index >= 0 && index < Points.Count ? Points[index] as CyRoofEdge : null;
		}
	}
}
