// Stand-in for the program's missing core framework.
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;

namespace Brivelin.CyAEC.Elements.Wall
{
	/// <summary>
	/// Joins a wall with the walls of its foil. Cutting and extending the walls' layers at their joints is
	/// the CAD engine's work: the wall stays as it is and is listed among the resulting walls.
	/// </summary>
	public static class WallIntersector
	{
		public static void AddOneWall(BaseWall wall, BFoil foil, IntersectionMode mode, bool createUndoEntry, bool update, BaseObjectCollList newWalls, double tolerance)
		{
			if (!newWalls.Contains(wall))
				newWalls.Add(wall);
		}
	}
}
