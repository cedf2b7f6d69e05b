// Stand-in for the program's missing core framework.
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using System;
using Brivelin.CyNcStruct.Lib3D;
using System.Collections.Generic;

namespace Brivelin.CyRoof
{
	public class CyRoofSurface : Poly3W
	{
		public virtual dynamic Holes { get; set; }

		public virtual dynamic Crease { get; set; }

		public virtual bool IsFromDormer { get; set; }

		public virtual dynamic Rungs { get; set; }

		public virtual void AddHole(CyRoofSurface hdp)
		{
		}

		public virtual bool IsCurved { get; set; }

		public virtual bool IsRung { get; set; }

		public virtual dynamic FindEdge(int int32, Vector3 org, double value)
		{
			return null;
		}

		public virtual List<CyRoofEdge> GetEdgeList(bool boolean)
		{
			return new List<CyRoofEdge>();
		}

		public virtual CyRoofEdge FindEdge(int int32)
		{
			return default(CyRoofEdge);
		}

		public virtual void SetCoordinates(object value)
		{
		}

		public virtual void Add(CyRoofEdge roofEdge)
		{
		}

		public virtual void CopyValuesFrom(CyRoofSurface value)
		{
		}

		public virtual CyRoofEdge FindEdge(CyRoofEdge qEdge, int int32, Vector3 qP2Line, double value)
		{
			return default(CyRoofEdge);
		}

		public virtual CyRoofEdgeInfo GetEdgeInfo(int i)
		{
			return default(CyRoofEdgeInfo);
		}

		public virtual dynamic FindEdge(CyRoofEdge cyRoofEdge, Vector3 org, double value)
		{
			return default(dynamic);
		}

		public virtual dynamic FindEdge(Vector3 org, Vector3 dir, double value)
		{
			return default(dynamic);
		}

		/// <summary>The surface's edges as rays; building them needs the roof engine, so the stand-in has none.</summary>
		public virtual RayXYZArray GetEdges(bool closed)
		{
			return new RayXYZArray();
		}

		/// <summary>The roof edge at <paramref name="index"/>; the stand-in keeps no roof edges.</summary>
		public new virtual CyRoofEdge GetEdge(int index)
		{
			return null;
		}
	}
}
