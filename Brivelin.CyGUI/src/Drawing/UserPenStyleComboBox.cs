using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;

using Brivelin.CyGUI.Base;
using System.Drawing.Drawing2D;
using System.Windows.Forms.Design;
using System.ComponentModel;

namespace Brivelin.CyGUI.Drawing
{
    /// <summary>
    /// A drop down combo box that lists all permitted pen styles as well as LineData objects (if provided through LineProperties.UserLines).
    /// </summary>
    [ToolboxItem(true)]
    public class UserPenStyleComboBox : ComboBox, ISupportInitialize
    {
        /// <summary>
        /// Determines whether fixed length LineData objects are allowed or only stretching line samples are allowed. LineDatas that were MarkedAsDefault aren't affected by this setting
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Layout")]
        [System.ComponentModel.DefaultValue(false)]
        [System.ComponentModel.Description("Determines if V2Dobject based patterns are allowed or not.")]
        public bool AllowFixedLength { get; set; }
        /// <summary>
        /// Creates a new UserPenStyle combobox; the entries are added in EndInit
        /// </summary>
        public UserPenStyleComboBox() : base()
        {
            // InitializeComponent runs first. The two settings after it allow only listed entries
            // to be chosen and hand all item painting to OnDrawItem.
            InitializeComponent();          
            this.DropDownStyle = ComboBoxStyle.DropDownList;
            this.DrawMode = DrawMode.OwnerDrawVariable;
        }
        #region ISupportInitialize Members

        /// <summary>
        /// Does nothing. Must be called before EndInit
        /// </summary>
        public void BeginInit()
        {
            
        }
        /// <summary>
        /// Populates the combobox. Must be called after BeginInit
        /// </summary>
        public void EndInit()
        {
            // PopulateList reads Parent and Parent.Parent to size the drop-down, so EndInit has to
            // run once the combo sits in a parent. AllowFixedLength must be set before this call,
            // since it filters the entries.
            PopulateList();
        }
        private void PopulateList()
        {
            // Clearing first lets EndInit run again without duplicating entries.
            this.Items.Clear();
            Array properties = Enum.GetValues(typeof(PenStyle));
            foreach (object o in properties)
            {
                this.Items.Add(o);
            }
            // PenStyle values always come first, so indices below DefaultPenStylesCount hold
            // PenStyle values and any higher index holds a LineData.
            DefaultPenStylesCount = properties.Length;
            if (LineProperties.UserLines != null)
            {
                foreach (LineData ld in LineProperties.UserLines)
                {
                    // Fixed-length user lines are listed only when AllowFixedLength is true;
                    // stretching lines are always listed.
                    if (!ld.FixedLength || this.AllowFixedLength) this.Items.Add(ld);
                }
            }
            //Dropdownliste anpassen
            int fHeight = (this.Parent.Parent != null ? this.Parent.Parent.Height : this.Parent.Height) - this.Location.Y - this.Height;
            // Inside a grandparent, the parent's own offset is subtracted too, leaving the space
            // from the combo's bottom edge to the grandparent's bottom.
            fHeight -= this.Parent.Parent != null ? this.Parent.Location.Y : 0;
            int iHeight = this.ItemHeight * this.Items.Count;
            // The list is as tall as its items but no taller than that space: 12 items of 16 px
            // give 192, and with 150 px free the height becomes 150.
            // With no space left below, the list takes the full height of its items.
            this.DropDownHeight = (iHeight < fHeight || fHeight < 1) ? iHeight : fHeight;          
        }
        /// <summary>
        /// Returns the number of default pen styles
        /// </summary>
        public int DefaultPenStylesCount { get; private set; }
        #endregion
        
        /// <summary>
        /// returns/sets selected penstyle
        /// </summary>
        /// <remarks>When setting the SelectedPenStyle, you can use any PenStyle or LineData enumerator </remarks>
        [System.ComponentModel.Description("Retrieves the currently selected PenStyle.")]
        [System.ComponentModel.DefaultValue(typeof(PenStyle), "Solid")]
        [System.ComponentModel.Browsable(false)]
        public object SelectedPenStyle
        {
            get 
            {
                // Never returns null; with nothing selected the result is PenStyle.Solid.
                if(this.SelectedItem == null)
                    return PenStyle.Solid;
                else
                    return this.SelectedItem;
            }
            set
            {
                if (value is PenStyle)
                {
                    // ComboBox finds the value among Items by Equals, so a boxed PenStyle selects
                    // its listed entry.
                    if (this.SelectedItem == null || this.SelectedItem != value)
                        this.SelectedItem = value;
                }
                else
                {
                    // LineData values are matched by LineGuid rather than by reference, so a copy
                    // of a listed line selects that entry. A LineData with no matching entry, or a
                    // value of any other type, leaves the selection unchanged.
                    foreach (object o in this.Items)
                    {
                        LineData ld = o as LineData;
                        if (ld != null && value is LineData)
                        {
                            LineData ld2 = (LineData)value;
                            if (ld.FixedLength && ld2.FixedLength)
                            {
                                try
                                {
                                    if(ld.LineGuid == ld2.LineGuid)
                                    {
                                        this.SelectedItem = o;
                                        return;
                                    }
                                }
                                catch { }
                            }
                            if (ld.LineGuid == ((LineData)value).LineGuid)
                            {
                                this.SelectedItem = o;
                                return;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Items collection, hidden from designer serialization
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new ObjectCollection Items
        {
            // Hidden from serialization because the entries are filled at runtime by PopulateList.
            get
            {
                return base.Items;
            }
        }
        

        /// <summary>
        /// overridden method to paint the dashes
        /// </summary>
        /// <param name="e">the draw item event data</param>
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            // Index is -1 when there is no item to paint, and then only the base drawing happens.
            if (e.Index > -1)
            {
                if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
                { e.Graphics.FillRectangle(Brushes.LightSteelBlue, e.Bounds); }
                else
                {
                    e.Graphics.FillRectangle(System.Drawing.Brushes.White, e.Bounds);
                }
                // Every sample uses the same thin black solid pen; only its dash settings differ
                // per entry.
                LineProperties lineProps = new LineProperties();
                lineProps.LineColor = System.Drawing.Color.Black;
                lineProps.LineStyle = LineStyle.Solid;
                lineProps.Width = 0.5f;
                using (Pen pen = lineProps.CreatePen(e.Graphics))
                {
                    if (this.Items[e.Index] is LineData)
                    {
                        // User lines draw with UserLinePattern as the pen's dash pattern, while
                        // built-in styles go through SetPenStyle.
                        pen.DashPattern = ((LineData)this.Items[e.Index]).UserLinePattern;
                    }
                    else
                    {
                        lineProps.PenStyle = (PenStyle)this.Items[e.Index];
                        lineProps.SetPenStyle(pen);
                    }
                    if (pen != null)
                    {
                        // The sample runs across the full width at the vertical middle: bounds at
                        // top 20 with height 15 draw at y = 20 + 7 = 27.
                        e.Graphics.DrawLine(pen, e.Bounds.Left, e.Bounds.Top + (int)(0.5 * e.Bounds.Height), e.Bounds.Right,
                                                e.Bounds.Top + (int)(0.5 * e.Bounds.Height));
                    }
                }
            }
            // Base raises DrawItem after the sample is drawn, so handlers paint on top of it.
            base.OnDrawItem(e);
        }

        #region Component Designer generated code
        
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // UserPenStyleComboBox
            // 
            this.DropDownHeight = 400;
            this.IntegralHeight = false;
            this.ResumeLayout(false);

        }
        #endregion
    }
}
