using Brivelin.CyAEC.Elements;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;
using Brivelin.CyMath;

namespace Brivelin.PlugIns.RoofConstruction.Dormers
{
	/// <summary>The main page of a dormer's properties: the pages of its roof, walls and shape hang below it; it shows the dormer's width and position along its section's edge.</summary>
	public class DormerMainPage : CyUserDialogPage
	{
		private readonly NumericEditor numWidth;
		private readonly NumericEditor numPosition;

		public DormerMainPage()
		{
			this.Text = ResourceHelper.GetString("strDormerDetails");
			this.numWidth = PageRows.Number(this, "strWidth", NumericValueType.Distance);
			this.numPosition = PageRows.Number(this, "strPosition", NumericValueType.Distance);
		}

		protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
		{
			DormerBaseProperties dormer = this.Data as DormerBaseProperties;
			if (this.updatingDialogData || dormer == null)
				return UpdateDialogDataResult.None;
			this.updatingDialogData = true;
			if (updateDialogData)
			{
				if (PageRows.Changed(this.numWidth))
					dormer.Width = this.numWidth.Value;
				if (PageRows.Changed(this.numPosition))
					dormer.LocalPosition = new Vector2(this.numPosition.Value, dormer.LocalPosition.y);
			}
			else
			{
				this.numWidth.Value = dormer.Width;
				this.numPosition.Value = dormer.LocalPosition.x;
				PageRows.Filled(this);
			}
			this.updatingDialogData = false;
			return updateDialogData ? UpdateDialogDataResult.DialogToData : UpdateDialogDataResult.DataToDialog;
		}
	}
}
