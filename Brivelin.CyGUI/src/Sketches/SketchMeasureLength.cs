using System;
using System.Drawing;
using System.Drawing.Drawing2D;

using Point = System.Drawing.Point;
using Size = System.Drawing.Size;

using Brivelin.CyUtil;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Collections;
using Brivelin.CyGUI.Drawing;


namespace Brivelin.CyGUI.Sketches
{
	/// <summary>
	/// Sketch primitive to measure length
	/// </summary>
	//===========================================================================
	public class SketchMeasureLength : SketchPrimitive
	{
		/// <summary>
		/// Half-length of the end ticks in pixels; each tick spans twice this across the bar.
		/// </summary>
		const int			DEF_BORDERLENGTH		= 5;
		const int			DEF_SELECT_MARGIN		= 3;
		const float			DEF_FONT_SIZE			= 7.0f;


		//----- attributes -----------------------------------------------------

		protected	Line2	line					= new Line2();
		/// <summary>
		/// Base font; Draw builds a scaled copy of it per call and disposes only that copy.
		/// </summary>
		protected	Font	font					= new Font(FontFamily.GenericSansSerif, DEF_FONT_SIZE);
		protected	Brush	brush					= Brushes.Black;

		protected	bool			resizeText		= true;
		protected	bool			adjustDistance	= true;
		protected	MoveDirection	direction		= MoveDirection.Right;

		protected	String	text					= String.Empty;
		protected	int		distance;

		protected	bool	drawText				= true;
		private		bool	drawLabel				= true;
		private		int		borderLength			= DEF_BORDERLENGTH;
		private		bool	disposed				= false;


		//----- constructors ---------------------------------------------------

		/// <summary>
		/// Constructor for an length measurement sketch.
		/// </summary>
		/// <param name="parentSketch">the parent sketch</param> 
		//---------------------------------------------------------------------------
		public SketchMeasureLength(ISketchDynamic parentSketch) :
			base(parentSketch)
		{
			// Keeps the base sketch's transformation at creation as the reference scale; Draw
			// compares the current ScaleX against it for zooming text and offset.
			transformation = parent.BaseSketch.Transformation;
		}

		/// <summary>
		/// Constructor for an length measurement sketch.
		/// </summary>
		/// <param name="parentSketch">the parent sketch</param> 
		/// <param name="line2">the 2D line which is to be measured</param> 
		/// <param name="distance">the distance in pixels between the given <b>line2</b>
		/// and the length measurement.</param> 
		//---------------------------------------------------------------------------
		public SketchMeasureLength(ISketchDynamic parentSketch, Line2 line2, int distance) :
			base(parentSketch)
		{
			line.CopyValuesFrom(line2);
			// A negative distance selects the left side; the stored distance is always
			// non-negative.
			if (distance < 0) direction = MoveDirection.Left;
			this.distance = Util.Abs(distance);
			transformation = parent.BaseSketch.Transformation;
		}

		/// <summary>
		/// Contructor for an length measurement sketch.
		/// </summary>
		/// <param name="parentSketch">the parent sketch</param> 
		/// <param name="line2">the 2D line which is to be measured</param> 
		/// <param name="distance">the distance in world units between the given <b>line2</b>
		/// and the length measurement.</param> 
		//---------------------------------------------------------------------------
		public SketchMeasureLength(ISketchDynamic parentSketch, Line2 line2, double distance) :
			base(parentSketch)
		{
			line.CopyValuesFrom(line2);
			if (distance < 0) direction = MoveDirection.Left;
			// Converts world units to pixels with the base sketch's ScaleX at construction time,
			// e.g. 2.5 world units at ScaleX 4 gives 10 pixels.
			this.distance = Util.RoundToInt(Util.Abs(distance) * parentSketch.BaseSketch.Transformation.ScaleX);
			transformation = parent.BaseSketch.Transformation;
		}


		//----- IClonable implementation ---------------------------------------

		/// <summary>
		/// Clones the sketch.
		/// </summary>
		/// <returns>A new instance of this class with same values.</returns>
		//---------------------------------------------------------------------------
		public override object Clone()
		{
			// Passes the int distance, so the pixel constructor is used and no world-to-pixel
			// scaling is applied a second time.
			SketchMeasureLength clone = new	SketchMeasureLength(parent, line, distance);
			CopyValues(clone);
			clone.direction = direction;
			return clone;
		}

		/// <summary>
		/// Frees all resources.
		/// </summary>
		/// <param name="disposing">2-phase pattern</param>
		//---------------------------------------------------------------------------
		protected override void Dispose(bool disposing)
		{
			try
			{
				if (!this.disposed)
				{
					if (disposing)
					{
						if (font != null)
							font.Dispose();
					}
				}
				// Set outside the guard so that repeated calls still end up marked disposed, and
				// the base Dispose runs every time through finally.
				disposed = true;
			}
			finally
			{
				base.Dispose(disposing);
			}
		}


		//----- SketchPrimitive implementation ---------------------------------

		/// <summary>
		/// Gets the bounding box of this shape
		/// </summary>
		/// <returns>a 2D bounding box</returns>
		//---------------------------------------------------------------------------
		public override BBox2 GetBox()
		{
			try
			{
				// The box spans the measured line only, not the offset bar, ticks or label.
				return new BBox2(line.p1, line.p2);
			}
			catch (Exception ex)
			{
				Logging.Log(this, "GetBox", ex);
				return null;
			}
		}

		/// <summary>
		/// Draws the sketch with the specified <paramref name="g">graphics</paramref> object and
		/// the given loog mapping <paramref name="trans">transformation</paramref>.
		/// </summary>
		/// <param name="g">the destination graphics object</param>
		/// <param name="trans">the transformation to use</param>
		//---------------------------------------------------------------------------
		public override void Draw(Graphics g, SketchTransformation trans)
		{
			// A zero-length line is skipped entirely, so the select polygon keeps whatever the
			// last draw left in it.
			if (Util.NearZero(line.Length)) return;

			var pen = new Pen(selected ? Color.Red : lineProps.LineColor);
			lineProps.SetPenStyle(pen);

			Point[] x = new Point[2];
			Point[] yDown = new Point[2];
			Point[] yUp = new Point[2];

			double dis = distance;

			if (adjustDistance)
			{
				// Grows the offset as the view zooms in past the reference scale, but never
				// shrinks it below the stored distance; e.g. distance 10 at double zoom gives 20.
				dis *= trans.ScaleX / transformation.ScaleX;
				if (dis < distance) dis = distance;
			}

			// The MoveDirection value is multiplied in as the sign of the vertical offset.
			int dis2	= Util.RoundToInt(dis * (int)direction);

			x[0] = trans.ViewManCtoDC(line.p1);
			x[1] = trans.ViewManCtoDC(line.p2);

			float size = font.Size;

			if (resizeText)
			{
				// Same rule as the offset: text grows with zoom and never drops below the base
				// font size.
				size *= (float)(trans.ScaleX / transformation.ScaleX);
				if (size < font.Size) size =  font.Size;
			}

			// Rebuilt on every draw from the line length in the parent's units, so the text field
			// always reflects the last draw.
			text = Util.Round(line.Length * parent.UnitFactor, parent.DecimalPlaces).ToString();

			if (drawText) text +=  " " +  parent.UnitName;

			Font font2	= new Font(font.FontFamily, size);
			SizeF sizeF = g.MeasureString(text, font2);

			// The bar is laid out horizontally with its true scaled length; it is rotated into the
			// line's direction further down.
			x[1].X = (int)(x[0].X + line.Length * trans.ScaleX);
			x[1].X	= (int)(x[0].X + line.Length * trans.ScaleX);

			x[0].Y	+= dis2;
			x[1].Y	= x[0].Y;

			// Division by zero for a vertical line yields infinity or NaN in doubles, not an
			// exception; only the sign test below reads this value.
			double slope = (line.p2.y - line.p1.y) / (line.p2.x - line.p1.x);
			double x3 = Util.Abs(line.p2.x - line.p1.x);
			double y3 = Util.Abs(line.p2.y - line.p1.y);
			double d = Util.Sqrt(x3 * x3 + y3 * y3);
			double sinTheta = Util.ASin(x3 / d);
			// Angle in degrees used to rotate the horizontal bar onto the line, kept within 0 to
			// 360 by the steps below.
			double angle = 270 + sinTheta * 180 / Math.PI;

			if (slope < 0) angle =  90 - sinTheta * 180 / Math.PI;

			if (line.p1.x > line.p2.x) angle += 180;

			if (angle >= 360) angle -= 360;

			yDown[0] = new Point(x[0].X, x[0].Y + borderLength);
			yDown[1] = new Point(x[0].X, x[0].Y - borderLength);

			yUp[0] = new Point(x[1].X, x[1].Y + borderLength);
			yUp[1] = new Point(x[1].X, x[1].Y - borderLength);

			// Left edge that centers the label text horizontally on the bar.
			int x0 =  Util.Abs(x[0].X - x[1].X) / 2 - (int)sizeF.Width / 2;
			x0 += x[0].X > x[1].X ? x[1].X : x[0].X;
			int y0;

			double labelAngle = angle;

			// Between 90 and 270 degrees the bar would be upside down, so the label goes below it
			// and is turned a further 180 degrees to stay readable.
			if (angle < 270 && angle > 90)
			{
				y0 = (int)(yDown[1].Y + 2 + sizeF.Height);
				labelAngle = angle - 180;
			}
			else y0 = (int)(yDown[1].Y - 2 - sizeF.Height);

			Matrix matOld = g.Transform.Clone();
			Matrix matNew = new Matrix();

			// Rotation about the line's start point, which is the bar start without the offset, so
			// the offset swings with the line.
			matNew.Translate(-x[0].X, -(x[0].Y - dis2), MatrixOrder.Append);
			matNew.Rotate((float)angle, MatrixOrder.Append);
			matNew.Translate(x[0].X, x[0].Y - dis2, MatrixOrder.Append);
			g.Transform = matNew;

			// When the bar is shorter than 5 pixels there is no room for arrows between the ticks,
			// so arrow heads point inward from outside with short 10-pixel leaders.
			if (Util.Abs(x[0].X - x[1].X) < 5)
			{
				Point x001 = new Point(x[0].X - 10, x[0].Y);
				Point x002 = new Point(x[1].X + 10, x[0].Y);

				Point[] border1 = new Point[3];
				border1[0] = new Point(x[0].X - 3, x[0].Y + 3);
				border1[1] = new Point(x[0].X - 3, x[0].Y - 3);
				border1[2] = x[0];

				g.FillPolygon(pen.Brush, border1);
				g.DrawPolygon(pen, border1);

				Point[] border2 = new Point[3];
				border2[0] = new Point(x[1].X + 3, x[0].Y + 3);
				border2[1] = new Point(x[1].X + 3, x[0].Y - 3);
				border2[2] = x[1];

				g.FillPolygon(pen.Brush, border2);
				g.DrawPolygon(pen, border2);

				g.DrawLine(pen, x001, x[0]);
				g.DrawLine(pen, x[1], x002);
			}
			else
				g.DrawLine(pen, x[0], x[1]);

			g.DrawLine(pen, yDown[0], yDown[1]);
			g.DrawLine(pen, yUp[0], yUp[1]);

			Vector2	p2 = new Vector2(x[0].X, (x[0].Y - dis2));

			if (drawLabel)
			{
				// Vertical centre of the label; text wider than the bar is pushed a tick-length
				// further away so it does not overlap the ticks.
				var a = 	y0 + 0.5f * sizeF.Height;

				if (sizeF.Width > Util.Abs(x[0].X - x[1].X)) a += angle != labelAngle ? borderLength : -borderLength;

				Vector2 r2 = new Vector2((angle != labelAngle) ? x0 + sizeF.Width : x0, a);

				// The label anchor is rotated like the bar, then the text is rotated about its own
				// anchor by the readable angle.
				r2.Rotate(p2, Util.DegreesToRadians(angle));

				x0	= (int)r2.x;
				y0	= (int)r2.y;

				matNew = new Matrix();
				matNew.Translate(-x0, -y0, MatrixOrder.Append);
				matNew.Rotate((float)labelAngle, MatrixOrder.Append);
				matNew.Translate(x0, y0, MatrixOrder.Append);
				g.Transform	= matNew;

				var brushLabel = selected ?  Brushes.Red : brush;

				g.DrawString(text, font2, brushLabel, x0, y0);
			}
			// Restores the caller's transform before the select polygon is built in untransformed
			// device pixels.
			g.Transform = matOld;
			font2.Dispose();

			selectPoly.Points.Clear();
			selectPoly.Points.Add(new Vector2(yDown[0].X, yDown[0].Y + DEF_SELECT_MARGIN));
			selectPoly.Points.Add(new Vector2(yDown[1].X, yDown[1].Y - DEF_SELECT_MARGIN));
			selectPoly.Points.Add(new Vector2(yUp[0].X, yUp[0].Y + DEF_SELECT_MARGIN));
			selectPoly.Points.Add(new Vector2(yUp[1].X, yUp[1].Y - DEF_SELECT_MARGIN));
			// The four tick ends, widened by 3 pixels, are rotated like the bar so hit testing
			// follows the drawn dimension.
			selectPoly.Rotate(p2, Util.DegreesToRadians(angle));

			pen.Dispose();
		}

		/// <summary>
		/// Copy the values from this class to another <paramref name="clone">prinitive</paramref>
		/// </summary>
		//---------------------------------------------------------------------------
		protected override void CopyValues(SketchPrimitive clone)
		{
			base.CopyValues(clone);
			SketchMeasureLength myClone = clone as SketchMeasureLength;
			if (myClone == null)
				return;
			// Text, font, brush, direction and the label flags are not copied here; Clone sets
			// direction on the clone itself.
			myClone.borderLength	= borderLength;
			myClone.resizeText		= resizeText;
			myClone.adjustDistance	= adjustDistance;
		}


		//----- properties -----------------------------------------------------

		///<summary>Length of the border to be drawn on the ends of the bar</summary>
		public int BorderLength
		{
			get { return borderLength; }
			set { borderLength = value; }
		}

		/// <summary>Determine if the size text should be resize with the transformation.</summary>
		/// <remarks>default is true</remarks>
		public bool ResizeText
		{
			get { return resizeText; }
			set { resizeText = value; }
		}

		/// <summary>Determine if the given distance should be resize with the transformation.</summary>
		/// <remarks>default is true</remarks>
		public bool AdjustDistance
		{
			get { return adjustDistance; }
			set { adjustDistance = value; }
		}

		/// <summary>Determine if the unit should be draw as well</summary>
		public bool DrawText
		{
			get { return drawText; }
			set { drawText = value; }
		}

		///<summary>Determine if the label should be draw</summary>
		public bool DrawLabel
		{
			get { return drawLabel; }
			set { drawLabel = value; }
		}

		/// <summary>Determine the side where the length is drawn</summary>
		/// <see cref="MoveDirection"/>
		/// <remarks>default is right side</remarks>
		public MoveDirection Direction
		{
			get { return direction; }
			set { direction = value; }
		}
	}
}
