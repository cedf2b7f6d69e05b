// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyAEC.Elements.RoofPanels
{
	/// <summary>The base of the mounting systems that lay a plant's rails over the rafters.</summary>
	public abstract class BaseRafterMountingSystems
	{
		protected BaseRafterMountingSystems()
		{
		}

		/// <summary>How the rails are laid.</summary>
		protected abstract MountingSystemType SystemType { get; }
	}
}
