/*
 * Dialog page that shows a solid's name for editing and its starting primitive as read-only text,
 * exchanging both with the SolidProperties passed as Data.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Brivelin.CyGUI.Base;
using Brivelin.CyAEC.Elements.SolidConstruction;

namespace Brivelin.PlugIns.SolidConstruction.Solids
{
    /// <summary>
    /// Top dialog page of a solid's properties: the object's name and the primitive it was started from;
    /// the pages of the CSG tree's nodes hang below it.
    /// </summary>
    public class SolidConstructionPropertiesPage : CyUserDialogPage
    {
        private TextBox txtName;
        private Label lblPrimitive;

        /// <summary>
        /// With preInitialize the controls are not built yet; only the flag and the reserved 320 by
        /// 80 size are set, and PostInitialize builds them later.
        /// </summary>
        public SolidConstructionPropertiesPage(bool preInitialize)
        {
            if (preInitialize)
            {
                base.preInitialized = true;
                base.preInitSize = new Size(320, 80);
            }
            else InitializeComponent();
        }

        public override void PostInitialize()
        {
            base.PostInitialize();
            this.InitializeComponent();
        }

        /// <summary>
        /// Returns Error unless Data is SolidProperties; with false it fills the controls and
        /// returns DataGiven, with true it writes back the name only, since the primitive label is
        /// display-only.
        /// </summary>
        protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
        {
            SolidProperties props = this.Data as SolidProperties;
            if (props == null) return UpdateDialogDataResult.Error;
            if (!updateDialogData)
            {
                this.txtName.Text = props.ObjectName;
                this.lblPrimitive.Text = SolidConstruction.GetGeneralPrimitiveName(props.PrimitiveType);
                return UpdateDialogDataResult.DataGiven;
            }
            props.ObjectName = this.txtName.Text;
            return UpdateDialogDataResult.Updated;
        }

        /// <summary>
        /// WinForms docks controls in reverse of the add order, so the name box, added last, ends
        /// up above the primitive label.
        /// </summary>
        private void InitializeComponent()
        {
            this.txtName = new TextBox { Dock = DockStyle.Top };
            this.lblPrimitive = new Label { Dock = DockStyle.Top, AutoSize = true };
            this.Controls.Add(this.lblPrimitive);
            this.Controls.Add(this.txtName);
            this.Text = ResourceHelper.GetString("strSolidConstruction");
            this.Size = new Size(320, 80);
        }
    }
}
