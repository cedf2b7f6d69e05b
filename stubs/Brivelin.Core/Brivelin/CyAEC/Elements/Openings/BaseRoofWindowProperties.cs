// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyAEC.Elements.Openings
{
	/// <summary>The properties of a roof window: its object file and size (those of an opening object).</summary>
	[Serializable]
	public class BaseRoofWindowProperties : OpeningObjectProperties
	{
		public BaseRoofWindowProperties() : base(typeof(BaseRoofWindow), 0)
		{
			Width = 0.78;
			Height = 1.18;
		}
	}
}
