// Stand-in for the program's missing core framework.
namespace Brivelin.CyMath
{
	/// <summary>
	/// A bounded region.
	/// </summary>
	public interface IBounds
	{
		bool IntersectsBounds(IBounds bounds);

		Vector3 BoxMin { get; }

		Vector3 BoxMax { get; }

		/// <summary>The extents of the box along x, y and z.</summary>
		double BoxWidth { get; }

		double BoxDepth { get; }

		double BoxHeight { get; }

		bool IntersectsRay(Ray ray);

        /// <summary>Widens the bounds to hold the point.</summary>
        void AddPoint(double x, double y, double z);
    }
}
