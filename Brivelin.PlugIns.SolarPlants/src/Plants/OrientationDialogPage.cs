#region using

using System;
using System.Drawing;
using System.Windows.Forms;

using Brivelin.CyAEC.Contexts;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.RoofPanels;
using Brivelin.CyGUI.AttributeEdit;
using Brivelin.CyGUI.Base;
using Brivelin.CyPlugIn;
using Brivelin.CyUtil;

using Brivelin.PlugIns.SolarPlants.PartsList;

#endregion

namespace Brivelin.PlugIns.SolarPlants.Plants
{
	partial class SolarPlantPropertiesPage : CyUserDialogPage
	{
		#region Fields (5) 

        /// <summary>
        /// The profile properties
        /// </summary>
        private BaseSolarPanelProperties profileProperties;

	    private RoofMountingProfileSystemProperties profileSystemProperties;

	    /// <summary>
        /// The properties
        /// </summary>
        private SolarPlantPartsListProperties properties;

        /// <summary>
        /// The label1
        /// </summary>
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// The text box name
        /// </summary>
		private System.Windows.Forms.TextBox txtName;
		/// <summary>
		/// The group mounting options
		/// </summary>
		private MountingOptionsControl mountingOptionsControl;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		#endregion Fields 

		#region Constructors (2) 

        /// <summary>
        /// Initializes a new instance of the <see cref="SolarPlantPropertiesPage"/> class.
        /// </summary>
        public SolarPlantPropertiesPage()
            : this(false)
		{}

        /// <summary>
        /// Initializes a new instance of the <see cref="SolarPlantPropertiesPage"/> class.
        /// </summary>
        /// <param name="preInitialize">if set to <c>true</c> [pre initialize].</param>
		public SolarPlantPropertiesPage(bool preInitialize)
		{
			if (preInitialize)
			{
				preInitialized = true;
				var resources = new System.Resources.ResourceManager(typeof(SolarPlantPropertiesPage));
			    object size = resources.GetObject("$this.Size");
				if (size != null)
				{
					preInitSize = (Size) size;
				}
				preInitText = resources.GetString("$this.Text");
				return;
			}
			InitializeComponent();
		}

		#endregion Constructors 

		#region Methods (6) 
        // Protected Methods (4) 

        /// <summary>
        /// Releases the unmanaged resources used by the <see cref="T:System.Windows.Forms.Control" /> and its child controls and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
			    components?.Dispose();
			}
			base.Dispose(disposing);
		}

        /// <summary>
        /// Called when [initialize dialog page].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="CyInitDialogEventArgs"/> instance containing the event data.</param>
        protected override void OnInitDialogPage(object sender, CyInitDialogEventArgs e)
        {
            updatingDialogData = true;

            if (!(Data is BaseSolarPlantProperties dpp))
            {
                return;
            }

            if (dpp.DialogDataObjects != null)
            {
                foreach (var obj in dpp.DialogDataObjects)
                {
                    if (obj is BaseSolarPanelProperties)
                    {
                        profileProperties = obj as BaseSolarPanelProperties;
                        continue;
                    }

                    if (obj is BaseRoofSolarPlantProperties)
                    {
                        profileSystemProperties = obj as RoofMountingProfileSystemProperties;
                        continue;
                    }

                    if (obj is SolarPlantPartsListProperties)
                    {
                        properties = (SolarPlantPartsListProperties)obj;
                    }
                }
            }

            mountingOptionsControl.Reinitialize(dpp, profileSystemProperties, profileProperties, properties, true);
            updatingDialogData = false;
            base.OnInitDialogPage(sender, e);
        }

        /// <summary>
        /// Called when [page activated].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="psea">The <see cref="CyPageSelectionEventArgs"/> instance containing the event data.</param>
        public override void OnPageActivated(CyDialogPageContainer sender, CyPageSelectionEventArgs psea)
        {
            if (psea.CurPageNode != null)
            {
                UpdateDialogData(false);
            }
            mountingOptionsControl.RefreshControls();
        }

        /// <summary>
        /// Updates the dialog data.
        /// </summary>
        /// <param name="updateDialogData">if set to <c>true</c> [update dialog data].</param>
        /// <returns>UpdateDialogDataResult.</returns>
        protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
        {
            if (updatingDialogData)
            {
                return UpdateDialogDataResult.NothingChanged;
            }

            if (!(Data is BaseSolarPlantProperties solarPlantProperties))
            {
                return UpdateDialogDataResult.Error;
            }

            UpdateDialogDataResult result = UpdateDialogDataResult.AllAttributesUpdated;
            updatingDialogData = true;
            try
            {
                if (updateDialogData)
                {
                    solarPlantProperties.ObjectName = txtName.Text;
                }
                else
                {
                    txtName.Text = solarPlantProperties.ObjectName;
                    result = UpdateDialogDataResult.Success;
                }
            }
            catch (Exception exception)
            {
                Logging.Log(this, exception);
            }
            finally
            {
                updatingDialogData = false;
            }

            return result;
        }

        /// <summary>
        /// Necessary initializations that are to be done after the constructor
        /// </summary>
        public override void PostInitialize()
        {
            base.PostInitialize();
            InitializeComponent();
        }

	    /// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(SolarPlantPropertiesPage));
            this.label1 = new System.Windows.Forms.Label();
            this.txtName = new System.Windows.Forms.TextBox();
            this.mountingOptionsControl = new MountingOptionsControl();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // txtName
            // 
            resources.ApplyResources(this.txtName, "txtName");
            this.txtName.Name = "txtName";
            // 
            // mountingOptionsControl
            // 
            resources.ApplyResources(this.mountingOptionsControl, "mountingOptionsControl");
            this.mountingOptionsControl.Name = "mountingOptionsControl";
            // 
            // SolarPlantPropertiesPage
            // 
            this.Controls.Add(this.mountingOptionsControl);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtName);
            this.Name = "SolarPlantPropertiesPage";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		#endregion Methods 
	}
}
