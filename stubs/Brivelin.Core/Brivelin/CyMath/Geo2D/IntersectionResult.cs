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

		public Vector3 Intersection3 { get; private set; }
	}
}
