// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyVisu.Public;

namespace Brivelin.CyVisu.SceneGraph
{
	/// <summary>
	/// A named material.
	/// </summary>
	[Serializable]
	public class Material : IMaterial
	{
		public string Name { get; set; }
	}
}
