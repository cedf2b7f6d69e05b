// Stand-in for the program's missing core framework.
using System.Collections.Generic;

namespace Brivelin.CyVisu.Public
{
	/// <summary>A list of <see cref="ISceneNode"/>.</summary>
	public interface ISceneNodeList : IList<ISceneNode>, ISceneNodeCollection
	{
	}
}
