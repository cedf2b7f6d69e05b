// Stand-in for the program's missing core framework.
using Brivelin.CyMath;
namespace Brivelin.CyCore.V2D
{
	/// <summary>
	/// The axis-parallel bounding box of 2D drawing objects.
	/// </summary>
	public class V2DBoundingBox
	{
		public V2DBoundingBox(double minX, double minY, double maxX, double maxY)
		{
			this.MinX = minX;
			this.MinY = minY;
			this.MaxX = maxX;
			this.MaxY = maxY;
		}

		/// <summary>The lower left corner.</summary>
		public Vector2 min
		{
			get { return new Vector2(MinX, MinY); }
		}

		public double MinX { get; private set; }
		public double MinY { get; private set; }
		public double MaxX { get; private set; }
		public double MaxY { get; private set; }

		public double Width
		{
			get { return this.MaxX - this.MinX; }
		}

		public double Height
		{
			get { return this.MaxY - this.MinY; }
		}

		/// <summary>
		/// The smallest box that holds this box and the other one.
		/// </summary>
		public V2DBoundingBox Union(V2DBoundingBox other)
		{
			if (other == null)
				return this;
			return new V2DBoundingBox(System.Math.Min(this.MinX, other.MinX), System.Math.Min(this.MinY, other.MinY),
				System.Math.Max(this.MaxX, other.MaxX), System.Math.Max(this.MaxY, other.MaxY));
		}
	}
}
