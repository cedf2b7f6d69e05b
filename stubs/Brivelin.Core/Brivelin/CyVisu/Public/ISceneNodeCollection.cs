// Stand-in for the program's missing core framework.
using System.Collections.Generic;

namespace Brivelin.CyVisu.Public
{
	/// <summary>The scene node lists as a collection; every ISceneNodeList is one.</summary>
	public interface ISceneNodeCollection : ICollection<ISceneNode>
	{
	}
}
