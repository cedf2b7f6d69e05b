// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;
using Brivelin.CyVisu.Public;

namespace Brivelin.CyVisu.SceneGraph
{
	/// <summary>
	/// A scene node with children (a group node).
	/// </summary>
	[Serializable]
	public class SceneNode : ISceneNode
	{
		private readonly List<ISceneNode> children = new List<ISceneNode>();

		public object Tag { get; set; }

		public IList<ISceneNode> Children { get { return children; } }

		public void AddChild(ISceneNode child)
		{
			children.Add(child);
		}
	}
}
