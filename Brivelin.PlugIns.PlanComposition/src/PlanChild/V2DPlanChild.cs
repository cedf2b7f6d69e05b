using Brivelin.CyCore.V2D;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyMath.Geo2D;

namespace Brivelin.PlugIns.PlanComposition.PlanChild
{
	/// <summary>The frame of a plan child in the sheet's plan: the diagonal from corner to corner, drawn as a rectangle.</summary>
	public class V2DPlanChild : V2DObject
	{
		public V2DPlanChild(Line2 diagonal, LineProperties lineProps, V2DObjectBehaviorFlags behaviorFlags)
		{
			Diagonal = diagonal;
			LineProps = lineProps;
			BehaviorFlags = behaviorFlags;
		}

		public Line2 Diagonal { get; private set; }

		public V2DObjectBehaviorFlags BehaviorFlags { get; private set; }
	}
}
