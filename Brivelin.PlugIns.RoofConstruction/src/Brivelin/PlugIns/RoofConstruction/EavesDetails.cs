/*
 * Edits the eaves board of every crease in the page data that has one: a checkbox for whether the
 * board is made, and its width. UpdateDialogData moves values one way per call. Reading shows the
 * first such crease. Writing applies each changed editor to all of the creases, so after an edit
 * they share that value.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;
using FenviVan.MelvaTix.IxreTia;

namespace Brivelin.PlugIns.RoofConstruction
{
	/// <summary>The eaves details of a roof or dormer: the eaves board of its creases.</summary>
	public class EavesDetails : CyUserDialogPage
	{
		private readonly CheckBox chkEavesBoard;
		private readonly NumericEditor numEavesBoardWidth;

		/// <summary>With preInitialize set the page is built when it is shown.</summary>
		public EavesDetails(bool preInitialize)
		{
			this.preInitialized = preInitialize;
			this.Text = ResourceHelper.GetString("pgEavesDetails");
			this.chkEavesBoard = PageRows.Check(this, "pgEavesBoard");
			this.numEavesBoardWidth = PageRows.Number(this, "pgEavesBoardWidth", NumericValueType.Distance);
		}

		protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
		{
			// Items that are not a Crease become null and are dropped, as are creases with no
			// EavesBoard, so with none left every call returns None.
			List<Crease> creases = PageRows.Creases(this.Data).ConvertAll(c => c as Crease).FindAll(c => c != null && c.EavesBoard != null);
			if (this.updatingDialogData || creases.Count == 0)
				return UpdateDialogDataResult.None;
			this.updatingDialogData = true;
			if (updateDialogData)
			{
				foreach (Crease crease in creases)
				{
					// Only editors that PageRows.Changed reports as changed are written, so an
					// untouched editor leaves creases with differing values as they were.
					if (PageRows.Changed(this.chkEavesBoard))
						crease.EavesBoard.WithCreateEavesBoard = this.chkEavesBoard.Checked;
					if (PageRows.Changed(this.numEavesBoardWidth))
						crease.EavesBoard.Width = this.numEavesBoardWidth.Value;
				}
			}
			else
			{
				this.chkEavesBoard.Checked = creases[0].EavesBoard.WithCreateEavesBoard;
				this.numEavesBoardWidth.Value = creases[0].EavesBoard.Width;
				PageRows.Filled(this);
			}
			this.updatingDialogData = false;
			return updateDialogData ? UpdateDialogDataResult.DialogToData : UpdateDialogDataResult.DataToDialog;
		}
	}
}
