// Stand-in for the program's missing core framework.
namespace Brivelin.CyAEC.Elements
{
	/// <summary>The side of a wall a face lies on.</summary>
	public enum WallFaceLocation
	{
		External,
		Internal,
		Outside = External,
		Inside = Internal
	}
}
