using System;
using System.Windows.Forms;

namespace Brivelin.PlugIns.ConstructionalParts.Layer
{
  public partial class LayoutPropertiesPage {
    /// <summary>
    /// Builds the page's controls; a pre-initialized page builds them once it is shown.
    /// </summary>
    private void fillControlsFromResources() {
      InitializeComponent();
    }
  }
}
