// Stand-in for the program's missing core framework.
namespace Brivelin.CyAEC.Elements.Roof
{
	public enum ePurlinAlignment
	{
		Down,
		Center
	}
}
