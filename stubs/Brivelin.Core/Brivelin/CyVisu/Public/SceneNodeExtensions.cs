// Stand-in for the program's missing core framework.
using Brivelin.CyMath;

namespace Brivelin.CyVisu.Public
{
	/// <summary>Measures of a scene node.</summary>
	public static class SceneNodeExtensions
	{
		/// <summary>The size of the node's world bounds along x, y and z; null when it has none.</summary>
		public static Vector3 GetWorldExtends(this ISceneNode node)
		{
			IBounds bounds = node.WorldBounds;
			if (bounds == null || bounds.BoxMin == null || bounds.BoxMax == null)
				return null;
			return bounds.BoxMax - bounds.BoxMin;
		}
	}
}
