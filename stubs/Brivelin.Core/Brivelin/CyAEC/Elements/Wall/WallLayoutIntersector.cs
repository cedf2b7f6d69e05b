// Stand-in for the program's missing core framework.
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;

namespace Brivelin.CyAEC.Elements.Wall
{
	/// <summary>Intersects the layers of the walls of a foil at their joints: the CAD engine's work.</summary>
	public static class WallLayoutIntersector
	{
		public static void IntersectAll(BFoil foil, BaseObjectCollList walls)
		{
		}
	}
}
