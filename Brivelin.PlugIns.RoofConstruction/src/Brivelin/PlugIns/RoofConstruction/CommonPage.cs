/*
 * Binds one text row to the ObjectName of BaseProperties, reading or writing it once per
 * UpdateDialogData call.
 */
using System.Windows.Forms;
using Brivelin.CyCore;
using Brivelin.CyGUI.Base;

namespace Brivelin.PlugIns.RoofConstruction
{
	/// <summary>The common page of a roof's properties: the roof pages hang below it; it shows the roof's name.</summary>
	public class CommonPage : CyUserDialogPage
	{
		private readonly TextBox txtName;

		public CommonPage()
		{
			this.Text = ResourceHelper.GetString("strCommon");
			this.txtName = PageRows.Text(this, "strLabel", ResourceHelper.GetString("strLabel"));
		}

		protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
		{
			BaseProperties props = this.Data as BaseProperties;
			// A call made while the flag is set returns None at once, so a nested call cannot copy
			// the name again while one is in progress.
			if (this.updatingDialogData || props == null)
				return UpdateDialogDataResult.None;
			this.updatingDialogData = true;
			if (updateDialogData)
				props.ObjectName = this.txtName.Text;
			else
				this.txtName.Text = props.ObjectName;
			this.updatingDialogData = false;
			return updateDialogData ? UpdateDialogDataResult.DialogToData : UpdateDialogDataResult.DataToDialog;
		}
	}
}
