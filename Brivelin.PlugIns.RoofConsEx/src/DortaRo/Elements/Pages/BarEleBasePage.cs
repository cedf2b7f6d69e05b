/*
 * The size page of a bar element, with two number rows bound to Width and Height of
 * AECNcNodeElementProperties. With true, UpdateDialogData stores the boxes' values and reports
 * Updated. With false, it shows the data and reports DialogUpdated. Data of another type gives
 * Failed.
 */
using System.Windows.Forms;
using Brivelin.CyGUI.Base;
using FenviVan.MelvaTix.Elements.Beams;

namespace DortaRo.Elements.Pages
{
    /// <summary>
    /// The size page of a bar element: the width and height of its cross section.
    /// </summary>
    public class BarEleBasePage : CyUserDialogPage
    {
        private readonly NumericUpDown numWidth;
        private readonly NumericUpDown numHeight;

        public BarEleBasePage()
        {
            Text = "BarEleBasePage";
            numWidth = PageRows.Add(this, "Width", PageRows.Number("numWidth", 3));
            numHeight = PageRows.Add(this, "Height", PageRows.Number("numHeight", 3));
        }

        protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
        {
            AECNcNodeElementProperties data = Data as AECNcNodeElementProperties;
            if (data == null)
                return UpdateDialogDataResult.Failed;
            if (updateDialogData)
            {
                // Each decimal Value is cast to double and stored as is.
                data.Width = (double)numWidth.Value;
                data.Height = (double)numHeight.Value;
                return UpdateDialogDataResult.Updated;
            }
            PageRows.Show(numWidth, data.Width);
            PageRows.Show(numHeight, data.Height);
            return UpdateDialogDataResult.DialogUpdated;
        }
    }
}
