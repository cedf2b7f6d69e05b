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
        }

        public static void ShowSectionDialog(IWin32Window owner)
        {
        }
    }
}
