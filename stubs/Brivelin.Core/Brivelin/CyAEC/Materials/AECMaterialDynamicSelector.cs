// Stand-in for the program's missing core framework.
using System;
using System.Windows.Forms;

namespace Brivelin.CyAEC.Materials
{
    /// <summary>A combo box that picks a material, filled when it opens.</summary>
    public class AECMaterialDynamicSelector : AECMaterialSelector
    {
    }
}
