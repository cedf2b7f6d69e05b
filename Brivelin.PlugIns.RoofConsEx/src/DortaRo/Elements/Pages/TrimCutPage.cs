using System.Windows.Forms;
using Brivelin.CyGUI.Base;
using DortaRo.Elements.Edit;

namespace DortaRo.Elements.Pages
{
    /// <summary>
    /// The page of a trim cut: the gap left between the cut bar and the plane it is trimmed on.
    /// </summary>
    public class TrimCutPage : CyUserDialogPage
    {
        private readonly NumericUpDown numGap;

        public TrimCutPage()
        {
            Text = "TrimCutPage";
            numGap = PageRows.Add(this, "Gap", PageRows.Number("numGap", 3));
        }

        protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
        {
            TrimCutProperties data = Data as TrimCutProperties;
            if (data == null)
                return UpdateDialogDataResult.Failed;
            if (updateDialogData)
            {
                data.Gap = (double)numGap.Value;
                return UpdateDialogDataResult.Updated;
            }
            PageRows.Show(numGap, data.Gap);
            return UpdateDialogDataResult.DialogUpdated;
        }
    }
}
