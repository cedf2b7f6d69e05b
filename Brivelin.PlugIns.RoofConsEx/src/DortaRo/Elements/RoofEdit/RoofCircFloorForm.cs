using System;
using System.Windows.Forms;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using FenviVan.MelvaTix.Elements.Roof;

namespace DortaRo.Elements.RoofEdit
{
    /// <summary>
    /// Dialog of the circular roof: the radius (from the two points of the tool) and the number of
    /// segments of the outline, and whether walls are built under it. RoofPoly is the roof's
    /// outline, the regular polygon around the centre that starts at the second point's angle.
    /// </summary>
    public class RoofCircFloorForm : Form
    {
        public CheckBox chkWithWalls;
        public NumericUpDown numRadius;
        public NumericUpDown numSegments;
        private Button btnOK;
        private Button btnCancel;

        private readonly RoofShapeProperties props;
        private readonly Vector3 center;
        private readonly double startAngle;

        public RoofCircFloorForm(RoofShapeProperties props, Vector3 center, Vector3 point)
        {
            this.props = props;
            this.center = new Vector3(center);
            startAngle = Math.Atan2(point.y - center.y, point.x - center.x);
            double radius = Math.Sqrt((point.x - center.x) * (point.x - center.x) + (point.y - center.y) * (point.y - center.y));

            Text = Brivelin.PlugIns.RoofConsEx.ResourceHelper.GetString("strHowRoofCircFloor");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(260, 130);

            numRadius = new NumericUpDown { Left = 120, Top = 10, Width = 120, DecimalPlaces = 3, Minimum = 0.001m, Maximum = 100000m };
            numRadius.Value = Math.Max(numRadius.Minimum, Math.Min(numRadius.Maximum, (decimal)radius));
            numSegments = new NumericUpDown { Left = 120, Top = 38, Width = 120, Minimum = 3, Maximum = 360, Value = 32 };
            chkWithWalls = new CheckBox { Left = 10, Top = 66, Width = 230, Text = "Walls" };
            btnOK = new Button { Left = 80, Top = 96, Width = 80, Text = "OK", DialogResult = DialogResult.OK };
            btnCancel = new Button { Left = 170, Top = 96, Width = 80, Text = "Cancel", DialogResult = DialogResult.Cancel };
            Controls.Add(new Label { Left = 10, Top = 12, Width = 100, Text = "Radius" });
            Controls.Add(new Label { Left = 10, Top = 40, Width = 100, Text = "Segments" });
            Controls.AddRange(new Control[] { numRadius, numSegments, chkWithWalls, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }

        /// <summary>
        /// The properties the roof is built with.
        /// </summary>
        public RoofShapeProperties Props
        {
            get { return props; }
        }

        /// <summary>
        /// The outline of the roof: numSegments points on the circle of numRadius around the
        /// centre, at the centre's height.
        /// </summary>
        public Poly3 RoofPoly
        {
            get
            {
                Poly3 poly = new Poly3();
                double radius = (double)numRadius.Value;
                int segments = (int)numSegments.Value;
                for (int i = 0; i < segments; i++)
                {
                    double angle = startAngle + i * Math.PI * 2.0 / segments;
                    poly.Points.Add(new Vector3(center.x + radius * Math.Cos(angle), center.y + radius * Math.Sin(angle), center.z));
                }
                poly.Closed = true;
                return poly;
            }
        }
    }
}
