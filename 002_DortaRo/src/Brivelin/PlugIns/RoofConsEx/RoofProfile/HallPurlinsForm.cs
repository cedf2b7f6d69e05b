using System.Windows.Forms;
using FenviVan.MelvaTix.Elements.Roof;

namespace Brivelin.PlugIns.RoofConsEx.RoofProfile
{
    /// <summary>
    /// Dialog of the hall and coupling purlins of one crease of a roof (or of the default section's
    /// first crease, section index -1, for all creases).
    /// </summary>
    public class HallPurlinsForm : Form
    {
        private Button btnOK;
        private Button btnCancel;

        public HallPurlinsForm()
        {
            Text = ResourceHelper.GetString("strInsertHallPur");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(260, 60);
            btnOK = new Button { Left = 80, Top = 20, Width = 80, Text = "OK", DialogResult = DialogResult.OK };
            btnCancel = new Button { Left = 170, Top = 20, Width = 80, Text = "Cancel", DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }

        /// <summary>
        /// Shows the hall purlin dialog for the crease; true when the user confirmed it.
        /// </summary>
        public static bool CallHallPurlinDialog(RoofShapeProperties shapeProps, int sectionIndex, int creaseIndex)
        {
            using (HallPurlinsForm form = new HallPurlinsForm())
            {
                return form.ShowDialog() == DialogResult.OK;
            }
        }
    }
}
