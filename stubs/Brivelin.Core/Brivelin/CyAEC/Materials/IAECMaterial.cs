// Stand-in for the program's missing core framework.
namespace Brivelin.CyAEC.Materials
{
	/// <summary>A material of an element's properties.</summary>
	public interface IAECMaterial
	{
	}
}
