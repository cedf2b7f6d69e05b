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

		public bool IsIntersecting { get; private set; }
		public double LambdaA { get; private set; }
		public double LambdaB { get; private set; }
		public Vector2 Intersection2 { get; private set; }

		public virtual dynamic Intersection3 { get; set; }
	}
}
