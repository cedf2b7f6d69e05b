// Stand-in for the program's missing core framework.
using Brivelin.CyCore;

namespace Brivelin.CyAEC.Elements
{
	/// <summary>A cut-out of a wall.</summary>
	public class BaseCutOut : BaseOpening
	{
	}
}
