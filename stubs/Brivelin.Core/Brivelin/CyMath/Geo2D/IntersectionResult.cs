// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyMath.Geo2D
{
	/// <summary>
	/// Result of intersecting two lines: the parameters on the first (LambdaA) and second
	/// (LambdaB) line and the point of intersection; without intersection it is null.
	/// </summary>
	public class IntersectionResult
	{
		public IntersectionResult() { }

		public IntersectionResult(double lambdaA, double lambdaB, Vector2 intersection2)
		{
			IsIntersecting = true;
			LambdaA = lambdaA;
			LambdaB = lambdaB;
			Intersection2 = intersection2;
		}

		/// <summary>A point where a line meets a plane.</summary>
		public IntersectionResult(Vector3 intersection3)
		{
			IsIntersecting = true;
			Intersection3 = intersection3;
		}

		/// <summary>The line where two planes meet.</summary>
		public IntersectionResult(Geo3D.Line3 intersectionLine)
		{
			IsIntersecting = true;
			IntersectionLine = intersectionLine;
		}

		/// <summary>A line meeting a plane at the parameter <paramref name="lambda"/> on the line.</summary>
		public IntersectionResult(double lambda, Vector3 intersection3)
		{
			IsIntersecting = true;
			LambdaA = lambda;
			Intersection3 = intersection3;
		}

		public bool IsIntersecting { get; private set; }

		public double LambdaA { get; private set; }
		public double LambdaB { get; private set; }
		public Vector2 Intersection2 { get; private set; }

		public Vector3 Intersection3 { get; set; }

		public Geo3D.Line3 IntersectionLine { get; set; }

	}
}
