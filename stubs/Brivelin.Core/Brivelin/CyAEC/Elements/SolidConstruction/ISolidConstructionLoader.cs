// Stand-in for the program's missing core framework.
namespace Brivelin.CyAEC.Elements.SolidConstruction
{
	/// <summary>A loader that reads a solid's properties from a file.</summary>
	public interface ISolidConstructionLoader
	{
		SolidConstructionProperties Load(string fileName);
	}
}
