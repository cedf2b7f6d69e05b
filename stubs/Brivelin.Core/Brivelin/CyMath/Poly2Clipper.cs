// Stand-in for the program's missing core framework.
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Collections;
using System;
using System.Collections.Generic;

namespace Brivelin.CyMath
{
	public static class Poly2Clipper
	{
		public static dynamic OperationType { get; set; }

		public static Poly2List Clip(object intersection, Poly2 area, Poly2 hole)
		{
			return new Poly2List();
		}

		public static Poly2List Clip(dynamic intersection, Poly2Ex poly2Ex, Poly2List holePolygonList)
		{
			return new Poly2List();
		}

		public static Poly2List Clip(dynamic intersection, Poly2Ex edgeArea, Poly2Ex poly2Ex)
		{
			return new Poly2List();
		}
	}
}
