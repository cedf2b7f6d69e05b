/*
 * Edits timber cross sections whose meaning depends on the data. For a RoofStyleBaseProperties,
 * the first pair of editors holds SizeHipValleyRafter and the second pair holds SizeValleyBoard.
 * For other data, the first pair holds the rafter width and height of every crease, and the board
 * editors are disabled. The row labels are switched on each update to match.
 */
using System.Collections.Generic;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;
using Brivelin.CyMath;

namespace Brivelin.PlugIns.RoofConstruction
{
	/// <summary>
	/// The timber sections: of a roof its hip and valley rafters' and valley boards' (its rafters' are the rafter
	/// page's); of a dormer its rafters'.
	/// </summary>
	public class WoodDimensionsPage : CyUserDialogPage
	{
		private readonly NumericEditor numWidth;
		private readonly NumericEditor numHeight;
		private readonly NumericEditor numBoardWidth;
		private readonly NumericEditor numBoardHeight;

		/// <summary>With preInitialize set the page is built when it is shown.</summary>
		public WoodDimensionsPage(bool preInitialize)
		{
			this.preInitialized = preInitialize;
			this.Text = ResourceHelper.GetString("pgWoodDimensions");
			this.numWidth = PageRows.Number(this, "pgRafterWidth", NumericValueType.Distance);
			this.numHeight = PageRows.Number(this, "pgRafterHeight", NumericValueType.Distance);
			this.numBoardWidth = PageRows.Number(this, "pgValleyBoardWidth", NumericValueType.Distance);
			this.numBoardHeight = PageRows.Number(this, "pgValleyBoardHeight", NumericValueType.Distance);
		}

		protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
		{
			if (this.updatingDialogData || this.Data == null)
				return UpdateDialogDataResult.None;
			this.updatingDialogData = true;
			RoofStyleBaseProperties roof = this.Data as RoofStyleBaseProperties;
			List<RoofCrease> creases = PageRows.Creases(this.Data);
			// lblText looks up the label control named "lbl" plus the row key, so the key passed
			// must be the one the row was created with.
			this.lblText("pgRafterWidth", roof != null ? "pgHipValleyRafterWidth" : "pgRafterWidth");
			this.lblText("pgRafterHeight", roof != null ? "pgHipValleyRafterHeight" : "pgRafterHeight");
			// The board editors apply only to a roof.
			this.numBoardWidth.Enabled = this.numBoardHeight.Enabled = roof != null;
			if (updateDialogData)
			{
				if (roof != null)
				{
					// For a roof, both sizes are replaced with new Vector2 values whether or not
					// they were edited.
					roof.SizeHipValleyRafter = new Vector2(this.numWidth.Value, this.numHeight.Value);
					roof.SizeValleyBoard = new Vector2(this.numBoardWidth.Value, this.numBoardHeight.Value);
				}
				else
				{
					foreach (RoofCrease crease in creases)
					{
						// For non-roof data, each changed dimension goes to every crease's rafter.
						if (PageRows.Changed(this.numWidth))
							crease.Rafter.Width = this.numWidth.Value;
						if (PageRows.Changed(this.numHeight))
							crease.Rafter.Height = this.numHeight.Value;
					}
				}
			}
			else
			{
				// For non-roof data, the editors show the first crease's rafter; with no creases
				// they keep their previous values.
				if (roof != null)
				{
					this.numWidth.Value = roof.SizeHipValleyRafter.x;
					this.numHeight.Value = roof.SizeHipValleyRafter.y;
					this.numBoardWidth.Value = roof.SizeValleyBoard.x;
					this.numBoardHeight.Value = roof.SizeValleyBoard.y;
				}
				else if (creases.Count > 0)
				{
					this.numWidth.Value = creases[0].Rafter.Width;
					this.numHeight.Value = creases[0].Rafter.Height;
				}
				PageRows.Filled(this);
			}
			this.updatingDialogData = false;
			return updateDialogData ? UpdateDialogDataResult.DialogToData : UpdateDialogDataResult.DataToDialog;
		}

		/// <summary>The label of a row says what its editor shows for the data.</summary>
		private void lblText(string row, string key)
		{
			this.Controls["lbl" + row].Text = ResourceHelper.GetString(key);
		}
	}
}
