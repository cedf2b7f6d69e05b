// Stand-in for the program's missing core framework.
namespace Brivelin.CyVisu.Public
{
	/// <summary>
	/// A node of the scene graph.
	/// </summary>
	public interface ISceneNode
	{
		object Tag { get; set; }

		void AddChild(ISceneNode child);
	}
}
