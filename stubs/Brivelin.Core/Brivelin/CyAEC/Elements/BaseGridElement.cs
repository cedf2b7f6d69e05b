// Stand-in for the program's missing core framework.
using Brivelin.CyCore;

namespace Brivelin.CyAEC.Elements
{
	/// <summary>A grid of axes.</summary>
	public class BaseGridElement : AECElement
	{
	}
}
