// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyUtil.Collections;
using Brivelin.CyVisu.Public;

namespace Brivelin.CyVisu.Collections
{
	/// <summary>A list of <see cref="IDisplayList"/>.</summary>
	[Serializable]
	public class DisplayListList : BaseList<IDisplayList>, IDisplayListList
	{
	}
}
