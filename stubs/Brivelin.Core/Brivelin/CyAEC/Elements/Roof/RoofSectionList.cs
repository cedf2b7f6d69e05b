// Stand-in for the program's missing core framework.
using System.Collections.Generic;

namespace Brivelin.CyAEC.Elements.Roof
{
	/// <summary>A list of roof sections.</summary>
	[System.Serializable]
	public class RoofSectionList : List<RoofSection>
	{
	}
}
