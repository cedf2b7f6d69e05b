// Stand-in for the program's missing core framework.
using System.Collections.Generic;

namespace Brivelin.CyVisu.Public
{
	/// <summary>A list of <see cref="IDisplayList"/>.</summary>
	public interface IDisplayListList : IList<IDisplayList>
	{
	}
}
