// Stand-in for the program's missing core framework.
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using System;

namespace Brivelin.CyAEC.Elements.Wall
{
	/// <summary>
	/// Joins a wall with the walls of its foil. Cutting and extending the walls' layers at their joints is
	/// the CAD engine's work: the wall stays as it is and is listed among the resulting walls.
	/// </summary>
	public static class WallIntersector
	{
		public static void AddOneWall(BaseWall wall, BFoil foil, IntersectionMode mode, bool createUndoEntry, bool update, BaseObjectCollList newWalls, double tolerance = 0.001)
		{
			if (!newWalls.Contains(wall))
				newWalls.Add(wall);
		}

		public static dynamic GetIntersectionLocationW1W2(params object[] args)
		{
		    return null;
		}

		public static dynamic RemoveOneWallEx(params object[] args)
		{
		    return null;
		}
	}
}
