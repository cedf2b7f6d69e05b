// Stand-in for the program's missing core framework.
using Brivelin.CyCore;

namespace Brivelin.CyAEC.Elements
{
	/// <summary>The north arrow of a drawing; its direction is in its <see cref="NorthArrowProperties"/>.</summary>
	public class BNorthArrow : BaseObject
	{
	}
}
