using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Collections;
using Brivelin.CyRoof;
using Brivelin.CyNcStruct.Lib3D;
using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.GeoTools
{
	public static class AxisClipping
	{
		public static RayXYZArray ClippAxisList(RayXYZArray axisProdRays, CyRoofSurface roofPoly)
		{
			return new RayXYZArray();
		}

		public static RayXYZArray ClippAxisList(RayXYZArray lattenRays, CyRoofSurface roofSurface, Poly3List axisClippPolies)
		{
			return new RayXYZArray();
		}

		public static void AK(ref Vector3List xcrossList)
		{
		}

		public static RayXYZArray ClippAxisList(RayXYZArray rayList, Poly3 surface, object value)
		{
			return new RayXYZArray();
		}

		public static RayXYZArray ClippAxisList(RayXYZArray transposedRayList, Poly3List transposedBoundaries, bool boolean)
		{
			return new RayXYZArray();
		}
	}
}
