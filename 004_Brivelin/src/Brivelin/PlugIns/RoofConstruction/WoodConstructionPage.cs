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
	/// of a roof also free timber work, hall construction and its truss.
	/// </summary>
	public class WoodConstructionPage : CyUserDialogPage
	{
		private readonly NumericEditor numConstructionThickness;
		private readonly NumericEditor numCollarBeamHeight;
		private readonly CheckBox chkFreeTimberWork;
		private readonly CheckBox chkHallConstruction;
		private readonly NumericEditor numTrussWidth;
		private readonly NumericEditor numTrussHeight;
		private readonly NumericEditor numTrussPitch;
		private readonly NumericEditor numTrussE;
		private readonly NumericEditor numTrussE1;

		/// <summary>With preInitialize set the page is built when it is shown.</summary>
		public WoodConstructionPage(bool preInitialize)
		{
			this.preInitialized = preInitialize;
			this.Text = ResourceHelper.GetString("pgWoodConstruction");
			this.numConstructionThickness = PageRows.Number(this, "pgConstructionThickness", NumericValueType.Distance);
			this.numCollarBeamHeight = PageRows.Number(this, "pgCollarBeamHeight", NumericValueType.Distance);
			this.chkFreeTimberWork = PageRows.Check(this, "pgFreeTimberWork");
			this.chkHallConstruction = PageRows.Check(this, "pgHallConstruction");
			this.numTrussWidth = PageRows.Number(this, "pgTrussWidth", NumericValueType.Distance);
			this.numTrussHeight = PageRows.Number(this, "pgTrussHeight", NumericValueType.Distance);
			this.numTrussPitch = PageRows.Number(this, "pgTrussPitchTopEdge", NumericValueType.Angle);
			this.numTrussE = PageRows.Number(this, "pgTrussE", NumericValueType.Distance);
			this.numTrussE1 = PageRows.Number(this, "pgTrussE1", NumericValueType.Distance);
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
					roof.IsHallConstruction = this.chkHallConstruction.Checked;
					roof.TrussWith = this.numTrussWidth.Value;
					roof.TrussHeight = this.numTrussHeight.Value;
					roof.TrussPitchTopEdge = this.numTrussPitch.Value;
					roof.TrussE = this.numTrussE.Value;
					roof.TrussE1 = this.numTrussE1.Value;
				}
			}
			else
			{
				this.numConstructionThickness.Value = creases[0].ConstructionThickness;
				this.numCollarBeamHeight.Value = creases[0].CollarBeamHeightBE;
				if (roof != null)
				{
					this.chkFreeTimberWork.Checked = roof.IsFreeTimberWork;
					this.chkHallConstruction.Checked = roof.IsHallConstruction;
					this.numTrussWidth.Value = roof.TrussWith;
					this.numTrussHeight.Value = roof.TrussHeight;
					this.numTrussPitch.Value = roof.TrussPitchTopEdge;
					this.numTrussE.Value = roof.TrussE;
					this.numTrussE1.Value = roof.TrussE1;
				}
				PageRows.Filled(this);
			}
			this.updatingDialogData = false;
			return updateDialogData ? UpdateDialogDataResult.DialogToData : UpdateDialogDataResult.DataToDialog;
		}
	}
}
