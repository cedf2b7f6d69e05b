// Stand-in for the program's missing core framework.
using System.Windows.Forms;
using Brivelin.CyCore;

namespace Brivelin.CyCore.Sections
{
    /// <summary>Section views; cutting the model needs the CAD engine, so nothing is started.</summary>
    public static class Sections
    {
        public static void StartStraightSectionTool(IView view)
        {
            // Solid kernel: a section view cuts the model's solids; the stand-in has no cut to show, so no tool is started.
        }

        public static void ShowSectionDialog(IWin32Window owner)
        {
            // Solid kernel: the stand-in makes no sections (see StartStraightSectionTool), so there are none to list.
        }
    }
}
