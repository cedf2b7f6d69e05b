/*
 * Edits the jamb and sill of the section at sectionIndex in the given roof properties: the jamb
 * wall distance and the eaves height at the top of the cladding. The page holds the roof and the
 * index rather than the section itself, so each update looks the section up again.
 */
using System.Collections.Generic;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;

namespace Brivelin.PlugIns.RoofConstruction
{
	/// <summary>The jamb and sill of one section of a roof: the jamb wall's distance and the eaves height at the cladding's top.</summary>
	public class JampSillPropertiesPage : CyUserDialogPage
	{
		private readonly RoofStyleBaseProperties roofProps;
		private readonly int sectionIndex;
		private readonly NumericEditor numJambWallDistance;
		private readonly NumericEditor numEavesHeightTopCladding;

		public JampSillPropertiesPage(RoofStyleBaseProperties roofProps, int sectionIndex, bool preInitialize)
		{
			this.roofProps = roofProps;
			this.sectionIndex = sectionIndex;
			this.preInitialized = preInitialize;
			// The section number in the title is one-based, so index 2 shows as 3.
			this.Text = ResourceHelper.GetString("JampSillPage") + " " + (sectionIndex + 1);
			this.numJambWallDistance = PageRows.Number(this, "pgJambWallDistance", NumericValueType.Distance);
			this.numEavesHeightTopCladding = PageRows.Number(this, "pgEavesHeightTopCladding", NumericValueType.Distance);
		}

		protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
		{
			List<RoofSection> sections = PageRows.Sections(this.roofProps);
			// Nothing is done when the index is past the last section or the section has no
			// JampSillProps.
			if (this.updatingDialogData || this.sectionIndex >= sections.Count || sections[this.sectionIndex].JampSillProps == null)
				return UpdateDialogDataResult.None;
			this.updatingDialogData = true;
			JampSillProperties jampSill = sections[this.sectionIndex].JampSillProps;
			if (updateDialogData)
			{
				if (PageRows.Changed(this.numJambWallDistance))
					jampSill.JambWallDistance = this.numJambWallDistance.Value;
				if (PageRows.Changed(this.numEavesHeightTopCladding))
					jampSill.SetEavesHeightTopCladding(this.numEavesHeightTopCladding.Value);
			}
			else
			{
				this.numJambWallDistance.Value = jampSill.JambWallDistance;
				this.numEavesHeightTopCladding.Value = jampSill.EavesHeightTopCladding;
				PageRows.Filled(this);
			}
			this.updatingDialogData = false;
			return updateDialogData ? UpdateDialogDataResult.DialogToData : UpdateDialogDataResult.DataToDialog;
		}
	}
}
