// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;
using Brivelin.CyUtil.Collections;

namespace Brivelin.CyMath.Collections
{
	/// <summary>
	/// A list of triangles in the plane, each given by its three corners.
	/// </summary>
	[Serializable]
	public class Triangle2List : BaseList<Vector2[]>
	{
	}
}
