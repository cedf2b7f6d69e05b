/*
 * Shows how a roof panel representation is drawn in the top view, through a line preview and a
 * fill preview. Reading hands the representation's TopViewLineProps and TopViewFillProps objects
 * to the previews. Writing copies nothing back.
 */
using Brivelin.CyAEC.Elements.RoofPanels;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Drawing;

namespace Brivelin.PlugIns.RoofConstruction.RoofPanels
{
	/// <summary>How a solar panel is drawn in the top view: its line and its filling (the previews edit them in place).</summary>
	public class SolarPanelRepTopViewPage : CyUserDialogPage
	{
		private readonly LinePropertiesPreview prvTopViewLineProps;
		private readonly SimpleFillPropertiesPreview prvTopViewFillProps;

		public SolarPanelRepTopViewPage()
		{
			this.Text = ResourceHelper.GetString("pgTopView");
			this.prvTopViewLineProps = PageRows.Add(this, "TopViewLineProps", ResourceHelper.GetString("pgTopViewLine"), new LinePropertiesPreview());
			this.prvTopViewFillProps = PageRows.Add(this, "TopViewFillProps", ResourceHelper.GetString("pgTopViewFill"), new SimpleFillPropertiesPreview());
		}

		protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
		{
			RoofPanelRepresentationProperties representation = this.Data as RoofPanelRepresentationProperties;
			if (this.updatingDialogData || representation == null)
				return UpdateDialogDataResult.None;
			// Only the read direction acts. The write direction still reports DialogToData without
			// touching the data, and updatingDialogData is never set in this method.
			if (!updateDialogData)
			{
				this.prvTopViewLineProps.LineProperties = representation.TopViewLineProps;
				this.prvTopViewFillProps.FillProperties = representation.TopViewFillProps;
			}
			return updateDialogData ? UpdateDialogDataResult.DialogToData : UpdateDialogDataResult.DataToDialog;
		}
	}
}
