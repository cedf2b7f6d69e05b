// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyUtil.Collections;
using Brivelin.CyMath.Geo3D;

namespace Brivelin.CyMath.Collections
{
	/// <summary>
	/// A list of <see cref="Triangle3"/>.
	/// </summary>
	[Serializable]
	public class Triangle3List : BaseList<Triangle3>
	{
	}
}
