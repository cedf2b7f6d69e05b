/*
 * Property page that edits the face line properties of a wall through a line preview control,
 * bound to the first entry of WallFaceLineProps on a BaseWallProperties data object.
 * UpdateDialogData copies values in either direction between that entry and the preview; any other
 * data type is ignored on init and reported as Failed on update.
 */
namespace Brivelin.PlugIns.ConstructionalParts.Wall
{
    using System.ComponentModel;
    using System.Windows.Forms;

    using Brivelin.CyAEC.Elements.Wall;
    using Brivelin.CyGUI.Base;
    using Brivelin.CyGUI.Drawing;

    public class DivideRoomWallPropertyPage : CyUserDialogPage
    {
        private Label lblColor;

        private LinePropertiesPreview prvLineProps;

        private Container components = null;

        public DivideRoomWallPropertyPage()
        {
            this.InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        protected override void OnInitDialogPage(object sender, CyInitDialogEventArgs e)
        {
            var properties = this.Data as BaseWallProperties;
            if (properties == null)
            {
                // Returning here also skips the base initialisation.
                return;
            }

            this.prvLineProps.LineProperties = properties.WallFaceLineProps[0];
            base.OnInitDialogPage(sender, e);
        }

        protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
        {
            // Guards against re-entry while one of the copies below is running.
            if (this.updatingDialogData)
            {
                return UpdateDialogDataResult.Invalid;
            }

            var properties = this.Data as BaseWallProperties;
            if (properties == null)
            {
                return UpdateDialogDataResult.Failed;
            }

            this.updatingDialogData = true;
            UpdateDialogDataResult result;
            // True writes the preview into the wall data, false loads the data into the preview;
            // both copy values, so preview and data keep separate objects.
            if (updateDialogData)
            {
                properties.WallFaceLineProps[0].CopyValuesFrom(this.prvLineProps.LineProperties);
                result = UpdateDialogDataResult.SuccessfulData;
            }
            else
            {
                this.prvLineProps.LineProperties.CopyValuesFrom(properties.WallFaceLineProps[0]);
                result = UpdateDialogDataResult.SuccessfulDialog;
            }

            this.updatingDialogData = false;
            return result;
        }

        /// <summary>
        /// Designer-generated layout; texts and positions are applied from this page's resource
        /// file.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DivideRoomWallPropertyPage));
            this.lblColor = new System.Windows.Forms.Label();
            this.prvLineProps = new Brivelin.CyGUI.Drawing.LinePropertiesPreview();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // lblColor
            // 
            resources.ApplyResources(this.lblColor, "lblColor");
            this.lblColor.Name = "lblColor";
            // 
            // prvLineProps
            // 
            this.prvLineProps.Cursor = System.Windows.Forms.Cursors.Hand;
            resources.ApplyResources(this.prvLineProps, "prvLineProps");
            this.prvLineProps.Name = "prvLineProps";
            this.prvLineProps.TabStop = false;
            // 
            // DivideRoomWallPropertyPage
            // 
            this.Controls.Add(this.prvLineProps);
            this.Controls.Add(this.lblColor);
            this.Name = "DivideRoomWallPropertyPage";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
