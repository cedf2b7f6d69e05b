using System;
using System.Drawing;

using Point		= System.Drawing.Point;
using Point3	= Brivelin.CyMath.Vector3;
using Size		= System.Drawing.Size;
using Matrix	= System.Drawing.Drawing2D.Matrix;

using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyUtil;
using Brivelin.CyMath.Types;
using System.Drawing.Drawing2D;
using Brivelin.CyGUI.Drawing;


namespace Brivelin.CyGUI.Sketches
{
	/// <summary>
	/// Sketch element for a polygon.
	/// </summary>
	//===========================================================================
	public class SketchPolygon : SketchPrimitive
	{

		//----- attributes -----------------------------------------------------

		private		Poly3			poly3;

		/// <summary>
		/// Bounds of the polygon in world units, filled by CalculateBounds and used to build a
		/// transformation that fits the polygon.
		/// </summary>
		private readonly
			Vector2					maxVec		= new Vector2();

		private readonly
			Vector2					minVec		= new Vector2();

		private readonly
			FillProperties			filling		= new FillProperties(FillStyle.Hatch, Color.Black);

		private bool				imageTiled;
		private bool				disposed;
		private double				imageRotation;
		private double				imageOffsetX;
		private double				imageOffsetY;


		//----- constructors ---------------------------------------------------

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="parentSketch">the parent sketch</param>
		/// <param name="poly2">the 2D polyon to define the element.</param>
		//---------------------------------------------------------------------------
		public SketchPolygon(ISketchDynamic parentSketch, Poly2 poly2) :
			base(parentSketch)
		{
			// The 2D polygon is lifted to 3D at z equal to 0.
			this.poly3 = new Poly3(poly2, 0);
			CalculateBounds();
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="parentSketch">the parent sketch</param>
		/// <param name="poly3">the 3D polygon to define the element.</param>
		//---------------------------------------------------------------------------
		public SketchPolygon(ISketchDynamic parentSketch, Poly3 poly3) :
			base(parentSketch)
		{
			// Cloned so later changes to the caller's polygon do not alter this sketch.
			this.poly3	= (Poly3)poly3.Clone();
			CalculateBounds();
		}

		//----- IClonable implementation ---------------------------------------

		/// <summary>
		/// Clones the sketch.
		/// </summary>
		/// <returns>A new instance of this class with same values.</returns>
		//---------------------------------------------------------------------------
		public override object Clone()
		{
			var clone = new SketchPolygon(parent, poly3);
			CopyValues(clone);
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
				if (!disposed)
				{
					if (disposing)
					{
						if (filling != null)
							filling.Dispose();
					}
				}
				disposed = true;
			}
			finally
			{
				base.Dispose(disposing);
			}
		}


		//----- SketchPrimitive implementation ---------------------------------

		/// <summary>
		/// Gets the bounding box of this primitive element.
		/// </summary>
		/// <returns>a 2D bounding box</returns>
		//---------------------------------------------------------------------------
		public override BBox2 GetBox()
		{
			try
			{
				// The 3D box is flattened to x and y; z is dropped.
				BBox3	b		= poly3.GetBBox();
				return new BBox2(b.min.x, b.min.y, b.max.x, b.max.y);
			}
			catch (Exception ex)
			{
				Logging.Log(this, "GetBBox", ex);
				return null;
			}
		}

		/// <summary>
		/// Draws this primitive element with the specified <paramref name="g">graphics</paramref> object and
		/// the given loog mapping <paramref name="trans">transformation</paramref>.
		/// </summary>
		/// <param name="g">the destination graphics object</param>
		/// <param name="trans">the transformation to use</param>
		//---------------------------------------------------------------------------
		public override void Draw(Graphics g, SketchTransformation trans)
		{
			Point[] points = new Point[poly3.PointCount];

			for (int i = 0; i < poly3.Points.Count; i++)
				points[i] = trans.ViewManCtoDC(new Vector2(poly3.Points[i]));

			Pen				pen		= lineProps.CreatePen(g);

			if (pen != null && selected) pen.Color = Color.Red;

			// The brush is sized to the device-pixel bounds of the polygon.
			Brush			brush	= filling.CreateBrush(DrawUtil.ComputeBounds(points));

			try
			{
				// An image fill takes the place of the brush fill; the outline is still drawn
				// afterwards.
				if (filling.Image != null)
				{

					BBox2		box;
					byte[]		points2			= new byte[poly3.PointCount];

					points2[0] = 0;

					for(int g2 = 0; g2 < points2.Length; g2++)
						points2[g2] = 1;

					// The state is saved so the clip and the rotated transform set below are
					// undone by the Restore after the image loop.
					GraphicsState state			= g.Save();
					GraphicsPath path			= new GraphicsPath(points, points2);

					// Clipping to the polygon path keeps tiles that are drawn well past the edges
					// from showing outside it.
					g.SetClip(path);

					Poly2 poly2	= new Poly2();

					foreach(Point p in points)
						poly2.Points.Add(new Vector2((double)p.X, (double)p.Y));

					box			= poly2.GetBBox();

					int				boxWidth		= (int)(box.max.x - box.min.x) - 2;
					int				boxHeight		= (int)(box.max.y - box.min.y - 1);

					Matrix			mat				= new Matrix();

					// Image coordinates start from the lower-left corner of the pixel box and are
					// rotated by imageRotation, given in radians.
					mat.Translate((float)box.min.x, (float)box.max.y);
					mat.Rotate((float)Util.RadiansToDegrees(imageRotation));
					g.Transform			= mat;

					int		mulWidth;

					// mulWidth is the longer box side rounded up to whole image units, e.g. a box
					// 250 wide with a 100-pixel image gives 300; it is the margin that lets
					// rotated tiles still cover the box.
					if (box.Width > box.Height)
					{
						mulWidth		= boxWidth / filling.Image.Width	+	1;
						mulWidth		*= filling.Image.Width;
					}
					else
					{
						mulWidth		= boxHeight / filling.Image.Height	+	1;
						mulWidth		*= filling.Image.Height;
					}

					int startX		= -mulWidth + (int)imageOffsetX;

					int startYi		= (int)(box.max.y / filling.Image.Height);
					startYi			*= filling.Image.Height;

					int startY		= -mulWidth - startYi;

					// Start positions are snapped to multiples of the image size so that the
					// tiling grid stays aligned with the image offsets.
					if (box.Width > box.Height)
					{
						double dr3	= (int)(Util.Abs(startY) + box.min.y);
						double dr		= dr3 / filling.Image.Height;
						int		c3		= (int)Math.Ceiling(dr);
						int		ce		= (int)(startY / dr * c3);

						startY = ce;
					}
					else if (box.Width < box.Height)
					{
						int		c2		= (int)Math.Ceiling(Util.Abs(startX) / (double)filling.Image.Width);
						startX			= -filling.Image.Width * c2;
					}

					startY			-= (int)imageOffsetY;

					int		newY = boxHeight;

					while (startX < box.max.x + mulWidth) 
					{
						// Without tiling only one image is drawn, centred in the box.
						if (!imageTiled)
						{
							using (Matrix inv = mat.Clone())
							{
								inv.Invert();
								PointF[] center = { new PointF((float)((box.min.x + box.max.x) / 2), (float)((box.min.y + box.max.y) / 2)) };
								inv.TransformPoints(center);
								g.DrawImage(filling.Image, center[0].X - filling.Image.Width / 2f, center[0].Y - filling.Image.Height / 2f);
							}
							break;
						}

						g.DrawImage(filling.Image, new Point(startX, newY));

						newY = startY;

						while (newY < box.max.y * 2 + mulWidth)
						{
							g.DrawImage(filling.Image, new Point(startX, newY));
							newY += filling.Image.Height;
						}
						startX += filling.Image.Width;
					}
					g.Restore(state);
				}

				else if (brush != null)
					g.FillPolygon(brush, points);

				if (pen != null)
					g.DrawPolygon(pen, points);

				// Hit testing uses the polygon in device pixels from the last draw.
				selectPoly.Points.Clear();

				for(int h = 0; h < points.Length; h++)
					selectPoly.Points.Add(new Vector2(points[h].X, points[h].Y));
			}
			finally
			{
				if (pen != null) pen.Dispose();
				if (brush != null) brush.Dispose();
			}
		}

		/// <summary>
		/// Copy the values from this class to another <paramref name="destination">prinitive</paramref>
		/// </summary>
		//---------------------------------------------------------------------------
		protected override void CopyValues(SketchPrimitive destination)
		{
			base.CopyValues(destination);
			SketchPolygon clone = destination as SketchPolygon;
			if (clone == null) return;

			// Image tiling, rotation and offsets are not copied to the clone.
			clone.filling.CopyValuesFrom(filling);
		}

		/// <summary>
		/// Sets a new transformation depending on the specified view <paramref name="size"/>.
		/// </summary>
		/// <param name="size">the view size in pixels</param>
		/// <returns>the newly created <paramref cref="SketchingBase.Transformation">transformation</paramref></returns>
		//---------------------------------------------------------------------------
		public SketchTransformation SetTransformation(Size size)
		{
			return SetTransformation(size, false);
		}

		/// <summary>
		/// Sets a new transformation depending on the specified view <paramref name="size"/>.
		/// </summary>
		/// <param name="size">the view size in pixels</param>
		/// <param name="distorted">should the length on item be different than the width</param>
		/// <returns>the newly created <paramref cref="SketchingBase.Transformation">transformation</paramref></returns>
		//---------------------------------------------------------------------------
		public SketchTransformation SetTransformation(Size size, bool distorted)
		{
			// Bounds are recomputed first so the transformation fits the current polygon.
			CalculateBounds();
			int width	= size.Width;
			int height	= size.Height;
			return transformation = new SketchTransformation(new Rectangle(0, 0, width, height), minVec, maxVec, distorted);
		}

		private void CalculateBounds()
		{
			// Starts from values beyond any real coordinate; with no points min stays above max.
			minVec.SetValues(1e99, 1e99);
			maxVec.SetValues(-1e99, -1e99);

			for (int i = 0; i < poly3.PointCount; i++)
			{
				minVec.x		= Util.Min(minVec.x, poly3.Points[i].x);
				minVec.y		= Util.Min(minVec.y, poly3.Points[i].y);
				maxVec.x		= Util.Max(maxVec.x, poly3.Points[i].x);
				maxVec.y		= Util.Max(maxVec.y, poly3.Points[i].y);
			}
		}

		//----- properties -----------------------------------------------------

		/// <summary>The filling properties</summary>
		public FillProperties Filling
		{
			get { return filling; }
		}

		/// <summary>Get/Set the  2D polygon</summary>
		public Poly2 Polygon
		{
			get
			{
				return new Poly2(poly3, Util.AxisType.PlaneXY);
			}
			set
			{
				poly3				= new Poly3(value, 0);
				// Only the base sketch refits the view when its polygon changes.
				if ((object)parent.BaseSketch == this)
					SetTransformation(parent.VirtualSize);
			}
		}

		/// <summary>Get/Set the 3D polygon</summary>
		public Poly3 Polygon3
		{
			get
			{
				return poly3;
			}
			set
			{
				poly3				= value;
				if ((object)parent.BaseSketch == this)
					SetTransformation(parent.VirtualSize);
			}
		}

		/// <summary>
		/// Specifies if the image should be tiled or just drawn in center 
		/// </summary>
		public bool ImageTiled
		{
			get
			{
				return imageTiled;
			}
			set
			{
				imageTiled		= value;
			}
		}

		/// <summary>Image rotation</summary>
		public double ImageRotation
		{
			get
			{
				return imageRotation;
			}
			set
			{
				imageRotation	= value;
			}
		}

		/// <summary>Image horizontal offset</summary>
		public double ImageOffsetX
		{
			get
			{
				return imageOffsetX;
			}
			set
			{
				imageOffsetX	= value;
			}
		}

		/// <summary>Image vertical offset</summary>
		public double ImageOffsetY
		{
			get
			{
				return imageOffsetY;
			}
			set
			{
				imageOffsetY	= value;
			}
		}

	}
}
