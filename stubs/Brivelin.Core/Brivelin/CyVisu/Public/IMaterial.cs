// Stand-in for the program's missing core framework.
namespace Brivelin.CyVisu.Public
{
	/// <summary>
	/// A surface material of the scene.
	/// </summary>
	public interface IMaterial
	{
		string Name { get; set; }
	}
}
