using System;
using System.Windows.Forms;
using Brivelin.CyGUI.Base;
using Brivelin.CyAEC.Elements.SolidConstruction;
using Brivelin.CyMath;
using Brivelin.CySolid.Csg;

namespace Brivelin.PlugIns.SolidConstruction.Solids
{
    /// <summary>
    /// The base class to all Solid dialog pages with nodes instead of SolidPart.
    /// </summary>
    public class CsgNodeDialogPage : CyUserDialogPage
    {
        /// <summary>
        /// The connected solid properties.
        /// </summary>
        protected SolidProperties solidProps;

        /// <summary>
        /// The node displayed on this tree-node.
        /// </summary>
        protected CsgTreeNode treeNode;

        /// <summary>
        /// Called when the page is activated.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="psea">A <see cref="CyPageSelectionEventArgs"/> the event's parameter list.</param>
        public override void OnPageActivated(CyDialogPageContainer sender, CyPageSelectionEventArgs psea)
        {
            base.OnPageActivated(sender, psea);
            if (this.solidProps != null)
            {
                // Activating a page selects its node in the properties, and a TreeStructure change
                // is raised so listeners can follow.
                this.solidProps.SelectedNode = this.treeNode;
                CyDialogChangeEventArgs de = new CyDialogChangeEventArgs(DialogChangeReason.TreeStructure, psea);
                de.Data = this.treeNode;
                OnDialogPageChanged(this, de);
            }
        }

        /// <summary>
        /// Generates the handles for the <see cref="CyDialogPage.DialogPageChanged"/> event.
        /// </summary>
        /// <param name="sender">The event's source.</param>
        /// <param name="e">The event's parameter list.</param>
        protected override void OnDialogPageChanged(object sender, EventArgs e)
        {
            base.OnDialogPageChanged(sender, e);
            // Does nothing while the page writes its own fields, or while it has no data.
            if (this.updatingDialogData || this.solidProps == null || this.treeNode == null) return;
            CyGUI.Controls.BoundsSelector boundsSelector = this.BoundsSelector;
            if (boundsSelector == null) return;
            // Bounds exist only after a preview is built, so a missing SolidInfo triggers creation
            // of the preview first.
            if (this.treeNode.SolidInfo == null) this.solidProps.CreatePreviewObject();
            boundsSelector.Boundaries = this.treeNode.SolidInfo.Bounds;
        }

        /// <summary>
        /// Gets or sets the tree-node represented by this page.
        /// </summary>
        public virtual CsgTreeNode TreeNode
        {
            get
            {
                return this.treeNode;
            }
            set
            {
                this.treeNode = value;
                // The page title falls back to the node name for pages that are still
                // pre-initialised.
                if (this.treeNode != null) preInitText = this.treeNode.Name;
            }
        }

        /// <summary>
        /// Gets the Bounds Selector.
        /// </summary>
        protected virtual CyGUI.Controls.BoundsSelector BoundsSelector
        {
            // Pages without bounds or transform selectors return null, and the bounds handling
            // then exits early.
            get { return null; }
        }

        /// <summary>
        /// Gets the Transform Selector
        /// </summary>
        protected virtual CyGUI.Controls.TransformSelector TransformSelector
        {
            get { return null; }
        }

        /// <summary>
        /// Updates the material ComboBoxes on all relevant CsgNodePages.
        /// </summary>
        public virtual void UpdateMaterialCombos() { }

        protected void OnBoundsChanged(object sender, EventArgs e)
        {
            if (this.solidProps == null || this.updatingDialogData) return;
            CyGUI.Controls.BoundsSelector bounds = sender as CyGUI.Controls.BoundsSelector;
            CyGUI.Controls.TransformSelector trans = this.TransformSelector;
            if (bounds == null || trans == null) return;

            if (this.treeNode == null ||
                this.treeNode.SolidInfo == null ||
                this.treeNode.SolidInfo.Bounds == null)
                return;

            Vector3 oldMin = this.treeNode.SolidInfo.Bounds.BoxMin;
            Vector3 oldMax = this.treeNode.SolidInfo.Bounds.BoxMax;
            Vector3 newMin = bounds.Boundaries.BoxMin;
            Vector3 newMax = bounds.Boundaries.BoxMax;

            if (oldMin.NearEqual(newMin) && oldMax.NearEqual(newMax))
                return;

            Vector3 oldScale = new Vector3();
            Vector3 oldTranslation = new Vector3();
            Vector3 oldRotation = new Vector3();
            Vector3 oldFullRotation = new Vector3();
            // The current matrix is decomposed so its scale and rotation can be kept while the
            // size and centre are replaced.
            Matrix4.Decompose(trans.Transformation.Matrix, oldScale, oldTranslation, oldRotation, oldFullRotation);

            // The new translation is the centre of the new box; for example, a box from 0 to 4
            // along X gives 2.
            double xMove = (newMin.x + newMax.x) * 0.5;
            double yMove = (newMin.y + newMax.y) * 0.5;
            double zMove = (newMin.z + newMax.z) * 0.5;

            // Scale factors multiply the existing scale; zero-sized old bounds divide by zero.
            double xScale = bounds.Boundaries.BoxWidth / this.treeNode.SolidInfo.Bounds.BoxWidth;
            double yScale = bounds.Boundaries.BoxDepth / this.treeNode.SolidInfo.Bounds.BoxDepth;
            double zScale = bounds.Boundaries.BoxHeight / this.treeNode.SolidInfo.Bounds.BoxHeight;

            // The transformation is rebuilt in scale, rotate, move order, so the translation is
            // not scaled or rotated.
            trans.Transformation.Reset();
            trans.Transformation.Scale(oldScale.x * xScale, oldScale.y * yScale, oldScale.z * zScale);
            trans.Transformation.Rotate(oldRotation);
            trans.Transformation.Move(xMove, yMove, zMove);
            trans.InvokeTransformationChange();
        }

        protected void OnMaterialIndexChanged(object sender, EventArgs e)
        {
            if (this.solidProps == null || this.updatingDialogData) return;
            // A single material is handled as a material change; otherwise the index change is
            // treated as a visual parameter change.
            if (this.solidProps.Materials.Count == 1)
                OnMaterialChanged(sender, e);
            else
                OnVisualParamChanged(sender, e);
        }
    }
}
