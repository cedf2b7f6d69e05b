// Stand-in for the program's missing core framework.
using System.Collections.Generic;

namespace Brivelin.CyVisu.Public
{
	/// <summary>A list of <see cref="ColoredLine3"/>.</summary>
	public interface IColoredLine3List : IList<ColoredLine3>
	{
	}
}
