/*
 * Edits a roof window's width, height and parapet height when the page data is a
 * BaseRoofWindowProperties; any other data leaves the page inert. Reading copies all three values
 * into the editors. Writing copies back only those editors that PageRows.Changed reports as
 * changed.
 */
using Brivelin.CyAEC.Elements.Openings;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;

namespace Brivelin.PlugIns.RoofConstruction.Openings
{
	/// <summary>The properties of a roof window: its width, height and parapet height.</summary>
	public class RoofWindowPropertiesPage : CyUserDialogPage
	{
		private readonly NumericEditor numWidth;
		private readonly NumericEditor numHeight;
		private readonly NumericEditor numParapetHeight;

		public RoofWindowPropertiesPage()
		{
			this.Text = ResourceHelper.GetString("strRoofWindow");
			this.numWidth = PageRows.Number(this, "strWidth", NumericValueType.Distance);
			this.numHeight = PageRows.Number(this, "pgHeight", NumericValueType.Distance);
			this.numParapetHeight = PageRows.Number(this, "pgParapetHeight", NumericValueType.Distance);
		}

		protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
		{
			BaseRoofWindowProperties window = this.Data as BaseRoofWindowProperties;
			// The flag is true while the page writes its own editors, so a nested call made during
			// that time returns None.
			if (this.updatingDialogData || window == null)
				return UpdateDialogDataResult.None;
			this.updatingDialogData = true;
			if (updateDialogData)
			{
				if (PageRows.Changed(this.numWidth))
					window.Width = this.numWidth.Value;
				if (PageRows.Changed(this.numHeight))
					window.Height = this.numHeight.Value;
				if (PageRows.Changed(this.numParapetHeight))
					window.ParapetHeight = this.numParapetHeight.Value;
			}
			else
			{
				this.numWidth.Value = window.Width;
				this.numHeight.Value = window.Height;
				this.numParapetHeight.Value = window.ParapetHeight;
				PageRows.Filled(this);
			}
			this.updatingDialogData = false;
			// The result tells the caller which way the data moved.
			return updateDialogData ? UpdateDialogDataResult.DialogToData : UpdateDialogDataResult.DataToDialog;
		}
	}
}
