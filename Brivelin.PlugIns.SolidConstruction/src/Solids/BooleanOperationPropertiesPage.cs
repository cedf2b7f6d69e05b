/*
 * Edits a CSG node that combines other solids, with its name, Boolean operation and
 * transformation. The constructor either builds the controls at once or, in pre-initialize mode,
 * only reads the page size and title from resources and leaves control creation to PostInitialize.
 * Before OnInitDialogPage runs, the TreeNode setter must have received a CsgNodeOperation and Data
 * must be a SolidProperties. UpdateDialogData then moves values between that node and the controls
 * in either direction. The bounds selector's Apply button turns an edited bounding box into scale
 * and move steps on the transform selector.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Brivelin.CyMath;
using Brivelin.CyAEC.Elements.SolidConstruction;
using Brivelin.CySolid.Csg;
using Brivelin.CyGUI.Base;
using Brivelin.CySolid.External;

namespace Brivelin.PlugIns.SolidConstruction.Solids
{
    public class BooleanOperationPropertiesPage : CsgNodeDialogPage
    {
        public BooleanOperationPropertiesPage()
            : this(false)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BooleanOperationPropertiesPage"/> class.
        /// </summary>
        /// <param name="preInitialize">if set to <c>true</c>, initializations related to the applicationm are deferred.</param>
        public BooleanOperationPropertiesPage(bool preInitialize)
        {
            // In pre-initialize mode no controls exist yet, so only the size and text from the
            // resources are handed to the base class; PostInitialize builds the controls later.
            if (preInitialize)
            {
                base.preInitialized = true;
                System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BooleanOperationPropertiesPage));
                base.preInitSize = ((Size)(resources.GetObject("$this.Size")));
                base.preInitText = resources.GetString("$this.Text");
            }
            else InitializeComponent();
        }

        /// <summary>
        /// Initializes the component at application time after the application has been iniialized.
        /// </summary>
        public override void PostInitialize()
        {
            // The base post-initialization runs before the controls are created here.
            base.PostInitialize();
            this.InitializeComponent();
        }

        /// <summary>
        /// Generates the handles for the <see cref="CyDialogPage.InitDialogPage"/> event.
        /// </summary>
        /// <param name="sender">The event's source.</param>
        /// <param name="e">The event's parameter list.</param>
        protected override void OnInitDialogPage(object sender, CyInitDialogEventArgs e)
        {
            // The page needs both the properties from Data and a node already set through
            // TreeNode. If either is missing it throws before base initialization runs.
            this.solidProps = this.Data as SolidProperties;
            if (this.solidProps == null) throw new Brivelin.CyUtil.BaseInvalidOperationException("This page is intended for 'SolidConstructionProperties' only!");
            if (this.treeNode == null) throw new Brivelin.CyUtil.BaseInvalidOperationException("This page needs a tree-node-reference!");
            base.OnInitDialogPage(sender, e);
        }

		/// <summary>
		/// Updates the dialog's data-fields.
		/// </summary>
		/// <param name="updateDialogData">If <c>true</c> then update dialog controls.</param>
		/// <returns>An instance of the enum <see cref="CyUpdateDialogEventArgs.Result"/> that indicates which changes were made to the dialog data.</returns>
		/// <remarks>
		/// <para>Updates the value fields displayed in the user dialog page and takes the values being specified there.
		/// This method is used by Brivelin as helper-method or the class itself to display the current shown data in the page.</para>
		/// </remarks>
        protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
        {
            // Setting the controls below can raise change events back into this page. While this
            // flag is set, those handlers in the base class return early and do not write
            // half-updated values back.
            if (this.updatingDialogData) return UpdateDialogDataResult.None;
            CsgNodeOperation node = this.treeNode as CsgNodeOperation;
            if (this.solidProps == null || node == null) return UpdateDialogDataResult.Error;
            this.updatingDialogData = true;
            try
            {
                // With false, the controls are loaded from the node and DataGiven is returned.
                // With true, the controls are written into the node and Updated is returned. Error
                // comes back when the properties are missing or the node is not a
                // CsgNodeOperation.
                if (!updateDialogData)
                {
                    this.txtName.Text = node.Name;
                    // The combo's item positions stand directly for BooleanOperation values, so
                    // item order and enum order must match.
                    this.cboOperation.SelectedIndex = (int)node.Operation;
                    this.transformSelector.TransformationMatrix = node.Transformation;
                    return UpdateDialogDataResult.DataGiven;
                }
                node.Name = this.txtName.Text;
                base.PageNode.Text = this.txtName.Text;
                node.Operation = (BooleanOperation)this.cboOperation.SelectedIndex;
                // If the node holds a name other than the one just typed, the text box and the
                // tree label are reset to the node's value.
                if (!string.Equals(node.Name, this.txtName.Text))
                {
                    this.txtName.Text = node.Name;
                    base.PageNode.Text = node.Name;
                }
                // The node's Transformation reference is kept; the selector's matrix is handed to
                // its CopyValuesFrom.
                node.Transformation.CopyValuesFrom(this.transformSelector.TransformationMatrix);
                return UpdateDialogDataResult.Updated;
            }
            finally
            {
                // The guard is cleared even when an assignment throws, so later updates are not
                // blocked for good.
                this.updatingDialogData = false;
            }
        }

        /// <summary>
        /// Gets the tree-node represented by this page.
        /// </summary>
        public override CsgTreeNode TreeNode
        {
            get
            {
                return base.treeNode;
            }
            set
            {
                // The base setter stores the node and uses its name as the page title; this
                // override then insists on an operation node.
                base.TreeNode = value;
                CsgNodeOperation node = this.treeNode as CsgNodeOperation;
                if (node == null) throw new Brivelin.CyUtil.BaseInvalidOperationException("This page needs a node of type 'CsgNodeOperation'!");
                // The tree icon is chosen by operation. Any value other than these four leaves the
                // previous image in place.
                switch (node.Operation)
                {
                    case BooleanOperation.Merge:
                        base.TreeImage = ResourceHelper.GetBitmap("imgEditObjectsMerge");
                        break;
                    case BooleanOperation.Intersection:
                        base.TreeImage = ResourceHelper.GetBitmap("imgEditObjectsIntersection");
                        break;
                    case BooleanOperation.Union:
                        base.TreeImage = ResourceHelper.GetBitmap("imgEditObjectsUnion");
                        break;
                    case BooleanOperation.Difference:
                        base.TreeImage = ResourceHelper.GetBitmap("imgEditObjectsDifference");
                        break;
                }
                base.ListImage = null;
            }
        }

        /// <summary>
        /// Gets the Bounds Selector.
        /// </summary>
        protected override CyGUI.Controls.BoundsSelector BoundsSelector
        {
            // Returning the real control lets the base class fill it with the node's bounds when
            // the page changes.
            get { return this.boundsSelector; }
        }

        /// <summary>
        /// Gets the Transform Selector
        /// </summary>
        protected override CyGUI.Controls.TransformSelector TransformSelector
        {
            get { return this.transformSelector; }
        }

        private void boundsSelector_ClickApply(object sender, EventArgs e)
        {
            // Nothing happens without current solid bounds to compare against.
            if (this.treeNode == null || this.treeNode.SolidInfo == null || this.treeNode.SolidInfo.Bounds == null) return;
            // Each scale factor is the new extent divided by the current one. For example, a width
            // of 2 edited to 4 gives xScale 2.
            double xScale = this.boundsSelector.Boundaries.BoxWidth / this.treeNode.SolidInfo.Bounds.BoxWidth;
            double yScale = this.boundsSelector.Boundaries.BoxDepth / this.treeNode.SolidInfo.Bounds.BoxDepth;
            double zScale = this.boundsSelector.Boundaries.BoxHeight / this.treeNode.SolidInfo.Bounds.BoxHeight;

            Vector3 oldCenter = this.treeNode.SolidInfo.Bounds.SphereCenter;
            Vector3 newCenter = this.boundsSelector.Boundaries.SphereCenter;
            // When the center and all three factors match within tolerance, the transformation is
            // left untouched.
            if (oldCenter.NearEqual(newCenter) && Brivelin.CyMath.Util.NearEqual(xScale, 1) && Brivelin.CyMath.Util.NearEqual(yScale, 1) && Brivelin.CyMath.Util.NearEqual(zScale, 1))
                return;
            // Steps 1 to 3 scale about the old center, and step 4 moves by the change of center.
            // Example: old center (1,0,0) and new center (3,0,0) leave the old center at (1,0,0)
            // after scaling, then shift it to (3,0,0).
            this.transformSelector.Transformation.Move(-this.treeNode.SolidInfo.Bounds.SphereCenter);
            this.transformSelector.Transformation.Scale(xScale, yScale, zScale);
            this.transformSelector.Transformation.Move(this.treeNode.SolidInfo.Bounds.SphereCenter);
            this.transformSelector.Transformation.Move(this.boundsSelector.Boundaries.SphereCenter - this.treeNode.SolidInfo.Bounds.SphereCenter);
            // Listeners of the selector are told that its transformation was changed in code.
            this.transformSelector.InvokeTransformationChange();
        }

        #region Vom Designer generierter Code

        #region Component Designer generated code
        /// <summary>
        /// Creates the controls used by this page.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BooleanOperationPropertiesPage));
            this.txtName = new System.Windows.Forms.TextBox();
            this.lblName = new System.Windows.Forms.Label();
            this.grpCommon = new System.Windows.Forms.GroupBox();
            this.lblOperation = new System.Windows.Forms.Label();
            this.cboOperation = new System.Windows.Forms.ComboBox();
            this.lblBounds = new System.Windows.Forms.Label();
            this.boundsSelector = new Brivelin.CyGUI.Controls.BoundsSelector();
            this.transformSelector = new Brivelin.CyGUI.Controls.TransformSelector();
            this.lblTransformation = new System.Windows.Forms.Label();
            this.grpCommon.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // txtName
            // 
            resources.ApplyResources(this.txtName, "txtName");
            this.txtName.Name = "txtName";
            // 
            // lblName
            // 
            resources.ApplyResources(this.lblName, "lblName");
            this.lblName.Name = "lblName";
            // 
            // grpCommon
            // 
            this.grpCommon.Controls.Add(this.lblOperation);
            this.grpCommon.Controls.Add(this.cboOperation);
            this.grpCommon.Controls.Add(this.lblBounds);
            this.grpCommon.Controls.Add(this.boundsSelector);
            this.grpCommon.Controls.Add(this.transformSelector);
            this.grpCommon.Controls.Add(this.lblTransformation);
            this.grpCommon.Controls.Add(this.txtName);
            this.grpCommon.Controls.Add(this.lblName);
            resources.ApplyResources(this.grpCommon, "grpCommon");
            this.grpCommon.Name = "grpCommon";
            this.grpCommon.TabStop = false;
            // 
            // lblOperation
            // 
            resources.ApplyResources(this.lblOperation, "lblOperation");
            this.lblOperation.Name = "lblOperation";
            // 
            // cboOperation
            // 
            this.cboOperation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboOperation.Items.AddRange(new object[] {
            resources.GetString("cboOperation.Items"),
            resources.GetString("cboOperation.Items1"),
            resources.GetString("cboOperation.Items2"),
            resources.GetString("cboOperation.Items3")});
            resources.ApplyResources(this.cboOperation, "cboOperation");
            this.cboOperation.Name = "cboOperation";
            // 
            // lblBounds
            // 
            resources.ApplyResources(this.lblBounds, "lblBounds");
            this.lblBounds.Name = "lblBounds";
            // 
            // boundsSelector
            // 
            resources.ApplyResources(this.boundsSelector, "boundsSelector");
            this.boundsSelector.Name = "boundsSelector";
            this.boundsSelector.SplitButton = false;
            this.boundsSelector.UseVisualStyleBackColor = true;
            this.boundsSelector.ClickApply += new System.EventHandler(this.boundsSelector_ClickApply);
            // 
            // transformSelector
            // 
            resources.ApplyResources(this.transformSelector, "transformSelector");
            this.transformSelector.Name = "transformSelector";
            this.transformSelector.SplitButton = false;
            this.transformSelector.UseVisualStyleBackColor = true;
            // 
            // lblTransformation
            // 
            resources.ApplyResources(this.lblTransformation, "lblTransformation");
            this.lblTransformation.Name = "lblTransformation";
            // 
            // BooleanOperationPropertiesPage
            // 
            this.Controls.Add(this.grpCommon);
            this.Name = "BooleanOperationPropertiesPage";
            resources.ApplyResources(this, "$this");
            this.grpCommon.ResumeLayout(false);
            this.grpCommon.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private System.Windows.Forms.TextBox txtName;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.GroupBox grpCommon;
        private CyGUI.Controls.TransformSelector transformSelector;
        private System.Windows.Forms.Label lblBounds;
        private CyGUI.Controls.BoundsSelector boundsSelector;
        private System.Windows.Forms.Label lblOperation;
        /// <summary>
        /// Four items are loaded from resources, one for each BooleanOperation handled in the
        /// TreeNode setter.
        /// </summary>
        private System.Windows.Forms.ComboBox cboOperation;
        private System.Windows.Forms.Label lblTransformation;
        #endregion
    }
}
