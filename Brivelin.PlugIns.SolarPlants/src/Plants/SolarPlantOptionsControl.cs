/*
 * Tool options panel for the solar plant being placed, showing the plant name and a
 * MountingOptionsControl bound to the cursoring plant's properties. UpdateDialog pushes plant data
 * into the controls under the internalPropertyChange guard. User edits to the name or mounting
 * settings flow back through SystemOrArticleNumberChanged. That method updates the system
 * properties, stores them on the plant, and asks the tool to regrow the demo plant.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Brivelin.CyAEC.Elements.RoofPanels;
using Brivelin.CyCore;
using Brivelin.CyCore.Tools;
using Brivelin.CyUtil;
using Brivelin.PlugIns.SolarPlants.PartsList;
using Brivelin.PlugIns.SolarPlants.Tools;

namespace Brivelin.PlugIns.SolarPlants.Plants
{
	/// <summary>
	/// Control that manages the presentation of the options for a solar module polygon.
	/// </summary>
	public class SolarPlantOptionsControl : ToolOptionsControl
	{
		/// <summary>
		/// Set while the dialog writes into its own controls, so that textBox_TextChanged ignores
		/// those changes.
		/// </summary>
		bool internalPropertyChange;
		readonly Unit globalUnit;

		#region UI components

		private MountingOptionsControl mountingOptionsControl;
		private Label lblName;
		private TextBox txtPlantName;

		#endregion

		/// <summary>
		/// Chains to the tool constructor with null, so the initial update finds no plant and
		/// returns early. globalUnit is assigned only on this path.
		/// </summary>
		public SolarPlantOptionsControl()
			: this(null)
		{
			globalUnit = CyCore.Application.Settings.Unit.Units[1];
		}

		public SolarPlantOptionsControl(Tool parentTool)
			: base(parentTool)
		{
			InitializeComponent();

			// Subscribed after InitializeComponent, because that method creates
			// mountingOptionsControl.
			mountingOptionsControl.MountingSystemChanged += MountingSystemSettingsChanged;

			InvokeUpdateDialog(true, true, true, true);
		}

		#region Properties & Inlines
		SolarPlantTool ParentSolarPlantTool
		{
			get { return ParentTool as SolarPlantTool; }
		}

		/// <summary>
		/// Looked up from the tool on every access. It returns null when the tool is not a
		/// SolarPlantTool or is placing something else; the properties below build on it.
		/// </summary>
		CyAEC.Elements.BaseSolarPlant CursoringSolarPlant
		{
			get
			{
				SolarPlantTool parentTool = ParentTool as SolarPlantTool;
				if (parentTool != null)
				{
					return parentTool.CursoringObject as CyAEC.Elements.BaseSolarPlant;
				}
				return null;
			}
		}

		BaseSolarPlantProperties PlantProps
		{
			get
			{
				CyAEC.Elements.BaseSolarPlant plant = CursoringSolarPlant;
				if (plant == null)
					return null;
				return plant.PlantProps;
			}
		}

		BaseRoofSolarPlantProperties RoofSolarPlantProperties
		{
			get
			{
				CyAEC.Elements.BaseSolarPlant plant = CursoringSolarPlant;
				if (plant == null)
					return null;
				return plant.ExtendedProps as BaseRoofSolarPlantProperties;
			}
		}

		BaseSolarPanelProperties PanelProps
		{
			get
			{
				CyAEC.Elements.BaseSolarPlant plant = CursoringSolarPlant;
				if (plant == null)
					return null;
				return plant.PanelProps;
			}
		}

		SolarPlantPartsListProperties PartsListProps
		{
			get
			{
				CyAEC.Elements.BaseSolarPlant plant = CursoringSolarPlant;
				if (plant == null)
					return null;
				// This is a direct cast, so a parts list of another type throws instead of
				// yielding null.
				return (SolarPlantPartsListProperties)plant.PartsListProps;
			}
		}

		bool hasValidSystem = true;
		internal bool HasValidSystem
		{
			set { hasValidSystem = value; }
			get { return hasValidSystem; }
		}
		#endregion

		#region Methods

		public void InvokeUpdateDialog(bool updateCommonParams, bool initSystemParams, bool computeSystem, bool updateResult)
		{
			UpdateDialog(updateCommonParams, initSystemParams, computeSystem, updateResult);
		}

		void UpdateDialog(bool updateCommonParams, bool initSystemParams, bool computeSystem, bool updateResult)
		{
			internalPropertyChange = true;
			try
			{
				BaseSolarPlantProperties props = PlantProps;
				RoofMountingProfileSystemProperties systemProps = RoofSolarPlantProperties as RoofMountingProfileSystemProperties;
				// The finally block still clears the guard on this early return.
				if (props == null || systemProps == null)
					return;

				// Full initialization takes precedence: passing true for both flags only calls
				// Initialize.
				if (initSystemParams)
				{
					txtPlantName.Text = props.ObjectName;
					mountingOptionsControl.Initialize(props, systemProps, PanelProps, PartsListProps);
				}
				if (!initSystemParams && updateCommonParams)
				{
					mountingOptionsControl.RefreshControls(true);
				}
			}
			finally
			{
				internalPropertyChange = false;
			}
		}

		void SystemOrArticleNumberChanged()
		{
			CyAEC.Elements.RoofPanels.BaseSolarPlantProperties plantProps = PlantProps;
			if (plantProps == null)
				return;

			bool oldInternalProp = internalPropertyChange;
			// The guard is lowered only around RefreshControls and then restored to its earlier
			// value.
			internalPropertyChange = false;

			mountingOptionsControl.RefreshControls(true);

			internalPropertyChange = oldInternalProp;

			// Update the properties from the  system
			mountingOptionsControl.SystemProps.UpdateProperties(PanelProps, plantProps, true);

			// The system properties must be stored on the plant before CheckGrowingMode recomputes
			// it.
			if (CursoringSolarPlant != null)
			{
				// Update the plant properties before newly computing
				CursoringSolarPlant.ExtendedProps = (IExtendedPlantProperties)mountingOptionsControl.SystemProps;
			}

			CreateDemoPlant();
		}

		void CreateDemoPlant()
		{
			SolarPlantTool plantTool = ParentSolarPlantTool;
			plantTool?.CheckGrowingMode(true);
		}
		#endregion

		#region Event Handling

		void textBox_TextChanged(object sender, System.EventArgs e)
		{
			if (internalPropertyChange)
				return;

			// Passing this check means a cursoring plant exists, since a null plant yields null
			// here.
			if (RoofSolarPlantProperties == null)
				return;

			PlantProps.ObjectName = txtPlantName.Text;	

			SystemOrArticleNumberChanged();
		}

		void MountingSystemSettingsChanged(object sender, System.EventArgs eventArgs)
		{
			SystemOrArticleNumberChanged();
		}

		#endregion

		#region InitializeComponent
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SolarPlantOptionsControl));
			this.lblName = new System.Windows.Forms.Label();
			this.txtPlantName = new System.Windows.Forms.TextBox();
			this.mountingOptionsControl = new MountingOptionsControl();
			this.SuspendLayout();
			// 
			// lblName
			// 
			resources.ApplyResources(this.lblName, "lblName");
			this.lblName.Name = "lblName";
			// 
			// txtPlantName
			// 
			resources.ApplyResources(this.txtPlantName, "txtPlantName");
			this.txtPlantName.Name = "txtPlantName";
			this.txtPlantName.TextChanged += new System.EventHandler(this.textBox_TextChanged);
			// 
			// mountingOptionsControl
			// 
			resources.ApplyResources(this.mountingOptionsControl, "mountingOptionsControl");
			this.mountingOptionsControl.Name = "mountingOptionsControl";
			// 
			// SolarPlantOptionsControl
			// 
			this.Controls.Add(this.txtPlantName);
			this.Controls.Add(this.lblName);
			this.Controls.Add(this.mountingOptionsControl);
			this.Name = "SolarPlantOptionsControl";
			resources.ApplyResources(this, "$this");
			this.ResumeLayout(false);
			this.PerformLayout();

			}
		#endregion
	}
}
