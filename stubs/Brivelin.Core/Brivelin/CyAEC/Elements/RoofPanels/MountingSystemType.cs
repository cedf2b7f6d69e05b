// Stand-in for the program's missing core framework.
namespace Brivelin.CyAEC.Elements.RoofPanels
{
	/// <summary>How a plant's rails are laid.</summary>
	public enum MountingSystemType
	{
		MountingProfileSystem,
		MountingProfileSystemVerti,
		DoubleMountingProfileSystemH,
		DoubleMountingProfileSystemV,
		MountingProfileSystemOpti
	}
}
