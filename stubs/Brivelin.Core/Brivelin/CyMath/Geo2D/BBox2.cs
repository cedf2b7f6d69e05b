// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;

namespace Brivelin.CyMath.Geo2D
{
	/// <summary>
	/// An axis-aligned bounding box in the plane. An empty box has min greater than max.
	/// </summary>
	[Serializable]
	public class BBox2 : ICloneable
	{
		public Vector2 min;
		public Vector2 max;

		public BBox2()
		{
			min = new Vector2(double.MaxValue, double.MaxValue);
			max = new Vector2(double.MinValue, double.MinValue);
		}

		/// <summary>The box spanned by two corners in any order.</summary>
		public BBox2(Vector2 p1, Vector2 p2) : this()
		{
			Add(p1);
			Add(p2);
		}

		public BBox2(double minX, double minY, double maxX, double maxY) : this(new Vector2(minX, minY), new Vector2(maxX, maxY)) { }

		public BBox2(IEnumerable<Vector2> points) : this()
		{
			foreach (Vector2 p in points)
			{
				Add(p);
			}
		}

		public bool IsEmpty { get { return min.x > max.x; } }

		public double Width { get { return IsEmpty ? 0.0 : max.x - min.x; } }

		public double Height { get { return IsEmpty ? 0.0 : max.y - min.y; } }

		public object Clone()
		{
			BBox2 box = new BBox2();
			box.min = new Vector2(min);
			box.max = new Vector2(max);
			return box;
		}

		/// <summary>The box as a closed polygon, counter-clockwise from min.</summary>
		public Poly2 CreatePolygon()
		{
			Poly2 poly = new Poly2();
			poly.Points.Add(new Vector2(min.x, min.y));
			poly.Points.Add(new Vector2(max.x, min.y));
			poly.Points.Add(new Vector2(max.x, max.y));
			poly.Points.Add(new Vector2(min.x, max.y));
			return poly;
		}

		public Vector2 GetCenter() { return new Vector2((min.x + max.x) * 0.5, (min.y + max.y) * 0.5); }

		public void Add(Vector2 p)
		{
			min.x = Math.Min(min.x, p.x); min.y = Math.Min(min.y, p.y);
			max.x = Math.Max(max.x, p.x); max.y = Math.Max(max.y, p.y);
		}

		public void Add(BBox2 box)
		{
			if (!box.IsEmpty)
			{
				Add(box.min);
				Add(box.max);
			}
		}

		/// <summary>Adds the x and y extent of a 3D box.</summary>
		/// <summary>Grows the box by the other (the name of Add the callers use).</summary>
		public void AddBounds(BBox2 box)
		{
			Add(box);
		}

		public void AddBounds(Geo3D.BBox3 box)
		{
			Add(new Vector2(box.min.x, box.min.y));
			Add(new Vector2(box.max.x, box.max.y));
		}

		public void Translate(double x, double y)
		{
			Translate(new Vector2(x, y));
		}

		public void Translate(Vector2 v)
		{
			min = new Vector2(min.x + v.x, min.y + v.y);
			max = new Vector2(max.x + v.x, max.y + v.y);
		}

		/// <summary>Whether this box lies within <paramref name="box"/>.</summary>
		public bool IsInside(BBox2 box)
		{
			return !IsEmpty && !box.IsEmpty && min.x >= box.min.x && max.x <= box.max.x && min.y >= box.min.y && max.y <= box.max.y;
		}

		/// <summary>Whether the two boxes overlap.</summary>
		public bool Intersect(BBox2 box)
		{
			return !IsEmpty && !box.IsEmpty && min.x <= box.max.x && box.min.x <= max.x && min.y <= box.max.y && box.min.y <= max.y;
		}

		public bool IsPointInside(Vector2 p)
		{
			return p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y;
		}

		/// <summary>Whether the box is usable as drawn (Size: not flat); warns the user otherwise when asked.</summary>
		public virtual bool UserValidation(UserValidationFlags flags, bool showMessage)
		{
			bool valid = (flags & UserValidationFlags.Size) == 0 || (Width > Util.Epsilon && Height > Util.Epsilon);
			return Warn(valid, showMessage, "The rectangle is too small.");
		}

		private static bool Warn(bool valid, bool showMessage, string text)
		{
			if (!valid && showMessage)
			{
				System.Windows.Forms.MessageBox.Show(text, "", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
			}
			return valid;
		}

		/// <summary>What <see cref="UserValidation"/> checks.</summary>
		[Flags]
		public enum UserValidationFlags
		{
			Size = 1
		}
	}
}
