/*
 * The divide page of a beam field, with three number rows bound to the ParamFieldDivider that
 * BeamDivideProperties holds. With true, UpdateDialogData writes the axis distance and beam
 * section to the divider; with false, it shows them.
 */
using System.Windows.Forms;
using Brivelin.CyGUI.Base;
using FenviVan.MelvaTix.Elements.Beams;

namespace DortaRo.Elements.Pages
{
    /// <summary>
    /// The divide page of a bar or rafter field: the distance of its beams' axes and the beams' section.
    /// </summary>
    public class BeamAreaDividePage : CyUserDialogPage
    {
        private readonly NumericUpDown numAxisMeasure;
        private readonly NumericUpDown numBeamWidth;
        private readonly NumericUpDown numBeamHeight;

        public BeamAreaDividePage()
        {
            Text = "BeamAreaDividePage";
            numAxisMeasure = PageRows.Add(this, "Axis distance", PageRows.Number("numAxisMeasure", 3));
            numBeamWidth = PageRows.Add(this, "Beam width", PageRows.Number("numBeamWidth", 3));
            numBeamHeight = PageRows.Add(this, "Beam height", PageRows.Number("numBeamHeight", 3));
        }

        protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
        {
            BeamDivideProperties data = Data as BeamDivideProperties;
            // Both the properties and their divider must exist. If either is missing, the page
            // reports Failed and no row is filled or read.
            if (data == null || data.Divider == null)
                return UpdateDialogDataResult.Failed;
            ParamFieldDivider divider = data.Divider;
            if (updateDialogData)
            {
                // AxisMeasure is set as a property, while the beam sizes are set directly through
                // the divider's mBeamWidth and mBeamHeight members.
                divider.AxisMeasure = (double)numAxisMeasure.Value;
                divider.mBeamWidth = (double)numBeamWidth.Value;
                divider.mBeamHeight = (double)numBeamHeight.Value;
                return UpdateDialogDataResult.Updated;
            }
            PageRows.Show(numAxisMeasure, divider.AxisMeasure);
            PageRows.Show(numBeamWidth, divider.mBeamWidth);
            PageRows.Show(numBeamHeight, divider.mBeamHeight);
            return UpdateDialogDataResult.DialogUpdated;
        }
    }
}
