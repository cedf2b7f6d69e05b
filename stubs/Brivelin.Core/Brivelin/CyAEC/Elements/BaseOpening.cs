// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;

namespace Brivelin.CyAEC.Elements
{
	public class BaseOpening : AECElement
	{
		/// <summary>Which outline of an opening is meant.</summary>
		public virtual double Width { get; set; }

		public virtual double Height { get; set; }

		public virtual double Depth { get; set; }

		/// <summary>The width of the opening in the wall (the same as <see cref="Width"/>).</summary>
		public double OpeningWidth
		{
			get { return Width; }
		}

		/// <summary>The height of the opening in the wall (the same as <see cref="Height"/>).</summary>
		public double OpeningHeight
		{
			get { return Height; }
		}

		/// <summary>The area of the opening's outline: its width by its height (every outline is the rectangle in the stand-in).</summary>
		public virtual double GetArea(params object[] parameters)
		{
			return Width * Height;
		}

		public virtual double GetVolume()
		{
			return Width * Height * Depth;
		}

		/// <summary>Which outline of an opening is meant.</summary>
		public enum OpeningContourType
		{
			Simple,
			Complex,
			Fitting,
			WallHoleContour,
			WithoutFrame
		}
	}
}
