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

		/// <summary>The lines of the window in the top view.</summary>
		public Brivelin.CyGUI.Drawing.LineProperties TopViewLineProps { get; set; } = new Brivelin.CyGUI.Drawing.LineProperties();

		/// <summary>The fill of the window in the top view.</summary>
		public Brivelin.CyGUI.Drawing.FillProperties TopViewFillProps { get; set; } = new Brivelin.CyGUI.Drawing.FillProperties();
	}
}
