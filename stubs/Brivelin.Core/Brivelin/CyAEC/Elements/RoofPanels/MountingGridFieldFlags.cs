// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyAEC.Elements.RoofPanels
{
	/// <summary>The state of a field of a plant's module grid.</summary>
	[Flags]
	public enum MountingGridFieldFlags
	{
		None = 0,
		Deactivated = 1,
		AttachmentOfflimits = 4

	}
}
