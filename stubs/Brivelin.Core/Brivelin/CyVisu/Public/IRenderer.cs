// Stand-in for the program's missing core framework.
namespace Brivelin.CyVisu.Public
{
	/// <summary>What a renderer is told of changes to a scene.</summary>
	public interface IRenderer
	{
		void ObjectAddedToSceneGraph(IDisplayListList displayLists);
		void ObjectRemovedFromSceneGraph(IDisplayListList displayLists);
		void ObjectTransformed(ISceneNode node);
	}
}
