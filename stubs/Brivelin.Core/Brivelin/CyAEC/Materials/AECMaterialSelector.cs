// Stand-in for the program's missing core framework.
using System;
using System.Windows.Forms;

namespace Brivelin.CyAEC.Materials
{
    /// <summary>A combo box that picks a material.</summary>
    public class AECMaterialSelector : ComboBox, System.ComponentModel.ISupportInitialize
    {
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

    public virtual dynamic InitializeSelection(params object[] args)
    {
        return null;
    }

    public event EventHandler MaterialChanged;

    public virtual dynamic DynamicList { get; set; }

    public virtual dynamic Material { get; set; }
    }
}
