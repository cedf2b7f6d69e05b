// Stand-in for the program's missing core framework.
using System;
using System.Drawing;
using Brivelin.CyMath;

namespace Brivelin.CyGUI.Sketches
{
	/// <summary>
	/// Maps world coordinates (y up) to device pixels (y down): x' = x * ScaleX + OffsetX,
	/// y' = OffsetY - y * ScaleY.
	/// </summary>
	public class SketchTransformation
	{
		public SketchTransformation()
		{
			ScaleX = ScaleY = 1.0;
		}

		public SketchTransformation(SketchTransformation source)
		{
			ScaleX = source.ScaleX;
			ScaleY = source.ScaleY;
			OffsetX = source.OffsetX;
			OffsetY = source.OffsetY;
		}

		/// <summary>
		/// Fits the world box min..max into <paramref name="rect"/>, centred; unless
		/// <paramref name="distorted"/>, both axes get the same scale.
		/// </summary>
		public SketchTransformation(Rectangle rect, Vector2 min, Vector2 max, bool distorted)
		{
			double width = max.x - min.x, height = max.y - min.y;
			ScaleX = width > 0.0 ? rect.Width / width : 1.0;
			ScaleY = height > 0.0 ? rect.Height / height : 1.0;
			if (width <= 0.0 && height > 0.0)
			{
				ScaleX = ScaleY;
			}
			else if (height <= 0.0 && width > 0.0)
			{
				ScaleY = ScaleX;
			}
			if (!distorted)
			{
				ScaleX = ScaleY = Math.Min(ScaleX, ScaleY);
			}
			OffsetX = rect.Left + rect.Width * 0.5 - (min.x + max.x) * 0.5 * ScaleX;
			OffsetY = rect.Top + rect.Height * 0.5 + (min.y + max.y) * 0.5 * ScaleY;
		}

		public double ScaleX { get; set; }

		public double ScaleY { get; set; }

		public double OffsetX { get; set; }

		public double OffsetY { get; set; }

		/// <summary>The device pixel of a world point.</summary>
		public Point ViewManCtoDC(Vector2 p)
		{
			return new Point((int)Math.Round(p.x * ScaleX + OffsetX), (int)Math.Round(OffsetY - p.y * ScaleY));
		}

		/// <summary>Zooms by <paramref name="factor"/>, keeping the world point <paramref name="pos"/> in place.</summary>
		public void SetZoomFactor(Vector2 pos, double factor)
		{
			double x = pos.x * ScaleX + OffsetX, y = OffsetY - pos.y * ScaleY;
			ScaleX *= factor;
			ScaleY *= factor;
			OffsetX = x - pos.x * ScaleX;
			OffsetY = y + pos.y * ScaleY;
		}
	}
}
