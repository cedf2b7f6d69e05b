/*
 * Edits a solar panel's width, height, depth and peak power when the page data is a
 * BaseSolarPanelProperties. The three sizes use the distance value type and the peak power uses
 * the default one. Reading fills all four editors. Writing copies back only the editors
 * PageRows.Changed reports as changed, leaving the rest of the panel as it was.
 */
using Brivelin.CyAEC.Elements.RoofPanels;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;

namespace Brivelin.PlugIns.RoofConstruction.RoofPanels
{
	/// <summary>The properties of a solar panel: its width, height, depth and peak power.</summary>
	public class SolarPanelPropertiesPage : CyUserDialogPage
	{
		private readonly NumericEditor numWidth;
		private readonly NumericEditor numHeight;
		private readonly NumericEditor numDepth;
		private readonly NumericEditor numPeakPower;

		public SolarPanelPropertiesPage()
		{
			this.Text = ResourceHelper.GetString("strSolarPanel");
			this.numWidth = PageRows.Number(this, "strWidth", NumericValueType.Distance);
			this.numHeight = PageRows.Number(this, "pgHeight", NumericValueType.Distance);
			this.numDepth = PageRows.Number(this, "strDepth", NumericValueType.Distance);
			// Peak power is not a length, so it is created with NumericValueType.Default rather
			// than Distance.
			this.numPeakPower = PageRows.Number(this, "pgPeakPower", NumericValueType.Default);
		}

		protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
		{
			BaseSolarPanelProperties panel = this.Data as BaseSolarPanelProperties;
			// Any other kind of data, or a nested call made while the page is writing its editors,
			// returns None.
			if (this.updatingDialogData || panel == null)
				return UpdateDialogDataResult.None;
			this.updatingDialogData = true;
			if (updateDialogData)
			{
				if (PageRows.Changed(this.numWidth))
					panel.Width = this.numWidth.Value;
				if (PageRows.Changed(this.numHeight))
					panel.Height = this.numHeight.Value;
				if (PageRows.Changed(this.numDepth))
					panel.Depth = this.numDepth.Value;
				if (PageRows.Changed(this.numPeakPower))
					panel.PeakPower = this.numPeakPower.Value;
			}
			else
			{
				this.numWidth.Value = panel.Width;
				this.numHeight.Value = panel.Height;
				this.numDepth.Value = panel.Depth;
				this.numPeakPower.Value = panel.PeakPower;
				PageRows.Filled(this);
			}
			this.updatingDialogData = false;
			return updateDialogData ? UpdateDialogDataResult.DialogToData : UpdateDialogDataResult.DataToDialog;
		}
	}
}
