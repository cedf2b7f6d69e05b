// Stand-in for the program's missing core framework.
using System;
using System.Windows.Forms;

namespace Brivelin.CyAEC.Controls.OpeningConstruction
{
	/// <summary>The dialog that edits the bars over a casement's filling.</summary>
	public class BarEditorDialog : Form
	{
		public BarEditorDialog()
		{
			var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
			var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Bottom };
			Controls.Add(ok);
			Controls.Add(cancel);
			AcceptButton = ok;
			CancelButton = cancel;
		}

		/// <summary>The data edited.</summary>
		public BarArrangementData Data { get; private set; }

		public DialogResult ShowDialog(IWin32Window owner, BarArrangementData data)
		{
			Data = data;
			return ShowDialog(owner);
		}
	}
}
