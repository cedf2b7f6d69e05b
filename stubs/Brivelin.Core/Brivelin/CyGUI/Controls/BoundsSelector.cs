// Stand-in for the program's missing core framework.
using System;
using System.Windows.Forms;
using Brivelin.CyMath;

namespace Brivelin.CyGUI.Controls
{
	/// <summary>A button that shows a box's size and lets the user enter a new one.</summary>
	public class BoundsSelector : Button
	{
		private BoundingBox boundaries = new BoundingBox();

		/// <summary>The box shown; setting it shows its size as the button's text.</summary>
		public BoundingBox Boundaries
		{
			get { return boundaries; }
			set
			{
				boundaries = value ?? new BoundingBox();
				Text = string.Format("{0:0.###} x {1:0.###} x {2:0.###}", boundaries.BoxWidth, boundaries.BoxDepth, boundaries.BoxHeight);
			}
		}

		/// <summary>Whether the button has a drop-down part.</summary>
		public bool SplitButton { get; set; }
	}
}
