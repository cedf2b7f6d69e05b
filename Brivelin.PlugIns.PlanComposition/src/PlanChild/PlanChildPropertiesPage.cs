/*
 * Shows a plan child's name and a frame check box and moves them between these controls and the
 * PlanChildProperties held in Data. The base class chooses the direction on each call.
 */
using System.Windows.Forms;

using Brivelin.CyGUI.Base;

namespace Brivelin.PlugIns.PlanComposition.PlanChild
{
	/// <summary>The dialog page of a plan child: its name and whether its frame is shown.</summary>
	public class PlanChildPropertiesPage : CyUserDialogPage
	{
		private readonly TextBox txtName = new TextBox();
		private readonly CheckBox chkShowFrame = new CheckBox();

		public PlanChildPropertiesPage()
		{
			this.Text = ResourceHelper.GetString("strPlanChild");
			this.chkShowFrame.Top = 30;
			this.Controls.Add(this.txtName);
			this.Controls.Add(this.chkShowFrame);
		}

		/// <summary>
		/// A true argument writes the text and check state into the data and reports DataChanged. A
		/// false argument loads both controls from the data and reports DialogRefreshed.
		/// </summary>
		protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
		{
			PlanChildProperties props = this.Data as PlanChildProperties;
			// Null, or data of another type, returns Error with no control or property touched.
			if (props == null)
			{
				return UpdateDialogDataResult.Error;
			}
			if (updateDialogData)
			{
				props.PlanChildName = this.txtName.Text;
				props.ShowFrame = this.chkShowFrame.Checked;
				return UpdateDialogDataResult.DataChanged;
			}
			this.txtName.Text = props.PlanChildName;
			this.chkShowFrame.Checked = props.ShowFrame;
			return UpdateDialogDataResult.DialogRefreshed;
		}
	}
}
