// Stand-in for the program's missing core framework.
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;

namespace Brivelin.CyAEC.Elements.Wall
{
	/// <summary>Intersects the layers of the walls of a foil at their joints: the CAD engine's work.</summary>
	public static class WallLayoutIntersector
	{
		/// <summary>The CAD engine's work: the stand-in's walls keep their layers as they are.</summary>
		public static void IntersectAll(BFoil foil, BaseObjectCollList walls)
		{
		}
	}
}
