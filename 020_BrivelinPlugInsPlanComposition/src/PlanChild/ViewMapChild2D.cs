using System.Drawing;

using Brivelin.CyCore;

namespace Brivelin.PlugIns.PlanComposition.PlanChild
{
	/// <summary>The view map of a child view, drawn into the child's frame on the sheet.</summary>
	public class ViewMapChild2D : ViewMap2D
	{
		public ViewMapChild2D(IView view, ViewMan2D viewMan, BPlanChild planChild, Rectangle mapRect)
			: base(view, viewMan)
		{
			PlanChild = planChild;
			MapRect = mapRect;
		}

		public BPlanChild PlanChild { get; private set; }

		/// <summary>The frame (device coordinates of the sheet window) the child is drawn in.</summary>
		public Rectangle MapRect { get; private set; }
	}
}
