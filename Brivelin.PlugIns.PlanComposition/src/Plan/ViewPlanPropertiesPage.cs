/*
 * Shows a plan's name and scale in a text box and a numeric field and moves them between these
 * controls and the ViewPlanProperties held in Data. The base class chooses the direction on each
 * call.
 */
using System.Windows.Forms;

using Brivelin.CyGUI.Base;

namespace Brivelin.PlugIns.PlanComposition.Plan
{
	/// <summary>The dialog page of a plan sheet: its name and scale.</summary>
	public class ViewPlanPropertiesPage : CyUserDialogPage
	{
		private readonly TextBox txtName = new TextBox();
		private readonly NumericUpDown numScale = new NumericUpDown();

		public ViewPlanPropertiesPage()
		{
			this.Text = ResourceHelper.GetString("strPlan");
			this.numScale.Minimum = 1;
			this.numScale.Maximum = 100000;
			this.numScale.Top = 30;
			this.Controls.Add(this.txtName);
			this.Controls.Add(this.numScale);
		}

		/// <summary>
		/// A true argument copies the controls into the data and reports DataChanged. A false
		/// argument loads the controls from the data and reports DialogRefreshed.
		/// </summary>
		protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
		{
			ViewPlanProperties props = this.Data as ViewPlanProperties;
			// Null, or data of any other type, returns Error before any control or property is
			// touched.
			if (props == null)
			{
				return UpdateDialogDataResult.Error;
			}
			if (updateDialogData)
			{
				props.ObjectName = this.txtName.Text;
				props.Scale = (double)this.numScale.Value;
				return UpdateDialogDataResult.DataChanged;
			}
			this.txtName.Text = props.ObjectName;
			// NumericUpDown throws ArgumentOutOfRangeException for a Value outside 1 to 100000, so
			// the stored Scale must lie in that range when the page is refreshed.
			this.numScale.Value = (decimal)props.Scale;
			return UpdateDialogDataResult.DialogRefreshed;
		}
	}
}
