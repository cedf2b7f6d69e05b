namespace Brivelin.PlugIns.PlanComposition.PlanChild
{
	/// <summary>
	/// A view map that shows a plan child's foil as its view's own map: the foil is visible
	/// where the view manager holds that map (<see cref="BViewPlanChild.IsVisibleIn"/>).
	/// </summary>
	internal class ChildFoilViewMap
	{
	}
}
