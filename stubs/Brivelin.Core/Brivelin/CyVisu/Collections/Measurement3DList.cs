// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyUtil.Collections;
using Brivelin.CyVisu.Public;

namespace Brivelin.CyVisu.Collections
{
	/// <summary>A list of <see cref="Measurement3D"/>.</summary>
	[Serializable]
	public class Measurement3DList : BaseList<Measurement3D>, IMeasurement3DList
	{
	}
}
