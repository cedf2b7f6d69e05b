// Stand-in for the program's missing core framework.
namespace Brivelin.CyAEC.Materials
{
	/// <summary>A building material.</summary>
	public interface IAECMaterial
	{
		string Name { get; set; }

		/// <summary>The material the views draw with.</summary>
		Brivelin.CyVisu.SceneGraph.Material VisuMaterial { get; set; }
	}
}
