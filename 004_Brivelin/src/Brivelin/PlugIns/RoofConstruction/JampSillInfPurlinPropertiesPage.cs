using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyGUI.Base;

namespace Brivelin.PlugIns.RoofConstruction
{
	/// <summary>The purlin under the jamb of one section of a roof.</summary>
	public class JampSillInfPurlinPropertiesPage : CyUserDialogPage
	{
		private readonly object purlinProps;
		private readonly RoofStyleBaseProperties roofProps;
		private readonly int sectionIndex;

		public JampSillInfPurlinPropertiesPage(object purlinProps, RoofStyleBaseProperties roofProps, int sectionIndex, bool preInitialize)
		{
			this.purlinProps = purlinProps;
			this.roofProps = roofProps;
			this.sectionIndex = sectionIndex;
			this.preInitialized = preInitialize;
		}
	}
}
