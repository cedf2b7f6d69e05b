// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyAEC.Elements.RoofPanels
{
	/// <summary>The snow load of a plant's location.</summary>
	[Serializable]
	public class BaseSnowLoadData
	{
	}
}
