// Stand-in for the program's missing core framework.
using Brivelin.CyNcStruct.CAM;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyRoof;
using System;
using Brivelin.CyMath;

namespace Brivelin.CyNcStruct.Lib3D
{
	/// <summary>
	/// A ray (infinite line) in 3D: an origin and a direction.
	/// </summary>
	[Serializable]
	public class RayXYZ
	{
		private Vector3 org;
		private Vector3 dir;

		/// <summary>
		/// With <paramref name="twoPoints"/> the ray runs through <paramref name="a"/> and <paramref name="b"/>;
		/// otherwise it starts at <paramref name="a"/> in direction <paramref name="b"/>.
		/// </summary>
		public RayXYZ(bool twoPoints, Vector3 a, Vector3 b)
		{
			org = new Vector3(a);
			dir = twoPoints ? b - a : new Vector3(b);
		}

		/// <summary>A ray as <see cref="RayXYZ(bool, Vector3, Vector3)"/> that carries <paramref name="tag"/>.</summary>
		public RayXYZ(bool twoPoints, Vector3 a, Vector3 b, object tag)
			: this(twoPoints, a, b)
		{
			Tag = tag;
		}

		/// <summary>The ray from (<paramref name="ox"/>, <paramref name="oy"/>, <paramref name="oz"/>) along (<paramref name="dx"/>, <paramref name="dy"/>, <paramref name="dz"/>).</summary>
		public RayXYZ(double ox, double oy, double oz, double dx, double dy, double dz)
			: this(false, new Vector3(ox, oy, oz), new Vector3(dx, dy, dz))
		{
		}

		/// <summary>A ray in the xy plane from (<paramref name="ox"/>, <paramref name="oy"/>) along (<paramref name="dx"/>, <paramref name="dy"/>).</summary>
		public RayXYZ(double ox, double oy, double dx, double dy)
			: this(false, new Vector3(ox, oy, 0.0), new Vector3(dx, dy, 0.0))
		{
		}

		public Vector3 Org { get { return org; } set { org = value; } }

		public Vector3 Dir { get { return dir; } set { dir = value; } }

		public Vector3 End { get { return org + dir; } }

		/// <summary>
		/// The point where two rays meet (the middle of their shortest connection), null for parallel rays;
		/// <paramref name="lambda"/> is the parameter on the first ray.
		/// </summary>
		public static Vector3 InterSectionTwoRays(RayXYZ ray1, RayXYZ ray2)
		{
			double lambda = 0.0;
			return InterSectionTwoRays(ray1, ray2, ref lambda);
		}

		public static Vector3 InterSectionTwoRays(RayXYZ ray1, RayXYZ ray2, ref double lambda)
		{
			Vector3 w = ray1.org - ray2.org;
			double a = Vector3.DotProduct(ray1.dir, ray1.dir);
			double b = Vector3.DotProduct(ray1.dir, ray2.dir);
			double c = Vector3.DotProduct(ray2.dir, ray2.dir);
			double d = Vector3.DotProduct(ray1.dir, w);
			double e = Vector3.DotProduct(ray2.dir, w);
			double denom = a * c - b * b;
			if (Math.Abs(denom) < 1e-12 * a * c)
			{
				return null;
			}
			lambda = (b * e - c * d) / denom;
			double mu = (a * e - b * d) / denom;
			return (ray1.org + ray1.dir * lambda).MidPoint(ray2.org + ray2.dir * mu);
		}

		public virtual object Tag { get; set; }

		/// <summary>The line where the two planes meet (its direction the cross product of their normals); null for parallel planes.</summary>
		public static RayXYZ GetInterRay(PlanePN planePN, PlanePN cutPlane_helper)
		{
			Vector3 n1 = planePN.Normal;
			Vector3 n2 = cutPlane_helper.Normal;
			Vector3 dir = Vector3.CrossProduct(n1, n2);
			double lengthSquared = dir.LengthSquared;
			if (lengthSquared < 1e-12)
				return null;
			double d1 = Vector3.DotProduct(n1, planePN.Point);
			double d2 = Vector3.DotProduct(n2, cutPlane_helper.Point);
			Vector3 org = (Vector3.CrossProduct(n2, dir) * d1 + Vector3.CrossProduct(dir, n1) * d2) * (1.0 / lengthSquared);
			return new RayXYZ(false, org, dir);
		}

		/// <summary>The distance along the ray (in length units, from Org) of the foot of the perpendicular from <paramref name="p"/>; 0 for a ray without length.</summary>
		public static double GetLambdaPlumb(RayXYZ lineIsec, Vector3 p)
		{
			double length = lineIsec.dir.Length;
			if (length <= 0.0)
				return 0.0;
			return Vector3.DotProduct(p - lineIsec.org, lineIsec.dir) / length;
		}

		/// <summary>The x axis of the frame <paramref name="toWorld"/>: from its origin along its x direction, <paramref name="x"/> long.</summary>
		public static RayXYZ GetXAxis(Matrix34 toWorld, double x)
		{
			return new RayXYZ(true, toWorld.Origin, toWorld.MultPointX(x));
		}

		/// <summary>The ray parameter where the ray meets the plane (Org + Dir * parameter); 1e100 when it runs parallel to it.</summary>
		public virtual double GetLambdaInterSection(PlanePN plSelName)
		{
			double denominator = Vector3.DotProduct(plSelName.Normal, dir);
			if (Math.Abs(denominator) < Util.Epsilon)
				return 1e100;
			return Vector3.DotProduct(plSelName.Normal, plSelName.Point - org) / denominator;
		}

		/// <summary>
		/// Whether <paramref name="ray"/> lies on the line of <paramref name="rayTraufe"/>: both its ends
		/// within <paramref name="zuAchse"/> of that line; <paramref name="zuTiefe"/> gets the larger of the
		/// two distances.
		/// </summary>
		public static bool LineAboutLine(RayXYZ rayTraufe, RayXYZ ray, double zuAchse, ref double zuTiefe)
		{
			double lengthSquared = rayTraufe.Dir.LengthSquared;
			if (lengthSquared <= 0.0)
				return false;
			double distance = 0.0;
			foreach (Vector3 p in new[] { ray.Org, ray.End })
			{
				Vector3 foot = rayTraufe.Org + rayTraufe.Dir * (Vector3.DotProduct(rayTraufe.Dir, p - rayTraufe.Org) / lengthSquared);
				distance = Math.Max(distance, p.GetDistanceTo(foot));
			}
			if (distance > zuAchse)
				return false;
			zuTiefe = distance;
			return true;
		}

		public static RayXYZ operator *(RayXYZ ray, Matrix34 matrix)
		{
			return TransCoordinates(ray, matrix);
		}

		/// <summary>A copy of the ray moved into the frame <paramref name="entInvTrans"/>.</summary>
		public static RayXYZ TransCoordinates(RayXYZ ray3D, Matrix34 entInvTrans)
		{
			RayXYZ ray = ray3D.Clone();
			ray.Trans(entInvTrans);
			return ray;
		}

		/// <summary>The ray through the ends of <paramref name="line"/>, carrying <paramref name="tag"/>.</summary>
		public RayXYZ(Line3 line, object tag)
			: this(true, line.p1, line.p2, tag)
		{
		}

		/// <summary>The ray from <paramref name="org"/> to <paramref name="end"/>.</summary>
		public RayXYZ(Vector3 org, Vector3 end)
			: this(true, org, end)
		{
		}

		/// <summary>A copy of <paramref name="source"/> (origin, direction and tag).</summary>
		public RayXYZ(RayXYZ source)
			: this(false, source.org, source.dir, source.Tag)
		{
		}

		/// <summary>The point where the ray's line meets the plane; null when it runs parallel to it.</summary>
		public virtual Vector3 InterSection(PlanePN pn1)
		{
			double lambda = GetLambdaInterSection(pn1);
			if (lambda >= 1e100)
				return null;
			return org + dir * lambda;
		}

		/// <summary>Where the two lines meet: the middle of their closest points when these lie within <paramref name="value"/>, else null.</summary>
		public static Vector3 InterSectionTwoLines(RayXYZ aa, RayXYZ r, double value)
		{
			double lambda = 0.0;
			Vector3 middle = InterSectionTwoRays(aa, r, ref lambda);
			if (middle == null || middle.GetDistanceTo(aa.org + aa.dir * lambda) * 2.0 > value)
				return null;
			return middle;
		}

		/// <summary>
		/// The common perpendicular of the two lines: from the closest point on <paramref name="tieRay"/>'s line to the
		/// closest point on <paramref name="rafterRay"/>'s line (no length where they meet); null for parallel lines.
		/// </summary>
		public static RayXYZ GetPlumbLine(RayXYZ tieRay, RayXYZ rafterRay)
		{
			double lambda = 0.0;
			Vector3 middle = InterSectionTwoRays(tieRay, rafterRay, ref lambda);
			if (middle == null)
				return null;
			Vector3 onTie = tieRay.org + tieRay.dir * lambda;
			Vector3 onRafter = middle * 2.0 - onTie;
			return new RayXYZ(true, onTie, onRafter);
		}

		/// <summary>Where the two lines meet within <paramref name="maxDistance"/> (see the three-argument form).</summary>
		public static Vector3 InterSectionTwoLines(RayXYZ tieRay, RayXYZ purlinRay, double maxDistance, double value)
		{
			return InterSectionTwoLines(tieRay, purlinRay, maxDistance);
		}

		/// <summary>Moves the ray into the outer frame of <paramref name="mEdge"/>.</summary>
		public virtual void Trans(Matrix34 mEdge)
		{
			org = mEdge.MultPoint(org);
			dir = mEdge.MultNormalNotNormalize(dir);
		}

		/// <summary>The foot of the perpendicular from <paramref name="vector3"/> on the ray's line; null for a ray without length.</summary>
		public virtual Vector3 GetPlumbPoint(Vector3 vector3)
		{
			double lengthSquared = dir.LengthSquared;
			if (lengthSquared <= 0.0)
				return null;
			return org + dir * (Vector3.DotProduct(vector3 - org, dir) / lengthSquared);
		}

		public static bool LineAboutLine(RayXYZ axis, RayXYZ ray, double roundTol)
		{
			double distance = 0.0;
			return LineAboutLine(axis, ray, roundTol, ref distance);
		}

		public virtual RayXYZ Clone()
		{
			return new RayXYZ(false, org, dir, Tag);
		}

	}
}
