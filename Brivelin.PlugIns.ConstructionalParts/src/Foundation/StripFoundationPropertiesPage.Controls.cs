namespace Brivelin.PlugIns.ConstructionalParts.Foundation
{
    using System.Windows.Forms;

    using Brivelin.CyCore.Graphics3D;
    using Brivelin.CyGUI.Controls;
    using Brivelin.CyGUI.Drawing;
    using Brivelin.CyAEC.Materials;

    public partial class StripFoundationPropertiesPage
    {
        /// <summary>Builds the page's controls: the designer's (<see cref="InitializeUI"/>), placed from the page's resources.</summary>
        private void InitializeControls()
        {
            this.InitializeUI();
        }
    }
}
