// Stand-in for the program's missing core framework.
namespace Brivelin.CyVisu.Public
{
	/// <summary>A node that only groups its children.</summary>
	public interface IGroupNode : ISceneNode
	{
	}
}
