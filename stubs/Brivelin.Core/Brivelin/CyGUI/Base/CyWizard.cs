// Stand-in for the program's missing core framework.
using System.Drawing;
using System.Windows.Forms;

namespace Brivelin.CyGUI.Base
{
    /// <summary>
    /// A wizard over a list of dialog data: one page a data (its values in a property grid, edited in
    /// place), Back and Next between them, Finish (OK) on the last one, Cancel.
    /// </summary>
    public class CyWizard : Form
    {
        private readonly System.Windows.Forms.PropertyGrid m_grid = new System.Windows.Forms.PropertyGrid { Dock = DockStyle.Fill, ToolbarVisible = false };
        private readonly Button m_back = new Button { Text = "< Back" };
        private readonly Button m_next = new Button { Text = "Next >" };
        private readonly Button m_finish = new Button { Text = "Finish", DialogResult = DialogResult.OK };
        private readonly Button m_cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
        private CyDialogDataList m_list;

        public CyWizard()
        {
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(480, 400);
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            buttons.Controls.AddRange(new Control[] { m_cancel, m_finish, m_next, m_back });
            Controls.Add(m_grid);
            Controls.Add(buttons);
            m_back.Click += delegate { PageIndex--; };
            m_next.Click += delegate { PageIndex++; };
            AcceptButton = m_finish;
            CancelButton = m_cancel;
        }

        /// <summary>The index of the page shown.</summary>
        public int PageIndex
        {
            get { return m_list.IndexOf((CyDialogData)m_grid.SelectedObject); }
            set
            {
                CyDialogData data = m_list[value];
                m_grid.SelectedObject = data;
                Text = data.DialogTitle;
                m_back.Enabled = value > 0;
                m_next.Enabled = value < m_list.Count - 1;
            }
        }

        /// <summary>Shows the wizard over the pages of the list, starting with the first.</summary>
        public DialogResult ShowDialog(IWin32Window owner, CyDialogDataList list)
        {
            m_list = list;
            PageIndex = 0;
            return owner == null ? ShowDialog() : ShowDialog(owner);
        }
    }
}
