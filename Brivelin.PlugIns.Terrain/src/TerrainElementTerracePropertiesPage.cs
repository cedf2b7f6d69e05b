using System.Windows.Forms;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Materials;
using Brivelin.CyCore;
using Brivelin.CyCore.Graphics2D;
using Brivelin.CyCore.Graphics3D;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyGUI.Base.NumericEditor;
using Brivelin.CyGUI.Controls;
using Brivelin.CyAEC.Elements.Terrain;
using Brivelin.CyCore.Hatchures;

namespace Brivelin.Plugins.Terrain
{
    /// <summary>
    /// Dialog page for the terrace properties.
    /// </summary>
    public partial class TerrainElementTerracePropertiesPage : CyUserDialogPage
	{
		/// <summary>
		/// Creates a new TerrainElementTerracePropertiesPage.
		/// </summary>
		public TerrainElementTerracePropertiesPage()
		{
            InitializeComponent();
            RegisterEvents();
		}

		/// <summary>
		/// Fills the representation controls and the read-only totals; the editable fields are
		/// filled in UpdateDialogData.
		/// </summary>
		protected override void OnInitDialogPage(object sender, CyInitDialogEventArgs e)
		{
            TerrainElementTerraceProperties props = Data as TerrainElementTerraceProperties;

            if (props != null)
            {
				prvLineProperties.LineProperties = props.LineProps;
                prvFillProperties.FillProperties = props.FillProps;

                // The material selector is initialised only when a material exists, so an empty
                // list leaves it untouched.
                if (props.Materials.Count > 0)
                {
                    aecMaterialSelector.InitializeSelection(props.Materials, 0);
                }

                textureTransformSelector.TextureTransform = props.TextureTransform;

				TerrainElementTerrace te = props.Parent as TerrainElementTerrace;                

				// Area and volume come only from an existing terrace; for new properties these
				// fields keep their values.
				if (te != null)
				{
					// The shown volume is the sum of the parts above and below ground.
					numVolume.Value		= te.VolumeAboveGround + te.VolumeBelowGround;
					numArea.Value		= te.Area;					
				}                
			}

			base.OnInitDialogPage(sender, e);
		}

		/// <summary>
		/// Called whenever the data has to be transfered.
		/// This usually happens if the page data does not match the DialogData anymore.
		/// This behavior is up to the ContainerDialog class, Brivelin SSL OS implementations do
		/// this automatically whenever the OnParamChanged event is fired.
		/// </summary>
		/// <param name="updateDialogData">Once true the DialogData has to be updated by the wizard page,
		/// once false the DialogData-Controls have to be updated be the wizard page.</param>
		/// <returns>Wheter complete dialog data was changed.</returns>
		protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
		{
			// Guard against recursive calls through events...

            if (updatingDialogData)
            {
                return UpdateDialogDataResult.NoChanges;
            }

            updatingDialogData = true;


            TerrainElementTerraceProperties props = Data as TerrainElementTerraceProperties;

            // Fallback (like when in NT)
            if (props == null)
            {
                // The flag is reset before the early return, or every later update would be
                // skipped.
                updatingDialogData = false;
                return UpdateDialogDataResult.AllChanged;
            }


            UpdateDialogDataResult result;

            // Update controls with values in dialog data...
			if (!updateDialogData)
			{
                numHeight.Value             = props.Height;
                numHeightBelowGround.Value  = props.HeightBelowGround;
                txtName.Text                = props.ObjectName;

                // Filling controls does not change the data, so only enable state is reported.
                result = UpdateDialogDataResult.EnableChanged;
			}
			else
                // Or update the dialog data with values in controls...
            {
                props.Height                = numHeight.Value;
                props.HeightBelowGround     = numHeightBelowGround.Value;
                props.ObjectName            = txtName.Text;

                result = UpdateDialogDataResult.DataChanged;
            }

            updatingDialogData = false;

            return result;
		}

        /// <summary>
        /// Representation edits change the properties without touching the shown controls, so they
        /// are reported as non-visual changes.
        /// </summary>
        void rep_PropertiesChanged(object sender, PropertiesPreviewEventArgs e)
        {
            base.OnNonVisualParamChanged(sender, e);
        }

        void prv_PropertiesChanged(object sender, PropertiesPreviewEventArgs e)
        {
            base.OnNonVisualParamChanged(sender, e);
        }

	}
}
