// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;
using Brivelin.CyVisu.Public;

namespace Brivelin.CyVisu.Collections
{
	/// <summary>
	/// A list of materials.
	/// </summary>
	[Serializable]
	public class MaterialList : List<IMaterial>, IMaterialList
	{
	}
}
