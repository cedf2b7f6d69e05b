// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyAEC.Elements.Openings
{
	/// <summary>How a roof window is drawn in the top view.</summary>
	[Serializable]
	public class RoofWindowRepresentationProperties : AECProperties
	{
		public RoofWindowRepresentationProperties() : base(typeof(BaseRoofWindow), 0)
		{
		}
	}
}
