// Stand-in for the program's missing core framework.
namespace Brivelin.CyAEC.Materials
{
	/// <summary>A building material.</summary>
	public interface IAECMaterial
	{
		dynamic Name { get; set; }
	}
}
