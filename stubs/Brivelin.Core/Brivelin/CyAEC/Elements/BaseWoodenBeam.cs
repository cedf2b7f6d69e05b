// Stand-in for the program's missing core framework.
using Brivelin.CyCore;

namespace Brivelin.CyAEC.Elements
{
	/// <summary>A wooden beam.</summary>
	public class BaseWoodenBeam : AECElement
	{
	}
}
