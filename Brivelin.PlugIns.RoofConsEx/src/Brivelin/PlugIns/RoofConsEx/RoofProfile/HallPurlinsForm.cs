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
        // The purlins' size and spacing (m): width, height, distance of the first purlin from the eaves, the
        // distance they are spread at about, the ridge purlin's distance below the top, their distance above the rafters.
        public NumericUpDown numWidth, numHeight, numFirstDistance, numDistance, numRidgeDistance, numRoofDistance;

        public HallPurlinsForm()
        {
            Text = ResourceHelper.GetString("strInsertHallPur");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(260, 225);
            btnOK = new Button { Left = 80, Top = 190, Width = 80, Text = "OK", DialogResult = DialogResult.OK };
            btnCancel = new Button { Left = 170, Top = 190, Width = 80, Text = "Cancel", DialogResult = DialogResult.Cancel };
            chkCreate = new CheckBox { Left = 10, Top = 10, Width = 240, Text = ResourceHelper.GetString("strInsertHallPur") };
            Controls.AddRange(new Control[] { chkCreate, btnOK, btnCancel });
            numWidth = AddField(this, "PurlinWidth", 0);
            numHeight = AddField(this, "PurlinHeight", 1);
            numFirstDistance = AddField(this, "FirstPurlinDistance", 2);
            numDistance = AddField(this, "CircaPurlinDistance", 3);
            numRidgeDistance = AddField(this, "RidgePurlinDistance", 4);
            numRoofDistance = AddField(this, "RoofDistance", 5);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }

        /// <summary>A labelled length field (m, three decimals) in the given row below the check box.</summary>
        internal static NumericUpDown AddField(Form form, string name, int row)
        {
            int top = 40 + row * 25;
            NumericUpDown field = new NumericUpDown { Left = 150, Top = top, Width = 100, DecimalPlaces = 3, Increment = 0.01m, Maximum = 1000m };
            form.Controls.Add(new Label { Left = 10, Top = top + 3, Width = 135, Text = name });
            form.Controls.Add(field);
            return field;
        }

        /// <summary>
        /// Shows the hall purlin dialog for the crease (the properties' section and crease, or their default
        /// section's first crease for section -1); on OK its hall purlins are made as ticked, with
        /// the purlins' size and spacing typed. True when the user
        /// confirmed it.
        /// </summary>
        public static bool CallHallPurlinDialog(RoofShapeProperties shapeProps, int sectionIndex, int creaseIndex)
        {
            Section section = sectionIndex < 0 ? shapeProps.DefaultSection : (Section)shapeProps.RoofSections[sectionIndex];
            HallPurlins purlins = ((Crease)section.RoofCreases[creaseIndex]).HallPurlins;
            using (HallPurlinsForm form = new HallPurlinsForm())
            {
                form.chkCreate.Checked = purlins.CreateHallPurlin;
                form.numWidth.Value = (decimal)purlins.PurlinWidth;
                form.numHeight.Value = (decimal)purlins.PurlinHeight;
                form.numFirstDistance.Value = (decimal)purlins.FirstPurlinDistance;
                form.numDistance.Value = (decimal)purlins.CircaPurlinDistance;
                form.numRidgeDistance.Value = (decimal)purlins.RidgePurlinDistance;
                form.numRoofDistance.Value = (decimal)purlins.RoofDistance;
                if (form.ShowDialog() != DialogResult.OK)
                    return false;
                purlins.CreateHallPurlin = form.chkCreate.Checked;
                purlins.PurlinWidth = (double)form.numWidth.Value;
                purlins.PurlinHeight = (double)form.numHeight.Value;
                purlins.FirstPurlinDistance = (double)form.numFirstDistance.Value;
                purlins.CircaPurlinDistance = purlins.PurlinDistance = (double)form.numDistance.Value;
                purlins.RidgePurlinDistance = (double)form.numRidgeDistance.Value;
                purlins.RoofDistance = (double)form.numRoofDistance.Value;
                // For all creases: the properties' copies of the roof's creases (but verges), which the rebuild hands to the creases, take them too.
                if (sectionIndex < 0)
                    foreach (Section roofSection in shapeProps.RoofSections)
                        foreach (Crease crease in roofSection.RoofCreases)
                            if (!crease.IsVerge)
                                crease.HallPurlins.CopyValues(purlins);
                return true;
            }
        }
    }
}
