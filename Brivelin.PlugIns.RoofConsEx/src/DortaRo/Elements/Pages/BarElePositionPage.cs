/*
 * The position page of a bar element: a drop-down list of eAxisPosture names bound to AxisPosture.
 * Reading selects the item equal to the current value's name, and writing parses the selected name
 * back into the enum.
 */
using System;
using System.Windows.Forms;
using Brivelin.CyGUI.Base;
using FenviVan.MelvaTix.Elements.Beams;
using FenviVan.MelvaTix.Elements.Roof;

namespace DortaRo.Elements.Pages
{
    /// <summary>
    /// The position page of a bar element: how its cross section lies on its axis.
    /// </summary>
    public class BarElePositionPage : CyUserDialogPage
    {
        private readonly ComboBox cmbPosture = new ComboBox { Name = "cmbPosture", DropDownStyle = ComboBoxStyle.DropDownList };

        public BarElePositionPage()
        {
            Text = "BarElePositionPage";
            // Items are plain name strings, so the string from ToString in UpdateDialogData
            // compares equal to one of them.
            cmbPosture.Items.AddRange(Array.ConvertAll(Enum.GetNames(typeof(eAxisPosture)), name => (object)name));
            PageRows.Add(this, "Axis posture", cmbPosture);
        }

        protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
        {
            AECNcNodeElementProperties data = Data as AECNcNodeElementProperties;
            if (data == null)
                return UpdateDialogDataResult.Failed;
            if (updateDialogData)
            {
                // Requires a selected item: with none, SelectedItem is null and Enum.Parse throws.
                data.AxisPosture = (eAxisPosture)Enum.Parse(typeof(eAxisPosture), (string)cmbPosture.SelectedItem);
                return UpdateDialogDataResult.Updated;
            }
            cmbPosture.SelectedItem = data.AxisPosture.ToString();
            return UpdateDialogDataResult.DialogUpdated;
        }
    }
}
