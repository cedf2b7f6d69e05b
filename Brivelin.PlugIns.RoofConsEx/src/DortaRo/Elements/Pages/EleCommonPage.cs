using System.Windows.Forms;
using Brivelin.CyGUI.Base;
using DortaRo.Elements.BarElements;

namespace DortaRo.Elements.Pages
{
    /// <summary>
    /// The common page of a bar element: its name (its section and position have pages of their own).
    /// </summary>
    public class EleCommonPage : CyUserDialogPage
    {
        private readonly TextBox txtName = new TextBox { Name = "txtName" };

        public EleCommonPage()
        {
            Text = "EleCommonPage";
            PageRows.Add(this, "Name", txtName);
        }

        protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
        {
            BarNcBaseProperties data = Data as BarNcBaseProperties;
            if (data == null)
                return UpdateDialogDataResult.Failed;
            if (updateDialogData)
            {
                data.Name = txtName.Text;
                return UpdateDialogDataResult.Updated;
            }
            txtName.Text = data.Name;
            return UpdateDialogDataResult.DialogUpdated;
        }
    }
}
