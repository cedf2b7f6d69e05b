using System.Windows.Forms;
using Brivelin.CyAEC.Elements.Roof;
using FenviVan.MelvaTix.Elements.Beams;
using FenviVan.MelvaTix.Elements.Roof;
using FenviVan.MelvaTix.IxreTia;

namespace Brivelin.PlugIns.RoofConsEx.RoofProfile
{
    /// <summary>
    /// Dialog of the roof battens of one crease of a roof (or of the default section's first
    /// crease, section index -1, for all creases).
    /// </summary>
    public class RoofBattensForm : Form
    {
        private Button btnOK;
        private Button btnCancel;
        public CheckBox chkCreate;
        // The laths' size and spacing (m): width, height, distance of the first lath from the eaves batten,
        // lathing distance and the laths' distance above the rafters.
        public NumericUpDown numLathWidth, numLathHeight, numFirstDistance, numDistance, numRoofDistance;

        public RoofBattensForm()
        {
            Text = ResourceHelper.GetString("strInsertBattens");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(260, 200);
            btnOK = new Button { Left = 80, Top = 165, Width = 80, Text = "OK", DialogResult = DialogResult.OK };
            btnCancel = new Button { Left = 170, Top = 165, Width = 80, Text = "Cancel", DialogResult = DialogResult.Cancel };
            chkCreate = new CheckBox { Left = 10, Top = 10, Width = 240, Text = ResourceHelper.GetString("strInsertBattens") };
            Controls.AddRange(new Control[] { chkCreate, btnOK, btnCancel });
            numLathWidth = HallPurlinsForm.AddField(this, "LathWidth", 0);
            numLathHeight = HallPurlinsForm.AddField(this, "LathHeight", 1);
            numFirstDistance = HallPurlinsForm.AddField(this, "FirstLathingDistance", 2);
            numDistance = HallPurlinsForm.AddField(this, "LathingDistance", 3);
            numRoofDistance = HallPurlinsForm.AddField(this, "RoofDistance", 4);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }

        /// <summary>
        /// Shows the battens dialog for the crease of the surface (the properties' (a roof's or a dormer's) section and crease,
        /// or the roof's default section's first crease for section -1); on OK its battens are made as ticked, with the laths' size and spacing typed. True when the user
        /// confirmed it.
        /// </summary>
        public static bool CallRoofBattensDialog(BaseRoofSurface surface, object shapeProps, int sectionIndex, int creaseIndex)
        {
            RoofShapeProperties roofProps = shapeProps as RoofShapeProperties;
            RoofSection section = sectionIndex < 0 ? roofProps.DefaultSection
                : roofProps != null ? roofProps.RoofSections[sectionIndex] : ((DormerShapeProperties)shapeProps).RoofSections[sectionIndex];
            Battens battens = ((Crease)section.RoofCreases[creaseIndex]).Battens;
            using (RoofBattensForm form = new RoofBattensForm())
            {
                form.chkCreate.Checked = battens.CreateBattens;
                form.numLathWidth.Value = (decimal)battens.LathWidth;
                form.numLathHeight.Value = (decimal)battens.LathHeight;
                form.numFirstDistance.Value = (decimal)battens.FirstLathingDistance;
                form.numDistance.Value = (decimal)battens.LathingDistance;
                form.numRoofDistance.Value = (decimal)battens.RoofDistance;
                if (form.ShowDialog() != DialogResult.OK)
                    return false;
                battens.CreateBattens = form.chkCreate.Checked;
                battens.LathWidth = (double)form.numLathWidth.Value;
                battens.LathHeight = (double)form.numLathHeight.Value;
                battens.FirstLathingDistance = (double)form.numFirstDistance.Value;
                battens.LathingDistance = (double)form.numDistance.Value;
                battens.RoofDistance = (double)form.numRoofDistance.Value;
                return true;
            }
        }
    }
}
