/*
 * Dialog page that edits the settings of one door leaf held in an AcpExtendedDoorData. The
 * constructor builds the controls. OnInitDialogPage then puts the data's frame material into a
 * one-entry list for the material selector and hands the data's texture transform to the transform
 * selector. UpdateDialogData moves values between the controls and the data in either direction.
 * It ends by calling UpdateFrameControls, which relabels and enables the frame fields for the
 * chosen frame type. Writing back to the data reads the list's first entry, so it relies on
 * OnInitDialogPage having run first.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Brivelin.CyAEC.Collections;
using Brivelin.CyAEC.Elements.Openings;
using Brivelin.CyAEC.Materials;
using Brivelin.CyCore.Graphics3D;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;

namespace Brivelin.PlugIns.AcpLoader
{
    /// <summary>
    /// Dialog page for one door leaf, bound to an AcpExtendedDoorData through Data.
    /// </summary>
    public class AcpExtendedDoorPage : CyUserDialogPage
    {
        /// <summary>
        /// The list the material selector shows. It holds the one frame material added in
        /// OnInitDialogPage, and nothing here ever clears it.
        /// </summary>
        private readonly AECMaterialList frameMaterials;

        private GroupBox grpDoor;
        private Label lblFile;
        private CatalogFileSelector catalogFileSelector;
        private Label lblDoorOverlap;
        private NumericEditor numDoorOverlap;
        private NumericEditor numDoorRebate;
        private GroupBox grpDivider;
        private TextureTransformSelector transformSelector;
        private AECMaterialSelector materialSelector;
        private Label lblMaterial;
        private Label lblFrameWidth;
        private UltraOptionSet optFrameType;
        private NumericEditor numRevealDepth;
        private NumericEditor numFrameDepth;
        private NumericEditor numFrameWidth;
        private Label lblRevealDepth;
        private Label lblFrameDepth;
        private Label lblFrameType;
        private Label lblDoorRebate;

        public AcpExtendedDoorPage()
        {
            InitializeComponent();
            // The list starts empty, which lets the first OnInitDialogPage add the data's
            // material.
            frameMaterials = new AECMaterialList();
        }

        /// <summary>
        /// If Data is not an AcpExtendedDoorData, the selectors are left unset and only the base
        /// handler runs.
        /// </summary>
        protected override void OnInitDialogPage(object sender, CyInitDialogEventArgs e)
        {
            AcpExtendedDoorData acpExtendedDoorData = base.Data as AcpExtendedDoorData;
            if (acpExtendedDoorData != null)
            {
                // The material list is filled only once, so a second init keeps the material
                // already being edited in the selector instead of adding another one.
                if (frameMaterials.Count == 0)
                {
                    frameMaterials.Add(acpExtendedDoorData.FrameMaterial);
                }
                materialSelector.InitializeSelection(frameMaterials, 0);
                // The selector gets the data's own transform instance, so texture edits apply to
                // it directly with no copy-back.
                transformSelector.TextureTransform = acpExtendedDoorData.FrameTexTransform;
            }
            base.OnInitDialogPage(sender, e);
        }

        /// <summary>
        /// Passing true copies the control values into the data, and passing false pushes the data
        /// into the controls. It returns None on re-entry, NullReference if Data is not an
        /// AcpExtendedDoorData, and Updated otherwise.
        /// </summary>
        protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
        {
            // This guard against re-entry keeps control change events raised while values are
            // pushed from firing a nested update.
            if (updatingDialogData)
            {
                return UpdateDialogDataResult.None;
            }
            AcpExtendedDoorData acpExtendedDoorData = base.Data as AcpExtendedDoorData;
            if (acpExtendedDoorData == null)
            {
                return UpdateDialogDataResult.NullReference;
            }
            updatingDialogData = true;
            UpdateDialogDataResult result;
            if (updateDialogData)
            {
                // The frame type is cast straight from the option index, which assumes the items
                // 0, 1 and 2 follow the DoorFrameType order.
                acpExtendedDoorData.ObjectFile = catalogFileSelector.File;
                acpExtendedDoorData.DoorOverlap = numDoorOverlap.Value;
                acpExtendedDoorData.DoorRebate = numDoorRebate.Value;
                acpExtendedDoorData.FrameType = (DoorFrameType)optFrameType.CheckedIndex;
                acpExtendedDoorData.FrameWidth = numFrameWidth.Value;
                acpExtendedDoorData.FrameDepth = numFrameDepth.Value;
                acpExtendedDoorData.RevealDepth = numRevealDepth.Value;
                // Only the first list entry is copied back, the one that OnInitDialogPage added.
                acpExtendedDoorData.FrameMaterial.CopyValuesFrom(frameMaterials[0] as AECMaterial);
                result = UpdateDialogDataResult.Updated;
            }
            else
            {
                // ObjectFile returns an absolute path. When the page later writes the file back,
                // the setter makes the path relative again where it can and ignores a file that
                // does not exist.
                catalogFileSelector.File = acpExtendedDoorData.ObjectFile;
                numDoorOverlap.Value = acpExtendedDoorData.DoorOverlap;
                numDoorRebate.Value = acpExtendedDoorData.DoorRebate;
                optFrameType.CheckedIndex = (int)acpExtendedDoorData.FrameType;
                numFrameWidth.Value = acpExtendedDoorData.FrameWidth;
                numFrameDepth.Value = acpExtendedDoorData.FrameDepth;
                numRevealDepth.Value = acpExtendedDoorData.RevealDepth;
                result = UpdateDialogDataResult.Updated;
            }
            // The labels and enabled states are refreshed after both directions, so they follow
            // the chosen frame type.
            UpdateFrameControls();
            updatingDialogData = false;
            return result;
        }

        /// <summary>
        /// The frame fields follow the option index. Index 0 shows block-frame labels and disables
        /// width, depth and reveal. Index 1 shows block-frame labels and enables only width and
        /// depth. Index 2 switches to enclosing-frame labels and enables all three. Any index below
        /// 1 behaves like 0.
        /// </summary>
        private void UpdateFrameControls()
        {
            // Index 2 is the enclosing frame and uses its own labels and reveal depth. Index 0 has
            // no frame, so the width and depth are disabled.
            if (optFrameType.CheckedIndex == 2)
            {
                lblFrameWidth.Text = ResourceHelper.GetString("strEnclosingFrameWidth");
                lblFrameDepth.Text = ResourceHelper.GetString("strEnclosingFrameDepth");
            }
            else
            {
                lblFrameWidth.Text = ResourceHelper.GetString("strBlockFrameWidth");
                lblFrameDepth.Text = ResourceHelper.GetString("strBlockFrameDepth");
            }
            lblFrameWidth.Enabled = (optFrameType.CheckedIndex > 0);
            numFrameWidth.Enabled = (optFrameType.CheckedIndex > 0);
            lblFrameDepth.Enabled = (optFrameType.CheckedIndex > 0);
            numFrameDepth.Enabled = (optFrameType.CheckedIndex > 0);
            lblRevealDepth.Enabled = (optFrameType.CheckedIndex == 2);
            numRevealDepth.Enabled = (optFrameType.CheckedIndex == 2);
        }

        /// <summary>
        /// Builds the controls, with their texts and layout applied from the page's resources. The
        /// frame-type items carry data values 0, 1 and 2 in that order. The width, depth and reveal
        /// editors accept 0.001 to 1.0, and the rebate editor accepts -1.0 to 1.0. The overlap
        /// editor sets only a maximum of 1.0. Each editor's starting value of 1.0 is replaced once
        /// the data is pushed in.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(AcpExtendedDoorPage));
            ValueListItem valueListItem = new ValueListItem();
            ValueListItem valueListItem2 = new ValueListItem();
            ValueListItem valueListItem3 = new ValueListItem();
            this.grpDoor = new GroupBox();
            this.lblFrameType = new Label();
            this.transformSelector = new TextureTransformSelector();
            this.materialSelector = new AECMaterialSelector();
            this.lblMaterial = new Label();
            this.lblFrameWidth = new Label();
            this.optFrameType = new UltraOptionSet();
            this.numRevealDepth = new NumericEditor();
            this.numFrameDepth = new NumericEditor();
            this.numFrameWidth = new NumericEditor();
            this.lblRevealDepth = new Label();
            this.lblFrameDepth = new Label();
            this.grpDivider = new GroupBox();
            this.lblDoorRebate = new Label();
            this.numDoorRebate = new NumericEditor();
            this.lblDoorOverlap = new Label();
            this.numDoorOverlap = new NumericEditor();
            this.catalogFileSelector = new CatalogFileSelector();
            this.lblFile = new Label();
            this.grpDoor.SuspendLayout();
            ((ISupportInitialize)this.materialSelector).BeginInit();
            ((ISupportInitialize)this.optFrameType).BeginInit();
            ((ISupportInitialize)this.numRevealDepth).BeginInit();
            ((ISupportInitialize)this.numFrameDepth).BeginInit();
            ((ISupportInitialize)this.numFrameWidth).BeginInit();
            ((ISupportInitialize)this.numDoorRebate).BeginInit();
            ((ISupportInitialize)this.numDoorOverlap).BeginInit();
            ((ISupportInitialize)this).BeginInit();
            base.SuspendLayout();
            this.grpDoor.Controls.Add(this.lblFrameType);
            this.grpDoor.Controls.Add(this.transformSelector);
            this.grpDoor.Controls.Add(this.materialSelector);
            this.grpDoor.Controls.Add(this.lblMaterial);
            this.grpDoor.Controls.Add(this.lblFrameWidth);
            this.grpDoor.Controls.Add(this.optFrameType);
            this.grpDoor.Controls.Add(this.numRevealDepth);
            this.grpDoor.Controls.Add(this.numFrameDepth);
            this.grpDoor.Controls.Add(this.numFrameWidth);
            this.grpDoor.Controls.Add(this.lblRevealDepth);
            this.grpDoor.Controls.Add(this.lblFrameDepth);
            this.grpDoor.Controls.Add(this.grpDivider);
            this.grpDoor.Controls.Add(this.lblDoorRebate);
            this.grpDoor.Controls.Add(this.numDoorRebate);
            this.grpDoor.Controls.Add(this.lblDoorOverlap);
            this.grpDoor.Controls.Add(this.numDoorOverlap);
            this.grpDoor.Controls.Add(this.catalogFileSelector);
            this.grpDoor.Controls.Add(this.lblFile);
            componentResourceManager.ApplyResources(this.grpDoor, "grpDoor");
            this.grpDoor.Name = "grpDoor";
            this.grpDoor.TabStop = false;
            componentResourceManager.ApplyResources(this.lblFrameType, "lblFrameType");
            this.lblFrameType.Name = "lblFrameType";
            componentResourceManager.ApplyResources(this.transformSelector, "transformSelector");
            this.transformSelector.Name = "transformSelector";
            this.transformSelector.TextureTransform = null;
            componentResourceManager.ApplyResources(this.materialSelector, "materialSelector");
            this.materialSelector.Name = "materialSelector";
            componentResourceManager.ApplyResources(this.lblMaterial, "lblMaterial");
            this.lblMaterial.Name = "lblMaterial";
            componentResourceManager.ApplyResources(this.lblFrameWidth, "lblFrameWidth");
            this.lblFrameWidth.Name = "lblFrameWidth";
            this.optFrameType.BackColor = Color.Transparent;
            this.optFrameType.BackColorInternal = Color.Transparent;
            this.optFrameType.BorderStyle = UIElementBorderStyle.None;
            valueListItem.DataValue = 0;
            componentResourceManager.ApplyResources(valueListItem, "valueListItem1");
            valueListItem2.DataValue = 1;
            componentResourceManager.ApplyResources(valueListItem2, "valueListItem2");
            valueListItem3.DataValue = 2;
            componentResourceManager.ApplyResources(valueListItem3, "valueListItem3");
            this.optFrameType.Items.AddRange(new ValueListItem[]
            {
                valueListItem,
                valueListItem2,
                valueListItem3
            });
            this.optFrameType.ItemSpacingVertical = 2;
            componentResourceManager.ApplyResources(this.optFrameType, "optFrameType");
            this.optFrameType.Name = "optFrameType";
            this.optFrameType.TextIndentation = 2;
            this.numRevealDepth.BackColor = Color.Transparent;
            this.numRevealDepth.LabelWidth = 24;
            componentResourceManager.ApplyResources(this.numRevealDepth, "numRevealDepth");
            this.numRevealDepth.MaxValue = 1.0;
            this.numRevealDepth.MinValue = 0.001;
            this.numRevealDepth.Name = "numRevealDepth";
            this.numRevealDepth.Value = 1.0;
            this.numRevealDepth.ValueType = NumericValueType.Length;
            this.numFrameDepth.BackColor = Color.Transparent;
            this.numFrameDepth.LabelWidth = 24;
            componentResourceManager.ApplyResources(this.numFrameDepth, "numFrameDepth");
            this.numFrameDepth.MaxValue = 1.0;
            this.numFrameDepth.MinValue = 0.001;
            this.numFrameDepth.Name = "numFrameDepth";
            this.numFrameDepth.Value = 1.0;
            this.numFrameDepth.ValueType = NumericValueType.Length;
            this.numFrameWidth.BackColor = Color.Transparent;
            this.numFrameWidth.LabelWidth = 24;
            componentResourceManager.ApplyResources(this.numFrameWidth, "numFrameWidth");
            this.numFrameWidth.MaxValue = 1.0;
            this.numFrameWidth.MinValue = 0.001;
            this.numFrameWidth.Name = "numFrameWidth";
            this.numFrameWidth.Value = 1.0;
            this.numFrameWidth.ValueType = NumericValueType.Length;
            componentResourceManager.ApplyResources(this.lblRevealDepth, "lblRevealDepth");
            this.lblRevealDepth.Name = "lblRevealDepth";
            componentResourceManager.ApplyResources(this.lblFrameDepth, "lblFrameDepth");
            this.lblFrameDepth.Name = "lblFrameDepth";
            componentResourceManager.ApplyResources(this.grpDivider, "grpDivider");
            this.grpDivider.Name = "grpDivider";
            this.grpDivider.TabStop = false;
            componentResourceManager.ApplyResources(this.lblDoorRebate, "lblDoorRebate");
            this.lblDoorRebate.Name = "lblDoorRebate";
            this.numDoorRebate.BackColor = Color.Transparent;
            this.numDoorRebate.LabelWidth = 24;
            componentResourceManager.ApplyResources(this.numDoorRebate, "numDoorRebate");
            this.numDoorRebate.MaxValue = 1.0;
            this.numDoorRebate.MinValue = -1.0;
            this.numDoorRebate.Name = "numDoorRebate";
            this.numDoorRebate.Value = 1.0;
            this.numDoorRebate.ValueType = NumericValueType.Length;
            componentResourceManager.ApplyResources(this.lblDoorOverlap, "lblDoorOverlap");
            this.lblDoorOverlap.Name = "lblDoorOverlap";
            this.numDoorOverlap.BackColor = Color.Transparent;
            this.numDoorOverlap.LabelWidth = 24;
            componentResourceManager.ApplyResources(this.numDoorOverlap, "numDoorOverlap");
            this.numDoorOverlap.MaxValue = 1.0;
            this.numDoorOverlap.Name = "numDoorOverlap";
            this.numDoorOverlap.Value = 1.0;
            this.numDoorOverlap.ValueType = NumericValueType.Length;
            this.catalogFileSelector.Category = CatalogCategoryType.AEC3D;
            componentResourceManager.ApplyResources(this.catalogFileSelector, "catalogFileSelector");
            this.catalogFileSelector.Name = "catalogFileSelector";
            this.catalogFileSelector.SplitButton = false;
            componentResourceManager.ApplyResources(this.lblFile, "lblFile");
            this.lblFile.Name = "lblFile";
            base.Controls.Add(this.grpDoor);
            base.Name = "AcpExtendedDoorPage";
            componentResourceManager.ApplyResources(this, "$this");
            this.grpDoor.ResumeLayout(false);
            this.grpDoor.PerformLayout();
            ((ISupportInitialize)this.materialSelector).EndInit();
            ((ISupportInitialize)this.optFrameType).EndInit();
            ((ISupportInitialize)this.numRevealDepth).EndInit();
            ((ISupportInitialize)this.numFrameDepth).EndInit();
            ((ISupportInitialize)this.numFrameWidth).EndInit();
            ((ISupportInitialize)this.numDoorRebate).EndInit();
            ((ISupportInitialize)this.numDoorOverlap).EndInit();
            ((ISupportInitialize)this).EndInit();
            base.ResumeLayout(false);
        }
    }
}
