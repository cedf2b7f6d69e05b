/*
 * A property page for a roof's hall construction, with one checkbox and five number rows laid out
 * by PageRows. Each UpdateDialogData call moves values one way: with true it copies the controls
 * into RoofShapeProperties, and with false it fills the controls from them. When Data is not
 * RoofShapeProperties, the page reports Failed and changes nothing.
 */
using System.Windows.Forms;
using Brivelin.CyGUI.Base;
using DortaRo.Elements.Pages;
using FenviVan.MelvaTix.Elements.Roof;

namespace Brivelin.PlugIns.RoofConsEx.Pages
{
    /// <summary>
    /// The hall construction page of a roof: whether it is built as a hall roof on trusses, and the trusses' width,
    /// height, pitch of the top edge and distances.
    /// </summary>
    public class RoofHallConsPage : CyUserDialogPage
    {
        /// <summary>
        /// Built in its initializer, unlike the number boxes, and only placed as a row by the
        /// constructor.
        /// </summary>
        private readonly CheckBox ckWithHallRoof = new CheckBox { Name = "ckWithHallRoof" };
        private readonly NumericUpDown numTrussWidth;
        private readonly NumericUpDown numTrussHeight;
        private readonly NumericUpDown numTrussPitchTopEdge;
        private readonly NumericUpDown numTrussE;
        private readonly NumericUpDown numTrussE1;

        public RoofHallConsPage()
        {
            Text = "Hall construction";
            PageRows.Add(this, "Hall roof", ckWithHallRoof);
            numTrussWidth = PageRows.Add(this, "Truss width", PageRows.Number("numTrussWidth", 3));
            numTrussHeight = PageRows.Add(this, "Truss height", PageRows.Number("numTrussHeight", 3));
            numTrussPitchTopEdge = PageRows.Add(this, "Pitch of top edge", PageRows.Number("numTrussPitchTopEdge", 3));
            numTrussE = PageRows.Add(this, "Truss distance", PageRows.Number("numTrussE", 3));
            numTrussE1 = PageRows.Add(this, "First truss distance", PageRows.Number("numTrussE1", 3));
        }

        protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
        {
            RoofShapeProperties data = Data as RoofShapeProperties;
            if (data == null)
                return UpdateDialogDataResult.Failed;
            // The write branch returns, so the lines after it run only when the page is being
            // filled.
            if (updateDialogData)
            {
                // All six values are written with no checks between them. The truss values are
                // stored even when the hall checkbox is clear.
                data.IsHallConstruction = ckWithHallRoof.Checked;
                // NumericUpDown.Value is a decimal, so each cast converts it to double for the
                // properties.
                data.TrussWith = (double)numTrussWidth.Value;
                data.TrussHeight = (double)numTrussHeight.Value;
                data.TrussPitchTopEdge = (double)numTrussPitchTopEdge.Value;
                data.TrussE = (double)numTrussE.Value;
                data.TrussE1 = (double)numTrussE1.Value;
                return UpdateDialogDataResult.Updated;
            }
            ckWithHallRoof.Checked = data.IsHallConstruction;
            PageRows.Show(numTrussWidth, data.TrussWith);
            PageRows.Show(numTrussHeight, data.TrussHeight);
            PageRows.Show(numTrussPitchTopEdge, data.TrussPitchTopEdge);
            PageRows.Show(numTrussE, data.TrussE);
            PageRows.Show(numTrussE1, data.TrussE1);
            return UpdateDialogDataResult.DialogUpdated;
        }
    }
}
