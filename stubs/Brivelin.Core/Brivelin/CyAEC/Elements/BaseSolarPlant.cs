// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyAEC.Elements
{
	/// <summary>A plant of solar panels.</summary>
	[Serializable]
	public class BaseSolarPlant : AECElement
	{
	}
}
