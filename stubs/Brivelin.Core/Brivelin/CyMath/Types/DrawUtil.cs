// Stand-in for the program's missing core framework.
using System.Drawing;

namespace Brivelin.CyMath.Types
{
	/// <summary>
	/// Helpers for drawing in device coordinates.
	/// </summary>
	public static class DrawUtil
	{
		/// <summary>The smallest rectangle holding all points (empty for none).</summary>
		public static Rectangle ComputeBounds(Point[] points)
		{
			if (points == null || points.Length == 0)
			{
				return Rectangle.Empty;
			}
			int left = int.MaxValue, top = int.MaxValue, right = int.MinValue, bottom = int.MinValue;
			foreach (Point p in points)
			{
				left = System.Math.Min(left, p.X);
				top = System.Math.Min(top, p.Y);
				right = System.Math.Max(right, p.X);
				bottom = System.Math.Max(bottom, p.Y);
			}
			return Rectangle.FromLTRB(left, top, right, bottom);
		}
	}
}
