// Stand-in for the program's missing core framework.
using System.Windows.Forms;

namespace Brivelin.CyGUI.Base
{
    /// <summary>A child window of the main window that is not a document view (a plug-in's own view).</summary>
    public class CyBaseChild : Form
    {
    }
}
