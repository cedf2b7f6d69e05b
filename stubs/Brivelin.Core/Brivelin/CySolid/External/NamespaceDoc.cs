// Stand-in for the program's missing core framework.
namespace Brivelin.CySolid.External
{
	/// <summary>The link to the external solid kernel (the stand-in's solids are built by CyOpenSolid.Adapter).</summary>
	internal class NamespaceDoc
	{
	}
}
