using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyGUI.Base;

namespace Brivelin.PlugIns.RoofConstruction
{
	/// <summary>The page of one roof section (by its index) of a roof or dormer.</summary>
	public class RoofSectionPage : CyUserDialogPage
	{
		private readonly int sectionIndex;
		private readonly RoofSectionType[] sectionTypes;

		/// <summary>A dormer's section page, showing the given parts of the section.</summary>
		public RoofSectionPage(int sectionIndex, RoofSectionType[] sectionTypes)
		{
			this.sectionIndex = sectionIndex;
			this.sectionTypes = sectionTypes;
		}

		/// <summary>A roof's section page; with preInitialize set the page is built when it is shown.</summary>
		public RoofSectionPage(int sectionIndex, bool preInitialize)
		{
			this.sectionIndex = sectionIndex;
			this.preInitialized = preInitialize;
		}
	}
}
