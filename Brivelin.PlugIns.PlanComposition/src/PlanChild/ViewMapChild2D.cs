using System.Drawing;

using Brivelin.CyCore;

namespace Brivelin.PlugIns.PlanComposition.PlanChild
{
	/// <summary>The view map of a child view, drawn into the child's frame on the sheet (the sheet's view hands it its input while the child is active).</summary>
	public class ViewMapChild2D : Plan.ViewMapPlanChildSetParent
	{
		public ViewMapChild2D(IView view, ViewMan2D viewMan, BPlanChild planChild, Rectangle mapRect)
			: base(view, viewMan, planChild)
		{
			MapRect = mapRect;
		}

		/// <summary>The frame (device coordinates of the sheet window) the child is drawn in.</summary>
		public Rectangle MapRect { get; private set; }
	}
}
