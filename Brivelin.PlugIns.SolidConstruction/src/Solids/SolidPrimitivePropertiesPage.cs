/*
 * Dialog page that edits one node of a solid's CSG tree: its name, its transformation and, when
 * the node is a CsgNodeSolid, its three sizes. OnInitDialogPage checks that the page has
 * SolidProperties data and a tree node before the base runs. UpdateDialogData then moves values
 * between those and the controls in either direction. The bounds and transform selectors reach the
 * base class through the overridden properties.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Brivelin.CyGUI.Base;
using Brivelin.CyAEC.Elements.SolidConstruction;
using Brivelin.CySolid.Csg;

namespace Brivelin.PlugIns.SolidConstruction.Solids
{
    /// <summary>
    /// Dialog page for one node of the CSG tree: its name and, for primitives, width, depth and height;
    /// the pages of the single primitives derive from it.
    /// </summary>
    public class SolidPrimitivePropertiesPage : CsgNodeDialogPage
    {
        private TextBox txtName;
        private NumericUpDown numWidth;
        private NumericUpDown numDepth;
        private NumericUpDown numHeight;
        private CyGUI.Controls.BoundsSelector boundsSelector;
        private CyGUI.Controls.TransformSelector transformSelector;

        /// <summary>
        /// Initializes a new instance of the <see cref="SolidPrimitivePropertiesPage"/> class.
        /// </summary>
        /// <param name="preInitialize">if set to <c>true</c>, the controls are built when the page is shown.</param>
        public SolidPrimitivePropertiesPage(bool preInitialize)
        {
            // Pre-initialized pages only record the 320 by 200 size now and build their controls
            // in PostInitialize.
            if (preInitialize)
            {
                base.preInitialized = true;
                base.preInitSize = new Size(320, 200);
            }
            else InitializeComponent();
        }

        public override void PostInitialize()
        {
            base.PostInitialize();
            this.InitializeComponent();
        }

        /// <summary>
        /// Both checks throw before base.OnInitDialogPage runs, so the base never starts with a
        /// page that lacks its data or its node.
        /// </summary>
        protected override void OnInitDialogPage(object sender, CyInitDialogEventArgs e)
        {
            this.solidProps = this.Data as SolidProperties;
            if (this.solidProps == null) throw new Brivelin.CyUtil.BaseInvalidOperationException("This page is intended for 'SolidProperties' only!");
            if (this.treeNode == null) throw new Brivelin.CyUtil.BaseInvalidOperationException("This page needs a tree-node-reference!");
            base.OnInitDialogPage(sender, e);
        }

        /// <summary>
        /// Shows the node's values, or takes the page's values into the node.
        /// </summary>
        protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
        {
            // Setting the numeric values raises their ValueChanged handlers; a nested call made
            // while this flag is set returns None instead of reading or writing half-updated
            // values.
            if (this.updatingDialogData) return UpdateDialogDataResult.None;
            if (this.solidProps == null || this.treeNode == null) return UpdateDialogDataResult.Error;
            // Null for nodes that are not CsgNodeSolid; those get disabled size editors, and their
            // sizes are neither shown nor written.
            CsgNodeSolid solid = this.treeNode as CsgNodeSolid;
            this.updatingDialogData = true;
            try
            {
                if (!updateDialogData)
                {
                    this.txtName.Text = this.treeNode.Name;
                    this.numWidth.Enabled = this.numDepth.Enabled = this.numHeight.Enabled = solid != null;
                    if (solid != null)
                    {
                        // NumericUpDown.Value throws ArgumentOutOfRangeException outside 0 to
                        // 100000, so a node size beyond that range stops the fill.
                        this.numWidth.Value = (decimal)solid.SolidWidth;
                        this.numDepth.Value = (decimal)solid.SolidDepth;
                        this.numHeight.Value = (decimal)solid.SolidHeight;
                    }
                    this.transformSelector.TransformationMatrix = this.treeNode.Transformation;
                    return UpdateDialogDataResult.DataGiven;
                }
                this.treeNode.Name = this.txtName.Text;
                // The page's tree entry takes the new name too, so the dialog's page list matches
                // the node.
                base.PageNode.Text = this.txtName.Text;
                if (solid != null)
                {
                    solid.SolidWidth = (double)this.numWidth.Value;
                    solid.SolidDepth = (double)this.numDepth.Value;
                    solid.SolidHeight = (double)this.numHeight.Value;
                }
                // The node keeps its own Transformation object and takes the selector's values
                // through CopyValuesFrom.
                this.treeNode.Transformation.CopyValuesFrom(this.transformSelector.TransformationMatrix);
                return UpdateDialogDataResult.Updated;
            }
            finally
            {
                // Cleared in finally, so an exception while reading or writing does not leave the
                // page ignoring all later updates.
                this.updatingDialogData = false;
            }
        }

        protected override CyGUI.Controls.BoundsSelector BoundsSelector
        {
            get { return this.boundsSelector; }
        }

        protected override CyGUI.Controls.TransformSelector TransformSelector
        {
            get { return this.transformSelector; }
        }

        private void InitializeComponent()
        {
            this.txtName = new TextBox();
            this.numWidth = CreateSizeEditor();
            this.numDepth = CreateSizeEditor();
            this.numHeight = CreateSizeEditor();
            this.boundsSelector = new CyGUI.Controls.BoundsSelector();
            this.transformSelector = new CyGUI.Controls.TransformSelector();
            TableLayoutPanel table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2 };
            AddRow(table, ResourceHelper.GetString("strName"), this.txtName);
            AddRow(table, ResourceHelper.GetString("strWidth"), this.numWidth);
            AddRow(table, ResourceHelper.GetString("strDepth"), this.numDepth);
            AddRow(table, ResourceHelper.GetString("strHeight"), this.numHeight);
            AddRow(table, ResourceHelper.GetString("strBounds"), this.boundsSelector);
            AddRow(table, ResourceHelper.GetString("strTransformation"), this.transformSelector);
            this.numWidth.ValueChanged += OnVisualParamChanged;
            this.numDepth.ValueChanged += OnVisualParamChanged;
            this.numHeight.ValueChanged += OnVisualParamChanged;
            this.boundsSelector.BoundsChanged += OnBoundsChanged;
            this.Controls.Add(table);
            this.Size = new Size(320, 200);
        }

        /// <summary>
        /// Size editors use three decimals, a range of 0 to 100000 and a step of 0.1; a value of
        /// 2.75 shows as 2.750.
        /// </summary>
        private static NumericUpDown CreateSizeEditor()
        {
            return new NumericUpDown { DecimalPlaces = 3, Minimum = 0, Maximum = 100000, Increment = 0.1m };
        }

        /// <summary>
        /// The table has two columns, so each call fills one row: the label in the first cell and
        /// the filled control in the second.
        /// </summary>
        private static void AddRow(TableLayoutPanel table, string caption, Control control)
        {
            control.Dock = DockStyle.Fill;
            table.Controls.Add(new Label { Text = caption, AutoSize = true, Anchor = AnchorStyles.Left });
            table.Controls.Add(control);
        }
    }
}
