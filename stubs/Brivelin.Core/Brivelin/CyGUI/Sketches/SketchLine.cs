// Stand-in for the program's missing core framework.
using System.Drawing;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;

namespace Brivelin.CyGUI.Sketches
{
	/// <summary>
	/// A line in a sketch.
	/// </summary>
	public class SketchLine : SketchPrimitive
	{
		private readonly Line2 line;

		public SketchLine(ISketchDynamic parentSketch, Line2 line) : base(parentSketch)
		{
			this.line = new Line2(line);
		}

		public Line2 Line
		{
			get { return line; }
		}

		public override object Clone()
		{
			SketchLine clone = new SketchLine(parent, line);
			CopyValues(clone);
			return clone;
		}

		public override BBox2 GetBox()
		{
			return new BBox2(line.p1, line.p2);
		}

		public override void Draw(Graphics g, SketchTransformation trans)
		{
			Point p1 = trans.ViewManCtoDC(line.p1);
			Point p2 = trans.ViewManCtoDC(line.p2);
			using (Pen pen = lineProps.CreatePen(g))
			{
				if (pen != null)
				{
					if (selected)
					{
						pen.Color = Color.Red;
					}
					g.DrawLine(pen, p1, p2);
				}
			}
			// Hit testing uses the line widened by 3 pixels to each side.
			Vector2 a = new Vector2(p1.X, p1.Y), b = new Vector2(p2.X, p2.Y);
			Vector2 d = (b - a).Length > 0.0 ? (b - a).Normalize() * 3.0 : new Vector2(3.0, 0.0);
			Vector2 n = d.Perpendiculared();
			selectPoly.Points.Clear();
			selectPoly.Points.Add(a - d - n);
			selectPoly.Points.Add(b + d - n);
			selectPoly.Points.Add(b + d + n);
			selectPoly.Points.Add(a - d + n);
		}
	}
}
