// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyUtil.Collections;
using Brivelin.CyVisu.Public;

namespace Brivelin.CyVisu.Collections
{
	/// <summary>A list of <see cref="ColoredLine3"/>.</summary>
	[Serializable]
	public class ColoredLine3List : BaseList<ColoredLine3>, IColoredLine3List
	{
	}
}
