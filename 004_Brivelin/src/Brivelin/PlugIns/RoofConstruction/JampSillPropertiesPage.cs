using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyGUI.Base;

namespace Brivelin.PlugIns.RoofConstruction
{
	/// <summary>The jamb and sill of one section of a roof.</summary>
	public class JampSillPropertiesPage : CyUserDialogPage
	{
		private readonly RoofStyleBaseProperties roofProps;
		private readonly int sectionIndex;

		public JampSillPropertiesPage(RoofStyleBaseProperties roofProps, int sectionIndex, bool preInitialize)
		{
			this.roofProps = roofProps;
			this.sectionIndex = sectionIndex;
			this.preInitialized = preInitialize;
		}
	}
}
