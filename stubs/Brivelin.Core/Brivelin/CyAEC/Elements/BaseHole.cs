// Stand-in for the program's missing core framework.
using Brivelin.CyCore;

namespace Brivelin.CyAEC.Elements
{
	/// <summary>A hole through a wall or ceiling.</summary>
	public class BaseHole : BaseOpening
	{
	}
}
