// Stand-in for the program's missing core framework.
using System.Windows.Forms;
using Brivelin.CyGUI.Base;

namespace Brivelin.CyAEC
{
    /// <summary>Asks whether a new story goes next to the current story or at the top (bottom) of the building.</summary>
    public class InsertStoryDialog : CyDialog
    {
        private readonly RadioButton fromCurrent = new RadioButton { Name = "fromCurrent", Text = "Next to the current story", Checked = true, Dock = DockStyle.Top };
        private readonly RadioButton fromEnd = new RadioButton { Name = "fromEnd", Dock = DockStyle.Top };

        public InsertStoryDialog(bool above)
        {
            Text = above ? "New story above" : "New story below";
            fromEnd.Text = above ? "On top of the building" : "Below the building";
            Controls.Add(fromEnd);
            Controls.Add(fromCurrent);
        }

        public bool InsertFromCurrent
        {
            get { return fromCurrent.Checked; }
        }
    }
}
