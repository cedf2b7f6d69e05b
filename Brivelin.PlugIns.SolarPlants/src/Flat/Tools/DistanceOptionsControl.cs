/*
 * Tool options panel with one distance field tied to the parent tool when the tool implements
 * IPolyAreaToolExtended. The constructor loads the tool's Distance into the editor. Edits are
 * written back to the tool on both ValueChanging and ValueChanged, so the tool follows the value
 * while it is being typed. The default button stores the value as the "Distance" option of the
 * user-objects config category for the tool's AreaProps and persists it.
 */
using System;
using System.Windows.Forms;
using Brivelin.CyGUI.Controls;
using Brivelin.CyGUI.Base;
using Brivelin.CyCore;
using Brivelin.CyCore.Tools;
using Brivelin.PlugIns.SolarPlants.Resources;
using Brivelin.CyUtil;
using Brivelin.PlugIns.SolarPlants.PartsList;
using Brivelin.PlugIns.SolarPlants.Flat.Flex;
using Brivelin.CyCore.UndoRedo;
using Brivelin.PlugIns.SolarPlants.Flat.GenericFlatStandard;
using Brivelin.PlugIns.SolarPlants.Flat.GenericFlatOpposed;

namespace Brivelin.PlugIns.SolarPlants.Flat.Tools
{
	public class DistanceOptionsControl : ToolOptionsControl
	{
		/// <summary>
		/// Set while UpdateTool fills the editor, so the change events do not write the same value
		/// back to the tool.
		/// </summary>
		private bool updatingControl = false;

		public DistanceOptionsControl()
			: this(null)
		{
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="parentTool"></param>
		public DistanceOptionsControl(Tool parentTool)
			: base(parentTool)
		{
			InitializeComponent();

			UpdateTool();
		}

		/// <summary>
		/// Null when there is no parent tool or the tool lacks the interface; every member then
		/// does nothing.
		/// </summary>
		private IPolyAreaToolExtended ParentPolyAreaTool
		{
			get { return ParentTool as IPolyAreaToolExtended; }
		}

		private void UpdateTool()
		{
			updatingControl = true;

			IPolyAreaToolExtended pnt = ParentPolyAreaTool;

			if (pnt != null)
			{
				numDistance.Value = pnt.Distance;
			}

			updatingControl = false;
		}

		private void UpdateToolValues()
		{
			IPolyAreaToolExtended pnt = ParentPolyAreaTool;

			if (pnt != null)
			{

				pnt.Distance = numDistance.Value;

			}
		}


		/// <summary>
		/// Also handled during editing, not only on commit, so the tool receives intermediate
		/// values.
		/// </summary>
		private void numDistance_ValueChanging(object sender, EventArgs e)
		{
			if (updatingControl)
				return;

			UpdateToolValues();
		}


		private void numDistance_ValueChanged(object sender, EventArgs e)
		{
			if (updatingControl)
				return;

			UpdateToolValues();
		}

		private void btnDefault_Click(object sender, EventArgs e)
		{
			if (ParentPolyAreaTool == null)
				return;

			// The category is chosen by the tool's AreaProps, in the user-objects category type.
			string categoryName = GlobalConfig.GetCategoryName(CyUtil.Configuration.CyConfigCategoryType.UserObjects, ParentPolyAreaTool.AreaProps);
			CyUtil.Configuration.CyConfigCategory category = GlobalConfig.Categories[categoryName, true];

			if (category != null)
			{
				CyUtil.Configuration.CyConfigOption option = category.Options["Distance", true];

				if (option != null)
				{
					option.Value = numDistance.Value;
				}

				// Persisted whether or not the "Distance" option was found.
				category.Configuration.PersistChanges();
			}
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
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
			this.numDistance.MinValue = -100D;
			this.numDistance.Name = "numDistance";
			this.numDistance.ValueType = Brivelin.CyGUI.Controls.NumericValueType.POSFLOAT;
			this.numDistance.ValueChanging += new System.EventHandler(this.numDistance_ValueChanging);
			this.numDistance.ValueChanged += new System.EventHandler(this.numDistance_ValueChanged);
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

		private Label lblDistance;
		private NumericEditor numDistance;
		private Button btnDefault;
	}
}
