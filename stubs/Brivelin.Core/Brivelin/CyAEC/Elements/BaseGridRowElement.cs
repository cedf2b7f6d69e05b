// Stand-in for the program's missing core framework.
using Brivelin.CyCore;

namespace Brivelin.CyAEC.Elements
{
	/// <summary>A row of a grid of axes.</summary>
	public class BaseGridRowElement : AECElement
	{
	}
}
