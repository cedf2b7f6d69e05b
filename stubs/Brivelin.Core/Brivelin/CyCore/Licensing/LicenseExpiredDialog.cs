// Stand-in for the program's missing core framework.
using System.Text;
using System.Windows.Forms;
using Brivelin.CyPlugIn;

namespace Brivelin.CyCore.Licensing
{
    /// <summary>Tells which licensed plug-ins have an expired trial (they keep running as their code decides).</summary>
    public static class LicenseExpiredDialog
    {
        public static void ReportPlugInsExpired()
        {
            var text = new StringBuilder();
            foreach (IPlugIn plugIn in Application.PlugIns)
            {
                var component = plugIn as ILicenseComponent;
                if (component != null && !component.IsLicensed && component.TrialExpired)
                {
                    text.AppendLine(plugIn.Name);
                }
            }
            if (text.Length > 0)
            {
                MessageBox.Show(Application.MDIWindow, text.ToString(), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
    }
}
