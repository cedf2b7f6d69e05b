// Stand-in for the program's missing core framework.
namespace Brivelin.CyAEC.Elements
{
	/// <summary>How the axes of a roof crease's mounting are laid.</summary>
	public enum eRoofCreaseAxisType
	{
		eDefaultType
	}
}
