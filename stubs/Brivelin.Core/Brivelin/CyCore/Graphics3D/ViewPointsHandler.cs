// Stand-in for the program's missing core framework.
using System.Drawing;
using System.Windows.Forms;

namespace Brivelin.CyCore.Graphics3D
{
    /// <summary>Lists the document's viewpoints; a chosen one can be removed.</summary>
    public class ViewPointsHandler : Form
    {
        private readonly Document m_document;
        private readonly ListBox m_list = new ListBox { Name = "viewPoints", Dock = DockStyle.Fill };

        public ViewPointsHandler(Document document)
        {
            m_document = document;
            Text = "Viewpoints";
            ClientSize = new Size(300, 240);
            StartPosition = FormStartPosition.CenterParent;
            foreach (IBaseObject baseObject in document.GetAllObjects(document.DocumentGroup))
            {
                if (baseObject is BViewPoint)
                {
                    m_list.Items.Add(baseObject);
                }
            }
            var remove = new Button { Text = "Remove", Dock = DockStyle.Bottom };
            remove.Click += (s, e) =>
            {
                var viewPoint = m_list.SelectedItem as BViewPoint;
                if (viewPoint != null)
                {
                    m_document.Remove(viewPoint, Document.UndoMode.Standard);
                    m_list.Items.Remove(viewPoint);
                }
            };
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            Controls.Add(m_list);
            Controls.Add(remove);
            Controls.Add(ok);
            AcceptButton = ok;
        }
    }
}
