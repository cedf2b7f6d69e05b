// Stand-in for the program's missing core framework.
using Brivelin.CyNcStruct.Lib3D;
using System;
using System.Collections.Generic;
using Brivelin.CyUtil.Collections;
using Brivelin.CyMath.Geo3D;

namespace Brivelin.CyMath.Collections
{
	/// <summary>
	/// A list of <see cref="Line3"/>.
	/// </summary>
	[Serializable]
	public class Line3List : BaseList<Line3>
	{
		public Line3List() { }

		public Line3List(int capacity) : base(capacity) { }

		public Line3List(IEnumerable<Line3> collection) : base(collection) { }

		/// <summary>A deep copy of the list.</summary>
		public new Line3List Copy()
		{
			return (Line3List)base.Copy();
		}

		/// <summary>Moves every line by the matrix.</summary>

		public void Transform(Matrix4 matrix)
		{
			foreach (Line3 line in this)
			{
				line.p1 = matrix.MultPoint(line.p1);
				line.p2 = matrix.MultPoint(line.p2);
			}
		}

		/// <summary>
		/// The lines with each run of collinear lines that overlap (or, with touching, meet) joined into one, ordered
		/// along y (alongY) or x.
		/// </summary>
		public static Line3List MergeLines(Line3List lines, bool alongY, bool touching)
		{
			var merged = new Line3List();
			foreach (Line3 line in lines)
			{
				Line3 current = new Line3(line);
				bool joined = true;
				while (joined)
				{
					joined = false;
					foreach (Line3 other in merged)
					{
						if (!Collinear(current, other))
							continue;
						Vector3 dir = current.GetDirection();
						double a0 = Dot(current.p1, dir), a1 = Dot(current.p2, dir);
						double b0 = Dot(other.p1, dir), b1 = Dot(other.p2, dir);
						double gap = Math.Max(Math.Min(a0, a1), Math.Min(b0, b1)) - Math.Min(Math.Max(a0, a1), Math.Max(b0, b1));
						if (gap > Util.Epsilon || (!touching && gap > -Util.Epsilon))
							continue;
						Vector3[] ends = { current.p1, current.p2, other.p1, other.p2 };
						Array.Sort(ends, (u, v) => Dot(u, dir).CompareTo(Dot(v, dir)));
						current = new Line3(ends[0], ends[3]);
						merged.Remove(other);
						joined = true;
						break;
					}
				}
				merged.Add(current);
			}
			merged.Sort((u, v) => alongY ? Math.Min(u.p1.y, u.p2.y).CompareTo(Math.Min(v.p1.y, v.p2.y)) : Math.Min(u.p1.x, u.p2.x).CompareTo(Math.Min(v.p1.x, v.p2.x)));
			return merged;
		}

		private static double Dot(Vector3 a, Vector3 b)
		{
			return a.x * b.x + a.y * b.y + a.z * b.z;
		}

		private static bool Collinear(Line3 a, Line3 b)
		{
			Vector3 dir = a.GetDirection();
			Vector3 d1 = b.p1.Subtracted(a.p1), d2 = b.p2.Subtracted(a.p1);
			return Vector3.CrossProduct(dir, d1).Length < Util.Epsilon && Vector3.CrossProduct(dir, d2).Length < Util.Epsilon;
		}


		public virtual RayXYZArray Rays { get; set; }
	}
}
