// Stand-in for the program's missing core framework.
using System;
using System.Drawing;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;

namespace Brivelin.CyGUI.Sketches
{
	/// <summary>
	/// An angle measure in a sketch: an arc at a point from the x axis through the angle, with
	/// the angle in degrees as its text.
	/// </summary>
	public class SketchMeasureAngle : SketchPrimitive
	{
		private const int Radius = 20;
		private readonly Vector2 center;
		private readonly double angle;

		public SketchMeasureAngle(ISketchDynamic parentSketch, Vector2 center, double angle) : base(parentSketch)
		{
			this.center = new Vector2(center);
			this.angle = angle;
		}

		/// <summary>The angle (radians).</summary>
		public double Angle
		{
			get { return angle; }
		}

		public override object Clone()
		{
			SketchMeasureAngle clone = new SketchMeasureAngle(parent, center, angle);
			CopyValues(clone);
			return clone;
		}

		public override BBox2 GetBox()
		{
			return new BBox2(center, center);
		}

		public override void Draw(Graphics g, SketchTransformation trans)
		{
			Point p = trans.ViewManCtoDC(center);
			float degrees = (float)(angle * 180.0 / Math.PI);
			// Device y runs down, so the arc sweeps against the model's sense.
			using (Pen pen = new Pen(selected ? Color.Red : Color.Black))
			{
				g.DrawArc(pen, p.X - Radius, p.Y - Radius, 2 * Radius, 2 * Radius, 0f, -degrees);
			}
			using (Font font = new Font(FontFamily.GenericSansSerif, 7f))
			{
				g.DrawString(Math.Round(degrees, 1).ToString(System.Globalization.CultureInfo.CurrentCulture) + "°", font, Brushes.Black, p.X + Radius, p.Y - Radius);
			}
		}
	}
}
