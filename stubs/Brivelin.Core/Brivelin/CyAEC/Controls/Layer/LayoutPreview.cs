// Stand-in for the program's missing core framework.
using System;
using System.Windows.Forms;

namespace Brivelin.CyAEC.Controls.Layer
{
    /// <summary>Shows the layers of a layout.</summary>
    public class LayoutPreview : Panel, System.ComponentModel.ISupportInitialize
    {
        /// <summary>The designer's bracket around setting the preview up: nothing to defer.</summary>
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

    public virtual object LayoutProperties { get; set; }
    }
}
