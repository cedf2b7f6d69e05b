/*
 * Edits roof cladding and handles two kinds of data. For a RoofStyleBaseProperties with
 * CladdingProps, it edits the cladding thickness and five part flags. For anything else it edits
 * only the thickness, stored on every crease that PageRows.Creases returns, and the part
 * checkboxes are disabled.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;

namespace Brivelin.PlugIns.RoofConstruction
{
	/// <summary>The cladding of a roof: its thickness and which cladding parts are made (a dormer: the thickness of its creases' cladding).</summary>
	public class RoofCladdingPropertiesPage : CyUserDialogPage
	{
		private readonly NumericEditor numThickness;
		/// <summary>
		/// The order is fixed: guttering, ridge tiles, valley flashing, internal, verge tiles. The
		/// indices 0 to 4 in UpdateDialogData rely on it.
		/// </summary>
		private readonly CheckBox[] chkParts;

		/// <summary>With preInitialize set the page is built when it is shown.</summary>
		public RoofCladdingPropertiesPage(bool preInitialize)
		{
			this.preInitialized = preInitialize;
			this.Text = ResourceHelper.GetString("strRoofCladding");
			this.numThickness = PageRows.Number(this, "pgCladdingThickness", NumericValueType.Distance);
			this.chkParts = new[]
			{
				PageRows.Check(this, "pgWithGuttering"), PageRows.Check(this, "pgWithRidgeTiles"), PageRows.Check(this, "pgWithValleyFlashing"),
				PageRows.Check(this, "pgWithInternal"), PageRows.Check(this, "pgWithVergeTiles")
			};
		}

		protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
		{
			if (this.updatingDialogData || this.Data == null)
				return UpdateDialogDataResult.None;
			this.updatingDialogData = true;
			// Both non-roof data and a roof with null CladdingProps take the crease path.
			RoofStyleBaseProperties roof = this.Data as RoofStyleBaseProperties;
			RoofCladdingProperties cladding = roof == null ? null : roof.CladdingProps;
			List<RoofCrease> creases = PageRows.Creases(this.Data);
			foreach (CheckBox check in this.chkParts)
				check.Enabled = cladding != null;
			if (updateDialogData)
			{
				// With cladding, values go to it. Otherwise only a changed thickness is copied, to
				// every crease, so differing crease thicknesses become equal.
				if (cladding != null)
				{
					if (PageRows.Changed(this.numThickness))
						cladding.CladdingThickness = this.numThickness.Value;
					// The part flags are written whether or not their boxes changed.
					cladding.WithGuttering = this.chkParts[0].Checked;
					cladding.WithRidgeTiles = this.chkParts[1].Checked;
					cladding.WithValleyFlashing = this.chkParts[2].Checked;
					cladding.WithInternal = this.chkParts[3].Checked;
					cladding.WithVergeTiles = this.chkParts[4].Checked;
				}
				else if (PageRows.Changed(this.numThickness))
					foreach (RoofCrease crease in creases)
						crease.RoofCladdingThickness = this.numThickness.Value;
			}
			else
			{
				// Without cladding, the editor shows the first crease's thickness; with no creases
				// it keeps its previous value.
				if (cladding != null)
				{
					this.numThickness.Value = cladding.CladdingThickness;
					this.chkParts[0].Checked = cladding.WithGuttering;
					this.chkParts[1].Checked = cladding.WithRidgeTiles;
					this.chkParts[2].Checked = cladding.WithValleyFlashing;
					this.chkParts[3].Checked = cladding.WithInternal;
					this.chkParts[4].Checked = cladding.WithVergeTiles;
				}
				else if (creases.Count > 0)
					this.numThickness.Value = creases[0].RoofCladdingThickness;
				PageRows.Filled(this);
			}
			this.updatingDialogData = false;
			return updateDialogData ? UpdateDialogDataResult.DialogToData : UpdateDialogDataResult.DataToDialog;
		}
	}
}
