// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyMath
{
	/// <summary>Angles of planes and vectors.</summary>
	public static class GeoMath
	{
		/// <summary>The angle (radians, 0 to pi/2) between the xy plane and the plane of the normal vector.</summary>
		public static double GetAngleToXYPlaneFromNormalVector(Vector3 normal)
		{
			return Math.Acos(Math.Min(1.0, Math.Abs(normal.z) / normal.Length));
		}
	}
}
