// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyAEC.Elements.RoofPanels
{
	/// <summary>The wind load of a plant's location.</summary>
	[Serializable]
	public class BaseWindLoadData
	{
	}
}
