// Stand-in for the program's missing core framework.
using System;
using System.Windows.Forms;

namespace Brivelin.CyAEC.Materials
{
    /// <summary>A combo box that picks a material.</summary>
    public class AECMaterialSelector : ComboBox, System.ComponentModel.ISupportInitialize
    {
        /// <summary>The designer starts setting the box up: nothing waits for the end.</summary>
        public void BeginInit()
        {
        }

        /// <summary>The designer has set the box up: nothing waited for it.</summary>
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

    /// <summary>Whether the list is filled when it opens (else once, by InitializeSelection).</summary>
    public virtual bool DynamicList { get; set; }

    /// <summary>The selected material; setting one selects it (listing it when it is not listed).</summary>
    public virtual AECMaterial Material
    {
        get { return SelectedItem as AECMaterial; }
        set
        {
            if (value != null && !Items.Contains(value))
                Items.Add(value);
            SelectedItem = value;
        }
    }

    protected override void OnSelectedIndexChanged(EventArgs e)
    {
        base.OnSelectedIndexChanged(e);
        MaterialChanged?.Invoke(this, e);
    }
    }
}
