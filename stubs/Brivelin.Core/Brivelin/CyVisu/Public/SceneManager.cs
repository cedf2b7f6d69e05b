// Stand-in for the program's missing core framework.
using Brivelin.CyVisu.SceneGraph;

namespace Brivelin.CyVisu.Public
{
	/// <summary>
	/// The 3D scene of the application: creates scene nodes and materials.
	/// </summary>
	public static class SceneManager
	{
		public static bool IsInitialized { get; private set; }

		/// <summary>Prepares the scene at start-up.</summary>
		public static void StartupInitialize()
		{
			IsInitialized = true;
		}

		public static IGeometryNode CreateGeometryNode()
		{
			return new GeometryNode();
		}

		public static ISceneNode CreateGroupNode()
		{
			return new SceneNode();
		}

		public static IMaterial CreateBaseMaterial()
		{
			Material material = new Material();
			material.Name = "Base";
			return material;
		}
	}
}
