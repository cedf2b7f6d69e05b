// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyCore
{
	/// <summary>Which views and updates are left out when the view managers are switched off or on.</summary>
	[Flags]
	public enum ViewManEnableToggleFlags
	{
		Update = 1,
		UPDATE_UNDO = 2,
		OnlyCAD2DSwitching = 4,
		eExcludeBarScaled = 8,
		eExcludeView3D = 16
	}
}
