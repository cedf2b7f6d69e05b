// Stand-in for the program's missing core framework.
namespace Brivelin.CyCore.SnapGeometries
{
	/// <summary>The geometries the snapping finds on objects (none in the stand-in).</summary>
	internal class NamespaceDoc
	{
	}
}
