// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyVisu.Public;

namespace Brivelin.CyVisu.SceneGraph
{
	/// <summary>A node that only groups its children.</summary>
	[Serializable]
	public class GroupNode : SceneNode, IGroupNode
	{
	}
}
