// Stand-in for the program's missing core framework.
namespace Brivelin.CyVisu.Public
{
	/// <summary>A node that shows another node's subtree (its children are not searched for lights).</summary>
	public interface ISceneNodeReference : ISceneNode
	{
		ISceneNode ReferencedNode { get; }
	}
}
