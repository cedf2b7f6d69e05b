// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyUtil.Collections;
using Brivelin.CyVisu.Public;

namespace Brivelin.CyVisu.Collections
{
	/// <summary>A list of <see cref="ISceneNode"/>.</summary>
	[Serializable]
	public class SceneNodeList : BaseList<ISceneNode>, ISceneNodeList
	{
	}
}
