// Stand-in for the program's missing core framework.
using System.Collections.Generic;
using Brivelin.CyMath.Geo2D;

namespace Brivelin.CyMath.Collections
{
	public class Line2List : List<Line2>
	{
	}
}
