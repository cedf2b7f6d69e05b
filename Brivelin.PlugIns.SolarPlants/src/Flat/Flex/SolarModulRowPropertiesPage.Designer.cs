namespace Brivelin.PlugIns.SolarPlants.Flat.Flex
{
    partial class SolarModulRowPropertiesPage
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Brivelin.PlugIns.SolarPlants.Flat.Flex.SolarModulRowPropertiesPage));
			this.numRowDistance = new Brivelin.CyGUI.Controls.NumericEditor();
			this.lbRowDistance = new System.Windows.Forms.Label();
			this.chkDistanceForAll = new System.Windows.Forms.CheckBox();
			this.boxDistance = new System.Windows.Forms.GroupBox();
			this.label1 = new System.Windows.Forms.Label();
			this.cboSelDistance = new Brivelin.CyGUI.Controls.UniqueStringObjectComboBox();
			((System.ComponentModel.ISupportInitialize)(this.numRowDistance)).BeginInit();
			this.boxDistance.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// numRowDistance
			// 
			this.numRowDistance.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.numRowDistance, "numRowDistance");
			this.numRowDistance.MaxValue = 10000;
			this.numRowDistance.Name = "numRowDistance";
			this.numRowDistance.ValueType = Brivelin.CyGUI.Controls.NumericValueType.RealMeasure;
			// 
			// lbRowDistance
			// 
			resources.ApplyResources(this.lbRowDistance, "lbRowDistance");
			this.lbRowDistance.Name = "lbRowDistance";
			// 
			// chkDistanceForAll
			// 
			resources.ApplyResources(this.chkDistanceForAll, "chkDistanceForAll");
			this.chkDistanceForAll.Name = "chkDistanceForAll";
			this.chkDistanceForAll.UseVisualStyleBackColor = true;
			// 
			// boxDistance
			// 
			resources.ApplyResources(this.boxDistance, "boxDistance");
			this.boxDistance.Controls.Add(this.label1);
			this.boxDistance.Controls.Add(this.chkDistanceForAll);
			this.boxDistance.Controls.Add(this.numRowDistance);
			this.boxDistance.Controls.Add(this.cboSelDistance);
			this.boxDistance.Controls.Add(this.lbRowDistance);
			this.boxDistance.Name = "boxDistance";
			this.boxDistance.TabStop = false;
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// cboSelDistance
			// 
			resources.ApplyResources(this.cboSelDistance, "cboSelDistance");
			this.cboSelDistance.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboSelDistance.FormattingEnabled = true;
			this.cboSelDistance.Items.AddRange(new object[] {
            resources.GetString("cboSelDistance.Items"),
            resources.GetString("cboSelDistance.Items1"),
            resources.GetString("cboSelDistance.Items2"),
            resources.GetString("cboSelDistance.Items3"),
            resources.GetString("cboSelDistance.Items4"),
            resources.GetString("cboSelDistance.Items5")});
			this.cboSelDistance.Name = "cboSelDistance";
			// 
			// SolarModulRowPropertiesPage
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.boxDistance);
			this.Name = "SolarModulRowPropertiesPage";
			((System.ComponentModel.ISupportInitialize)(this.numRowDistance)).EndInit();
			this.boxDistance.ResumeLayout(false);
			this.boxDistance.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion
		private Brivelin.CyGUI.Controls.NumericEditor numRowDistance;
		private System.Windows.Forms.Label lbRowDistance;
		private System.Windows.Forms.CheckBox chkDistanceForAll;
		private System.Windows.Forms.GroupBox boxDistance;
		private System.Windows.Forms.Label label1;
		private Brivelin.CyGUI.Controls.UniqueStringObjectComboBox cboSelDistance;



    }
}
