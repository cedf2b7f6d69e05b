/*
 * Edits one dash pattern, either a LineData built from an entry in LineProperties.UserLines or a
 * new one, and stores it when the dialog finishes with any result but Cancel. Stretching patterns
 * live in UserLinePattern as whole units, and fixed-length patterns live in UserFixedLinePattern,
 * shown ×1000 as millimetres. Both arrays hold pairs, with the dash at the even index and the gap
 * at the odd one. chkFixedSementLength chooses which array the new, edit and delete handlers
 * change, and each change ends in the matching generate method. That method redraws the strip
 * bitmap, the sketch blocks and the list rows, and delete later rebuilds the array from those
 * rows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Sketches;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath;

namespace Brivelin.CyGUI.Drawing
{
    /// <summary>
    /// Dialog to create/edit a LineData object
    /// </summary>
    public class UserPenTypeDialog : CyDialog
    {
        /// <summary>
        /// Position of the edited entry in LineProperties.UserLines, or -1 for a new pattern; the
        /// finishing handler uses it to choose between replacing and adding.
        /// </summary>
        private readonly int m_index = -1;
        private readonly bool m_allowFixedLength;
        /// <summary>
        /// Working object that every handler edits; for an existing entry it comes from the
        /// LineData constructor, with LineGuid set explicitly so it keeps the entry's identity.
        /// </summary>
        private readonly LineData m_lineData;
        /// <summary>
        /// Strip bitmap, created once at the preview box's size, repainted by both generate
        /// methods, and disposed when the dialog finishes, whatever the result.
        /// </summary>
        private readonly Bitmap m_bitmap;
        /// <summary>
        /// Designer size of the sketch, read before generateBMPPreview can shrink it, so each
        /// recalculation scales from this size and not from an earlier result.
        /// </summary>
        private readonly int m_previewHeight;
        private readonly int m_previewWidth;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox grpSegments;
        private System.Windows.Forms.PictureBox pblinePreview;
        private System.Windows.Forms.GroupBox groupPreview;
        private System.Windows.Forms.ListView listViewSegments;
        private System.Windows.Forms.ColumnHeader clmHeaderLength;
        private System.Windows.Forms.ColumnHeader cmlHeaderDisrtance;
        private System.Windows.Forms.ColumnHeader columnDesc;
        private System.Windows.Forms.Button btnNewSegment;
        private System.Windows.Forms.Button btnDeleteSegment;
        private Brivelin.CyGUI.Sketches.SketchDynamic sketchSegment;
        private System.Windows.Forms.Label lblLayout;
        private System.Windows.Forms.Label lblLinePreview;
        private System.Windows.Forms.Button btnEditSegment;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.TextBox txtName;
        private System.Windows.Forms.CheckBox chkFixedSementLength;
        /// <summary>
        /// Creates a new UserPenTypeDialog
        /// </summary>
        /// <param name="index">The index of the LineData which used to be edited in the typs array</param>
        /// <param name="allowFixedLength">If set to true, you can edit fixed length/strech length segments</param>
        public UserPenTypeDialog(int index = -1, bool allowFixedLength = true)
        {
            this.m_index = index;
            this.m_allowFixedLength = allowFixedLength;
            InitializeComponent();
            if (index > -1)
            {
                // The dialog works on this object, and UserLines is only written in the finishing
                // handler.
                this.m_lineData = new LineData(LineProperties.UserLines[index]);
                this.m_lineData.LineGuid = LineProperties.UserLines[index].LineGuid;
                this.txtName.Text = this.m_lineData.Name;
            }
            else
            {
                //createNew
                this.m_lineData = new LineData();
            }

            // The strip is set to 4 px before the bitmap is made, so the bitmap takes this height;
            // generateBMPPreview uses that height as the pixel width of one pattern unit.
            this.pblinePreview.Height = 4;

            //bmp
            this.m_bitmap = new Bitmap(this.pblinePreview.Width, this.pblinePreview.Height);

            //sketch
            this.m_previewHeight = this.sketchSegment.Height;
            this.m_previewWidth = this.sketchSegment.Width;

            //typ
            if (m_lineData.FixedLength)
            {
                generatePreviewFix();
                this.chkFixedSementLength.Checked = true;
            }
            else
            {
                generateBMPPreview();
            }
            // The kind can only be switched for a new pattern and only when allowed; adding a
            // segment disables the checkbox again.
            this.chkFixedSementLength.Enabled = allowFixedLength && index < 0;
            // Edit and delete stay off until a row is checked (see listViewSegments_ItemChecked).
            this.btnEditSegment.Enabled = false;
            this.btnDeleteSegment.Enabled = false;
        }
        #region Preview Generation
        /// <summary>
        /// Rebuilds the stretching views from UserLinePattern: it paints repeated copies into the
        /// strip, puts one black and one white block per pair in the sketch, and lists each pair as
        /// a row of integer units.
        /// </summary>
        private void generateBMPPreview()
        {
            // Null or a single value cannot form a dash/gap pair, so all three views are emptied.
            if (m_lineData.UserLinePattern == null || m_lineData.UserLinePattern.Length == 1)
            {
                this.sketchSegment.Clear(true);
                this.listViewSegments.Items.Clear();
                this.pblinePreview.Image = null;
                return;
            }

            //breite des gesamten muster ermitteln
            int total_length = 0;
            // Each value is cut to int before it is summed; for example {3, 2, 1, 2} gives 8.
            foreach (float f in m_lineData.UserLinePattern)
            {
                total_length += (int)f;
            }
            //anzahl an gesamtmustern, die ingesamt auf das Bitmap passen
            int patternCount = total_length > 0 ? this.m_bitmap.Width / total_length / this.m_bitmap.Height : 0;
            //muss gerundet werden? immer rund muster am Anfand malen, also schwarz
            bool colorBlack = true;
            int bitmapX = 0;
            // If one designer height per unit would be wider than the designer width, the height
            // shrinks. For example, height 30, width 300 and sum 20 give 600 > 300, so the height
            // becomes round(30·300/600) = 15 and the width 15·20 = 300.
            int total_height = m_previewHeight * total_length;
            if (total_height > m_previewWidth)
            {
                this.sketchSegment.Height = Brivelin.CyMath.Util.RoundToInt(m_previewHeight *
                                                                            (m_previewWidth / (double)total_height));
            }
            this.sketchSegment.Width = this.sketchSegment.Height * total_length;
            //virtuelle Sketchsize anpassen s.d. der Picturebox groß genug ist
            this.sketchSegment.WorldHeight = this.sketchSegment.Height;
            this.sketchSegment.WorldWidth = this.sketchSegment.Width;
            this.sketchSegment.AutoScroll = false;
            this.sketchSegment.Clear(true);
            // Columns the pattern does not reach stay empty instead of keeping an older pattern.
            for (int c = 0; c < this.m_bitmap.Width; ++c)
            {
                for (int r = 0; r < this.m_bitmap.Height; ++r)
                {
                    this.m_bitmap.SetPixel(c, r, Color.Transparent);
                }
            }
            // patternCount is the strip width divided by the sum and again by the height. A 320 px
            // strip with sum 8 and height 4 gives 320/8/4 = 10 copies of 8·4 = 32 px; a zero sum
            // gives no copies.
            for (int j = 0; j < patternCount; ++j)
            {
                for (int i = 0; i < m_lineData.UserLinePattern.Length; ++i)
                {
                    int bitcount = (int)m_lineData.UserLinePattern[i];
                    // Each unit covers as many columns as the strip is high, so a value of 3 on a
                    // 4 px strip paints 12 columns.
                    for (int c = 0; c < bitcount * this.m_bitmap.Height; ++c)
                    {
                        for (int r = 0; r < this.m_bitmap.Height; ++r)
                        {
                            // Columns past the right edge are not painted; the break leaves only
                            // the row loop, so the column loop runs on.
                            if ((bitmapX + c) >= this.m_bitmap.Width)
                            {
                                break;
                            }
                            this.m_bitmap.SetPixel(bitmapX + c, r, colorBlack ? Color.Black : Color.White);
                        }
                    }
                    // Advances by the full value even when the value was clipped at the edge.
                    bitmapX += bitcount * this.m_bitmap.Height;
                    // The colour flips per value, so even indices paint black and odd ones white.
                    colorBlack = !colorBlack;
                }
            }
            this.pblinePreview.Image = this.m_bitmap;
            this.listViewSegments.Items.Clear();
            int wp = 0;
            // Reads i + 1, so it relies on the even length that the add and delete handlers keep.
            for (int i = 0; i < m_lineData.UserLinePattern.Length; i += 2)
            {
                int noBlacks = (int)m_lineData.UserLinePattern[i];
                int noWhites = (int)m_lineData.UserLinePattern[i + 1];

                // Sub-items 1 and 2 hold dash and gap as integer text, which edit and delete parse
                // back.
                ListViewItem info = new ListViewItem(Resources.Strings.strSegment + (i / 2 + 1));
                ListViewItem.ListViewSubItem value = new ListViewItem.ListViewSubItem(info, noBlacks.ToString());
                info.SubItems.Add(value);
                value = new ListViewItem.ListViewSubItem(info, noWhites.ToString());
                info.SubItems.Add(value);
                this.listViewSegments.Items.Add(info);

                // Width per unit is the world width divided by the sum, truncated; world width 300
                // and sum 20 give 15, so a dash of 3 is 45 wide.
                int polGen = (int)(this.sketchSegment.WorldWidth / total_length) * noBlacks;
                Rect2 rect = new Rect2(new Vector2(wp, 0), polGen, this.sketchSegment.Height);
                // wp is the running x position, so the blocks sit side by side in pattern order.
                wp += polGen;
                SketchPolygon sketch = new SketchPolygon(this.sketchSegment, rect.CreatePolygon());
                sketch.Filling.FillStyle = FillStyle.Solid;
                sketch.Filling.FillColor = System.Drawing.Color.Black;
                sketch.Filling.BackColor = System.Drawing.Color.Black;
                this.sketchSegment.AddPrimitive(sketch);
                polGen = (int)(this.sketchSegment.WorldWidth / total_length) * noWhites;
                sketch.Transformation.OffsetX = 0;
                rect = new Rect2(new Vector2(wp, 0), polGen, this.sketchSegment.Height);
                sketch = new SketchPolygon(this.sketchSegment, rect.CreatePolygon());
                sketch.Filling.FillStyle = FillStyle.Solid;
                sketch.Filling.FillColor = System.Drawing.Color.White;
                wp += polGen;
                this.sketchSegment.AddPrimitive(sketch);
            }
        }
        /// <summary>
        /// Rebuilds the fixed-length views from UserFixedLinePattern and also replaces
        /// UserLinePattern with whole-number shares, which the pen style combo box uses as the dash
        /// pattern.
        /// </summary>
        private void generatePreviewFix()
        {
            if (m_lineData.UserFixedLinePattern == null || m_lineData.UserFixedLinePattern.Length == 1)
            {
                this.sketchSegment.Clear(true);
                this.listViewSegments.Items.Clear();
                this.pblinePreview.Image = null;
                return;
            }

            double overall_height = 0d;
            double minimal_segment = double.MaxValue;
            // overall_height is the total length of the pattern and turns each value into its
            // share.
            foreach (double d in m_lineData.UserFixedLinePattern)
            {
                if (d < minimal_segment)
                {
                    minimal_segment = d;
                }
                overall_height += d;
            }

            // Each value becomes its share of 50, rounded; for example {0.003, 0.002} totals 0.005
            // and gives 30 and 20.
            m_lineData.UserLinePattern = new float[m_lineData.UserFixedLinePattern.Length];
            for (int i = 0; i < m_lineData.UserFixedLinePattern.Length; ++i)
            {
                int force_to_one = Util.RoundToInt(50d * (m_lineData.UserFixedLinePattern[i] / overall_height));
                m_lineData.UserLinePattern[i] = force_to_one;
            }
            //virtuelle Sketchsize anpassen s.d. der Picturebox groß genug ist
            this.sketchSegment.WorldHeight = this.sketchSegment.Height;
            this.sketchSegment.WorldWidth = this.sketchSegment.Width;
            this.sketchSegment.AutoScroll = false;
            this.sketchSegment.Clear(true);
            for (int c = 0; c < this.m_bitmap.Width; ++c)
            {
                for (int r = 0; r < this.m_bitmap.Height; ++r)
                {
                    this.m_bitmap.SetPixel(c, r, Color.Transparent);
                }
            }
            int bitmapX = 0;
            {
                // The strip shows six copies. Each value gets its share of the sketch width
                // divided by 6, so share 0.6 of a 300 px sketch gives (int)180 / 6 = 30 columns.
                int iterations = 6;
                for (int j = 0; j < iterations; ++j)
                {
                    // Black restarts for every copy, so even indices are dashes and odd ones gaps.
                    bool colorBlack = true;
                    for (int i = 0; i < this.m_lineData.UserFixedLinePattern.Length; ++i)
                    {
                        int bitcount = (int)(this.m_lineData.UserFixedLinePattern[i] / overall_height *
                                             sketchSegment.Width) / iterations;
                        for (int c = bitmapX; c < bitmapX + bitcount; ++c)
                        {
                            for (int r = 0; r < this.m_bitmap.Height; ++r)
                            {
                                if (c >= this.m_bitmap.Width)
                                {
                                    break;
                                }
                                this.m_bitmap.SetPixel(c, r, colorBlack ? Color.Black : Color.White);
                            }
                        }
                        colorBlack = !colorBlack;
                        // bitmapX carries on across copies, and painting stops at the bitmap edge
                        // through the check above.
                        bitmapX += bitcount;
                    }
                }
            }
            this.pblinePreview.Image = this.m_bitmap;
            this.listViewSegments.Items.Clear();
            int wp = 0;
            for (int i = 0; i < m_lineData.UserFixedLinePattern.Length; i += 2)
            {
                // Dash width in the sketch is its share of the full sketch width, truncated; 0.6
                // of 300 gives 180.
                int pixelToPaintForBlack = (int)(m_lineData.UserFixedLinePattern[i] / overall_height *
                                                 this.sketchSegment.Width);
                double dashLength = m_lineData.UserFixedLinePattern[i];
                double gapLength = m_lineData.UserFixedLinePattern[i + 1];

                ListViewItem info = new ListViewItem(
                    Brivelin.CyMath.ResourceHelper.GetString("strSegment") + (i / 2 + 1));
                // The shown text is the value ×1000 with a unit, so stored values act as metres.
                // The plain number goes into Name, which edit and delete parse.
                ListViewItem.ListViewSubItem value1 =
                    new ListViewItem.ListViewSubItem(info, (1000 * dashLength) + " mm");
                value1.Name = (1000 * dashLength).ToString();
                info.SubItems.Add(value1);
                value1 = new ListViewItem.ListViewSubItem(info, (1000 * gapLength) + "mm");
                value1.Name = (1000 * gapLength).ToString();
                info.SubItems.Add(value1);
                this.listViewSegments.Items.Add(info);   

                int polGen = (int)(pixelToPaintForBlack / this.sketchSegment.WorldWidth * sketchSegment.WorldWidth);
                Rect2 rect = new Rect2(new Vector2(wp, 0), polGen, this.sketchSegment.Height);
                wp += polGen;
                SketchPolygon sketch = new SketchPolygon(this.sketchSegment, rect.CreatePolygon());
                sketch.Filling.FillStyle = FillStyle.Solid;
                sketch.Filling.FillColor = System.Drawing.Color.Black;
                sketch.Filling.BackColor = System.Drawing.Color.Black;
                this.sketchSegment.AddPrimitive(sketch);
                polGen = (int)((int)(m_lineData.UserFixedLinePattern[i + 1] / overall_height * this.sketchSegment.Width) /
                               this.sketchSegment.WorldWidth * this.sketchSegment.WorldWidth);
                sketch.Transformation.OffsetX = 0;
                rect = new Rect2(new Vector2(wp, 0), polGen, this.sketchSegment.Height);
                sketch = new SketchPolygon(this.sketchSegment, rect.CreatePolygon());
                sketch.Filling.FillStyle = FillStyle.Solid;
                sketch.Filling.FillColor = System.Drawing.Color.White;
                wp += polGen;
                this.sketchSegment.AddPrimitive(sketch);
            }
        }
        #endregion
        #region Events
        private void listViewSegments_BeforeLabelEdit(object sender, LabelEditEventArgs e)
        {
        }
        /// <summary>
        /// Asks a segment dialog for one dash/gap pair, appends it to the array of the chosen kind,
        /// locks the kind and redraws.
        /// </summary>
        private void btnNewSegment_Click(object sender, EventArgs e)
        {
            if (chkFixedSementLength.Checked)
            {
                SegmentDistanceDialog sDist = new SegmentDistanceDialog();
                if (sDist.ShowDialog() == DialogResult.OK)
                {
                    // The new array is two slots longer than the current one; with no current
                    // array the null result falls to ?? and gives length 2.
                    double[] dblPattern = new double[this.m_lineData?.UserFixedLinePattern?.Length + 2 ?? 2];
                    if (this.m_lineData != null)
                        for (int i = 0; i < this.m_lineData.UserFixedLinePattern?.Length; i++)
                        {
                            dblPattern[i] = this.m_lineData.UserFixedLinePattern[i];
                        }
                    // The last two slots take the dialog's length as the dash and its distance as
                    // the gap.
                    dblPattern[dblPattern.Length - 2] = sDist.LineLength;
                    dblPattern[dblPattern.Length - 1] = sDist.LineDistance;
                    if (this.m_lineData != null)
                        this.m_lineData.UserFixedLinePattern = dblPattern;
                    // Once a segment exists, the kind can no longer be switched.
                    this.chkFixedSementLength.Enabled = false;
                    this.generatePreviewFix();

                }
            }
            else
            {
                SegmentDialog sh = new SegmentDialog();
                if (sh.ShowDialog() == DialogResult.OK)
                {
                    // Same append for stretching patterns, with sh.LineLength as the dash and sh.LineDistance
                    // as the gap.
                    float[] pattern = new float[this.m_lineData?.UserLinePattern?.Length + 2 ?? 2];
                    if (m_lineData != null)
                        for (int i = 0; i < this.m_lineData.UserLinePattern?.Length; i++)
                        {
                            pattern[i] = this.m_lineData.UserLinePattern[i];
                        }
                    pattern[pattern.Length - 2] = sh.LineLength;
                    pattern[pattern.Length - 1] = sh.LineDistance;
                    if (this.m_lineData != null)
                        this.m_lineData.UserLinePattern = pattern;
                    this.chkFixedSementLength.Enabled = false;
                    this.generateBMPPreview();
                }
            }
        }
        /// <summary>
        /// Runs when the dialog closes; the bitmap is disposed first for every result, and Cancel
        /// saves nothing.
        /// </summary>
        private void UserPenTypeDialog_FinishingDialog(object sender, CyFinishDialogEventArgs e)
        {
            m_bitmap?.Dispose();
            if (e.Result == DialogResult.Cancel)
            {
                return;
            }
            // Name, kind and the non-default flag are taken from the dialog before anything is
            // stored.
            m_lineData.IsDefault = false;
            m_lineData.Name = this.txtName.Text;
            m_lineData.FixedLength = this.chkFixedSementLength.Checked; 
            // The edit path tests UserLinePattern for both kinds, since generatePreviewFix also
            // fills it for fixed patterns.
            if (m_index > -1 && m_lineData.UserLinePattern.Length > 0)
            {
                // A predefined entry is saved as a new user pen under a fresh guid, and
                // UserLines[m_index] is left as it was.
                if (m_lineData.IsPreDefined)
                {
                    m_lineData.IsPreDefined = false;
                    m_lineData.LineGuid = Guid.NewGuid();
                    LineProperties.AddUserLinePen(m_lineData);
                }
                else
                {
                    // Other entries are overwritten in the list and then written; IsPreDefined is
                    // false in this branch, so false is passed.
                    LineProperties.UserLines[m_index].CopyValuesFrom(m_lineData);
                    LineProperties.WriteUserTypes(m_lineData.IsPreDefined);
                }
            }
            else if (m_index < 0 && (m_lineData.UserLinePattern?.Length > 0 ||
                                     m_lineData.UserFixedLinePattern?.Length > 0))
            {
                // A new pattern is added only when one of its arrays holds values.
                LineProperties.AddUserLinePen(m_lineData);
            }
        }
        /// <summary>
        /// Edits the pair of the first checked row in place; row index i maps to array slots 2i
        /// (dash) and 2i + 1 (gap).
        /// </summary>
        private void btnEditSegment_Click(object sender, EventArgs e)
        {
            if (listViewSegments.CheckedItems.Count == 0)
                return;
            ListViewItem lst = this.listViewSegments.CheckedItems[0];
            if (this.chkFixedSementLength.Checked)
            {
                // Name holds fractional millimetres such as "3.5", so it is read as a double.
                double dashLength;
                double gapLength;
                // A failed parse leaves 0, so the dialog then opens with zero values.
                double.TryParse(lst.SubItems[1].Name, out dashLength);
                double.TryParse(lst.SubItems[2].Name, out gapLength);
                SegmentDistanceDialog sh = new SegmentDistanceDialog();
                // Rows hold millimetres while the dialog and the array use the stored unit, hence
                // the division by 1000.
                sh.LineLength = dashLength / 1000d;
                sh.LineDistance = (gapLength) / 1000d;
                if (sh.ShowDialog(this) == DialogResult.OK)
                {
                    m_lineData.UserFixedLinePattern[this.listViewSegments.CheckedItems[0].Index * 2] = sh.LineLength;
                    m_lineData.UserFixedLinePattern[this.listViewSegments.CheckedItems[0].Index * 2 + 1] = sh.LineDistance;
                    this.generatePreviewFix();
                }
            }
            else
            {
                // Stretching rows hold integer text, read from Text rather than Name.
                int.TryParse(lst.SubItems[1].Text, out int dashLength);
                int.TryParse(lst.SubItems[2].Text, out int gapLength);
                SegmentDialog sh = new SegmentDialog();
                sh.LineLength = dashLength;
                sh.LineDistance = gapLength;
                sh.Text = this.listViewSegments.CheckedItems[0].Text;
                if (sh.ShowDialog(this) == DialogResult.OK)
                {
                    m_lineData.UserLinePattern[this.listViewSegments.CheckedItems[0].Index * 2] = sh.LineLength;
                    m_lineData.UserLinePattern[this.listViewSegments.CheckedItems[0].Index * 2 + 1] = sh.LineDistance;
                    this.generateBMPPreview();
                }
            }
        }
        /// <summary>
        /// Removes every checked row, then rebuilds the array of the current kind from the rows
        /// that remain, so row order sets the new pattern order.
        /// </summary>
        private void btnDeleteSegment_Click(object sender, EventArgs e)
        {
            if (this.listViewSegments.CheckedItems.Count == 0)
                return;

            // The first checked row is removed until none remain, because CheckedItems shrinks
            // with each removal.
            while (this.listViewSegments.CheckedItems.Count > 0)
            {
                this.listViewSegments.Items.Remove(this.listViewSegments.CheckedItems[0]);
            }
            if (this.chkFixedSementLength.Checked)
            {
                double[] dblPattern = this.m_lineData.UserFixedLinePattern;
                // Sized to two slots per remaining row before refilling; three rows with one
                // deleted leave 4 slots.
                Array.Resize(ref dblPattern, this.listViewSegments.Items.Count * 2);
                int i = 0;
                foreach (ListViewItem lst in this.listViewSegments.Items)
                {
                    // Name holds millimetres, so dividing by 1000 restores the stored value.
                    dblPattern[i++] = (double.Parse(lst.SubItems[1].Name) / 1000d);
                    dblPattern[i++] = (double.Parse(lst.SubItems[2].Name) / 1000d);
                }
                m_lineData.UserFixedLinePattern = dblPattern;
                this.generatePreviewFix();
            }
            else
            {
                float[] pattern = this.m_lineData.UserLinePattern;
                Array.Resize(ref pattern, this.listViewSegments.Items.Count * 2);
                int i = 0;
                foreach (ListViewItem lst in this.listViewSegments.Items)
                {
                    pattern[i++] = (int.Parse(lst.SubItems[1].Text));
                    pattern[i++] = (int.Parse(lst.SubItems[2].Text));
                }
                m_lineData.UserLinePattern = pattern;
                this.generateBMPPreview();
            }
        }

        /// <summary>
        /// Edit and delete are enabled exactly while at least one row is checked.
        /// </summary>
        private void listViewSegments_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            this.btnDeleteSegment.Enabled = this.listViewSegments.CheckedItems.Count > 0;
            this.btnEditSegment.Enabled = this.listViewSegments.CheckedItems.Count > 0;
        }
        #endregion
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components is disposed only on an explicit Dispose call, not when disposing is
            // false.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(UserPenTypeDialog));
            this.grpSegments = new System.Windows.Forms.GroupBox();
            this.chkFixedSementLength = new System.Windows.Forms.CheckBox();
            this.lblName = new System.Windows.Forms.Label();
            this.txtName = new System.Windows.Forms.TextBox();
            this.btnDeleteSegment = new System.Windows.Forms.Button();
            this.btnEditSegment = new System.Windows.Forms.Button();
            this.btnNewSegment = new System.Windows.Forms.Button();
            this.listViewSegments = new System.Windows.Forms.ListView();
            this.columnDesc = new System.Windows.Forms.ColumnHeader();
            this.clmHeaderLength = new System.Windows.Forms.ColumnHeader();
            this.cmlHeaderDisrtance = new System.Windows.Forms.ColumnHeader();
            this.lblLayout = new System.Windows.Forms.Label();
            this.sketchSegment = new Brivelin.CyGUI.Sketches.SketchDynamic();
            this.groupPreview = new System.Windows.Forms.GroupBox();
            this.lblLinePreview = new System.Windows.Forms.Label();
            this.pblinePreview = new System.Windows.Forms.PictureBox();
            this.grpSegments.SuspendLayout();
            this.groupPreview.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pblinePreview)).BeginInit();
            this.SuspendLayout();
            // 
            // grpSegments
            // 
            this.grpSegments.Controls.Add(this.chkFixedSementLength);
            this.grpSegments.Controls.Add(this.lblName);
            this.grpSegments.Controls.Add(this.txtName);
            this.grpSegments.Controls.Add(this.btnDeleteSegment);
            this.grpSegments.Controls.Add(this.btnEditSegment);
            this.grpSegments.Controls.Add(this.btnNewSegment);
            this.grpSegments.Controls.Add(this.listViewSegments);
            resources.ApplyResources(this.grpSegments, "grpSegments");
            this.grpSegments.Name = "grpSegments";
            this.grpSegments.TabStop = false;
            // 
            // chkFixedSementLength
            // 
            resources.ApplyResources(this.chkFixedSementLength, "chkFixedSementLength");
            this.chkFixedSementLength.Name = "chkFixedSementLength";
            this.chkFixedSementLength.UseVisualStyleBackColor = true;
            // 
            // lblName
            // 
            resources.ApplyResources(this.lblName, "lblName");
            this.lblName.Name = "lblName";
            // 
            // txtName
            // 
            resources.ApplyResources(this.txtName, "txtName");
            this.txtName.Name = "txtName";
            // 
            // btnDeleteSegment
            // 
            resources.ApplyResources(this.btnDeleteSegment, "btnDeleteSegment");
            this.btnDeleteSegment.Name = "btnDeleteSegment";
            this.btnDeleteSegment.UseVisualStyleBackColor = true;
            this.btnDeleteSegment.Click += new System.EventHandler(this.btnDeleteSegment_Click);
            // 
            // btnEditSegment
            // 
            resources.ApplyResources(this.btnEditSegment, "btnEditSegment");
            this.btnEditSegment.Name = "btnEditSegment";
            this.btnEditSegment.UseVisualStyleBackColor = true;
            this.btnEditSegment.Click += new System.EventHandler(this.btnEditSegment_Click);
            // 
            // btnNewSegment
            // 
            resources.ApplyResources(this.btnNewSegment, "btnNewSegment");
            this.btnNewSegment.Name = "btnNewSegment";
            this.btnNewSegment.UseVisualStyleBackColor = true;
            this.btnNewSegment.Click += new System.EventHandler(this.btnNewSegment_Click);
            // 
            // listViewSegments
            // 
            this.listViewSegments.CheckBoxes = true;
            this.listViewSegments.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnDesc,
            this.clmHeaderLength,
            this.cmlHeaderDisrtance});
            this.listViewSegments.GridLines = true;
            this.listViewSegments.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listViewSegments.LabelEdit = true;
            resources.ApplyResources(this.listViewSegments, "listViewSegments");
            this.listViewSegments.MultiSelect = false;
            this.listViewSegments.Name = "listViewSegments";
            this.listViewSegments.UseCompatibleStateImageBehavior = false;
            this.listViewSegments.View = System.Windows.Forms.View.Details;
            this.listViewSegments.BeforeLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.listViewSegments_BeforeLabelEdit);
            this.listViewSegments.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.listViewSegments_ItemChecked);
            // 
            // columnDesc
            // 
            resources.ApplyResources(this.columnDesc, "columnDesc");
            // 
            // clmHeaderLength
            // 
            resources.ApplyResources(this.clmHeaderLength, "clmHeaderLength");
            // 
            // cmlHeaderDisrtance
            // 
            resources.ApplyResources(this.cmlHeaderDisrtance, "cmlHeaderDisrtance");
            // 
            // lblLayout
            // 
            resources.ApplyResources(this.lblLayout, "lblLayout");
            this.lblLayout.Name = "lblLayout";
            // 
            // sketchSegment
            // 
            resources.ApplyResources(this.sketchSegment, "sketchSegment");
            this.sketchSegment.BackColor = System.Drawing.Color.White;
            this.sketchSegment.DecimalPlaces = 4;
            this.sketchSegment.Name = "sketchSegment";
            this.sketchSegment.VirtualSize = new System.Drawing.Size(328, 30);
            // 
            // groupPreview
            // 
            this.groupPreview.Controls.Add(this.lblLinePreview);
            this.groupPreview.Controls.Add(this.lblLayout);
            this.groupPreview.Controls.Add(this.sketchSegment);
            this.groupPreview.Controls.Add(this.pblinePreview);
            resources.ApplyResources(this.groupPreview, "groupPreview");
            this.groupPreview.Name = "groupPreview";
            this.groupPreview.TabStop = false;
            // 
            // lblLinePreview
            // 
            resources.ApplyResources(this.lblLinePreview, "lblLinePreview");
            this.lblLinePreview.Name = "lblLinePreview";
            // 
            // pblinePreview
            // 
            resources.ApplyResources(this.pblinePreview, "pblinePreview");
            this.pblinePreview.Name = "pblinePreview";
            this.pblinePreview.TabStop = false;
            // 
            // UserPenTypeDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grpSegments);
            this.Controls.Add(this.groupPreview);
            this.Name = "UserPenTypeDialog";
            this.FinishingDialog += new Brivelin.CyGUI.Base.CyFinishDialogEventHandler(this.UserPenTypeDialog_FinishingDialog);
            this.Controls.SetChildIndex(this.groupPreview, 0);
            this.Controls.SetChildIndex(this.grpSegments, 0);
            this.grpSegments.ResumeLayout(false);
            this.grpSegments.PerformLayout();
            this.groupPreview.ResumeLayout(false);
            this.groupPreview.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pblinePreview)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
       
    }
}
