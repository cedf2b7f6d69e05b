// Stand-in for the program's missing core framework.
using Brivelin.CyMath.Geo2D;
using System;
using System.Collections.Generic;

namespace Brivelin.CyMath.Collections
{
	public class Line2List : List<Line2>
	{
	}
}
