// Stand-in for the program's missing core framework.
namespace Brivelin.CyCore.V2D
{
	/// <summary>A collection of 2D drawing objects (a copy of a list).</summary>
	public class V2DObjectCollList : V2DObjectList
	{
	}
}
