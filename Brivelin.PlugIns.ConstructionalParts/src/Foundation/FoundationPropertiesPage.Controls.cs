using System;
using System.Windows.Forms;

namespace Brivelin.PlugIns.ConstructionalParts.Foundation
{
  public partial class FoundationPropertiesPage {
        /// <summary>
        /// Builds the page's controls; a pre-initialized page builds them once it is shown.
        /// </summary>
        private void InitializeControls()
        {
            InitializeComponent();
        }
  }
}
