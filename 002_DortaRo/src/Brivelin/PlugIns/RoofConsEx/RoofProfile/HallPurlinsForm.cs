using System.Windows.Forms;
using FenviVan.MelvaTix.Elements.Roof;
using FenviVan.MelvaTix.IxreTia;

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
        public CheckBox chkCreate;

        public HallPurlinsForm()
        {
            Text = ResourceHelper.GetString("strInsertHallPur");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(260, 60);
            btnOK = new Button { Left = 80, Top = 20, Width = 80, Text = "OK", DialogResult = DialogResult.OK };
            btnCancel = new Button { Left = 170, Top = 20, Width = 80, Text = "Cancel", DialogResult = DialogResult.Cancel };
            chkCreate = new CheckBox { Left = 10, Top = 20, Width = 65, Text = ResourceHelper.GetString("strInsertHallPur") };
            Controls.AddRange(new Control[] { chkCreate, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }

        /// <summary>
        /// Shows the hall purlin dialog for the crease (the properties' section and crease, or their default
        /// section's first crease for section -1); on OK its hall purlins are made as ticked. True when the user
        /// confirmed it.
        /// </summary>
        public static bool CallHallPurlinDialog(RoofShapeProperties shapeProps, int sectionIndex, int creaseIndex)
        {
            Section section = sectionIndex < 0 ? shapeProps.DefaultSection : (Section)shapeProps.RoofSections[sectionIndex];
            HallPurlins purlins = ((Crease)section.RoofCreases[creaseIndex]).HallPurlins;
            using (HallPurlinsForm form = new HallPurlinsForm())
            {
                form.chkCreate.Checked = purlins.CreateHallPurlin;
                if (form.ShowDialog() != DialogResult.OK)
                    return false;
                purlins.CreateHallPurlin = form.chkCreate.Checked;
                return true;
            }
        }
    }
}
