/*
 * Shows and edits the offset distance of the parallel tool that owns the panel, which may be the
 * line or the polygon variant, and can store the current value as that tool's default in the
 * global configuration. The constructor builds the controls and then copies the tool's distance
 * into the editor. Edits in the editor flow back to the tool through SetValues. The updating flag
 * is shared between UpdateList and both change handlers, so any change event raised while the
 * editor is being filled from the tool is ignored and nothing is written back.
 */
using System;
using System.Windows.Forms;
using Brivelin.CyCore.Tools;
using Brivelin.CyGUI.Controls;

namespace Brivelin.PlugIns.Graphics2D
{
    /// <exclude/>
    public class DistanceOptionsControl : ToolOptionsControl
    {
        /// <summary>
        /// True only while UpdateList is copying tool data into the editor; the change handlers
        /// return early while it is set.
        /// </summary>
        private bool updating;

	    private System.Windows.Forms.Label lblDistance;
	    private NumericEditor numDistance;
		private System.Windows.Forms.Button btnDefault;

		public DistanceOptionsControl() : this(null) { }

        public DistanceOptionsControl(Tool parentTool) : base(parentTool)
        {
			InitializeComponent();
            // Must follow InitializeComponent, because it writes numDistance, which only exists
            // after that call.
            UpdateList();
        }

        private LineToolParallel ParentToolLineToolParallel
        {
            // Null when the parent tool is not a LineToolParallel, because 'as' yields null
            // instead of throwing.
            get { return ParentTool as LineToolParallel; }
        }

        private PolyToolParallel ParentToolPolyToolParallel
        {
            get { return ParentTool as PolyToolParallel; }
        }

        /// <summary>
        /// Updates the GUI elements from internal data.
        /// </summary>
        private void UpdateList()
        {
            updating = true;

            // Each tool type is tested on its own, and whichever cast succeeds supplies the
            // distance shown.
            LineToolParallel lineTool = ParentToolLineToolParallel;
            if (lineTool != null)
                numDistance.Value = lineTool.Distance;

            PolyToolParallel polyTool = ParentToolPolyToolParallel;
            if (polyTool != null)
                numDistance.Value = polyTool.Distance;

            updating = false;
        }

        /// <summary>
        /// Sets internal data from user controls.
        /// </summary>
        private void SetValues()
        {
            LineToolParallel lineTool = ParentToolLineToolParallel;
            if (lineTool != null)
                lineTool.Distance = numDistance.Value;

            PolyToolParallel polyTool = ParentToolPolyToolParallel;
            if (polyTool != null)
                polyTool.Distance = numDistance.Value;
        }

        #region Event Handling

        /// <summary>
        /// Writing on ValueChanging as well as on ValueChanged makes the tool follow the editor
        /// while the value is still being edited, not only after it is committed.
        /// </summary>
        private void numDist_ValueChanging(object sender, EventArgs e)
        {
            if (updating)
                return ;
            
            SetValues();
        }

        private void numDist_ValueChanged(object sender, EventArgs e)
        {
            if (updating)
                return;

            SetValues();
        }

        private void btnDefault_Click(object sender, EventArgs e)
        {
            // Only the stored default is changed here, not the tool. If the category lookup gives
            // null, nothing happens. If only the option is missing, PersistChanges still runs but
            // no value is stored.
            string category = CyUtil.GlobalConfig.GetCategoryName(CyUtil.Configuration.CyConfigCategoryType.Tool, ParentTool);
            CyUtil.Configuration.CyConfigCategory Setting = CyUtil.GlobalConfig.Categories[category, true];
            if(Setting != null)
            {
                CyUtil.Configuration.CyConfigOption option = Setting.Options["Distance", true];
                if(option != null)
                    option.Value = numDistance.Value;
                Setting.Configuration.PersistChanges();
            }
        }
        #endregion

		#region Windows Form Designer generated code

        /// <summary>Required method for Designer support - do not modify the contents of this method with the code editor.</summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DistanceOptionsControl));
            this.btnDefault = new System.Windows.Forms.Button();
            this.lblDistance = new System.Windows.Forms.Label();
            this.numDistance = new Brivelin.CyGUI.Controls.NumericEditor();
            ((System.ComponentModel.ISupportInitialize)(this.numDistance)).BeginInit();
            this.SuspendLayout();
            // 
            // btnDefault
            // 
            resources.ApplyResources(this.btnDefault, "btnDefault");
            this.btnDefault.Name = "btnDefault";
            this.btnDefault.Click += new System.EventHandler(this.btnDefault_Click);
            // 
            // lblDistance
            // 
            resources.ApplyResources(this.lblDistance, "lblDistance");
            this.lblDistance.Name = "lblDistance";
            // 
            // numDistance
            // 
            this.numDistance.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.numDistance, "numDistance");
            this.numDistance.MinValue = -100;
            this.numDistance.Name = "numDistance";
            this.numDistance.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
            this.numDistance.ValueChanging += new System.EventHandler(this.numDist_ValueChanging);
            this.numDistance.ValueChanged += new System.EventHandler(this.numDist_ValueChanged);
            // 
            // DistanceOptionsControl
            // 
            this.Controls.Add(this.lblDistance);
            this.Controls.Add(this.numDistance);
            this.Controls.Add(this.btnDefault);
            this.Name = "DistanceOptionsControl";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.numDistance)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion

    }
}
