// Stand-in for the program's missing core framework.
using Brivelin.CyCore;

namespace Brivelin.CyAEC.Elements
{
	/// <summary>A column of a grid of axes.</summary>
	public class BaseGridColumnElement : AECElement
	{
	}
}
