/*
 * Edits verge details. The projection is set on every crease from PageRows.Creases. When the data
 * is a roof with DefaultVergeProps, the verge's visible length is edited too. Without creases the
 * page does nothing; without verge properties the visible-length editor is disabled.
 */
using System.Collections.Generic;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;

namespace Brivelin.PlugIns.RoofConstruction
{
	/// <summary>The verge details of a roof or dormer: the verge overhang of its creases; of a roof the verge's visible length.</summary>
	public class VergeDetailsPropertiesPage : CyUserDialogPage
	{
		private readonly NumericEditor numProjection;
		private readonly NumericEditor numVisibleLength;

		/// <summary>With preInitialize set the page is built when it is shown.</summary>
		public VergeDetailsPropertiesPage(bool preInitialize)
		{
			this.preInitialized = preInitialize;
			this.Text = ResourceHelper.GetString("pgVergeDetails");
			this.numProjection = PageRows.Number(this, "pgVergeProjection", NumericValueType.Distance);
			this.numVisibleLength = PageRows.Number(this, "pgVergeVisibleLength", NumericValueType.Distance);
		}

		protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
		{
			List<RoofCrease> creases = PageRows.Creases(this.Data);
			if (this.updatingDialogData || creases.Count == 0)
				return UpdateDialogDataResult.None;
			this.updatingDialogData = true;
			RoofStyleBaseProperties roof = this.Data as RoofStyleBaseProperties;
			RoofVergeProperties verge = roof == null ? null : roof.DefaultVergeProps;
			this.numVisibleLength.Enabled = verge != null;
			if (updateDialogData)
			{
				// A changed projection is copied to all creases, making them equal. The visible
				// length is written whenever verge properties exist, changed or not.
				if (PageRows.Changed(this.numProjection))
					foreach (RoofCrease crease in creases)
						crease.Projection = this.numProjection.Value;
				if (verge != null)
					verge.VisibleLength = this.numVisibleLength.Value;
			}
			else
			{
				// The projection shown is the first crease's. creases[0] exists because an empty
				// list returned earlier.
				this.numProjection.Value = creases[0].Projection;
				if (verge != null)
					this.numVisibleLength.Value = verge.VisibleLength;
				PageRows.Filled(this);
			}
			this.updatingDialogData = false;
			return updateDialogData ? UpdateDialogDataResult.DialogToData : UpdateDialogDataResult.DataToDialog;
		}
	}
}
