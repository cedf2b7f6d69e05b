/*
 * Shows a small dialog whose checkbox and size box are filled from QuantitySurvey.PrintSelection
 * when it is constructed. When the dialog finishes with OK, the size text is parsed in the current
 * culture and both answers are written back to that shared selection. Any other result leaves the
 * selection unchanged.
 */
using System.Globalization;
using System.Windows.Forms;
using Brivelin.CyGUI.Base;

namespace Brivelin.PlugIns.QuantitySurvey.Dialogs
{
    /// <summary>
    /// Asks, before facade areas are computed, whether openings are disregarded and up to which
    /// size; OK stores the answer in the shared PrintSelection.
    /// </summary>
    public class CheckForDisregardedOpeningAreas : CyDialog
    {
        private readonly CheckBox chkIsOpeningDisregarded;
        private readonly TextBox txtDisregardedOpeningSize;

        public CheckForDisregardedOpeningAreas()
        {
            chkIsOpeningDisregarded = new CheckBox();
            chkIsOpeningDisregarded.Name = "chkIsOpeningDisregarded";
            chkIsOpeningDisregarded.Text = ResourceHelper.GetString("strIsOpeningDisregarded");
            chkIsOpeningDisregarded.Checked = QuantitySurvey.PrintSelection.IsOpeningDisregarded;
            chkIsOpeningDisregarded.SetBounds(10, 10, 270, 24);

            txtDisregardedOpeningSize = new TextBox();
            txtDisregardedOpeningSize.Name = "txtDisregardedOpeningSize";
            // Formatted with the current culture, the same one the parse in OnFinishingDialog
            // uses, so the decimal separator matches when the text is read back. For example, 0.5
            // appears as "0,5" under a culture with a decimal comma.
            txtDisregardedOpeningSize.Text = QuantitySurvey.PrintSelection.DisregardedOpeningSize.ToString(CultureInfo.CurrentCulture);
            txtDisregardedOpeningSize.SetBounds(180, 40, 100, 24);

            var lblDisregardedOpeningSize = new Label();
            lblDisregardedOpeningSize.Text = ResourceHelper.GetString("strDisregardedOpeningSize");
            lblDisregardedOpeningSize.SetBounds(10, 44, 165, 20);

            Controls.Add(chkIsOpeningDisregarded);
            Controls.Add(lblDisregardedOpeningSize);
            Controls.Add(txtDisregardedOpeningSize);
            Text = ResourceHelper.GetString("strCalculateFacadeAreas");
            ClientSize = new System.Drawing.Size(290, 75);
        }

        protected override void OnFinishingDialog(object sender, CyFinishDialogEventArgs e)
        {
            if (e.Result == DialogResult.OK)
            {
                // NumberStyles.Float accepts a sign, a decimal separator and an exponent but no
                // group separators. So "1e-2" yields 0.01, while "1,000.5" fails under an English
                // culture.
                double size;
                // A size that is no number keeps the dialog open.
                if (!double.TryParse(txtDisregardedOpeningSize.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out size))
                {
                    e.Cancel = true;
                    // Returning here skips both assignments and the base handler, so nothing is
                    // stored for this attempt.
                    return;
                }
                QuantitySurvey.PrintSelection.IsOpeningDisregarded = chkIsOpeningDisregarded.Checked;
                QuantitySurvey.PrintSelection.DisregardedOpeningSize = size;
            }
            base.OnFinishingDialog(sender, e);
        }
    }
}
