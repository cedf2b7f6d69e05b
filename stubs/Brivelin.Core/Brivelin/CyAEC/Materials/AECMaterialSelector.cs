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

    /// <summary>Lists the materials and selects the one at the index.</summary>
    public virtual void InitializeSelection(System.Collections.IEnumerable materials, int index)
    {
        Items.Clear();
        foreach (object material in materials)
            Items.Add(material);
        SelectedIndex = index < Items.Count ? index : -1;
    }

    /// <summary>Lists the properties' materials: the stand-in's properties hold none.</summary>
    public virtual void InitializeSelection(Brivelin.CyCore.PropertiesMaterials materials, int index)
    {
        Items.Clear();
    }

    public event EventHandler MaterialChanged;

    public virtual dynamic DynamicList { get; set; }

    public virtual dynamic Material { get; set; }
    }
}
