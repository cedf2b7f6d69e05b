using Brivelin.CyCore;
using Brivelin.PlugIns.PlanComposition.PlanChild;

namespace Brivelin.PlugIns.PlanComposition.Plan
{
	/// <summary>The view map of a view opened from a plan child; it knows the child it came from.</summary>
	public class ViewMapPlanChildSetParent : ViewMap2D
	{
		public ViewMapPlanChildSetParent(IView view, ViewMan2D viewMan, BPlanChild planChild)
			: base(view, viewMan)
		{
			PlanChild = planChild;
		}

		public BPlanChild PlanChild { get; private set; }
	}
}
