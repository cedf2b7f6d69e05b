using System.Collections.Generic;
using System.Windows.Forms;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;
using FenviVan.MelvaTix.Elements.Roof;

namespace Brivelin.PlugIns.RoofConstruction
{
	/// <summary>
	/// The timber construction of a roof or dormer: the construction's thickness and collar beam height of its creases;
	/// of a roof also free timber work (the hall construction and its truss are on the hall construction page).
	/// </summary>
	public class WoodConstructionPage : CyUserDialogPage
	{
		private readonly NumericEditor numConstructionThickness;
		private readonly NumericEditor numCollarBeamHeight;
		private readonly CheckBox chkFreeTimberWork;

		/// <summary>With preInitialize set the page is built when it is shown.</summary>
		public WoodConstructionPage(bool preInitialize)
		{
			this.preInitialized = preInitialize;
			this.Text = ResourceHelper.GetString("pgWoodConstruction");
			this.numConstructionThickness = PageRows.Number(this, "pgConstructionThickness", NumericValueType.Distance);
			this.numCollarBeamHeight = PageRows.Number(this, "pgCollarBeamHeight", NumericValueType.Distance);
			this.chkFreeTimberWork = PageRows.Check(this, "pgFreeTimberWork");
		}

		protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
		{
			List<RoofCrease> creases = PageRows.Creases(this.Data);
			if (this.updatingDialogData || creases.Count == 0)
				return UpdateDialogDataResult.None;
			this.updatingDialogData = true;
			RoofShapeProperties roof = this.Data as RoofShapeProperties;
			foreach (Control control in this.Controls)
				if (control.Top > this.numCollarBeamHeight.Bottom)
					control.Enabled = roof != null;
			if (updateDialogData)
			{
				foreach (RoofCrease crease in creases)
				{
					if (PageRows.Changed(this.numConstructionThickness))
						crease.ConstructionThickness = this.numConstructionThickness.Value;
					if (PageRows.Changed(this.numCollarBeamHeight))
						crease.CollarBeamHeightBE = this.numCollarBeamHeight.Value;
				}
				if (roof != null)
				{
					roof.IsFreeTimberWork = this.chkFreeTimberWork.Checked;
				}
			}
			else
			{
				this.numConstructionThickness.Value = creases[0].ConstructionThickness;
				this.numCollarBeamHeight.Value = creases[0].CollarBeamHeightBE;
				if (roof != null)
				{
					this.chkFreeTimberWork.Checked = roof.IsFreeTimberWork;
				}
				PageRows.Filled(this);
			}
			this.updatingDialogData = false;
			return updateDialogData ? UpdateDialogDataResult.DialogToData : UpdateDialogDataResult.DataToDialog;
		}
	}
}
