namespace Brivelin.PlugIns.Terrain.Excavation
{
    partial class ExcavationPropertiesPage
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExcavationPropertiesPage));
            this.treeExcavations = new System.Windows.Forms.TreeView();
            this.brivelinPreview = new Brivelin.Preview.BrivelinPreview();
            this.grpCurrentVolume = new System.Windows.Forms.GroupBox();
            this.numCurrentVolume = new Brivelin.CyGUI.Controls.NumericEditor();
            this.numCurrentExcavation = new Brivelin.CyGUI.Controls.NumericEditor();
            this.lbVolumeOVerall = new System.Windows.Forms.Label();
            this.lblExcavation = new System.Windows.Forms.Label();
            this.grpProjectVolume = new System.Windows.Forms.GroupBox();
            this.numProjectExcavation = new Brivelin.CyGUI.Controls.NumericEditor();
            this.lblExcavationOverall = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.chkHideTerrain = new System.Windows.Forms.CheckBox();
            this.grpCurrentVolume.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numCurrentVolume)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCurrentExcavation)).BeginInit();
            this.grpProjectVolume.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numProjectExcavation)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // treeExcavations
            // 
            this.treeExcavations.CheckBoxes = true;
            this.treeExcavations.HideSelection = false;
            resources.ApplyResources(this.treeExcavations, "treeExcavations");
            this.treeExcavations.Name = "treeExcavations";
            this.treeExcavations.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.OnAfterCheckExcavationNode);
            this.treeExcavations.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.OnSelectExcavationNode);
            // 
            // brivelinPreview
            // 
            this.brivelinPreview.AllowBrivelinTransfer = false;
            this.brivelinPreview.AllowDrop = true;
            this.brivelinPreview.BackColor = System.Drawing.Color.LightSteelBlue;
            this.brivelinPreview.BackgroundBottomColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(127)))), ((int)(((byte)(255)))), ((int)(((byte)(127)))));
            this.brivelinPreview.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(176)))), ((int)(((byte)(196)))), ((int)(((byte)(222)))));
            this.brivelinPreview.BackgroundHighColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(127)))), ((int)(((byte)(127)))), ((int)(((byte)(255)))));
            this.brivelinPreview.BackgroundLowColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(102)))), ((int)(((byte)(0)))));
            this.brivelinPreview.BackgroundMode = Brivelin.CyVisu.Public.BackgroundMode.Color;
            this.brivelinPreview.BackgroundTopColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(102)))));
            this.brivelinPreview.BackpicURL = "";
            this.brivelinPreview.CurrentObject = null;
            this.brivelinPreview.DisplayMode = Brivelin.CyVisu.Public.DisplayMode.Wireframe;
            resources.ApplyResources(this.brivelinPreview, "brivelinPreview");
            this.brivelinPreview.DrawSnapGhost = true;
            this.brivelinPreview.FixedLineColor = System.Drawing.Color.Black;
            this.brivelinPreview.FixedLines = false;
            this.brivelinPreview.InternalLightsOn = true;
            this.brivelinPreview.MaterialBasePath = "";
            this.brivelinPreview.MeasurementFactor = 1D;
            this.brivelinPreview.MeasurementLabel = "m";
            this.brivelinPreview.MeasurementsVisible = true;
            this.brivelinPreview.MenuEnabled = true;
            this.brivelinPreview.Name = "brivelinPreview";
            this.brivelinPreview.ObjectBasePath = "";
            this.brivelinPreview.ObjectsLightsOn = false;
            this.brivelinPreview.ObjectURL = "";
            this.brivelinPreview.Ortho = false;
            this.brivelinPreview.PhiPsiLocked = false;
            this.brivelinPreview.PickRadius = 7.5D;
            this.brivelinPreview.RayAntialias = Brivelin.Preview.AntialiasMode.Oversampling;
            this.brivelinPreview.ShowFaceNormals = false;
            this.brivelinPreview.ShowVertexNormals = false;
            this.brivelinPreview.SnapEditing = false;
            this.brivelinPreview.SnapEnabled = true;
            this.brivelinPreview.SnapPointColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(127)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.brivelinPreview.SnapPointHighlightColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
            this.brivelinPreview.SnapPointRadius = 16;
            this.brivelinPreview.SnapPointsVisible = false;
            this.brivelinPreview.SnapPointTransparency = 0.25D;
            this.brivelinPreview.SnapRadius = 0.3D;
            this.brivelinPreview.SnapsOn = Brivelin.CyVisu.Public.SnapFlags.All;
            this.brivelinPreview.TextureBasePath = "";
            this.brivelinPreview.UIEnabled = true;
            this.brivelinPreview.ViewLocked = false;
            this.brivelinPreview.Zoom = 100D;
            // 
            // grpCurrentVolume
            // 
            this.grpCurrentVolume.Controls.Add(this.numCurrentVolume);
            this.grpCurrentVolume.Controls.Add(this.numCurrentExcavation);
            this.grpCurrentVolume.Controls.Add(this.lbVolumeOVerall);
            this.grpCurrentVolume.Controls.Add(this.lblExcavation);
            resources.ApplyResources(this.grpCurrentVolume, "grpCurrentVolume");
            this.grpCurrentVolume.Name = "grpCurrentVolume";
            this.grpCurrentVolume.TabStop = false;
            // 
            // numCurrentVolume
            // 
            this.numCurrentVolume.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.numCurrentVolume, "numCurrentVolume");
            this.numCurrentVolume.MaxValue = 10000000000D;
            this.numCurrentVolume.Name = "numCurrentVolume";
            this.numCurrentVolume.Value = 0D;
            this.numCurrentVolume.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Vol;
            // 
            // numCurrentExcavation
            // 
            this.numCurrentExcavation.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.numCurrentExcavation, "numCurrentExcavation");
            this.numCurrentExcavation.MaxValue = 10000000000D;
            this.numCurrentExcavation.Name = "numCurrentExcavation";
            this.numCurrentExcavation.Value = 0D;
            this.numCurrentExcavation.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Vol;
            // 
            // lbVolumeOVerall
            // 
            resources.ApplyResources(this.lbVolumeOVerall, "lbVolumeOVerall");
            this.lbVolumeOVerall.Name = "lbVolumeOVerall";
            // 
            // lblExcavation
            // 
            resources.ApplyResources(this.lblExcavation, "lblExcavation");
            this.lblExcavation.Name = "lblExcavation";
            // 
            // grpProjectVolume
            // 
            this.grpProjectVolume.Controls.Add(this.numProjectExcavation);
            this.grpProjectVolume.Controls.Add(this.lblExcavationOverall);
            resources.ApplyResources(this.grpProjectVolume, "grpProjectVolume");
            this.grpProjectVolume.Name = "grpProjectVolume";
            this.grpProjectVolume.TabStop = false;
            // 
            // numProjectExcavation
            // 
            this.numProjectExcavation.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.numProjectExcavation, "numProjectExcavation");
            this.numProjectExcavation.MaxValue = 10000000000D;
            this.numProjectExcavation.Name = "numProjectExcavation";
            this.numProjectExcavation.Value = 0D;
            this.numProjectExcavation.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Vol;
            // 
            // lblExcavationOverall
            // 
            resources.ApplyResources(this.lblExcavationOverall, "lblExcavationOverall");
            this.lblExcavationOverall.Name = "lblExcavationOverall";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.chkHideTerrain);
            this.groupBox1.Controls.Add(this.brivelinPreview);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // chkHideTerrain
            // 
            resources.ApplyResources(this.chkHideTerrain, "chkHideTerrain");
            this.chkHideTerrain.Name = "chkHideTerrain";
            this.chkHideTerrain.UseVisualStyleBackColor = true;
            this.chkHideTerrain.CheckedChanged += new System.EventHandler(this.OnVisibilityChanged);
            // 
            // ExcavationPropertiesPage
            // 
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.grpProjectVolume);
            this.Controls.Add(this.grpCurrentVolume);
            this.Controls.Add(this.treeExcavations);
            this.Name = "ExcavationPropertiesPage";
            resources.ApplyResources(this, "$this");
            this.grpCurrentVolume.ResumeLayout(false);
            this.grpCurrentVolume.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numCurrentVolume)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCurrentExcavation)).EndInit();
            this.grpProjectVolume.ResumeLayout(false);
            this.grpProjectVolume.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numProjectExcavation)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TreeView treeExcavations;
        private Brivelin.Preview.BrivelinPreview brivelinPreview;
        private System.Windows.Forms.GroupBox grpCurrentVolume;
        private Brivelin.CyGUI.Controls.NumericEditor numCurrentVolume;
        private Brivelin.CyGUI.Controls.NumericEditor numCurrentExcavation;
        private System.Windows.Forms.Label lbVolumeOVerall;
        private System.Windows.Forms.Label lblExcavation;
        private System.Windows.Forms.GroupBox grpProjectVolume;
        private Brivelin.CyGUI.Controls.NumericEditor numProjectExcavation;
        private System.Windows.Forms.Label lblExcavationOverall;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox chkHideTerrain;
    }
}
