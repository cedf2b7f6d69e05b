// Stand-in for the program's missing core framework.
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Collections;
using System;
using System.Collections.Generic;
using Clipper2Lib;

namespace Brivelin.CyMath
{
	/// <summary>
	/// Boolean operations on polygons, handed on to Clipper2 (non-zero fill).
	/// </summary>
	public static class Poly2Clipper
	{
		public enum OperationType
		{
			Intersection = ClipType.Intersection,
			Union = ClipType.Union,
			Difference = ClipType.Difference,
			ptIntersection = Intersection,
			poly2UnionOpType = Union
		}

		public static Poly2List Clip(OperationType operation, Poly2 area, Poly2 hole)
		{
			return Clip(operation, ToPaths(new Poly2List { area }, FillRule.NonZero), ToPaths(new Poly2List { hole }, FillRule.NonZero));
		}

		public static Poly2List Clip(OperationType operation, Poly2Ex poly2Ex, Poly2List holePolygonList)
		{
			return Clip(operation, ToPaths(poly2Ex.Contours, FillRule.EvenOdd), ToPaths(holePolygonList, FillRule.NonZero));
		}

		public static Poly2Ex Clip(OperationType operation, Poly2Ex edgeArea, Poly2Ex poly2Ex)
		{
			return new Poly2Ex(Clip(operation, ToPaths(edgeArea.Contours, FillRule.EvenOdd), ToPaths(poly2Ex.Contours, FillRule.EvenOdd)));
		}

		private static Poly2List Clip(OperationType operation, PathsD subject, PathsD clip)
		{
			PathsD result = Clipper.BooleanOp((ClipType)operation, subject, clip, FillRule.NonZero, 8);
			Poly2List polygons = new Poly2List();
			foreach (PathD path in result)
			{
				Poly2 poly = new Poly2 { Closed = true };
				foreach (PointD point in path)
					poly.AddPoint(point.x, point.y);
				polygons.Add(poly);
			}
			return polygons;
		}

		/// <summary>
		/// The polygons as outlines counter-clockwise, holes clockwise: a Poly2Ex's contours read even-odd
		/// (outlines and their holes), a list of polygons non-zero (each one filled, overlaps joined).
		/// </summary>
		private static PathsD ToPaths(Poly2List polygons, FillRule fillRule)
		{
			PathsD paths = new PathsD();
			foreach (Poly2 poly in polygons)
			{
				PathD path = new PathD();
				foreach (Vector2 point in poly.Points)
					path.Add(new PointD(point.x, point.y));
				if (fillRule == FillRule.NonZero && !Clipper.IsPositive(path))
					path.Reverse();
				paths.Add(path);
			}
			return Clipper.BooleanOp(ClipType.Union, paths, null, fillRule, 8);
		}
	}
}
