// Stand-in for the program's missing core framework.
using System.Collections.Generic;

namespace Brivelin.CyVisu.Public
{
	/// <summary>A list of <see cref="Measurement3D"/>.</summary>
	public interface IMeasurement3DList : IList<Measurement3D>
	{
	}
}
